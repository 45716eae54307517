/*
 * Builds the unlock prompt on each enable with the cost from CalculateUnlockCost for
 * selectUnlockindex; UnlockInGame, set by BtnNextEndGame, picks the wording used when unlocking
 * the next level from the play screen.
 */
using GameClient;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UnlockEndgameDialog : MonoBehaviour
    {

        public Text tipLabel;
        private void OnEnable()
        {
            string str = string.Empty;
            if (UIInfo.UnlockInGame)
            {
                str = string.Format("下一关残局未解锁，是否花费{0}铜钱解锁残局?", Client.ModEndGame.CalculateUnlockCost(UIInfo.selectUnlockindex));
            }
            else
            {
                str = string.Format("未解锁,是否花费{0}铜钱解锁残局?", Client.ModEndGame.CalculateUnlockCost(UIInfo.selectUnlockindex));
            }
            tipLabel.text = str;
        }
    }
}
