/*
 * Shows the total and per-move clocks for both players as mm:ss text. UpdateTimer reads the
 * current values from the local and remote player objects, ResetTimer zeroes all four labels, and
 * the two Clear methods zero a single player's move clock, for example when a turn passes.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

namespace UI
{
    public class TimeBoard : MonoBehaviour
    {

        public Text lpSetTime;
        public Text lpStepTime;
        public Text rpSetTime;
        public Text rpStepTime;
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private float timer = 0;
        void Start()
        {
            lpSetTime.text = "00:00";
            lpStepTime.text = "00:00";
            rpSetTime.text = "00:00";
            rpStepTime.text = "00:00";
        }
        public void UpdateTimer()
        {
            // Minutes come from division by 60 and seconds from the remainder by 60. A
            // whole-second count of 125 shows "02:05".
            lpSetTime.text = string.Format("{0:00}:{1:00}", GameClient.Client.ModPlayer.localPlayer.SetTime / 60, GameClient.Client.ModPlayer.localPlayer.SetTime % 60);
            lpStepTime.text = string.Format("{0:00}:{1:00}", GameClient.Client.ModPlayer.localPlayer.StepTime / 60, GameClient.Client.ModPlayer.localPlayer.StepTime % 60);
            rpSetTime.text = string.Format("{0:00}:{1:00}", GameClient.Client.ModPlayer.remotePlayer.SetTime / 60, GameClient.Client.ModPlayer.remotePlayer.SetTime % 60);
            rpStepTime.text = string.Format("{0:00}:{1:00}", GameClient.Client.ModPlayer.remotePlayer.StepTime / 60, GameClient.Client.ModPlayer.remotePlayer.StepTime % 60);
        }
        public void ResetTimer()
        {
            lpSetTime.text = string.Format("{0:00}:{1:00}", 0, 0);
            lpStepTime.text = string.Format("{0:00}:{1:00}", 0, 0);
            rpSetTime.text = string.Format("{0:00}:{1:00}", 0, 0);
            rpStepTime.text = string.Format("{0:00}:{1:00}", 0, 0);
        }

        /// <summary>
        /// Only the move clock is cleared; the player's total clock keeps its value.
        /// </summary>
        public void ClearLocalPlayerStepTime()
        {
            lpStepTime.text = string.Format("{0:00}:{1:00}", 0, 0);
        }
        public void ClearRemotePlayerStepTime()
        {
            rpStepTime.text = string.Format("{0:00}:{1:00}", 0, 0);
        }


    }
}
