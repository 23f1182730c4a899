using UnityEngine;

namespace TELVORIX
{
    internal class InterstitialAdBridge : IInterstitialAdBridge
    {
        /// <summary>
        /// The bridge is chosen once, when the type is initialized. The platform test does not run
        /// again.
        /// </summary>
        public static readonly IInterstitialAdBridge Instance = createInstance();

        internal InterstitialAdBridge()
        {
        }

        static IInterstitialAdBridge createInstance()
        {
            // Every platform except OSXEditor gets the Android bridge. Only OSXEditor gets this
            // class, whose methods do nothing.
            if(Application.platform != RuntimePlatform.OSXEditor)
            {
                return new InterstitialAdBridgeAndroid();
            }

            return new InterstitialAdBridge();
        }

        public virtual void Create(int pid, InterstitialAd interstitialAd)
        {
        }

        public virtual void Fill()
        {
        }

        public virtual void Show()
        {
        }

        public virtual void Destroy()
        {
        }

        public virtual void OnAdDismissed(TELVORIX.InterstitialAdBridgeCallback callback)
        {
        }

        public virtual void OnAdPresent(TELVORIX.InterstitialAdBridgeCallback callback)
        {
        }

        public virtual void OnAdClicked(TELVORIX.InterstitialAdBridgeCallback callback)
        {
        }

        public virtual void OnAdShowError(TELVORIX.InterstitialAdErrorCallback callback)
        {
        }
    }

    internal class InterstitialAdBridgeAndroid : InterstitialAdBridge
    {
        AndroidJavaObject objInterstitialAd;
        AndroidJavaObject currentActivity;
        public override void Create(int pid, InterstitialAd interstitialAd)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
            // The interstitial is given the application context, not the activity.
            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            // The Java interstitial is built and given its listener on the Android UI thread.
            // Until that runnable runs, objInterstitialAd stays null.
            currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable(()=> 
            {
                objInterstitialAd = new AndroidJavaObject ("com.shellapps.zc.Interstitial", context, pid);
                InterstitialAdBridgeListenerProxy interstitialAdBridgeListenerProxy = new InterstitialAdBridgeListenerProxy(interstitialAd);
                objInterstitialAd.Call ("setInterstitialListener", interstitialAdBridgeListenerProxy);
            }));
        }

        /// <summary>
        /// Create must run first, because Create sets currentActivity. The inner null check covers
        /// the case where the interstitial does not exist yet.
        /// </summary>
        public override void Show()
        {
            currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable(()=> 
            {
                if (objInterstitialAd != null) {
                    objInterstitialAd.Call ("show");
                }
            }));
        }

        public override void Destroy()
        {
            // This runs on the calling thread, not the UI thread. It does nothing if the
            // interstitial was never created.
            if (objInterstitialAd != null) {
                objInterstitialAd.Call ("destroy");
          }
        }

        public override void OnAdDismissed(TELVORIX.InterstitialAdBridgeCallback callback)
        {
        }

        public override void OnAdPresent(TELVORIX.InterstitialAdBridgeCallback callback)
        {
        }

        public override void OnAdClicked(TELVORIX.InterstitialAdBridgeCallback callback)
        {
        }

        public override void OnAdShowError(TELVORIX.InterstitialAdErrorCallback callback)
        {
        }
    }
}
