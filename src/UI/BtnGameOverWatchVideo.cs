/*
 * Rewards-video button on the game-over dialog: when a video is ready it plays it, hides the
 * button group and relayouts the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class BtnGameOverWatchVideo : MonoBehaviour
    {

        public GameObject parentObj;

        // Use this for initialization
        void Start()
        {
            EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointClick;
        }

        void OnPointClick(GameObject obj)
        {
            // When no video is ready the click does nothing; the button stays visible.
            if (GameClient.Client.ModAds.IsVideoReady())
            {
                GameClient.Client.ModAds.ShowVideo();
                parentObj.SetActive(false);
                GameOverDialog.instance.ReloadUI();
            }
        }
    }
}
