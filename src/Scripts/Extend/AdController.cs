/*
 * Manages the game's ad networks: Maio movie ads, Google Mobile Ads (AdX) banner and interstitial,
 * and i-mobile inline banner and full-screen spots. Start subscribes Maio handlers, starts Maio
 * and stores the component in the static instance. It then loads the AdX interstitial and banner,
 * and registers the i-mobile spots, leaving both banners hidden. The static Show/Hide methods act
 * on the static fields set there, so Start must run before any of them is called. Update drains
 * _mainQueue every frame.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

public class AdController : MonoBehaviour {

	/// <summary>
	/// Handle returned by the i-mobile show call in Start; HideBanner and ShowBanner pass it to
	/// setVisibility, so it is 0 until Start has run.
	/// </summary>
	private static int adViewId = 0;

	public const string MEDIA_ID = "YOUR_MAIO_MEDIA_ID";
	public delegate void CallBack();


	private static string adUnitId;

	private static BannerView bannerView;
	private static AdRequest request;

	/// <summary>
	/// Assigned in Start; ShowAdXInterstitial calls through it, so calling that before Start throws
	/// a NullReferenceException.
	/// </summary>
	private static AdController instance;

	static string interstitialAdUnitId;
	static InterstitialAd interstitial;

	/// <summary>
	/// Only the Maio finish handler writes this, setting it true; nothing in this class sets it
	/// back to false.
	/// </summary>
	public static bool watchMovie = false;



	readonly Queue<Action> _mainQueue = new Queue<Action>();
	void Start () {

		Maio.OnInitialized += () => {
			Debug.LogFormat ("Maio.OnInitialized()");
		};
		Maio.OnChangedCanShow += (zoneId, newValue) =>
		{
			Debug.Log("maioの準備ができました zoneId:" + zoneId + " newValue:" + newValue);
		};

		Maio.OnStartAd += (zoneId) =>
		{
			Debug.LogFormat ("Maio.OnStartAd('{0}')", zoneId);
		};
		
		Maio.OnFinishedAd += (zoneId, playtime, skipped, rewardParam) =>
		{
			Debug.LogFormat ("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneId, playtime, skipped, rewardParam);
			// A skipped play leaves watchMovie unchanged, so only a movie watched to the end
			// counts.
			if(!skipped){
				watchMovie = true;
				Debug.Log("動画ちゃんと見ました:\n" + watchMovie);
			}
		};
		Maio.OnClickedAd += (zoneId) =>
		{
			Debug.LogFormat ("Maio.OnClickedAd('{0}')", zoneId);
		};
		Maio.OnClosedAd += (zoneId) =>
		{
			Debug.LogFormat ("Maio.OnClosedAd('{0}')" , zoneId);
		};
		
		Maio.OnFailed += (zoneId, reason) =>
		{
			Debug.LogFormat ("Maio.OnFailed({0}, {1})", (zoneId == null ? "null" : "'" + zoneId + "'"), reason);
		};

		// The handlers are attached before Maio.Start so that events raised once Maio starts have
		// listeners.
		Maio.Start (MEDIA_ID);

		instance = this;

		RequestInterstitial ();

		//AdX
		RequestBanner ();

		IMobileSdkAdsUnityPlugin.registerInline("YOUR_IMOBILE_PUBLISHER_ID", "YOUR_IMOBILE_BANNER_MEDIA_ID", "YOUR_IMOBILE_BANNER_SPOT_ID");
		IMobileSdkAdsUnityPlugin.start("YOUR_IMOBILE_BANNER_SPOT_ID");
		adViewId = IMobileSdkAdsUnityPlugin.show("YOUR_IMOBILE_BANNER_SPOT_ID", IMobileSdkAdsUnityPlugin.AdType.Banner, 
		                                         IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Top, true);

		// The banner shown just above is hidden at once; it stays hidden until ShowBanner is
		// called.
		HideBanner ();

		IMobileSdkAdsUnityPlugin.registerFullScreen("YOUR_IMOBILE_PUBLISHER_ID", "YOUR_IMOBILE_FULLSCREEN_MEDIA_ID", "YOUR_IMOBILE_FULLSCREEN_SPOT_ID_1");
		// Each full-screen spot is registered, given this GameObject's name as observer, and
		// started in turn; the second spot is the one ShowFullScreen shows.
		IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
		IMobileSdkAdsUnityPlugin.start("YOUR_IMOBILE_FULLSCREEN_SPOT_ID_1");
		IMobileSdkAdsUnityPlugin.registerFullScreen("YOUR_IMOBILE_PUBLISHER_ID", "YOUR_IMOBILE_FULLSCREEN_MEDIA_ID", "YOUR_IMOBILE_FULLSCREEN_SPOT_ID_2");
		IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
		IMobileSdkAdsUnityPlugin.start("YOUR_IMOBILE_FULLSCREEN_SPOT_ID_2");
	}


	private void Update()
	{
		// Each action is dequeued under the lock but run outside it, so an action may enqueue more
		// work. Because the loop repeats until the queue is empty, that new work also runs in the
		// same frame.
		while (_mainQueue.Count > 0)
		{
			Action action;
			lock (_mainQueue)
			{
				action = _mainQueue.Dequeue();
			}
			action();
		}

	}


	#region AdX

	public void RequestBanner ()
	{
		string adUnitId = "YOUR_ADX_BANNER_UNIT_ID";

		// The banner sits at the bottom and is loaded here. It is then hidden until ShowAdXBanner
		// runs.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

		request = new AdRequest.Builder().Build();

		bannerView.LoadAd(request);

		HideAdXBanner ();
	}

	public void RequestInterstitial()
	{
		string interstitialAdUnitId = "YOUR_ADX_INTERSTITIAL_UNIT_ID";


		interstitial = new InterstitialAd(interstitialAdUnitId);
		// On close the used ad is destroyed and a new one requested, so another interstitial
		// starts loading for the next show.
		interstitial.OnAdClosed += (object sender, EventArgs args) => {
			interstitial.Destroy();
			RequestInterstitial();
		};

		request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

	}


	public static void ShowMovieAd(){
		// Shows a Maio movie when one is ready, otherwise opens the no-movie popup.
		if (Maio.CanShow ()) {
			Maio.Show ();
		} else {
			Popup_NoMovie.View();
		}
	}

	#endregion AdX


	#region iMobile

	public static void HideBanner ()
	{
		IMobileSdkAdsUnityPlugin.setVisibility (adViewId, false);
	}

	public static void ShowBanner ()
	{
		IMobileSdkAdsUnityPlugin.setVisibility (adViewId, true);
	}

	public static void ShowAdXBanner ()
	{
		//GoogleSDK
		bannerView.Show();
	}

	public static void HideAdXBanner ()
	{
		//GoogleSDK
		bannerView.Hide();
	}

	public static void ShowFullScreen(){
		IMobileSdkAdsUnityPlugin.show("YOUR_IMOBILE_FULLSCREEN_SPOT_ID_2");
	}

	public static void imobileSdkAdsSpotDidClose(string spotId) {
		if (spotId == "YOUR_IMOBILE_FULLSCREEN_SPOT_ID_2") {
			// iMobileSDKの全画面広告 が閉じられました
		}
	}

	#endregion iMobile


	#region Common

	/// <summary>
	/// 基本的に広告を表示前に呼ぶ
	/// </summary>
	/// <param name="cb">Cb.</param>
	public static void ShowAdXInterstitial(CallBack cb = null)
	{
		instance.showAdXInterstitial (cb);
	}

	private void showAdXInterstitial(CallBack cb = null) {

		//GoogleSDK
		callback = cb;
		// The callback runs as soon as Show returns, or at once when nothing is loaded, so the
		// caller continues either way.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			if(callback != null) {
				callback ();
			}
		} else {
			if(callback != null) {
				callback ();
			}
		}
	}

	CallBack callback;


	void OnApplicationPause (bool pauseStatus)
	{
		// Pausing sets the "pause" flag in UserData.flags; resuming only logs.
		if (pauseStatus) {
			// いったんゲームが中断するとき
			UserData.flags["pause"] = true;
			Debug.Log("applicationWillResignActive or onPause");
		} else {
			// 中断(pause)から復帰するとき
			Debug.Log("applicationDidBecomeActive or onResume");
		}
	}

	public static void Check(){
		// Only NotReachable opens the connecting popup; the other two reachability cases do
		// nothing.
		switch (Application.internetReachability) {
		case NetworkReachability.NotReachable:
			Popup_Connecting.View ();
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			break;
		}
	}

	#endregion Common
}
