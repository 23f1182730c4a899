using UnityEngine;

namespace TELVORIX
{
    /// <summary>
    /// Java invokes these methods by name through the proxy, so they must keep the names and
    /// parameters of the BannerListener interface.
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
            // With no handler nothing is queued. Otherwise the handler runs later on the main
            // thread through Loom.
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
