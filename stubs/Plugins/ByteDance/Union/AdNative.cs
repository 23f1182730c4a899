// Stand-in for the ad network SDK: the native SDK cannot be had here. A load answers at once,
// with an error for an empty code id, else with a new ad of its kind.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public static class SDK
    {
        public static AdNative CreateAdNative()
        {
            return new AdNative();
        }
    }

    public sealed class AdNative
    {
        public void LoadSplashAd(AdSlot adSlot, ISplashAdListener listener)
        {
            if (Load("splash ad", adSlot, listener.OnError))
            {
                listener.OnSplashAdLoad(new BUSplashAd());
            }
        }

        public void LoadExpressBannerAd(AdSlot adSlot, IExpressAdListener listener)
        {
            if (Load("express banner ad", adSlot, listener.OnError))
            {
                listener.OnExpressAdLoad(new List<ExpressAd> { new ExpressAd() });
            }
        }

        public void LoadFullScreenVideoAd(AdSlot adSlot, IFullScreenVideoAdListener listener)
        {
            if (Load("full-screen video ad", adSlot, listener.OnError))
            {
                listener.OnFullScreenVideoAdLoad(new FullScreenVideoAd());
            }
        }

        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            if (Load("reward video ad", adSlot, listener.OnError))
            {
                listener.OnRewardVideoAdLoad(new RewardVideoAd(adSlot));
            }
        }

        /// <summary>
        /// Answers onError for an empty code id; otherwise logs the load and returns true.
        /// </summary>
        private static bool Load(string kind, AdSlot adSlot, Action<int, string> onError)
        {
            if (string.IsNullOrEmpty(adSlot.CodeId))
            {
                onError(-1, "empty code id");
                return false;
            }
            Debug.Log("[ad sdk] load " + kind + ", code id " + adSlot.CodeId + ", orientation " + adSlot.Orientation);
            return true;
        }
    }
}
