/*
 * Logs a pause analytics event on every enable and shows an interstitial ad unless ads are
 * removed. When an attached UIEffectDialog plays an open animation, the ad instead waits for that
 * animation to finish, through onDone.
 */
using UI;
using UnityEngine;

namespace UI
{
    public class PauseDialog : MonoBehaviour
    {
        /// <summary>
        /// True when the ad is deferred to OnDone. It is set once in Awake from the dialog's mode
        /// and openClass, so later changes to those settings are not seen.
        /// </summary>
        bool isAction = false;
        private void Awake()
        {
            UIEffectDialog effectDialog = GetComponent<UIEffectDialog>();
            if (effectDialog != null)
            {
                if (effectDialog.mode == BaseEffect.UIAnimationMode.Both ||
                     effectDialog.mode == BaseEffect.UIAnimationMode.Open)
                {
                    if (effectDialog.openClass != BaseEffect.UIAnimationClass.None)
                    {
                        effectDialog.onDone = OnDone;
                        isAction = true;
                    }
                }
            }
        }
        void OnEnable()
        {
            GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_PauseGame);
            // Without an open animation to wait for, the ad is shown immediately on enable.
            if (!isAction)
            {
                if (!GameClient.Client.ModAds.RemoveAds)
                {
                    GameClient.Client.ModAds.ShowInterStitial();
                }

            }
        }
        void Start()
        {

        }
        void OnDone()
        {
            if (!GameClient.Client.ModAds.RemoveAds)
            {
                GameClient.Client.ModAds.ShowInterStitial();
            }
        }
    }
}
