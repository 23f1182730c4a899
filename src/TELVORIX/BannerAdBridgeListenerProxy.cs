/*
 * Wraps a Java banner object. The BannerAd constructor builds it from the current Unity activity,
 * a placement id and the position's integer value, then registers a listener proxy that holds the
 * BannerAd. LoadAd and Show each forward one Java call. The proxy relays load, click and error
 * callbacks by queueing the matching delegate through Loom.
 */
using UnityEngine;

namespace TELVORIX
{
    public delegate void BannerAdCallback();
    public delegate void BannerAdErrorCallback(string errorMessage);

    public enum AdPosition
    {
        /// <summary>
        /// This is the only value, so the Java constructor always receives position 0.
        /// </summary>
        Bottom,
    }

    /// <summary>
    /// A banner for one placement id at a screen edge, held by a Java banner object whose
    /// callbacks reach these delegates on the main thread.
    /// </summary>
    public class BannerAd
    {
        public BannerAdCallback BannerAdLoaded;
        public BannerAdCallback BannerAdClicked;
        public BannerAdErrorCallback BannerAdError;
        AndroidJavaObject objBannerAd;

        public BannerAd(int pid, AdPosition position)
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject obj_Activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // The position goes to Java as its enum integer, so AdPosition.Bottom is passed as 0.
            objBannerAd = new AndroidJavaObject("com.shellapps.zc.Banner", obj_Activity, pid, (int)position);
            // The proxy keeps a reference to this BannerAd rather than to the delegates. A
            // delegate assigned later is therefore still seen by any callback that arrives after
            // the assignment.
            objBannerAd.Call("setBannerListener", new BannerAdBridgeListenerProxy(this));
        }

        public void LoadAd()
        {
            objBannerAd.Call("load");
        }

        public void Show()
        {
            objBannerAd.Call("show");
        }
    }

    /// <summary>
    /// Java calls onLoaded, onClick and onError on this proxy by name, so these methods must keep
    /// those names and parameters.
    /// </summary>
    internal class BannerAdBridgeListenerProxy : AndroidJavaProxy
    {
        private BannerAd bannerAd;

        public BannerAdBridgeListenerProxy(BannerAd bannerAd) : base("com.shellapps.zc.BannerListener")
        {
            this.bannerAd = bannerAd;
        }

        void onLoaded()
        {
            // The null check runs on the thread Java calls from. The field is read again when the
            // queued action runs.
            if (bannerAd.BannerAdLoaded == null) return;
            Loom.QueueOnMainThread(() =>
            {
                bannerAd.BannerAdLoaded();
            });
        }

        void onClick()
        {
            if (bannerAd.BannerAdClicked == null) return;
            Loom.QueueOnMainThread(() =>
            {
                bannerAd.BannerAdClicked();
            });
        }

        void onError(string errorMessage)
        {
            if (bannerAd.BannerAdError == null) return;
            Loom.QueueOnMainThread(() =>
            {
                bannerAd.BannerAdError(errorMessage);
            });
        }
    }
}
