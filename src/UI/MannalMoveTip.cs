/*
 * Shows the tip text from ManualBoardManager's instance each time this object is enabled.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class MannalMoveTip : MonoBehaviour
    {
        public Text tip;

        void OnEnable()
        {
            tip.text = ManualBoardManager.instance.GetMannalTip();
        }

    }
}
