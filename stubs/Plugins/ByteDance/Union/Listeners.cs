// Stand-in for the ad network SDK: the native SDK cannot be had here. These are the listener
// interfaces the game implements, and the proxy that hands a dislike listener to Java.
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public interface ISplashAdListener
    {
        void OnError(int code, string message);
        void OnSplashAdLoad(BUSplashAd ad);
    }

    public interface ISplashAdInteractionListener
    {
        void OnAdClicked(int type);
        void OnAdShow(int type);
        void OnAdSkip();
        void OnAdTimeOver();
        void OnAdClose();
    }

    public interface IExpressAdListener
    {
        void OnError(int code, string message);
        void OnExpressAdLoad(List<ExpressAd> ads);
    }

    public interface IExpressAdInteractionListener
    {
        void OnAdClicked(ExpressAd ad);
        void OnAdShow(ExpressAd ad);
        void OnAdViewRenderError(ExpressAd ad, int code, string message);
        void OnAdViewRenderSucc(ExpressAd ad, float width, float height);
        void OnAdClose(ExpressAd ad);
    }

    public interface IFullScreenVideoAdListener
    {
        void OnError(int code, string message);
        void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);
        void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad);
        void OnFullScreenVideoCached();
    }

    public interface IFullScreenVideoAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnSkippedVideo();
    }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IDislikeInteractionListener
    {
        void OnCancel();
        void OnRefuse();
        void OnSelected(int reason, string extra);
    }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }

    /// <summary>
    /// Java calls these methods by name and each forwards to the wrapped listener.
    /// </summary>
    public sealed class DislikeInteractionCallback : AndroidJavaProxy
    {
        private readonly IDislikeInteractionListener listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener) : base("com.bytedance.android.DislikeInteractionCallback")
        {
            this.listener = listener;
        }

        void onCancel()
        {
            listener.OnCancel();
        }

        void onRefuse()
        {
            listener.OnRefuse();
        }

        void onSelected(int reason, string extra)
        {
            listener.OnSelected(reason, extra);
        }
    }
}
