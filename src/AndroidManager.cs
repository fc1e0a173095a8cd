/*
 * Bridges the game to the Android activity through JNI. A single persistent instance fetches the
 * current activity on Awake and then forwards ads, analytics events, push text, logging and
 * payment requests to it as Java method calls. Results come back as string calls to this
 * component's public methods, such as WatchVideoCallback or PaymentSuccess, where only "true"
 * counts as success. Each request stores the caller's delegate in an instance or static field
 * before calling Java, and the matching callback invokes it. Create or GetInstance must run before
 * any call, because every forwarder uses the activity object fetched in InitData.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

public class AndroidManager : MonoBehaviour
{
	/// <summary>
	/// Returns the shared instance. It first adopts a scene object named AndroidManager, and
	/// otherwise instantiates the prefab from Resources; GetInstance follows the same steps.
	/// </summary>
	public static AndroidManager Create()
	{
		if (AndroidManager.m_Instance == null)
		{
			GameObject managerObject = GameObject.Find("AndroidManager");
			if (managerObject != null)
			{
				AndroidManager.m_Instance = managerObject.GetComponent<AndroidManager>();
			}
		}
		if (AndroidManager.m_Instance == null)
		{
			// Instantiate runs Awake immediately, which already sets m_Instance and calls sdkInit
			// before the object is renamed.
			AndroidManager androidManager = Object.Instantiate<AndroidManager>(Resources.Load<AndroidManager>("MobileManager/AndroidManager"));
			androidManager.name = "AndroidManager";
			AndroidManager.m_Instance = androidManager;
		}
		Debug.Log("  Init SDK  ");
		return AndroidManager.m_Instance;
	}

	public static AndroidManager GetInstance()
	{
		if (AndroidManager.m_Instance == null)
		{
			GameObject managerObject = GameObject.Find("AndroidManager");
			if (managerObject != null)
			{
				AndroidManager.m_Instance = managerObject.GetComponent<AndroidManager>();
			}
		}
		if (AndroidManager.m_Instance == null)
		{
			AndroidManager androidManager = Object.Instantiate<AndroidManager>(Resources.Load<AndroidManager>("MobileManager/AndroidManager"));
			androidManager.name = "AndroidManager";
			AndroidManager.m_Instance = androidManager;
		}
		Debug.Log("  Init SDK ");
		return AndroidManager.m_Instance;
	}

	private void Awake()
	{
		// Awake claims the static slot, so whichever instance wakes last is the one that the
		// static callbacks and CheckNotify rely on.
		AndroidManager.m_Instance = this;
		Object.DontDestroyOnLoad(this);
		this.InitData();
	}

	private void InitData()
	{
		// Every later Call targets UnityPlayer.currentActivity, and sdkInit receives the
		// GameObject name that Create and GetInstance assign.
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		if (androidJavaClass != null)
		{
			this.m_JavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		}
		if (this.m_JavaObject != null)
		{
			this.m_JavaObject.Call("sdkInit", new object[]
			{
				"AndroidManager"
			});
		}
	}

	public void SetQuit()
	{
		Debug.Log("  exit SDK ");
		this.m_JavaObject.Call("sdkQuit", new object[0]);
	}

	public void doPay()
	{
	}

	public void unityQuit(string str)
	{
		Application.Quit();
	}

	public void paySuccess(string str)
	{
	}

	public void payFail(string str)
	{
	}

	public void payCancel(string str)
	{
	}

	public void ShowBannerAd()
	{
		this.m_JavaObject.Call("ShowBanner", new object[]
		{
			"YOUR_BANNER_AD_UNIT_ID"
		});
	}

	public void ShowFetchSplashAD()
	{
		this.m_JavaObject.Call("ShowFetchSplashAD", new object[]
		{
			"YOUR_SPLASH_AD_UNIT_ID"
		});
	}

	public void ShowInsertAD()
	{
		this.m_JavaObject.Call("ShowInsert", new object[]
		{
			"YOUR_INTERSTITIAL_AD_UNIT_ID"
		});
	}

	public void ShowVideoAD(Action<bool> callback)
	{
		// The callback is kept per instance, and the Java side is given the name of
		// FinishVideoCallBack, the method that receives the result.
		this.mVideoCall = callback;
		this.m_JavaObject.Call("ShowVideo", new object[]
		{
			"YOUR_VIDEO_AD_UNIT_ID",
			"FinishVideoCallBack"
		});
	}

	public void FinishVideoCallBack(string str)
	{
		if (this.mVideoCall == null)
		{
			return;
		}
		// The callback is invoked once and then cleared, so a repeated or late result with no
		// pending request is ignored.
		this.mVideoCall(str == "true");
		this.mVideoCall = null;
	}

	/// <summary>
	/// This overload calls the Java method ShowVideoAd and answers through VideoReadyStateCall,
	/// while the overload taking showType goes through ShowAds instead.
	/// </summary>
	public void VideoAdsIsReady(Action<bool> callback)
	{
		this.mVideoReadyState = callback;
		this.m_JavaObject.Call("ShowVideoAd", new object[]
		{
			"YOUR_VIDEO_READY_AD_UNIT_ID",
			"VideoReadyStateCall"
		});
	}

	public void VideoReadyStateCall(string str)
	{
		if (this.mVideoReadyState == null)
		{
			return;
		}
		this.mVideoReadyState(str == "true");
		this.mVideoReadyState = null;
	}

	public void Push(string push)
	{
		// Identical consecutive text is skipped, so the counter advances only when the text
		// changes.
		if (this.m_PushText == push)
		{
			return;
		}
		// The stored counter cycles from 1 to 4: a stored 4 resets to 0 and is incremented to 1,
		// and a stored 2 becomes 3. Only the text is passed to Java.
		this.m_PushIndex = PlayerPrefs.GetInt("Push");
		if (this.m_PushIndex >= 4)
		{
			this.m_PushIndex = 0;
		}
		this.m_PushText = push;
		this.m_PushIndex++;
		PlayerPrefs.SetInt("Push", this.m_PushIndex);
		PlayerPrefs.Save();
		this.m_JavaObject.Call("GetPushText", new object[]
		{
			this.m_PushText
		});
	}

	public void CheckPoint(string type, string source, string remark, string number)
	{
		this.m_JavaObject.Call("CheckPoint", new object[]
		{
			type,
			source,
			remark,
			number
		});
	}

	public void LevelState(string level, string state)
	{
		this.m_JavaObject.Call("LevelState", new object[]
		{
			level,
			state
		});
	}

	public void EventLabel(string eventID, string label)
	{
		this.m_JavaObject.Call("EventLabel", new object[]
		{
			eventID,
			label
		});
	}

	public void EventMap(string eventID, string key, string value)
	{
		this.m_JavaObject.Call("EventMap", new object[]
		{
			eventID,
			key,
			value
		});
	}

	public void EventMapValue(string eventID, string key, string value, int duration)
	{
		this.m_JavaObject.Call("EventMapValue", new object[]
		{
			eventID,
			key,
			value,
			duration
		});
	}

	/// <summary>
	/// ShowAds is a shared Java entry point. Its first argument names the callback method (empty
	/// when none), its second selects the action code, and its third carries an extra parameter.
	/// </summary>
	public void ShowIntersAds()
	{
		this.m_JavaObject.Call("ShowAds", new object[]
		{
			"",
			"2",
			""
		});
	}

	public void ShowBanner()
	{
		this.m_JavaObject.Call("ShowAds", new object[]
		{
			"",
			"15",
			""
		});
	}

	public void CloseBanner()
	{
		this.m_JavaObject.Call("ShowAds", new object[]
		{
			"",
			"16",
			""
		});
	}

	public void NoAds(bool isNoAds)
	{
		// Both branches send the same code and differ only in the "true" or "false" flag.
		if (isNoAds)
		{
			this.m_JavaObject.Call("ShowAds", new object[]
			{
				"",
				"18",
				"true"
			});
			return;
		}
		this.m_JavaObject.Call("ShowAds", new object[]
		{
			"",
			"18",
			"false"
		});
	}

	public void CheckRunTime(string tip, float playTime)
	{
		// For tip "Load" and 1.23456 seconds, the message is "---->>>> Load -->> 1.235", rounded
		// to three decimals.
		string str = "---->>>> " + tip + " -->> " + playTime.ToString("0.000");
		this.m_JavaObject.Call("CheckRunTime", new object[]
		{
			str
		});
	}

	public void VideoAdsIsNeedToDownload(Action<bool> callback)
	{
		// The static callback stays registered until it is replaced, so every later
		// VideoNeedDownload result reaches it.
		AndroidManager.VideoNeedDownloadCallBack = callback;
		this.m_JavaObject.Call("ShowAds", new object[]
		{
			"VideoNeedDownload",
			"17",
			""
		});
	}

	public void VideoNeedDownload(string finish)
	{
		if (AndroidManager.VideoNeedDownloadCallBack != null)
		{
			AndroidManager.VideoNeedDownloadCallBack(finish == "true");
		}
	}

	public void ShowMoreGamesAds()
	{
		this.m_JavaObject.Call("ShowAds", new object[]
		{
			"",
			"5",
			""
		});
	}

	public void ShowLog(string log)
	{
		this.m_JavaObject.Call("ShowLog", new object[]
		{
			log
		});
	}

	public void VideoAdsIsReady(string showType, Action<bool> callback)
	{
		AndroidManager.VideoAdsReadyCallBack = callback;
		this.m_JavaObject.Call("ShowAds", new object[]
		{
			"VideoAdsIsReadyCallback",
			"8",
			showType
		});
	}

	/// <summary>
	/// Readiness is checked first. When the ad is ready, the callback is stored and playback is
	/// requested with code 14; otherwise VideoIsNotReady is raised if anything subscribed.
	/// ShowVideoAds is identical except that it uses code 7.
	/// </summary>
	public void ShowVideoAds_Down(string showType, Action<bool> callback)
	{
		this.VideoAdsIsReady(showType, delegate(bool ready)
		{
			if (ready)
			{
				AndroidManager.VideoAdsCallBack = callback;
				this.m_JavaObject.Call("ShowAds", new object[]
				{
					"WatchVideoCallback",
					"14",
					showType
				});
				return;
			}
			if (this.VideoIsNotReady != null)
			{
				this.VideoIsNotReady();
			}
		});
	}

	public void VideoAdsIsReadyCallback(string finish)
	{
		if (AndroidManager.VideoAdsReadyCallBack != null)
		{
			AndroidManager.VideoAdsReadyCallBack(finish == "true");
		}
	}

	public void ShowVideoAds(string showType, Action<bool> callback)
	{
		this.VideoAdsIsReady(showType, delegate(bool ready)
		{
			if (ready)
			{
				AndroidManager.VideoAdsCallBack = callback;
				this.m_JavaObject.Call("ShowAds", new object[]
				{
					"WatchVideoCallback",
					"7",
					showType
				});
				return;
			}
			if (this.VideoIsNotReady != null)
			{
				this.VideoIsNotReady();
			}
		});
	}

	public void WatchVideoCallback(string finish)
	{
		if (AndroidManager.VideoAdsCallBack != null)
		{
			AndroidManager.VideoAdsCallBack(finish == "true");
		}
	}

	public void Payment(string itemID, Action<string> callback)
	{
		// On success the callback receives the item ID reported back, and PaymentFail reuses the
		// same callback with an empty string, dropping the failure text.
		AndroidManager.PaymentCallBack = callback;
		this.m_JavaObject.Call("Payment", new object[]
		{
			itemID
		});
	}

	public void PaymentSuccess(string itemID)
	{
		if (AndroidManager.PaymentCallBack != null)
		{
			AndroidManager.PaymentCallBack(itemID);
		}
	}

	public void PaymentFail(string fail)
	{
		if (AndroidManager.PaymentCallBack != null)
		{
			AndroidManager.PaymentCallBack("");
		}
	}

	public void ShowRateUs()
	{
		this.m_JavaObject.Call("ShowAds", new object[]
		{
			"",
			"20",
			""
		});
	}

	/// <summary>
	/// The method is static but reads the stored instance, so it needs Create or GetInstance to
	/// have run first.
	/// </summary>
	public static bool CheckNotify()
	{
		return AndroidManager.m_Instance.m_JavaObject.Call<bool>("CheckNotifyReceive", new object[0]);
	}

	private static AndroidManager m_Instance;

	private AndroidJavaObject m_JavaObject;

	private AndroidJavaObject mAdObject;

	/// <summary>
	/// Raised by the show-video methods when the readiness check answers false.
	/// </summary>
	public UnityAction VideoIsNotReady;

	private static string payID;

	private static Action<bool> VideoNeedDownloadCallBack;

	private static Action<bool> VideoAdsCallBack;

	private static Action<bool> VideoAdsReadyCallBack;

	private static Action<string> PaymentCallBack;

	/// <summary>
	/// Mirrors the PlayerPrefs Push counter after each new push text.
	/// </summary>
	private int m_PushIndex;

	private string m_PushText;

	private Action<bool> mVideoCall;

	private Action<bool> mVideoReadyState;
}
