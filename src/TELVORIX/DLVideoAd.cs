/*
 * Wraps a Java video wrapper. The DLVideoAd constructor creates the Android bridge. The bridge
 * builds the Java object from the current activity and the x and y values, and attaches a listener
 * proxy that holds the DLVideoAd. SetPosition forwards to the bridge, which turns each call into
 * one Java method call. Events do not pass through the bridge. The proxy reads the delegate fields
 * from the DLVideoAd when Java calls and queues them through Loom.
 */
using UnityEngine;

namespace TELVORIX
{
    public delegate void DLVideoAdCallback();
    /// <summary>
    /// Receives the error code the Java side reports when the video ad fails.
    /// </summary>
    public delegate void DLVideoAdErrorCallback(int errorCode);

    /// <summary>
    /// A video ad placed at a screen position. Java's callbacks reach these delegates on the main
    /// thread; width and height are not used, as the Java wrapper takes only the position.
    /// </summary>
    public class DLVideoAd
    {
        public DLVideoAdCallback DLVideoAdLoaded;
        public DLVideoAdCallback DLVideoAdClicked;
        public DLVideoAdErrorCallback DLVideoAdError;
        /// <summary>
        /// Set to the Android bridge on every platform; nothing here checks Application.platform.
        /// </summary>
        private DLVideoAdBridge bridge;

        public DLVideoAd(int x, int y, int width, int height)
        {
            bridge = new DLVideoAdBridgeAndroid();
            // Create must run first, since every other bridge method calls into the Java object it
            // assigns.
            bridge.Create(x, y, this);
        }

        public void SetPosition(int x, int y)
        {
            bridge.SetPosition(x, y);
        }
    }

    /// <summary>
    /// The Android subclass below implements each member by calling a Java method of the same
    /// meaning on the wrapper object.
    /// </summary>
    internal abstract class DLVideoAdBridge
    {
        public abstract void Create(int x, int y, DLVideoAd dlVideoAd);
        public abstract void Load();
        public abstract void Destroy();
        public abstract void Show();
        public abstract void SetPosition(int x, int y);
        public abstract void Hide();
        public abstract void OnAdLoaded(DLVideoAdCallback callback);
        public abstract void OnAdClicked(DLVideoAdCallback callback);
        public abstract void OnAdError(DLVideoAdErrorCallback callback);
    }

    internal class DLVideoAdBridgeAndroid : DLVideoAdBridge
    {
        AndroidJavaObject objDLVideoAd;

        public override void Create(int x, int y, DLVideoAd dlVideoAd)
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // The proxy references the DLVideoAd, not this bridge, so events go straight to that
            // ad's delegate fields.
            var dlVideoAdListenerProxy = new DLVideoAdBridgeListenerProxy(dlVideoAd);

            // The wrapper is given the activity and only the x and y coordinates, as two int
            // arguments.
            objDLVideoAd = new AndroidJavaObject("com.shellos.dl.zc.video.DLVideoWrapper", obj_Activity, x, y);
            objDLVideoAd.Call("setListener", dlVideoAdListenerProxy);
        }

        public override void Load()
        {
            objDLVideoAd.Call("load");
        }

        public override void Destroy()
        {
            objDLVideoAd.Call("destroy");
        }

        public override void Show()
        {
            objDLVideoAd.Call("show");
        }

        public override void SetPosition(int x, int y)
        {
            // x and y are sent as two int arguments in that order, matching the constructor's
            // arguments.
            objDLVideoAd.Call("setPosition", x, y);
        }

        public override void Hide()
        {
            objDLVideoAd.Call("hide");
        }

        public override void OnAdLoaded(DLVideoAdCallback callback)
        {
        }

        public override void OnAdClicked(DLVideoAdCallback callback)
        {
        }

        public override void OnAdError(DLVideoAdErrorCallback callback)
        {
        }
    }

    internal class DLVideoAdBridgeListenerProxy : AndroidJavaProxy
    {
        private TELVORIX.DLVideoAd dlVideoAd;

        /// <summary>
        /// Java calls onLoaded, onClicked and onError on this proxy by name. Each call passes the
        /// ad object first; these methods accept it but raise only the delegate.
        /// </summary>
        public DLVideoAdBridgeListenerProxy(TELVORIX.DLVideoAd dlVideoAd) : base("com.pkxou.promo.sf.stump.Listener.VideoListener")
        {
            this.dlVideoAd = dlVideoAd;
        }

        void onLoaded(AndroidJavaObject ad)
        {
            if (dlVideoAd.DLVideoAdLoaded == null) return;
            Loom.QueueOnMainThread(() =>
            {
                dlVideoAd.DLVideoAdLoaded();
            });
        }

        void onClicked(AndroidJavaObject ad)
        {
            if (dlVideoAd.DLVideoAdClicked == null) return;
            Loom.QueueOnMainThread(() =>
            {
                dlVideoAd.DLVideoAdClicked();
            });
        }

        void onError(AndroidJavaObject ad, AndroidJavaObject adError)
        {
            // The check happens when Java calls. A delegate assigned after that does not receive
            // this error.
            if (dlVideoAd.DLVideoAdError == null) return;
            Loom.QueueOnMainThread(() =>
            {
                // The code is read from the Java error object inside the queued action. This
                // happens on the main thread rather than the Java callback thread, so adError
                // stays referenced until the action runs.
                var errorCode = adError.Call<int>("getErrorCode");
                dlVideoAd.DLVideoAdError(errorCode);
            });
        }
    }
}
