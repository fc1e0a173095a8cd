/*
 * Only declares the listener for a rewarded video's result: completed, skipped or failed.
 */
using UnityEngine;

public class AdMobManager : MonoBehaviour
{
	public interface IRewardVideoResult
	{
		void onComplete();

		void onSkip();

		void onFail();
	}
}
