/*
 * Loads and shows splash, banner, full-screen video and rewarded video ads through the
 * ByteDance.Union SDK from one MonoBehaviour that persists across scene loads. On the first Start,
 * PackageType4 picks one of two paths: fetch a comma-separated remote config that fills the static
 * slot ids and timer lengths, or load the splash ad straight away. Update runs two countdowns. One
 * arms OkOpen so ShowBannerVideoBtAd can trigger a full-screen video, and the other reloads the
 * banner each period while isOpenAd is set. Banner, full-screen, rewarded and splash loads each
 * build an AdSlot and pass a nested listener, which stores the loaded ad back in this manager and
 * shows it. The Android activity and the Java ad managers are looked up once and cached.
 */
using System;
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdManager : MonoBehaviour {
    /// <summary>
    /// The surviving instance. Awake destroys any later copy, and Update sets it again if it is
    /// ever null.
    /// </summary>
    public static AdManager manager;
    /// <summary>
    /// Static, so the startup splash or config path runs once per process run rather than once per
    /// instance; Start clears it on first use.
    /// </summary>
    private static bool isLoadingSplash=true;
    /// <summary>
    /// Width and height passed as the accepted image size to every slot built here.
    /// </summary>
    private static int adwidth=1080;
    private static int adheight=1920;
    /// <summary>
    /// Config address used only when the ADS_CONFIG_URL environment variable is not set.
    /// </summary>
    private static string bgurl="http://203.0.113.10:8080/config/ads.php";

    /// <summary>
    /// The slot ids keep their initial values until SendSplashAd copies fields 4 to 7 of the config
    /// answer into them.
    /// </summary>
    public static string bannerId="";
    public static string videoId="";
    public static string splashId="";
    public static string fullVideoId="";
    /// <summary>
    /// Set from config field 9. Update needs it before reloading the banner, and both full-screen
    /// triggers check it.
    /// </summary>
    public static bool isOpenAd=false;
    /// <summary>
    /// 1 fetches the config at startup and 2 loads the splash at once. Any value other than 0 makes
    /// Update run the timers. Values other than 1 and 2 do nothing in Start.
    /// </summary>
    public int PackageType4=1;
    /// <summary>
    /// timer counts down towards arming OkOpen and is reset to timerMax, which config field 8
    /// overwrites.
    /// </summary>
    public float timer=30;
    public float timerMax=30;
    /// <summary>
    /// timerBanner counts down to the next banner reload and is reset to timerMaxBanner, which
    /// config field 10 overwrites.
    /// </summary>
    public float timerBanner=30;
    public float timerMaxBanner=30;

    /// <summary>
    /// Backing field for the AdNative property; Start and Update also create it when it is null.
    /// </summary>
    private AdNative adNative;


    private RewardVideoAd rewardAd;
    private FullScreenVideoAd fullScreenVideoAd;
    private NativeAd bannerAd; //切记：横幅广告为NativeAd类型，插屏和全屏为:InteractionAd
    private NativeAd intersititialAd; 

    //开屏广告
    private BUSplashAd splashAd;
    private BUExpressSplashAd expressSplashAd;

   

    /// <summary>
    /// Cached by GetSplashAdManager.
    /// </summary>
    AndroidJavaObject mSplashAdManager = null;
    AndroidJavaObject mBannerAd = null;
    AndroidJavaObject mIntersititialAd = null;

     /// <summary>
     /// Current Unity activity, shared and cached by both GetActivity and GetNativeAdManager.
     /// </summary>
     AndroidJavaObject activity = null;


     /// <summary>
     /// Cached by GetNativeAdManager.
     /// </summary>
     AndroidJavaObject mNativeAdManager = null;
     ExpressAd mExpressFeedad;

     /// <summary>
     /// The banner currently shown. ExpressAdListener replaces it, and the dislike callback
     /// destroys and clears it. ShowExpressBannerAd reloads when it is null.
     /// </summary>
     ExpressAd mExpressBannerAd;

     ExpressAd mExpressInterstitialAd;

     /// <summary>
     /// Creates the SDK's AdNative on first use, so load methods work even if they run before
     /// Start.
     /// </summary>
     private AdNative AdNative {
         get {
             if (adNative == null) {
                 adNative = SDK.CreateAdNative();
             }

             return adNative;
         }
     }
     /// <summary>
     /// A second AdManager destroys its whole GameObject and returns before DontDestroyOnLoad,
     /// leaving the first one as the only instance carried across scenes.
     /// </summary>
     void Awake() {
         if (manager != null) {
             Destroy(this.gameObject);
             return;
         }
         DontDestroyOnLoad(gameObject);
         manager = this;
     }
     void Start()
     {
         if (adNative == null) {
             adNative = SDK.CreateAdNative();
         }

         // The flag is cleared before branching, so a Start on a later instance skips this block.
         // Path 1 fetches the config, which itself loads the splash and banner when field 9 is
         // "1". Path 2 loads the splash with whatever splashId holds at that moment.
         if (isLoadingSplash) {
             isLoadingSplash = false;
             if (PackageType4==1){
                 ShowSplashBtAd();
             }else if (PackageType4==2){
                 LoadSplashAd();
             }
         }

     }
     /// <summary>
     /// Becomes true once timer runs out, and stays true until ShowBannerVideoBtAd consumes it.
     /// </summary>
     public bool OkOpen = false;
     [HideInInspector]
     public REWARD_TYPE rewardType;
     /// <summary>
     /// Re-registers this object as the manager if the static was cleared, and recreates adNative
     /// if needed.
     /// </summary>
     void Update()
     {
         if (manager == null) {
             manager = this;
             DontDestroyOnLoad (this.gameObject);
         }
         if (adNative == null) {
             adNative = SDK.CreateAdNative();
         }

         // timer falls only while OkOpen is false. Once timer reaches zero, OkOpen is set and
         // timer stays frozen until one of the two full-screen triggers resets it. For example,
         // with timerMax 30 at 60 frames a second, it arms after about 1800 frames.
         if (PackageType4!=0){
             if (!OkOpen){
                 timer-=Time.deltaTime;
             }if (timer<=0&&OkOpen==false){
                 OkOpen=true;
             }
             // The banner countdown runs whether or not ads are enabled. On reaching zero it is
             // reset either way, and a new banner load starts only when isOpenAd is true.
             timerBanner-=Time.deltaTime;
             if (timerBanner<=0){
                 if (isOpenAd){
                     timerBanner=timerMaxBanner;
                     ShowBannerAd();
                 }else{
                     timerBanner=timerMaxBanner;
                 }
             }
         }

     }

     /**
     * 激励视频广告加载
     * {@link AdManager#LoadExpressRewardAd()}
     */
    public void WatchRewardedVideoAd() {
        // Only starts a load. RewardVideoAdListener shows the ad as soon as it arrives.
        Debug.Log("-----------------------------------WatchRewardedVideoAd--------------------------------------------");
         LoadExpressRewardAd();
    }

    public void ShowNormalAd() {
       
    }

    /**
     * 静态banner广告加载
     * {@link AdManager#LoadExpressBannerAd()}
     */
    public void ShowBannerAd() {
        // Each call starts a fresh load. When the new banner arrives, ExpressAdListener destroys
        // the previous one.
        Debug.Log("-----------------------------------ShowBannerAd--------------------------------------------");
        LoadExpressBannerAd();
    }

    
    //拿url数据
  IEnumerator<WWW> SendSplashAd(string _url){
    // Coroutine. The yield waits for the request to finish. On a request error it only logs, so
    // ids, flags and timers keep their previous values.
    WWW getData = new WWW(_url);
    yield return getData;
    if (getData.error != null){
        Debug.Log(getData.error);
    }else{
        Debug.Log(getData.text);
        // Fields 0 to 3 are not read. An answer with fewer than eleven fields changes nothing.
        string[] id = getData.text.Split(',');
        if (id.Length < 11) yield break;
        // Example: the answer "a,b,c,d,S,B,V,F,45,1,20" sets splashId S, bannerId B, videoId V,
        // fullVideoId F and timerMax 45. It turns ads on and starts splash and banner loads, then
        // sets timerMaxBanner to 20.
        splashId=id[4];
        bannerId=id[5];
        videoId=id[6];
        fullVideoId=id[7];
        // float.TryParse writes 0 into timerMax when the field does not parse. The running timer
        // is not touched, so a new value takes effect at the next reset.
        float.TryParse(id[8],out timerMax);
        // Only the exact string "1" turns ads on; any other value turns them off.
        if (id[9]=="1"){
            isOpenAd=true;
            LoadSplashAd();
            ShowBannerAd();
        }else{
            isOpenAd=false;
        }
        // Parsed after the loads above have started, so field 10 applies from the next banner
        // reset in Update.
        float.TryParse(id[10],out timerMaxBanner);
    }
  }

  public void ShowBannerVideoBtAd(){
      // Needs both ads on and the cooldown armed. Consuming OkOpen and resetting timer leaves at
      // least timerMax seconds of frames between triggered videos.
      if (isOpenAd&&OkOpen){
          OkOpen=false;
          timer=timerMax;
          WatchFullViderAd();
      }
  }public void FirstShowBannerVideoBtAd(){
      // Skips the OkOpen check but still restarts the cooldown, so the next ShowBannerVideoBtAd
      // waits a full timerMax.
      if (isOpenAd){
          OkOpen=false;
          timer=timerMax;
          WatchFullViderAd();
      }
  }
  public void ShowSplashBtAd(){
      // The environment variable wins; bgurl is used only when the variable is absent.
      StartCoroutine(SendSplashAd(System.Environment.GetEnvironmentVariable("ADS_CONFIG_URL") ?? bgurl));
  }
  
    /**
     * 横幅广告banner
     */
    public void LoadExpressBannerAd() {
        // Requests one template banner, so ExpressAdListener only ever has a first element to use.
        // The express view size is 900 by 60 dp.
        AdSlot mAdSlot = new AdSlot.Builder()
            .SetCodeId(bannerId)
            // 期望模板广告view的size,单位dp
            .SetExpressViewAcceptedSize(900, 60)
            .SetSupportDeepLink(true)
            // 期望原生广告视频流的width和height
            .SetImageAcceptedSize(adwidth, adheight)
            // 请求广告数量为1到3条
            .SetAdCount(1)
            // 横幅支持水平展示
            .SetOrientation(AdOrientation.Horizontal)
            .Build();

        //5.7.0+ 从SDK的管理类中获取信息流广告信息，横幅广告和信息流发布方式一样
        AdNative.LoadExpressBannerAd(mAdSlot, new ExpressAdListener(this, 1));
    }

    public void LoadExpressInterstitialAd() {
        

    }
    public void WatchFullViderAd(){
        // Only loads; FullScreenVideoAdListener shows the ad on load or on cache.
        LoadFullScreenVideoAd();
    }
    /**
     * 加载全屏视频广告
     */
    
    public void LoadFullScreenVideoAd() {
        // Each load gets a new listener, so the show-once flag applies per request, not across
        // requests.
        AdSlot adSlot = new AdSlot.Builder()
            .SetCodeId(fullVideoId)
            .SetSupportDeepLink(true)
            // 期望原生广告视频流的width和height
            .SetImageAcceptedSize(adwidth, adheight)
            .SetOrientation(AdOrientation.Horizontal)
            .Build();
        AdNative.LoadFullScreenVideoAd(adSlot, new FullScreenVideoAdListener(this));
    }

    /**
     * 加载激励视频广告
     */
    public void LoadExpressRewardAd() {
        // Integer Random.Range excludes its upper bound, so the suffix is 1 to 9999. For example,
        // 42 gives the fixed prefix followed by "42" as the user id, which varies between loads.
        int randNumber = UnityEngine.Random.Range(1,10000);

        AdSlot videoSlot = new AdSlot.Builder()
            .SetCodeId(videoId)
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(adwidth, adheight)
            .SetRewardName("金币")
            .SetRewardAmount(50)
            .SetUserID("945225215" + randNumber)
            .SetMediaExtra("media_extra")
            .SetOrientation(AdOrientation.Horizontal)
            .Build();
        // A new listener per load, as with full-screen.
        AdNative.LoadRewardVideoAd(videoSlot, new RewardVideoAdListener(this));
    }

  

    /**
     * 显示激励视屏广告
     */
    public void ShowExpressRewardAd() {
        // With nothing loaded yet, this loads instead, and the listener shows the ad on arrival.
        // Because rewardAd is never cleared, later calls show the same stored object again.
        if (rewardAd == null) {
            LoadExpressRewardAd();
            return;
        }
        rewardAd.ShowRewardVideoAd();
    }

    /**
     * 显示Banner广告
     */
    public void ShowExpressBannerAd() {
        // When there is no banner yet, this loads instead. ExpressAdListener then stores the
        // result and calls back into this method.
        if (mExpressBannerAd == null) {
            LoadExpressBannerAd();
            return;
        }
        //横幅建议30秒刷新一次
        mExpressBannerAd.SetSlideIntervalTime(30 * 1000);
        // The banner is shown through NativeAdManager with the current activity and the ad's
        // handle. Type 1 on both listeners lets the dislike callback remove this banner.
        mExpressBannerAd.SetDownloadListener(new AppDownloadListener(this));

        NativeAdManager.Instance().ShowExpressBannerAd(GetActivity(), mExpressBannerAd.handle, new ExpressAdInteractionListener(this, 1),
            new ExpressAdDislikeCallback(this, 1));
    }

    public void ShowExpressInterstitialAd() {
       
    }

    /// <summary>
    /// The first call does the Java lookups for the activity and the native ad manager, and later
    /// calls return the cached object.
    /// </summary>
    public AndroidJavaObject GetNativeAdManager() {
        if (mNativeAdManager != null) {
            return mNativeAdManager;
        }
        if (activity == null) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        AndroidJavaClass jcNativeAdManager = new AndroidJavaClass("com.bytedance.android.NativeAdManager");
        mNativeAdManager = jcNativeAdManager.CallStatic<AndroidJavaObject>("getNativeAdManager");
        return mNativeAdManager;
    }

    /// <summary>
    /// Same lazy lookup as GetNativeAdManager, and it fills the same activity field.
    /// </summary>
    public AndroidJavaObject GetActivity() {
        if (activity == null) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return activity;
    }
    /// <summary>
    /// Passes the activity and the Java splash manager to the listener, which shows the splash only
    /// when both are non-null.
    /// </summary>
    public void LoadSplashAd() {
        AdSlot mAdSlot = new AdSlot.Builder()
            .SetCodeId(splashId)
            .SetImageAcceptedSize(adwidth, adheight)
            .SetOrientation(AdOrientation.Horizontal)
            .Build();
        AdNative.LoadSplashAd(mAdSlot, new SplashAdListener(this, GetActivity(), GetSplashAdManager()));
    }

    /// <summary>
    /// Looks up the Java splash manager once and caches it.
    /// </summary>
    public AndroidJavaObject GetSplashAdManager() {
        if (mSplashAdManager != null) {
            return mSplashAdManager;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.bytedance.android.SplashAdManager");
        mSplashAdManager = jc.CallStatic<AndroidJavaObject>("getSplashAdManager");
        return mSplashAdManager;
    }

    /// <summary>
    /// Shows the full-screen ad once a load: as soon as it loads, or when its video is cached if it
    /// was not shown yet.
    /// </summary>
    private sealed class FullScreenVideoAdListener : IFullScreenVideoAdListener {
        private AdManager csj;
        private bool shown;

        public FullScreenVideoAdListener(AdManager csj) {
            this.csj = csj;
        }

        /**
             * 广告消息状态码
             *
             * @param code    错误码
             * @param message 错误消息
             */
        public void OnError(int code, string message) {
            // Only logs. Nothing retries, and the next load happens only when a trigger calls
            // again.
            Debug.LogError("OnFullScreenError: " + message);
        }

        /**
             * 广告资源加载成功回调
             * isExpress = false表示Native类型视频广告
             *
             * @param ad {@link FullScreenVideoAd}
             */
        public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad) {
            Debug.Log("OnFullScreenAdLoad");
            // Listeners are attached before the show call, so events from this showing reach them.
            ad.SetFullScreenVideoAdInteractionListener(new FullScreenAdInteractionListener(csj));
            ad.SetDownloadListener(new AppDownloadListener(csj));

            // Stored so the cached callback can mark it downloaded.
            csj.fullScreenVideoAd = ad;


            csj.fullScreenVideoAd.ShowFullScreenVideoAd();
            shown = true;
        }

        /**
             * 全屏视频广告素材加载到位回调
             *
             * @param ad 广告对象 {@link ExpressFullScreenVideoAd}
             */
        public void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad) { 
           
        }

        /**
             * 全屏视频广告视频加载到位回调
             * Callback for material loading is complete.
             * Can be called back repeatedly
             */
        public void OnFullScreenVideoCached() {
            Debug.Log("OnFullScreenVideoCached");
            // The cached callback can fire more than once; it shows the ad only if this load has not.
            if (csj.fullScreenVideoAd != null) {
                // Marked downloaded on every cached callback, even after the ad has been shown.
                csj.fullScreenVideoAd.IsDownloaded = true;
                if (!shown) {
                    shown = true;
                    csj.fullScreenVideoAd.ShowFullScreenVideoAd();
                }
            }
        }
    }

    /// <summary>
    /// Logs the full-screen ad's lifecycle events; none of them change the manager's state.
    /// </summary>
    private sealed class FullScreenAdInteractionListener : IFullScreenVideoAdInteractionListener {
        private AdManager csj;

        public FullScreenAdInteractionListener(AdManager csj) {
            this.csj = csj;
        }

        /**
             * 视频广告展示回调
             */
        public void OnAdShow() {
            Debug.Log("fullScreenVideoAd show");
        }

        /**
             * 视频广告被点击回调
             */
        public void OnAdVideoBarClick() {
            Debug.Log("fullScreenVideoAd bar click");
        }

        /**
             * 视频广告关闭回调
             */
        public void OnAdClose() {
            Debug.Log("fullScreenVideoAd close");
        }

        /**
             * 视频广告播放完毕回调
             */
        public void OnVideoComplete() {
            Debug.Log("fullScreenVideoAd complete");
        }

        /**
             * 视频广告播放出错回调
             */
        public void OnVideoError() {
            Debug.Log("fullScreenVideoAd OnVideoError");
        }

        /**
             * 视频广告播放跳过回调
             * 仅支持 {@link FullScreenAdInteractionListener}
             */
        public void OnSkippedVideo() {
            Debug.Log("fullScreenVideoAd OnSkippedVideo");
        }
    }

       
  
    /// <summary>
    /// As with full-screen, the rewarded ad is shown once a load: on load, or on a cache callback
    /// if it was not shown yet.
    /// </summary>
    private sealed class RewardVideoAdListener : IRewardVideoAdListener {
        private AdManager csj;
        private bool shown;

        public RewardVideoAdListener(AdManager csj) {
            this.csj = csj;
        }

        /**
            * 广告消息状态码
            *
            * @param code    错误码
            * @param message 错误消息
            */
        public void OnError(int code, string message) {
        }

        /**
         * 广告资源加载成功回调
         * isExpress = false表示Native类型视频广告
         *
         * @param ad {@link RewardVideoAd}
         */
        public void OnRewardVideoAdLoad(RewardVideoAd ad) {
            // A null ad returns early, leaving shown false and rewardAd unchanged.
            if (ad == null) return;
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(csj));

            ad.SetDownloadListener(new AppDownloadListener(csj));

            csj.rewardAd = ad;

            csj.rewardAd.ShowRewardVideoAd();
            shown = true;
        }

        /**
         * 激励视频广告素材加载到位回调
         *
         * @param ad 广告对象 {@link ExpressRewardVideoAd}
         */
        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad) {
        }

        /**
         * 激励视频广告视频加载到位回调
         * Callback for material loading is complete.
         * Can be called back repeatedly
         */
        public void OnRewardVideoCached() {
            // Reads the manager-wide rewardAd, which any load may have set. Unlike full-screen, it
            // attaches the interaction and download listeners again before showing.
            if (csj.rewardAd != null && !shown) {
                shown = true;
                csj.rewardAd.SetRewardAdInteractionListener(new RewardAdInteractionListener(csj));

                csj.rewardAd.SetDownloadListener(new AppDownloadListener(csj));

                csj.rewardAd.ShowRewardVideoAd();
            }
        }
    }


    /// <summary>
    /// Every callback is empty, so finishing or verifying a rewarded video grants nothing here.
    /// </summary>
    private sealed class RewardAdInteractionListener : IRewardAdInteractionListener {
        private AdManager csj;

        public RewardAdInteractionListener(AdManager csj) {
            this.csj = csj;
        }

        /**
            * 视频广告展示回调
            */
        public void OnAdShow() {
        }

        /**
         * 视频广告被点击回调
         */
        public void OnAdVideoBarClick() {
        }

        /**
         * 视频广告关闭回调
         */
        public void OnAdClose() {
        }

        /**
         * 视频广告播放完毕回调
         */
        public void OnVideoComplete() {
        }

        /**
         * 视频广告播放出错回调
         */
        public void OnVideoError() {
        }

        /**
         * （1）rewardVerify： 对于普通联盟广告位，只返回给服务器验证的rewardVerify参数
         * （2）对于服务端回调广告位，返回rewardVerify、rewardAmount和rewardName
         *
         * @param rewardVerify 是否有效
         * @param rewardAmount 奖励数量
         * @param rewardName   奖励名称
         */
        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName) {
        }
    }
  
    /// <summary>
    /// Handles only type 1, the banner; other types are accepted and ignored.
    /// </summary>
    private sealed class ExpressAdListener : IExpressAdListener {
        private AdManager csj;

        //1.横幅
        private int type;

        public ExpressAdListener(AdManager csj, int type) {
            this.csj = csj;
            this.type = type;
        }

        /**
             * 广告消息状态码
             *
             * @param code    错误码
             * @param message 错误消息
             */
        public void OnError(int code, string message) {
        }

        /**
         * 返回广告列表
         * 光传返回的对象 没有渲染，要手动调用渲染
         *
         * @param ads ExpressAd对象 {@link ExpressAd#Render} }
         */
        public void OnExpressAdLoad(List<ExpressAd> ads) {
            // Uses only the first ad of the list. An empty list, or a type other than 1, leaves
            // the current banner in place.
            IEnumerator<ExpressAd> enumerator = ads.GetEnumerator();
            if (enumerator.MoveNext()) {
                switch (type) {
                    case 1:
                        // The banner shown before is destroyed first. The new one must be stored
                        // before ShowExpressBannerAd, because that method reloads when the field is null.
                        if (csj.mExpressBannerAd != null) {
                            NativeAdManager.Instance().DestoryExpressAd(csj.mExpressBannerAd.handle);
                        }
                        csj.mExpressBannerAd = enumerator.Current;
                        csj.ShowExpressBannerAd();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Banner interaction callbacks; all are empty, so clicks, shows, render results and closes
    /// change nothing.
    /// </summary>
    private sealed class ExpressAdInteractionListener : IExpressAdInteractionListener {
        private AdManager csj;

        //1.横幅
        private int type;

        public ExpressAdInteractionListener(AdManager csj, int type) {
            this.csj = csj;
            this.type = type;
        }

        /**
             * 广告被点击回调
             *
             * @param ad 广告对象 {@link ExpressAd}
             */
        public void OnAdClicked(ExpressAd ad) {
        }

        /**
             * 广告显示回调
             *
             * @param ad 广告对象 {@link ExpressAd}
             */
        public void OnAdShow(ExpressAd ad) {
        }

        /**
             * 广告渲染失败回调接口
             *
             * @param ad      广告对象 {@link ExpressAd}
             * @param code    错误码
             * @param message 错误消息
             */
        public void OnAdViewRenderError(ExpressAd ad, int code, string message) {
        }

        /**
         * 广告渲染成功回调接口
         *
         * @param ad     广告对象 {@link ExpressAd}
         * @param width  广告宽度
         * @param height 广告高度
         */
        public void OnAdViewRenderSucc(ExpressAd ad, float width, float height) {
        }

        /**
         * 广告关闭
         *
         * @param ad 广告对象 {@link ExpressAd}
         */
        public void OnAdClose(ExpressAd ad) {
        }
    }

    /// <summary>
    /// Dislike callbacks for a banner. Only OnSelected acts; cancel and refuse do nothing.
    /// </summary>
    private sealed class ExpressAdDislikeCallback : IDislikeInteractionListener {
        private AdManager csj;

        //1.横幅
        private int type;

        public ExpressAdDislikeCallback(AdManager csj, int type) {
            this.csj = csj;
            this.type = type;
        }

        /**
             * 返回取消回调
             */
        public void OnCancel() {
        }

        /**
             * 手动拒绝回调
             */
        public void OnRefuse() {
        }

        /**
             * 穿山甲联盟关闭Dislike回调
             *
             * @param reason 选择Dislike原因
             * @param extra  拓展字符串
             */
        public void OnSelected(int reason, string extra) {
            // Destroys the banner and nulls the field, so the next ShowExpressBannerAd loads a new
            // one. Update still starts new banner loads while ads are on.
            switch (type) {
                case 1:
                    if (csj.mExpressBannerAd != null) {
                        NativeAdManager.Instance().DestoryExpressAd(csj.mExpressBannerAd.handle);
                        csj.mExpressBannerAd = null;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Attached to full-screen, rewarded, banner and download-type splash ads. Every callback is
    /// empty, so download progress is not tracked.
    /// </summary>
    private sealed class AppDownloadListener : IAppDownloadListener {
        private AdManager csj;

        public AppDownloadListener(AdManager csj) {
            this.csj = csj;
        }

        /**
             * 点击开始下载，进度条刚开始
             */
        public void OnIdle() {
        }


        /**
             * 下载中
             *
             * @param totalBytes 下载总大小
             * @param currBytes  当前下载的大小
             * @param fileName   包含后缀，也就是文件的名称
             * @param appName    根据AndroidManifest.xml的信息解析出来的app的名称
             */
        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName) {
        }

        /**
         * 暂停
         *
         * @param totalBytes 下载总大小
         * @param currBytes  当前下载的大小
         * @param fileName   包含后缀，也就是文件的名称
         * @param appName    根据AndroidManifest.xml的信息解析出来的app的名称
         */
        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName) {
        }

        /**
         * 失败
         *
         * @param totalBytes 下载总大小
         * @param currBytes  当前下载的大小
         * @param fileName   包含后缀，也就是文件的名称
         * @param appName    根据AndroidManifest.xml的信息解析出来的app的名称
         */
        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName) {
        }

        /**
         * 成功
         *
         * @param totalBytes 下载总大小
         * @param fileName   包含后缀，也就是文件的名称
         * @param appName    根据AndroidManifest.xml的信息解析出来的app的名称
         */
        public void OnDownloadFinished(long totalBytes, string fileName, string appName) {
        }

        /**
         * 安装完成
         *
         * @param fileName 包含后缀，也就是文件的名称
         * @param appName  根据AndroidManifest.xml的信息解析出来的app的名称
         */
        public void OnInstalled(string fileName, string appName) {
        }
    }

    /// <summary>
    /// Receives the splash load result and passes the activity and the Java splash manager on to
    /// its interaction listener.
    /// </summary>
    private sealed class SplashAdListener : ISplashAdListener {
        private AdManager csj;


        AndroidJavaObject activity = null;
        AndroidJavaObject splashAdManager = null;
        /// <summary>
        /// Value compared with the splash ad's interaction type. A match adds a download listener
        /// on load and keeps the splash view open when it is clicked.
        /// </summary>
        const int INTERACTION_TYPE_DOWNLOAD = 4;

        /// <summary>
        /// With this constructor, activity and splashAdManager stay null, so OnSplashAdLoad stores
        /// the ad but never displays it.
        /// </summary>
        public SplashAdListener(AdManager csj) {
            this.csj = csj;
        }

        public SplashAdListener(AdManager csj, AndroidJavaObject activity, AndroidJavaObject splashAdManager) {
            this.csj = csj;
            this.activity = activity;
            this.splashAdManager = splashAdManager;
        }

        /**
            * 广告消息状态码
            *
            * @param code    错误码
            * @param message 错误消息
            */
        public void OnError(int code, string message) {
            Debug.Log("splash load Onerror:" + code + ":" + message);
        }

        /**
         * 广告资源加载成功回调
         *
         * @param ad {@link BUSplashAd}
         */
        public void OnSplashAdLoad(BUSplashAd ad) {
            // The ad is stored and given listeners even when it cannot be displayed.
            if (ad != null) {
                csj.splashAd = ad;
                Debug.Log("splash load Onsucc:");

                ad.SetSplashInteractionListener(new SplashAdInteractionListener(csj, activity, splashAdManager));

                if (ad.GetInteractionType() == INTERACTION_TYPE_DOWNLOAD) {
                    Debug.Log("splash is download type ");
                    ad.SetDownloadListener(new AppDownloadListener(csj));
                }
            }

            // Display goes through the Java splash manager and needs the ad, the manager and the
            // activity all present.
            if (ad != null && splashAdManager != null && activity != null) {
                splashAdManager.Call("showSplashAd", activity, ad.getCurrentSplshAd());
            }
        }

        /// <summary>
        /// Removes the splash view when it is skipped, times out, closes, or is clicked while not a
        /// download-type ad.
        /// </summary>
        private sealed class SplashAdInteractionListener : ISplashAdInteractionListener {
            private AdManager csj;



            AndroidJavaObject activity = null;
            AndroidJavaObject splashAdManager = null;
            public SplashAdInteractionListener(AdManager csj) {
                this.csj = csj;
            }

            public SplashAdInteractionListener(AdManager csj, AndroidJavaObject activity, AndroidJavaObject splashAdManager) {
                this.csj = csj;
                this.activity = activity;
                this.splashAdManager = splashAdManager;
            }


            /// <summary>
            /// Calls the Java side to remove the view, and does nothing when either Java object is
            /// missing.
            /// </summary>
            private void DestorySplash() {
                if (splashAdManager != null && activity != null) {
                    splashAdManager.Call("destorySplashView", activity);
                }
            }

            public void OnAdClicked(int type) {
                Debug.Log("splash Ad OnAdClicked type " + type);
                // A click on a download-type splash keeps the view; any other click removes it.
                if (type != INTERACTION_TYPE_DOWNLOAD) {
                    DestorySplash();
                }
            }

            public void OnAdShow(int type) {
                Debug.Log("splash Ad OnAdShow");




            }

            public void OnAdSkip() {
                Debug.Log("splash Ad OnAdSkip");
                DestorySplash();

            }

            public void OnAdTimeOver() {
                Debug.Log("splash Ad OnAdTimeOver");


                DestorySplash();
            }

            public void OnAdClose() {


                DestorySplash();
            }
        }
    }

}
