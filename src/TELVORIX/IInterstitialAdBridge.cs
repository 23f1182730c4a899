/*
 * Declares the callback delegates and the internal bridge contract that an interstitial ad
 * implementation provides: lifecycle calls, plus registration of callbacks for its events.
 */
namespace TELVORIX
{
    public delegate void InterstitialAdErrorCallback(int errorCode);
    public delegate void InterstitialAdBridgeCallback();
    internal interface IInterstitialAdBridge
    {
        void Create(int pid, InterstitialAd interstitialAd);
        void Fill();
        void Show();
        void Destroy();
        void OnAdDismissed(InterstitialAdBridgeCallback callback);
        void OnAdPresent(InterstitialAdBridgeCallback callback);
        void OnAdClicked(InterstitialAdBridgeCallback callback);
        /// <summary>
        /// Only the error callback carries data, an int error code; the other three registrations
        /// take parameterless callbacks.
        /// </summary>
        void OnAdShowError(InterstitialAdErrorCallback callback);
    }
}
