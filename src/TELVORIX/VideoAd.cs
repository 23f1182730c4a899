using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;

namespace TELVORIX
{
    public delegate void VideoAdNormalCallback();
    public delegate void VideoAdErrorCallback(int errorCode);
    /// <summary>
    /// Reports at the end of a video whether it was fully watched and whether its call-to-action
    /// was clicked.
    /// </summary>
    public delegate void VideoAdEndCallback(bool isSuccessfulView, bool isCallToActionClicked);

    /// <summary>
    /// A video ad for one placement id. There is no video bridge, so it only keeps the pid and the
    /// delegates its owner sets.
    /// </summary>
    public class VideoAd
    {
        public VideoAdEndCallback VideoAdEnd;
        public VideoAdErrorCallback VideoAdError;
        public VideoAdNormalCallback VideoAdPlayable;
        public VideoAdNormalCallback VideoAdStart;
        public VideoAdNormalCallback VideoAdClick;
        public VideoAdNormalCallback VideoAdClose;
        public VideoAdNormalCallback VideoCompleted;
        private int pid;

        public VideoAd(int pid)
        {
            this.pid = pid;
        }
    }
}
