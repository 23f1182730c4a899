/*
 * Holds the exit-scene ad's delegates, together with a listener proxy that implements the Java
 * ExitScene$ExitSceneListener interface. Each of the seven Java callbacks maps to one delegate.
 * onExit raises ExitAdExit, onLoaded raises ExitAdReceived, onFail passes its error code to
 * ExitAdError, and onCancel raises ExitAdCanceled; the others match by name. A delegate that is
 * null when Java calls is skipped; otherwise its call is queued through Loom. ExitAd itself makes
 * no Java calls.
 */
using UnityEngine;

namespace TELVORIX
{
    public delegate void ExitAdCallback();
    public delegate void ExitAdErrorCallback(int errorCode);

    /// <summary>
    /// The exit-scene ad's events, set by its owner and raised on the main thread by the listener
    /// proxy.
    /// </summary>
    public class ExitAd
    {
        public ExitAdCallback ExitAdExit;
        public ExitAdCallback ExitAdReceived;
        public ExitAdCallback ExitAdClicked;
        public ExitAdErrorCallback ExitAdError;
        public ExitAdCallback ExitAdDismissed;
        public ExitAdCallback ExitAdPresent;
        public ExitAdCallback ExitAdCanceled;
    }

    internal class ExitAdBridgeListenerProxy : AndroidJavaProxy
    {
        private ExitAd exitAd;

        /// <summary>
        /// The $ is the JVM form of a nested type name, selecting the ExitSceneListener interface
        /// inside ExitScene.
        /// </summary>
        public ExitAdBridgeListenerProxy(ExitAd exitAd) : base("com.shellapps.zc.games.ExitScene$ExitSceneListener")
        {
            this.exitAd = exitAd;
        }

        void onExit()
        {
            // The check is made when Java calls, so assigning the delegate afterwards does not
            // deliver this event.
            if (exitAd.ExitAdExit != null)
            {
                Loom.QueueOnMainThread(() =>
                {
                    exitAd.ExitAdExit();
                });
            }
        }

        /// <summary>
        /// Java's load callback is raised as ExitAdReceived.
        /// </summary>
        void onLoaded()
        {
            if (exitAd.ExitAdReceived != null)
            {
                Loom.QueueOnMainThread(() =>
                {
                    exitAd.ExitAdReceived();
                });
            }
        }

        void onClicked()
        {
            if (exitAd.ExitAdClicked != null)
            {
                Loom.QueueOnMainThread(() =>
                {
                    exitAd.ExitAdClicked();
                });
            }
        }

        /// <summary>
        /// The error code is captured by the lambda and passed unchanged when the queued action
        /// runs.
        /// </summary>
        void onFail(int errorCode)
        {
            if (exitAd.ExitAdError != null)
            {
                Loom.QueueOnMainThread(() =>
                {
                    exitAd.ExitAdError(errorCode);
                });
            }
        }

        void onDismissed()
        {
            if (exitAd.ExitAdDismissed != null)
            {
                Loom.QueueOnMainThread(() =>
                {
                    exitAd.ExitAdDismissed();
                });
            }
        }

        void onPresent()
        {
            if (exitAd.ExitAdPresent != null)
            {
                Loom.QueueOnMainThread(() =>
                {
                    exitAd.ExitAdPresent();
                });
            }
        }

        /// <summary>
        /// Java's onCancel is raised as ExitAdCanceled.
        /// </summary>
        void onCancel()
        {
            if (exitAd.ExitAdCanceled != null)
            {
                Loom.QueueOnMainThread(() =>
                {
                    exitAd.ExitAdCanceled();
                });
            }
        }
    }
}
