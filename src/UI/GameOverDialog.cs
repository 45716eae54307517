/*
 * End-of-game dialog for offline modes. Each time it is enabled it sizes the panel for the
 * optional video tip and reward row, chooses which button group to show, and sets the result title
 * and its colour from gameStatu and the local player's piece colour. For player-versus-AI games it
 * also updates the persisted win, loss, draw and score totals and reports them. Awake decides
 * whether the interstitial ad is shown immediately on enable or deferred to the open animation's
 * completion callback. ReloadUI is called after a rewards video to shrink the panel back without
 * the tip row.
 */
using DG.Tweening;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class GameOverDialog : MonoBehaviour
    {
        /// <summary>
        /// The last-awakened instance, used by BtnGameOverWatchVideo to call ReloadUI.
        /// </summary>
        public static GameOverDialog instance;
        public Image backGround;
        public Text titleText;
        public Text rewordCount;
        public Text videoTip;
        public GameObject btnGroup0;
        public GameObject btnGroup1;
        /// <summary>
        /// Set to true when an open animation will call OnDone, so that OnEnable skips the
        /// interstitial and it appears only once.
        /// </summary>
        private bool isAction = false;
        void Awake()
        {
            instance = this;
            UIEffectDialog uiEffectDialog = gameObject.GetComponent<UIEffectDialog>();
            if (uiEffectDialog != null)
            {
                if (uiEffectDialog.mode == BaseEffect.UIAnimationMode.Both || uiEffectDialog.mode == BaseEffect.UIAnimationMode.Open)
                {
                    // The base effect class is treated as no animation, so no callback is hooked
                    // and the ad stays in OnEnable.
                    if (uiEffectDialog.openClass != UIEffectClass.UIEffectClassBase)
                    {
                        uiEffectDialog.onDone = OnDone;
                        isAction = true;
                    }
                }
            }
        }

        void OnEnable()
        {
            // The video tip row adds 100 to the panel height.
            float videoTipHeigth = 0f;
            if (GameClient.Client.ModAds.IsVideoReady())
            {
                videoTipHeigth = 100f;
                videoTip.text = "观看视频领取1600个铜钱奖励";
                videoTip.gameObject.SetActive(true);
            }
            else
            {
                videoTip.gameObject.SetActive(false);
            }
            if (GameClient.Client.ModGame.GameMode == GameClient.GAMEMODE.PLAYER_PALYER ||
                (GameClient.Client.ModGame.GameMode == GameClient.GAMEMODE.ENDGAME && UIInfo.isFirstPassEndGame != true))
            {
                // Panels with no reward row are 400 tall, and 500 with one. For example, a
                // player-versus-AI game with a video ready is 500 + 100 = 600 tall.
                backGround.rectTransform.sizeDelta = new Vector2(backGround.rectTransform.sizeDelta.x, 400 + videoTipHeigth);
                rewordCount.gameObject.SetActive(false);
            }
            else
            {
                backGround.rectTransform.sizeDelta = new Vector2(backGround.rectTransform.sizeDelta.x, 500 + videoTipHeigth);
                rewordCount.gameObject.SetActive(true);
                rewordCount.text = UIInfo.rewardCount.ToString();
            }

            // Only an end-game win shows the second button group, which holds BtnGameOverNext.
            if (GameClient.Client.ModGame.GameMode == GameClient.GAMEMODE.ENDGAME && GameClient.Client.ModGame.gameStatu == GameClient.GAMESTATU.RESULT_WIN)
            {
                btnGroup0.SetActive(false);
                btnGroup1.SetActive(true);
            }
            else
            {
                btnGroup0.SetActive(true);
                btnGroup1.SetActive(false);
            }
            var outline = titleText.gameObject.GetComponent<Outline>();
            outline.enabled = false;
            switch (GameClient.Client.ModGame.gameStatu)
            {
                case GameClient.GAMESTATU.RESULT_UNKNOWN:

                    break;
                case GameClient.GAMESTATU.RESULT_WIN:
                    // The title names the winning side, so a win by the local red player and a
                    // loss by the local black player both produce the red-wins title.
                    if (GameClient.Client.ModPlayer.localPlayer.ChessColor == GameClient.ServerInfoData.REDCHESS)
                    {
                        titleText.color = new Color(0.5019608f, 0.003921569f, 0.003921569f);
                        titleText.text = "红方胜";
                    }
                    else
                    {
                        titleText.color = new Color(0f, 0f, 0f);
                        titleText.text = "黑方胜";
                    }

                    break;
                case GameClient.GAMESTATU.RESULT_LOSS:
                    if (GameClient.Client.ModPlayer.localPlayer.ChessColor != GameClient.ServerInfoData.REDCHESS)
                    {
                        titleText.color = new Color(0.5019608f, 0.003921569f, 0.003921569f);
                        titleText.text = "红方胜";
                    }
                    else
                    {
                        titleText.color = new Color(0f, 0f, 0f);
                        titleText.text = "黑方胜";
                    }
                    break;
                case GameClient.GAMESTATU.RESULT_DRAW:
                    titleText.text = "和棋";
                    titleText.color = new Color(1, 1, 1);
                    outline.enabled = true;
                    outline.effectColor = Color.black;
                    break;
                default:
                    titleText.text = "平局";
                    break;
            }

            // Only when no open animation will fire OnDone is the interstitial shown here.
            if (!isAction && !GameClient.Client.ModAds.RemoveAds)
            {
                GameClient.Client.ModAds.ShowInterStitial();
            }

            //只计算玩家对战AI的分数
            if (GameClient.Client.ModGame.GameMode == GameClient.GAMEMODE.PLAYER_AI)
            {
                int TotalScore = CommonUtil.GetInt("TotalScore", 0);
                int TotalWin = CommonUtil.GetInt("TotalWin", 0);
                int TotalFail = CommonUtil.GetInt("TotalFail", 0);
                int TotalTie = CommonUtil.GetInt("TotalTie", 0);
                int ScoreTemp = 0;
                // Each branch reads the previous total, increments it and writes it back right
                // away, so every enable of the dialog counts the game again.
                switch (GameClient.Client.ModGame.gameStatu)
                {
                    case GameClient.GAMESTATU.RESULT_UNKNOWN:
                        break;
                    case GameClient.GAMESTATU.RESULT_WIN:
                        {
                            TotalWin++;
                            CommonUtil.SetInt("TotalWin", TotalWin);
                            // Score is calculated only for wins and draws. Losses and unknown
                            // results leave ScoreTemp at 0 and add nothing.
                            ScoreTemp = GameClient.Client.ModGame.calculationTotalScore();

                            GameClient.Client.ModGame.ReportAchievement(TotalWin);
                            GameClient.Client.ModGame.saveAchievement();
                        }
                        break;
                    case GameClient.GAMESTATU.RESULT_LOSS:
                        TotalFail++;
                        CommonUtil.SetInt("TotalFail", TotalFail);
                        break;
                    case GameClient.GAMESTATU.RESULT_DRAW:
                        TotalTie++;
                        CommonUtil.SetInt("TotalTie", TotalTie);
                        ScoreTemp = GameClient.Client.ModGame.calculationTotalScore();
                        break;
                    default:
                        break;
                }

                // Zero or negative results are never added, so TotalScore cannot decrease here.
                if (ScoreTemp > 0)
                {
                    TotalScore += ScoreTemp;
                    CommonUtil.SetInt("TotalScore", TotalScore);
                }
                // Reported for every result, including an unknown one, using the totals as they
                // are now.
                GameClient.Client.ModGame.ReportScore(TotalScore, TotalWin, TotalFail, TotalTie);
            }
        }
        void Start()
        {
        }
        /// <summary>
        /// Completion callback of the open animation, wired in Awake.
        /// </summary>
        void OnDone()
        {
            if (!GameClient.Client.ModAds.RemoveAds)
            {
                GameClient.Client.ModAds.ShowInterStitial();
            }
        }

        /// <summary>
        /// Repeats the panel sizing from OnEnable with no video tip height, since after a video the
        /// tip row is gone.
        /// </summary>
        public void ReloadUI()
        {
            if (GameClient.Client.ModGame.GameMode == GameClient.GAMEMODE.PLAYER_PALYER ||
                 (GameClient.Client.ModGame.GameMode == GameClient.GAMEMODE.ENDGAME && UIInfo.isFirstPassEndGame != true))
            {
                backGround.rectTransform.sizeDelta = new Vector2(backGround.rectTransform.sizeDelta.x, 400);
                rewordCount.gameObject.SetActive(false);
            }
            else
            {
                backGround.rectTransform.sizeDelta = new Vector2(backGround.rectTransform.sizeDelta.x, 500);
                rewordCount.gameObject.SetActive(true);
                rewordCount.text = UIInfo.rewardCount.ToString();
            }
        }

    }
}
