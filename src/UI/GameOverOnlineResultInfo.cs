/*
 * Shows one player's row on the online game-over screen, with avatar, name, score change, current
 * score, rank and an optional tag for the result reason. The playerType field selects whether the
 * local or the remote player's data is read. Everything is refreshed on enable. The online dialog
 * can refresh just the rank later through UpdateRankData, for example when rank data arrives after
 * the dialog is shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class GameOverOnlineResultInfo : MonoBehaviour
    {
        /// <summary>
        /// Chooses the data source. A value other than LocalPlayer or RemotePlayer leaves every
        /// field unchanged.
        /// </summary>
        public PlayerType playerType;

        public Image icon;//头像
        public Text playerName;//默认名称
        public Text resoultScore;//计算分数
        public Text score;//个人详细积分（玩家当前积分）
        public Text rank;//排名
        public Image reasonImage;//失败和胜利及一些原因
        void OnEnable()
        {
            if (playerType == PlayerType.LocalPlayer)
            {
                // The avatar sprite name is the player's icon number as text.
                icon.sprite = AtlasManager.GetSprite("Atlas_Menu", GameClient.Client.ModPlayer.localPlayer.IconNum.ToString());
                playerName.text = GameClient.Client.ModPlayer.localPlayer.NickName.ToString();
                resoultScore.text = GameClient.Client.ModPlayer.localPlayer.ResultScore.ToString();
                score.text = "积分:" + GameClient.Client.ModPlayer.localPlayer.Score.ToString();
                rank.text = "排名：" + GameClient.Client.ModPlayer.localPlayer.Rank.ToString();
            }
            else if (playerType == PlayerType.RemotePlayer)
            {
                icon.sprite = AtlasManager.GetSprite("Atlas_Menu", GameClient.Client.ModPlayer.remotePlayer.IconNum.ToString());
                playerName.text = GameClient.Client.ModPlayer.remotePlayer.NickName.ToString();
                resoultScore.text = GameClient.Client.ModPlayer.remotePlayer.ResultScore.ToString();
                score.text = "积分:" + GameClient.Client.ModPlayer.remotePlayer.Score.ToString();
                rank.text = "排名：" + GameClient.Client.ModPlayer.remotePlayer.Rank.ToString();
            }

            SetReason();
        }

        void Start()
        {
        }

        /// <summary>
        /// Updates only the rank label and leaves the other fields as they were set in OnEnable.
        /// </summary>
        public void UpdateRankData()
        {

            if (playerType == PlayerType.LocalPlayer)
            {
                rank.text = "排名：" + GameClient.Client.ModPlayer.localPlayer.Rank.ToString();
            }
            else if (playerType == PlayerType.RemotePlayer)
            {
                rank.text = "排名：" + GameClient.Client.ModPlayer.remotePlayer.Rank.ToString();
            }
        }

        /// <summary>
        /// The tags are checked in a fixed order: timeout before running away before defeat. A
        /// player flagged both as timed out and as defeated shows only the timeout tag.
        /// </summary>
        public void SetReason()
        {

            if (playerType == PlayerType.LocalPlayer)
            {
                if (GameClient.Client.ModPlayer.localPlayer.TimeOut)
                {
                    reasonImage.sprite = AtlasManager.GetSprite("Atlas_Dialog", "timeout_tag");
                    reasonImage.gameObject.SetActive(true);
                }
                else if (GameClient.Client.ModPlayer.localPlayer.IsRunAway)
                {
                    reasonImage.sprite = AtlasManager.GetSprite("Atlas_Dialog", "runaway_tag");
                    reasonImage.gameObject.SetActive(true);
                }
                else if (GameClient.Client.ModPlayer.localPlayer.IsDefeat)
                {
                    reasonImage.sprite = AtlasManager.GetSprite("Atlas_Dialog", "defeat_tag");
                    reasonImage.gameObject.SetActive(true);
                }
                else
                {
                    // The image is hidden when no reason applies, so a tag from an earlier game
                    // does not stay on screen.
                    reasonImage.gameObject.SetActive(false);
                }
            }
            else if (playerType == PlayerType.RemotePlayer)
            {
                if (GameClient.Client.ModPlayer.remotePlayer.TimeOut)
                {
                    reasonImage.sprite = AtlasManager.GetSprite("Atlas_Dialog", "timeout_tag");
                    reasonImage.gameObject.SetActive(true);
                }
                else if (GameClient.Client.ModPlayer.remotePlayer.IsRunAway)
                {
                    reasonImage.sprite = AtlasManager.GetSprite("Atlas_Dialog", "runaway_tag");
                    reasonImage.gameObject.SetActive(true);
                }
                else if (GameClient.Client.ModPlayer.remotePlayer.IsDefeat)
                {
                    reasonImage.sprite = AtlasManager.GetSprite("Atlas_Dialog", "defeat_tag");
                    reasonImage.gameObject.SetActive(true);
                }
                else
                {
                    reasonImage.gameObject.SetActive(false);
                }
            }
        }
    }
}
