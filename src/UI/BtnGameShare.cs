/*
 * Share button for the end-of-game screen. Online games delegate to the online dialog's share
 * routine. Other modes take a screenshot here: the banner ad is hidden, the old file is deleted, a
 * capture is requested, and a coroutine waits for the file before restoring the UI and handing the
 * image to the social plugin. An analytics event per game mode is logged after either path.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UI
{
    public class BtnGameShare : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointClick;
        }
        void OnPointClick(GameObject obj)
        {
            // Sharing runs before analytics, so the event is logged even though the capture
            // finishes asynchronously.
            if (GameClient.Client.ModGame.GameMode == GameClient.GAMEMODE.ONLINE)
            {
                OnlineGameOverDialog.instance.Share();
            }
            else
            {
                ScreenCaptureGameUI();
            }

            switch (GameClient.Client.ModGame.GameMode)
            {
                case GameClient.GAMEMODE.NONE:
                    break;
                case GameClient.GAMEMODE.PLAYER_AI:
                    GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_SG_Share);
                    break;
                case GameClient.GAMEMODE.PLAYER_PALYER:
                    GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_MG_Share);
                    break;
                case GameClient.GAMEMODE.ENDGAME:
                    GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_EG_Share);
                    break;
                case GameClient.GAMEMODE.ONLINE:
                    GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_OG_Share);
                    break;
                default:
                    break;
            }
        }

        public void ScreenCaptureGameUI()
        {
            GameClient.Client.ModAds.HideBanner();
            // The old file is deleted so that the File.Exists polling in RecoveryUI sees only the
            // new capture.
            File.Delete(Application.persistentDataPath + "/gameUI.png");
            Application.CaptureScreenshot("gameUI.png");
            StartCoroutine(RecoveryUI());
        }
        private System.Collections.IEnumerator RecoveryUI()
        {
            // Yielding an int waits one frame. CaptureScreenshot writes the file after rendering,
            // so the first check can never succeed in the same frame.
            yield return 1;
            int count = 0;
            while (!File.Exists(Application.persistentDataPath + "/gameUI.png"))
            {
                count++;
                // This gives up after about 100 extra frames and shares whatever path exists, even
                // if the file was never written.
                if (count <= 100)
                {
                    yield return 1;
                }
                else
                {
                    break;
                }
            }

            // The board is shown for 0.1 seconds, together with the restored banner, before the
            // share sheet opens.
            GameBoard.instance.Show();
            GameClient.Client.ModAds.ShowBanner();
            yield return new WaitForSeconds(0.1f);
            GameBoard.instance.Hide();
            GameClient.Client.ModPlugin.SocialPlugin.ShowImage(GameClient.Client.ModPlugin.SocialPlugin.GetShareText(),
                Application.persistentDataPath + "/gameUI.png");
        }
    }
}
