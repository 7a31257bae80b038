/*
 * Bridges the ad SDK's listener callbacks to .NET events: the constructor registers the new
 * instance with TalvivikAds, and only an ad closing or a video finishing is forwarded to
 * subscribers such as DeathAdScreen, which reach it through the static SuperPixelQuest.AdHelper
 * property.
 */
using Com.Talvivik.Android;
using System;

namespace SuperPixelQuest
{
    /// <summary>
    /// Single Talvivik ad listener that turns ad-closed and video-completed callbacks into .NET
    /// events; other callbacks are ignored.
    /// </summary>
    public class AdHelper : Java.Lang.Object, ITalvivikAdListener
    {
        public event EventHandler OnAdClosed;

        public event EventHandler OnVideoCompleted;

        public AdHelper()
        {
            // Registration happens here, so callbacks can arrive as soon as the object exists.
            TalvivikAds.SetAdListener(this);
        }

        void ITalvivikAdListener.OnAdClosed(string adSpaceName)
        {
            // The null check covers the time when no screen is subscribed, because DeathAdScreen
            // detaches after its first callback.
            if (OnAdClosed != null)
            {
                OnAdClosed(this, new System.EventArgs());
            }
        }

        void ITalvivikAdListener.OnAdClicked(string adSpaceName)
        {
        }

        void ITalvivikAdListener.OnAdOpened(string adSpaceName)
        {
        }

        void ITalvivikAdListener.OnApplicationExit(string adSpaceName)
        {
        }

        void ITalvivikAdListener.OnRenderFailed(string adSpaceName)
        {
        }

        void ITalvivikAdListener.OnRendered(string adSpaceName)
        {
        }

        void ITalvivikAdListener.OnVideoCompleted(string adSpaceName)
        {
            if (OnVideoCompleted != null)
            {
                OnVideoCompleted(this, new System.EventArgs());
            }
        }

        bool ITalvivikAdListener.ShouldDisplayAd(string adSpaceName, TalvivikAdType type)
        {
            // Returning true lets every ad space and ad type be shown.
            return true;
        }

        void ITalvivikAdListener.SpaceDidFailToReceiveAd(string adSpaceName)
        {
        }

        void ITalvivikAdListener.SpaceDidReceiveAd(string adSpaceName)
        {
        }
    }
}
