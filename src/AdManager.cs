/*
 * Sets up the ad plugin once a connection exists, shows a bottom-right banner, keeps an
 * interstitial and a rewarded video preloaded on a timer, and grants coins through CoinFactory
 * when a rewarded video pays out. Awake publishes the instance in the static field. Start and
 * every Update try the one-time initialisation, which also registers the reward callback.
 * ShowRewardVideo falls back to an interstitial when no rewarded video is ready.
 */
using UnityEngine;
using admob;

public class AdManager : MonoBehaviour {
	public static AdManager refrence;
	private bool areAdsInit;
	/// <summary>
	/// Ticked with frame time in Update; each time it finishes, at most one ad load is requested
	/// and then it restarts.
	/// </summary>
	private Timer timer_allVideoAds = new Timer(20);

	public bool isTest = true;

	private string bannerID = "YOUR_BANNER_AD_UNIT_ID";
	private string normalVideoID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private string rewardVideoID = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

	// Use this for initialization
	void Awake () {
		refrence = this;
	}

	// Use this for initialization
	void Start () {
		if (ConnectionCheck.IsConnected() && !areAdsInit)
			TryInitAds();
	}
	
	// Update is called once per frame
	void Update () {
		TryInitAds();

		timer_allVideoAds.Tick(Time.deltaTime);
		if(timer_allVideoAds.IsFinished())
		{
			// The interstitial is reloaded first; a rewarded video is only requested once an
			// interstitial is already ready.
			if (!Admob.Instance().isInterstitialReady())
				Admob.Instance().loadInterstitial();
			else if (!Admob.Instance().isRewardedVideoReady())
				Admob.Instance().loadRewardedVideo(rewardVideoID);

			timer_allVideoAds.Reset();
		}
	}

	void TryInitAds()
	{
		if(ConnectionCheck.IsConnected() && !areAdsInit)
		{
			Admob.Instance().initAdmob(bannerID, normalVideoID);
			Admob.Instance().setTesting(isTest);
			Admob.Instance().loadInterstitial();
			Admob.Instance().rewardedVideoEventHandler += this.OnRewardedVideoFinished;
			refrence.ShowBanner();
			areAdsInit = true;
		}
	}

	void ShowBanner()
	{
		Admob.Instance().showBannerRelative(new AdSize(AdSize.Banner.Width, AdSize.Banner.Height- 20), AdPosition.BOTTOM_RIGHT, 0, "defaultBanner");
	}

	public void ShowVideo()
	{
		if (Admob.Instance().isInterstitialReady())
			Admob.Instance().showInterstitial();
	}

	public void ShowRewardVideo()
	{
		if(Admob.Instance().isRewardedVideoReady())
			Admob.Instance().showRewardedVideo();
		else if(Admob.Instance().isInterstitialReady())
		{
			// This fallback pays the reward straight away, without waiting for the interstitial to
			// finish.
			ShowVideo();
			CoinFactory.SpawnCoins(transform.position, WatchAdWindow.GetCoinReward());
		}
	}

	void OnRewardedVideoFinished(string eventName, string msg)
	{
		if (eventName == AdmobEvent.onRewarded)
		{
			CoinFactory.SpawnCoins(transform.position, WatchAdWindow.GetCoinReward());
		}
		else if(eventName == AdmobEvent.onAdClosed)
		{
			TopMessageGUI.ShowMessage("TO RECEIVE COINS VIDEO NEEDS TO BE COMPLETED");
		}
	}
}
