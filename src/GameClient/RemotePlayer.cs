/*
 * Represents the opponent. init sets a nickname kept in local storage and a random avatar,
 * initRemotePlayer re-rolls only the avatar, and ClearPlayerInfo wipes the udid.
 */
using System;

namespace GameClient
{
	/// <summary>
    /// 远程玩家类
    /// </summary>
	public class RemotePlayer : PlayerInfo
	{
		public string REMOTE_PLAYER_NICKNAME = "remoteNickName";

		public RemotePlayer()
		{}

        public override void init()
        {
            initNickName();
            initIconNum();
        }

        /// <summary>
        /// On first use the default name is saved under REMOTE_PLAYER_NICKNAME, so later runs read
        /// it back.
        /// </summary>
        private void initNickName()
        {
            string temp = CommonUtil.GetString(REMOTE_PLAYER_NICKNAME, string.Empty);
            if (string.IsNullOrEmpty(temp))
            {
                temp = "罗小黑";
                CommonUtil.SetString(REMOTE_PLAYER_NICKNAME, temp);
            }
            NickName = temp;
        }

        private void initIconNum()
        {
            // This gives the same 1-to-6 range as the local player's icon, since the int
            // Random.Range excludes its upper bound.
            IconNum = UnityEngine.Mathf.RoundToInt(UnityEngine.Random.Range(1, 7));
        }

        public void initRemotePlayer()
        {
            initIconNum(); 
        }

        private void tryPutChess(int fromX, int fromY, int toX, int toY, int result)
        {
            // Forwards the source and target coordinates and the result value unchanged to
            // Client.ModNetWork.doPutChess.
            Client.ModNetWork.doPutChess(fromX, fromY, toX, toY, result);
        }

        public override void ClearPlayerInfo()
        {
            Udid = string.Empty;
        }
	}
}
