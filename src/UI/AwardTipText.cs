/*
 * Each time the object is enabled, fills its Text with the pending charge award count and then
 * resets that count to zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class AwardTipText : MonoBehaviour 
    {

        private Text rewardText;
        void Awake () 
        {
            rewardText = GetComponent<Text>();
        }
        void OnEnable()
        {
            rewardText.text = "恭喜你获得" + UIInfo.chargeAwardCount + "个铜钱奖励";
            UIInfo.chargeAwardCount = 0;
        }
    }
}
