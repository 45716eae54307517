/*
 * Fills in the local player's identity on init: a persisted unique id, a nickname taken from the
 * device model, and a random avatar number.
 */
using System;
using UnityEngine;

namespace GameClient
{
    public class LocalPlayer : PlayerInfo
    {
        public LocalPlayer() { }
        public override void init()
        {
            initUdid();
            initNickName();
            initIconNum();
        }

        private void initUdid()
        {
            // The id is read from local storage first and only generated when absent, then saved,
            // so it stays the same across runs.
            string temp = CommonUtil.GetString(LOCAL_PLAYER_UDID, string.Empty);
            if (string.IsNullOrEmpty(temp))
            {
                string openUDID = Client.ModPlugin.CommonPluginManger.GetOpenUDID();
                if (!string.IsNullOrEmpty(openUDID))
                {
                    temp = openUDID;
                }
                else
                {
                    temp = SystemInfo.deviceUniqueIdentifier;
                }
                CommonUtil.SetString(LOCAL_PLAYER_UDID, temp);
            }

            Udid = temp;
        }

        private void initNickName()
        {
            string name = string.Empty;
            name = SystemInfo.deviceModel;

            // Drops everything up to the first space, so 'Brand ModelX' becomes 'ModelX'. With no
            // space, IndexOf gives -1 and Substring(0) keeps the whole string.
            int index = name.IndexOf(" ");
            name = name.Substring(index + 1);
            NickName = name;
        }

        private void initIconNum()
        {
            // The int overload of Random.Range excludes 7, so IconNum is 1 to 6 and RoundToInt
            // changes nothing.
            IconNum = Mathf.RoundToInt(UnityEngine.Random.Range(1, 7));
        }

        public void InitLocalPlayer()
        {
        }

        public override void ClearPlayerInfo()
        {
        }
    }
}
