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
}
