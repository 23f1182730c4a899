// Stand-in for the ad network SDK: the native SDK cannot be had here. Showing an ad logs it and
// calls the interaction listener as a finished view would; nothing is downloaded, so download
// listeners are never called.
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class RewardVideoAd
    {
        private readonly AdSlot adSlot;
        private IRewardAdInteractionListener listener;

        internal RewardVideoAd(AdSlot adSlot)
        {
            this.adSlot = adSlot;
        }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener)
        {
            this.listener = listener;
        }

        public void SetDownloadListener(IAppDownloadListener listener)
        {
        }

        public void ShowRewardVideoAd()
        {
            Debug.Log("[ad sdk] show reward video ad, code id " + adSlot.CodeId);
            listener.OnAdShow();
            listener.OnVideoComplete();
            listener.OnRewardVerify(true, adSlot.RewardAmount, adSlot.RewardName);
            listener.OnAdClose();
        }
    }

    public sealed class FullScreenVideoAd
    {
        private IFullScreenVideoAdInteractionListener listener;

        public bool IsDownloaded { get; set; }

        public void SetFullScreenVideoAdInteractionListener(IFullScreenVideoAdInteractionListener listener)
        {
            this.listener = listener;
        }

        public void SetDownloadListener(IAppDownloadListener listener)
        {
        }

        public void ShowFullScreenVideoAd()
        {
            Debug.Log("[ad sdk] show full-screen video ad");
            listener.OnAdShow();
            listener.OnVideoComplete();
            listener.OnAdClose();
        }
    }

    public sealed class ExpressFullScreenVideoAd
    {
    }

    public sealed class ExpressRewardVideoAd
    {
    }

    public sealed class NativeAd
    {
    }

    public sealed class ExpressAd
    {
        /// <summary>
        /// What NativeAdManager knows the ad by; with no native view here, the ad itself.
        /// </summary>
        public ExpressAd handle
        {
            get { return this; }
        }

        public void SetSlideIntervalTime(int intervalTime)
        {
        }

        public void SetDownloadListener(IAppDownloadListener listener)
        {
        }
    }

    public sealed class BUSplashAd
    {
        /// <summary>
        /// The splash is shown by the game's Java splash manager, so this stand-in never calls the
        /// listener.
        /// </summary>
        public void SetSplashInteractionListener(ISplashAdInteractionListener listener)
        {
        }

        /// <summary>
        /// 0: the ad opens nothing (no download, no page).
        /// </summary>
        public int GetInteractionType()
        {
            return 0;
        }

        public void SetDownloadListener(IAppDownloadListener listener)
        {
        }

        /// <summary>
        /// There is no Java splash ad here.
        /// </summary>
        public AndroidJavaObject getCurrentSplshAd()
        {
            return null;
        }
    }

    public sealed class BUExpressSplashAd
    {
    }

    public sealed class NativeAdManager
    {
        private static readonly NativeAdManager instance = new NativeAdManager();

        public static NativeAdManager Instance()
        {
            return instance;
        }

        public void ShowExpressBannerAd(AndroidJavaObject activity, ExpressAd handle, IExpressAdInteractionListener listener, IDislikeInteractionListener dislikeListener)
        {
            Debug.Log("[ad sdk] show express banner ad");
            listener.OnAdShow(handle);
            listener.OnAdClose(handle);
        }

        public void DestoryExpressAd(ExpressAd handle)
        {
            Debug.Log("[ad sdk] destroy express ad");
        }
    }
}
