/*
 * Game-over dialog for online matches. On enable it shows the background, sets a win, draw or loss
 * headline with matching colours, and shows an interstitial ad unless an open animation will
 * trigger it later through OnDone. It forwards rank refreshes to the two player rows. Its Share
 * path hides the dialog, banner and dimming layer, captures the screen, polls for the file over
 * later frames, then restores the UI and passes the image to the social plugin.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
namespace UI
{
    public class OnlineGameOverDialog : MonoBehaviour
    {
        public static OnlineGameOverDialog instance;

        public Text gameResultLabel; //游戏结果
        public Outline gameResultOutline;

        public GameOverOnlineResultInfo localResultInfo;
        public GameOverOnlineResultInfo remoteResultInfo;

        public GameObject backGroundObj;
        /// <summary>
        /// True when an open animation will call OnDone. It keeps OnEnable from showing a second
        /// interstitial.
        /// </summary>
        private bool isAction = false;
        void Awake()
        {
            UIEffectDialog uiEffectDialog = gameObject.GetComponent<UIEffectDialog>();
            if (uiEffectDialog != null)
            {
                if (uiEffectDialog.mode == BaseEffect.UIAnimationMode.Both || uiEffectDialog.mode == BaseEffect.UIAnimationMode.Open)
                {
                    if (uiEffectDialog.openClass != UIEffectClass.UIEffectClassBase)
                    {
                        uiEffectDialog.onDone = OnDone;
                        isAction = true;
                    }
                }
            }
            instance = this;
        }

        void OnEnable()
        {
            Show();
            // IsWin is checked before IsTie, so if both are set the dialog shows the win.
            if (OnlineGame.instance.IsWin)
            {
                gameResultLabel.text = "获胜";
                // These are byte-style RGBA values divided by 255 so they fall in the 0 to 1 range
                // that Color expects.
                gameResultLabel.color = new Color(244f / 255f, 230f / 255f, 60f / 255f, 255f / 255f);
                gameResultOutline.effectColor = new Color(244f / 255f, 15f / 255f, 42f / 255f, 128f / 255f);
            }
            else if (OnlineGame.instance.IsTie)
            {
                gameResultLabel.text = "和棋";
                gameResultLabel.color = new Color(0f, 0f, 0f, 255f / 255f);
                gameResultOutline.effectColor = new Color(254f / 255, 223f / 255f, 168f / 255f, 255f / 255f);
            }
            else
            {
                gameResultLabel.text = "败北";
                gameResultLabel.color = new Color(1f, 1f, 1f, 1f);
                gameResultOutline.effectColor = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
            }
            if (!isAction && !GameClient.Client.ModAds.RemoveAds)
            {
                GameClient.Client.ModAds.ShowInterStitial();
            }
        }

        void Start()
        {
        }

        /// <summary>
        /// Rank data can arrive after the dialog is shown, so these methods refresh the rank label
        /// alone.
        /// </summary>
        public void UpdateLocalRank()
        {
            localResultInfo.UpdateRankData();
        }


        public void UpdateRemotelRank()
        {
            remoteResultInfo.UpdateRankData();
        }


        //动画完成打开插屏
        public void OnDone()
        {
            if (!GameClient.Client.ModAds.RemoveAds)
            {
                GameClient.Client.ModAds.ShowInterStitial();
            }
        }

        public void Show()
        {
            backGroundObj.SetActive(true);
        }

        public void Hide()
        {
            backGroundObj.SetActive(false);
        }

        public void Share()
        {
            ScreenCaptureTur("gameUI.png");
        }

        //截屏分享
        public void ScreenCaptureTur(string imageName)
        {
            // The dialog, banner and black backdrop are hidden so that the screenshot shows only
            // the board beneath.
            Hide();
            GameClient.Client.ModAds.HideBanner();
            DialogBlackBG.instance.Hide();
            File.Delete(Application.persistentDataPath + "/" + imageName);
            Application.CaptureScreenshot(imageName);
            StartCoroutine(RecoveryUI());
        }

        private IEnumerator RecoveryUI()
        {
            yield return 1;
            int count = 0;
            // This waits up to about 100 frames for the capture file, then continues whether or
            // not the file appeared.
            while (!File.Exists(Application.persistentDataPath + "/gameUI.png"))
            {
                count++;
                if (count <= 100)
                {
                    yield return 1;
                }
                else
                {
                    break;
                }
            }

            // Everything hidden before the capture is restored here. The board is shown for 0.1
            // seconds before the share sheet opens.
            GameBoard.instance.Show();
            Show();
            GameClient.Client.ModAds.ShowBanner();
            DialogBlackBG.instance.Show();
            yield return new WaitForSeconds(0.1f);
            GameBoard.instance.Hide();
            GameClient.Client.ModPlugin.SocialPlugin.ShowImage(GameClient.Client.ModPlugin.SocialPlugin.GetShareText(),
                Application.persistentDataPath + "/gameUI.png");
        }
    }
}
