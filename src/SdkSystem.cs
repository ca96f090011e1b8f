using UnityEngine;
using System;

using Object = UnityEngine.Object;



#if UNITY_IPHONE
#endif
public class SdkSystem : ADListener {
	private static SdkSystem instance;

	public static SdkSystem Instance {
		get { return instance; }
	}

	void Awake(){
		instance = this;
		DontDestroyOnLoad (this);
	}

	void Start()
	{
		MarReceive.Instance.initADListener (this);
		SdkLogin login = SdkLogin.Instance;
		
	}
	public void ShowBanner(string msg)
	{
		HideBanner ();
		HideBigNative();
		Debug.Log ("SdkSystem ShowBanner");
		MarReceive.Instance.ShowBanner (msg);

	}
	public void HideBanner()
	{
		Debug.Log ("SdkSystem HideBanner");
		MarReceive.Instance.HideBanner ();

	}

	public void ShowSplash()
	{
		Debug.Log ("SdkSystem ShowSplash");
		MarReceive.Instance.ShowSplash ();

	}

	public void ShowInters()
	{
		Debug.Log ("SdkSystem ShowInters");
		MarReceive.Instance.ShowInters ();

	}

	public bool GetIntersFlag(){
		try{
			Debug.Log ("SdkSystem GetIntersFlag: " + MarReceive.Instance.getIntersFlag ());
			return MarReceive.Instance.getIntersFlag ();
		}catch{
			Debug.Log ("SdkSystem GetIntersFlag: false");
			return false;
		}
	}

	public void Inter()
	{
		Invoke ("ShowInters", 0.8f);
	}
	public bool GetVideoFlag(){
		try{
			Debug.Log ("SdkSystem GetVideoFlag: " + MarReceive.Instance.getVideoFlag ());
			return MarReceive.Instance.getVideoFlag ();
		}catch{
			Debug.Log ("SdkSystem GetVideoFlag: false");
			return false;
		}
	}
	private System.Action<bool> videoCall;
	public void ShowVideo(System.Action<bool> action)
	{
		videoCall = action;
		if (GetVideoFlag ()) {
			MarReceive.Instance.ShowReward ();

		} else {
			videoCall = null;
			action (false);
		}
	}
	public override void RewardVideo(string code)
	{
		if (code == "1") {
			Debug.Log ("SdkSystem RewardVideo: true");
		} else {
			Debug.Log ("SdkSystem RewardVideo: false");
		}
		videoCall (code == "1");
		videoCall = null;
	}

	public string GetChannelName()
	{
		Debug.Log ("SdkSystem getChannelName: " +  MarReceive.Instance.getChannelName ());
		return  MarReceive.Instance.getChannelName ();
	}

	public bool IsSupportExit()
	{
		try{
			Debug.Log ("SdkSystem IsSupportExit: " +  MarReceive.Instance.isSupportExit ());
			return  MarReceive.Instance.isSupportExit ();
		}catch{
			Debug.Log ("SdkSystem IsSupportExit: false");
			return false;
		}
	}

	public void Exit()
	{
		Debug.Log ("SdkSystem Exit");
		MarReceive.Instance.Exit ();

	}

	public void OpenMoreGame()
	{
		Debug.Log ("SdkSystem OpenMoreGame");
		MarReceive.Instance.OpenMoreGame ();

	}

	public bool GetBigNativeFlag()
	{

		try{
			if (MarReceive.Instance.getBigNativeFlag ()) {
				Debug.Log ("SdkSystem GetBigNativeFlag: true");
				return true;
			} else {
				Debug.Log ("SdkSystem GetBigNativeFlag: false");
				return false;
			}
		}catch{
			Debug.Log ("SdkSystem GetBigNativeFlag: false");
			return false;
		}
	}

	public void ShowBigNative()
	{
		HideBigNative ();
		Debug.Log ("SdkSystem ShowBigNative");
		MarReceive.Instance.showBigNative ();
	}

	public void HideBigNative()
	{
		Debug.Log ("SdkSystem HideBigNative");
		MarReceive.Instance.hideBigNative ();
	}
	public void CheckBigNative()
	{
		try{
			MarReceive.Instance.checkBigNative ();
		}catch{
		}

	}
}
