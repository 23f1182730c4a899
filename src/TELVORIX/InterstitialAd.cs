/*
 * An InterstitialAd asks the shared bridge to create its Java interstitial. On Android, the bridge
 * builds that object on the UI thread from the application context and the placement id. It then
 * attaches a listener proxy that holds the InterstitialAd. Show and Destroy are posted to the UI
 * thread like Create, and they check the object for null there. The proxy relays dismiss, present,
 * click and fail callbacks by queueing the matching delegate through Loom.
 */
using UnityEngine;

namespace TELVORIX
{
    /// <summary>
    /// An interstitial for one placement id. Java's callbacks reach these delegates on the main
    /// thread through the listener proxy; a delegate left null is skipped.
    /// </summary>
    public class InterstitialAd
    {
        public InterstitialAdBridgeCallback InterstitialAdDismissed;
        public InterstitialAdBridgeCallback InterstitialAdPresent;
        public InterstitialAdBridgeCallback InterstitialAdClicked;
        public InterstitialAdErrorCallback InterstitialAdShowError;

        public InterstitialAd(int pid)
        {
            // All InterstitialAd instances share this one static bridge. On Android each Create
            // replaces objInterstitialAd, so Show and Destroy act on the most recently created
            // Java object.
            InterstitialAdBridge.Instance.Create(pid, this);
        }
    }

    internal class InterstitialAdBridge : IInterstitialAdBridge
    {
        /// <summary>
        /// Chosen once, when the class is initialized, from Application.platform.
        /// </summary>
        public static readonly IInterstitialAdBridge Instance = createInstance();

        /// <summary>
        /// Internal so that createInstance and the Android subclass can construct it.
        /// </summary>
        internal InterstitialAdBridge()
        {
        }

        static IInterstitialAdBridge createInstance()
        {
            // Only Android gets the Android bridge. Every other platform gets this class, whose
            // methods do nothing.
            if(Application.platform == RuntimePlatform.Android)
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
        /// <summary>
        /// Assigned only on the UI thread inside Create's runnable. It stays null until that
        /// runnable runs, and again after Destroy.
        /// </summary>
        AndroidJavaObject objInterstitialAd;
        /// <summary>
        /// Set by Create on the calling thread. Show calls it without a null check, so Show needs
        /// Create to have run first.
        /// </summary>
        AndroidJavaObject currentActivity;
        public override void Create(int pid, InterstitialAd interstitialAd)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
            // The Java interstitial receives the application context. The activity is used only to
            // post work to its UI thread.
            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            // The Java object and its listener are built inside a runnable on the UI thread, so
            // Create can return before objInterstitialAd is set.
            currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable(()=> 
            {
                objInterstitialAd = new AndroidJavaObject ("com.shellapps.zc.Interstitial", context, pid);
                InterstitialAdBridgeListenerProxy interstitialAdBridgeListenerProxy = new InterstitialAdBridgeListenerProxy(interstitialAd);
                objInterstitialAd.Call ("setInterstitialListener", interstitialAdBridgeListenerProxy);
            }));
        }

        public override void Show()
        {
            currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable(()=> 
            {
                // Skips the call when Create's runnable has not yet assigned the object or Destroy
                // has cleared it.
                if (objInterstitialAd != null) {
                    objInterstitialAd.Call ("show");
                }
            }));
        }

        public override void Destroy()
        {
            // This runs on the UI thread after Create's runnable, so an interstitial still being
            // created is destroyed too. It does nothing if Create never ran.
            currentActivity?.Call ("runOnUiThread", new AndroidJavaRunnable(()=> 
            {
                if (objInterstitialAd != null) {
                    objInterstitialAd.Call ("destroy");
                    // Cleared so that a later Show or Destroy finds null and does nothing.
                    objInterstitialAd = null;
                }
            }));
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

    /// <summary>
    /// Java calls these methods by name, so they must keep the names and parameters of the
    /// InterstitialListener interface.
    /// </summary>
    internal class InterstitialAdBridgeListenerProxy : AndroidJavaProxy
    {
        private InterstitialAd interstitialAd;

        public InterstitialAdBridgeListenerProxy(InterstitialAd interstitialAd) : base("com.shellapps.zc.InterstitialListener")
        {
            this.interstitialAd = interstitialAd;
        }

        void onDismissed()
        {
            // Checked when Java calls; the field is read again inside the queued action.
            if (interstitialAd.InterstitialAdDismissed == null) return;
            Loom.QueueOnMainThread(() =>
            {
                interstitialAd.InterstitialAdDismissed();
            });
        }

        void onPresent()
        {
            if (interstitialAd.InterstitialAdPresent == null) return;
            Loom.QueueOnMainThread(() =>
            {
                interstitialAd.InterstitialAdPresent();
            });
        }

        void onClicked()
        {
            if (interstitialAd.InterstitialAdClicked == null) return;
            Loom.QueueOnMainThread(() =>
            {
                interstitialAd.InterstitialAdClicked();
            });
        }

        /// <summary>
        /// A Java failure arrives here with an int code and is raised as InterstitialAdShowError
        /// with that same code.
        /// </summary>
        void onFail(int errorCode)
        {
            if (interstitialAd.InterstitialAdShowError == null) return;
            Loom.QueueOnMainThread(() =>
            {
                interstitialAd.InterstitialAdShowError(errorCode);
            });
        }
    }
}
