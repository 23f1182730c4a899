/*
 * Publishes itself as a static Instance and connects game flow to ad and analytics calls for the
 * GameManager on the same object. Showing an interstitial goes straight to the GameManager replay.
 * Playing a rewarded video asks the shared AdManager to show one, then grants the game-over reward
 * and resumes audio. The SDK setup methods wire the interstitial, video, banner and display-video
 * callbacks to log, resume background audio and call back into the GameManager. The analytics
 * setters log their arguments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TELVORIX;
using UnityEngine.UI;

public class TelvorixManager : MonoBehaviour {
	private static int INTERSTITIAL_PID = 0;
	private static int Banner_PID = 0;
	private static int VIDEO_PID = 0;
	
	private GameManager gm;
	private bool isVideoAdCompleted;
	private TELVORIX.InterstitialAd interstitialAd;
	private TELVORIX.DLVideoAd dlVideoAd;
	private TELVORIX.BannerAd mBannerAd;
	private bool isBannerAdLoaded;
	private TELVORIX.VideoAd videoAd;
	
    public static TelvorixManager Instance { get; set; }
	int y = 1500;

	void Awake () {
		// GetComponent requires the GameManager to be on this same GameObject.
		gm = GetComponent<GameManager> ();
		// A later Awake on another instance replaces this static reference.
		Instance = this;
	}

	public void LoadAllAds() {
		LoadIntersitiald ();
		LoadVideoAd ();
	}

	void Start () {
	}

	public void ShowIntersitialAd() {
		Debug.Log("ShowIntersitialAd");
		Debug.Log("Point3");
		gm.ReplayAfterIntersitialAd ();
	}
	
	public void PlayVideoAd () {
		Debug.Log ("PlayVideoAd");
		AdManager.manager.WatchRewardedVideoAd ();
		// This clears isVideoAdCompleted; only VideoCompleted sets it, and VideoAdClose reads it
		// to decide whether to grant the reward.
		isVideoAdCompleted = false;
		AudioManager.Instance.PauseBgAudio (false);
		gm.VideoAdWatchedSuccesfulForGameOver ();
	}
	public void PlayDLVideoAd() {
		Debug.Log ("PlayDLVideoAd");
	}

	public void HideDLVideoAd() {
		Debug.Log ("PlayDLVideoAd");
	}

	void LoadVideoAd () {
		Debug.Log ("LoadVideoAd");
	}
	void LoadIntersitiald () {
		Debug.Log ("LoadIntersitiald");
	}
	void LoadDLVideoAd() {
		Debug.Log ("LoadDLVideoAd");
	}

	void InitialiseBannarAd() {
		Debug.Log ("#####StartBannarAd");
		// The banner is anchored at the bottom. isBannerAdLoaded is set only from the loaded
		// callback, which ends the retry loop in LoadBannerAdCourotine.
		mBannerAd = new BannerAd (Banner_PID, TELVORIX.AdPosition.Bottom);
		mBannerAd.BannerAdLoaded = delegate() {
			Debug.Log ("BannerAdLoaded width" );
			isBannerAdLoaded = true;
		};
		mBannerAd.BannerAdClicked = delegate() {
			Debug.Log ("BannerAdClicked" );
		};
	}

	void InitialiseDLVideoAd() {
		Debug.Log ("#####StartDLVideoAd");
		dlVideoAd = new DLVideoAd (200, 200, 200, 200);
		dlVideoAd.DLVideoAdLoaded = delegate() {
			Debug.Log ("DLVideoAdLoaded");
		};
		dlVideoAd.DLVideoAdError = delegate(int errorCode) {
			Debug.Log ("DLVideoAdError : " + errorCode);
		};
		dlVideoAd.DLVideoAdClicked = delegate() {
			Debug.Log ("DLVideoAdClicked" );
		};

		dlVideoAd.SetPosition (0, 500);
	}

	void InitialiseIntertitialAd() {
		Debug.Log ("#####StartIntertitialAd");
		interstitialAd = new TELVORIX.InterstitialAd (INTERSTITIAL_PID);
		interstitialAd.InterstitialAdPresent = delegate() {
			Debug.Log ("InterstitialAdPresent");
		};
		interstitialAd.InterstitialAdClicked = delegate() {
			Debug.Log ("InterstitialAdClicked");
		};
		// Dismissal and show error both lead to the same replay and audio resume, so the game
		// continues whether or not the ad appeared.
		interstitialAd.InterstitialAdDismissed = delegate() {
			Debug.Log ("InterstitialAdDismissed");
			gm.ReplayAfterIntersitialAd();
			AudioManager.Instance.PauseBgAudio (false);
		};
		interstitialAd.InterstitialAdShowError = delegate(int errorCode) {
			Debug.Log ("InterstitialAdShowError : " + errorCode);
			gm.ReplayAfterIntersitialAd();
			AudioManager.Instance.PauseBgAudio (false);
		};
	}
	
	void InitialiseVideoAds () {
	Debug.Log ("#####StartVideoAd");
		videoAd = new TELVORIX.VideoAd (VIDEO_PID);
		videoAd.VideoAdEnd = delegate(bool isSuccessfulView, bool isCallToActionClicked) {
		};
		videoAd.VideoAdError = delegate(int errorCode) {
			Debug.Log ("errorCode : " + errorCode);
		};
		videoAd.VideoAdPlayable = delegate() {
			Debug.Log ("VideoAdPlayable");
		};
		videoAd.VideoAdStart = delegate() {
			Debug.Log ("VideoAdStart");
		};
		videoAd.VideoAdClick = delegate() {
			Debug.Log ("VideoAdClick");
		};
		// Close fires whether or not the video finished. The reward is granted only if
		// VideoCompleted set the flag first, and the flag is then reset for the next video.
		videoAd.VideoAdClose = delegate() {
			Debug.Log ("VideoAdClose");
			if(isVideoAdCompleted){
				gm.VideoAdWatchedSuccesfulForGameOver();
			}
			isVideoAdCompleted = false;
			AudioManager.Instance.PauseBgAudio (false);
		};
		videoAd.VideoCompleted = delegate() {
			Debug.Log ("VideoCompleted");
			isVideoAdCompleted = true;
		};
    }
    /// <summary>
    /// Calls LoadAd every 10 seconds until the loaded callback sets isBannerAdLoaded, then shows
    /// the banner once. mBannerAd must already have been created by InitialiseBannarAd.
    /// </summary>
    IEnumerator LoadBannerAdCourotine() {
        while (!isBannerAdLoaded) {
			mBannerAd.LoadAd ();
            yield return new WaitForSeconds(10.0f);
        }
		mBannerAd.Show ();
    }
	void OnDestroy()
	{
		Debug.Log("OnDestroy");
	}

	public void SetGaHighLevel(int level){
		Debug.Log ("SetGaHighLevel: Level = " + level);
	}

	public void SetGaHighScore(int score){
		Debug.Log ("SetGaHighLevel: Score = " + score);
	}

	public void SetGaStartLevel(int level){
		Debug.Log ("SetGaStartLevel: Level = " + level);
	}

	public void SetGaLevelCompleted(int level, int score){
		Debug.Log ("SetGaLevelCompleted: Level = " + level + " ; Score = " + score);
	}

	public void SetGaLevelFail(int level, int score){
		Debug.Log ("SetGaLevelFail: Level = " + level + " ; Score = " + score);
	}
}
