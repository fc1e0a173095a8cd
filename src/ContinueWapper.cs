/*
 * Runs a timed continue prompt. show stores the listener, resets the count to CountDownTime and
 * activates the object. Update counts down by frame time and calls onTimeOut once when the count
 * reaches zero. Either button handler stops the count and passes the choice on. Awake sets the
 * shared Instance and keeps the object across scene loads.
 */
using UnityEngine;

public class ContinueWapper : MonoBehaviour
{
	public interface IContinueListener
	{
		void onResumeBtn();

		void onTimeOut();

		void onNoResumeBtn();
	}

	private void Awake()
	{
		ContinueWapper.Instance = this;
		Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Update()
	{
		if (!this.mCounting)
		{
			return;
		}
		this.mTime -= Time.deltaTime;
		if (this.mTime <= 0f)
		{
			this.mCounting = false;
			this.mListener.onTimeOut();
		}
	}

	public void show(IContinueListener listener)
	{
		this.mListener = listener;
		this.mTime = this.CountDownTime;
		this.mCounting = true;
		base.gameObject.SetActive(true);
	}

	public void hide()
	{
		this.mCounting = false;
		base.gameObject.SetActive(false);
	}

	public void OnResumeBtn()
	{
		this.mCounting = false;
		this.mListener.onResumeBtn();
	}

	public void OnNoResumeBtn()
	{
		this.mCounting = false;
		this.mListener.onNoResumeBtn();
	}

	public static ContinueWapper Instance;

	public float CountDownTime = 5f;

	private IContinueListener mListener;

	private float mTime;

	private bool mCounting;
}
