/*
 * Fills the update prompt on each enable; the number of new levels appears only when
 * newLevelsCount is above 0, otherwise a general message is shown.
 */
using GameClient;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class QiPuUpdateDialog : MonoBehaviour
    {
        public Text tipText;
        private void OnEnable()
        {
            if (Client.ModEndGame.newLevelsCount <= 0)
            {
                tipText.text = "1检测到服务器新增部分残局关卡,点击确定后更新";
            }
            else
            {
                tipText.text = "1.检测到服务器新增" + Client.ModEndGame.newLevelsCount + "关残局，点击确定后更新";
            }
        }
        // Use this for initialization
        void Start()
        {

        }
    }
}
