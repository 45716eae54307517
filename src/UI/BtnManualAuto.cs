/*
 * Toggle for auto-play on the manual board: each click flips isAuto, swaps the caption and starts
 * or stops ManualBoardManager's auto-play. Start caches the Button, Outline and Text on the same
 * object, so the other methods need Start to have run.
 */
using UnityEngine;
using GameClient;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI
{
    public class BtnManualAuto : MonoBehaviour , IPointerClickHandler
    {
        bool isAuto;
        Button btn;
        Outline outline;
        Text text;

		// Use this for initialization
		void Start()
        {
            btn = GetComponent<Button>();
            outline = GetComponent<Outline>();
            text = GetComponent<Text>();
            isAuto = false;
        }

        /// <summary>
        /// Disabling this component as well as the Button stops its click handling; the caption
        /// turns white when disabled and black when enabled.
        /// </summary>
        public void EnableBtn(bool isEnable)
        {
            btn.interactable = isEnable;
            this.enabled = isEnable;
            outline.enabled = isEnable;
            if (isEnable)
            {
                text.color = Color.black;
            }
            else
            {
                text.color = Color.white;
            }
        }

        /// <summary>
        /// Changes only the flag and caption; the board itself is started in OnPointerClick.
        /// </summary>
        public void AutoPlay()
        {
            isAuto = true;
            text.text = "停止";
        }

        public void StopAutoPlay()
        {
            isAuto = false;
            text.text = "自动";
        }

        public void OnPointerClick(PointerEventData go)
        {
            if (!isAuto)
            {
                AutoPlay();
                ManualBoardManager.instance.AutoPlay();
            }
            else
            {
                StopAutoPlay();
                ManualBoardManager.instance.StopAutoPlay();
            }
        }

        public bool IsAuto
        {
            get
            {
                return isAuto;
            }
        }
    }
}
