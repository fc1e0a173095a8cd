/*
 * Checks game rules driven by level numbers (colour choice and moving gates), the Android SDK
 * wrapper that forwards calls to Java and routes Java replies to callbacks, and how purchases are
 * recorded and persisted. Each test shares the GameTest start-up, with a fresh scene and an empty
 * prefs file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using IAPPackage;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void LevelColoursWrapPastTheLastColour()
	{
		Restart(5);
		// Level 5 must reuse the second entry of each colour list.
		Assert.Equal(Gm.ObstaclesColor[1], Gm.GateBs);
		Assert.Equal(Gm.BGColor[1], RenderSettings.fogColor);
	}

	[Fact]
	public void OnlyFromLevelTwoDoSomeGatesMoveAtARandomSpeed()
	{
		Restart(1);
		Assert.Empty(MovingGateSpeeds());
		// Level 60 builds 65 gates; between 3 and 30 of them must carry an Animator with a speed
		// from 0.3 to 1.
		Restart(60);
		var speeds = MovingGateSpeeds();
		Assert.InRange(speeds.Count, 3, 30);
		Assert.All(speeds, s => Assert.InRange(s, 0.3f, 1f));
	}

	static List<float> MovingGateSpeeds()
	{
		var gates = GameObject.Find("Gates").transform;
		return Enumerable.Range(0, gates.childCount).Select(i => gates.GetChild(i).GetComponent<Animator>()).Where(a => a).Select(a => a.speed).ToList();
	}

	[Fact]
	public void SdkCallsReachJavaAndRepliesReachTheirHandlers()
	{
		var sdk = AndroidManager.GetInstance();
		PlayerPrefs.SetInt("Push", 4);
		sdk.Push("hello");
		sdk.Push("hello");
		// The second Push sends nothing, and the Push pref is reset to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Push"));
		Assert.Single(Regex.Matches(Output, @"Java GetPushText\(hello\)"));
		sdk.EventMapValue("level", "key", "value", 3);
		Assert.Contains("Java EventMapValue(level, key, value, 3)", Output);

		string paid = null;
		sdk.Payment("sku", id => paid = id);
		Run("send AndroidManager PaymentSuccess sku");
		Assert.Equal("sku", paid);
		Run("send AndroidManager PaymentFail no");
		// A failed payment reports an empty id to the same callback.
		Assert.Equal("", paid);

		bool? notReady = null, watched = null;
		sdk.VideoIsNotReady = () => notReady = true;
		sdk.ShowVideoAds_Down("reward", ok => watched = ok);
		Run("send AndroidManager VideoAdsIsReadyCallback false");
		// A "not ready" reply triggers only VideoIsNotReady and leaves the watch callback
		// unanswered.
		Assert.Equal((true, (bool?)null), (notReady.Value, watched));
		Run("send AndroidManager VideoAdsIsReadyCallback true", "send AndroidManager WatchVideoCallback true");
		Assert.True(watched);
	}

	[Fact]
	public void PurchasesAreRecordedOnlyWhenPaid()
	{
		IAPPerfs.Instance.SetProductItem(ShopProductNames.Skin1, true);
		var iap = IAPHelper.Instance;
		Assert.False(iap.IsPurchesSkin(1));
		bool? removed = null, skin = null;
		iap.BuyRemovedAds(ok => removed = ok);
		// While payments are answered as unpaid, buying fails and nothing is recorded.
		Assert.False(removed);
		Assert.False(iap.IsAdsRemoved());
		IAPManager.Instance.AnswerPaid = true;
		iap.BuySkin(1, (index, ok) => skin = ok);
		IAPManager.Instance.AnswerPaid = false;
		Assert.True(skin);
		Host.Reset();
		// Host.Reset reloads prefs from the file, so the skin purchase must have been saved.
		Assert.True(iap.IsPurchesSkin(1));
		Assert.Throws<KeyNotFoundException>(() => iap.IsPurchesSkin(5));
	}
}
