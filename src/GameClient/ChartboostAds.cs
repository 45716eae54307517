/*
 * A MonoBehaviour exposing init, cache and show calls for interstitials and videos.
 * HasInterstitial and HasRewordedVideo both return false, so any caller that gates a show on them
 * never shows from here.
 */
using UnityEngine;
using GameClient;
using Frankfort.Threading;

namespace GameClient
{
    public class ChartboostAds : MonoBehaviour
    {
        public void InitData()
        {
        }

        public void ShowInterstitial()
        {
        }

        public void CacheInterstitial()
        {
        }

        public void ShowVideo()
        {
        }

        public void CacheVideo()
        {
        }

        public bool HasInterstitial
        {
            get
            {
                return false;
            }
        }

        public bool HasRewordedVideo
        {
            get
            {
                return false;
            }
        }
    }
}
