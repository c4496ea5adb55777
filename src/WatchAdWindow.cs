using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers coinReward coins for watching an ad. It hides itself in Awake and opens when an ad is ready.
/// </summary>
public class WatchAdWindow : MonoBehaviour {
	private static WatchAdWindow refrence;
	public int coinReward;
	public Button btn_watch;
	public Button btn_close;

	void Awake(){
		refrence = this;
		btn_watch.onClick.AddListener(() => {
			AdManager.refrence.ShowRewardVideo();
			gameObject.SetActive(false);
		});
		btn_close.onClick.AddListener(() => {
			gameObject.SetActive(false);
		});
		gameObject.SetActive(false);
	}

	public static int GetCoinReward(){
		return refrence.coinReward;
	}

	// Opens when ShowRewardVideo has something to pay for: a rewarded video or an interstitial.
	public static void TryGiveAdReward(){
		if (admob.Admob.Instance().isRewardedVideoReady() || admob.Admob.Instance().isInterstitialReady())
			refrence.gameObject.SetActive(true);
	}
}
