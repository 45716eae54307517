/*
 * Fills the player profile dialog each time it is enabled, using the player chosen by
 * OnlineGame.instance.clickPlayerType, either local or remote. Any other value logs an error and
 * leaves the labels as they were. OnlineGame.instance must already be set.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;
namespace UI
{
    public class PlayerInfoDialog : MonoBehaviour
    {
        public Image portraitImage;
        public Text nameLb;
        public Text titleLb;
        public Text rankLb;
        public Text scoreLb;
        public Text winRateLb;
        public Text recordLb;
        void OnEnable()
        {
            switch (OnlineGame.instance.clickPlayerType)
            {
                case PlayerType.LocalPlayer:
                    setPlayerInfo(Client.ModPlayer.localPlayer);
                    break;
                case PlayerType.RemotePlayer:
                    setPlayerInfo(Client.ModPlayer.remotePlayer);
                    break;
                default:
                    Debug.LogError("PlayerInfoDialog 未知的玩家类型");
                    break;
            }
        }
        /// <summary>
        /// Each label is its value behind a fixed prefix; the win rate uses the "P1" percent
        /// format, so 0.625 shows as 62.5 % in the invariant culture.
        /// </summary>
        void setPlayerInfo(PlayerInfo pinfo)
        {
            portraitImage.sprite = AtlasManager.GetSprite("Atlas_Menu", pinfo.IconNum.ToString());
            nameLb.text = "昵称:" + pinfo.NickName;
            titleLb.text = "称号:" + pinfo.Designation;
            rankLb.text = "排名:" + pinfo.Rank.ToString();
            scoreLb.text = "分数:" + pinfo.Score.ToString();
            winRateLb.text = "胜率:" + pinfo.WinRate.ToString("P1");
            recordLb.text = "战绩:" + pinfo.Exploit;
        }
    }
}
