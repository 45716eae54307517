/*
 * Back-step button for the manual board: a click asks ManualBoardManager to step back and ignores
 * further clicks until the completion callback, Finish, runs. The button starts disabled.
 */
using GameClient;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class BtnManualBack : MonoBehaviour, IPointerClickHandler {
        Button btn;
        Outline outline;
        Text text;
        bool isFinish = true;
        // Use this for initialization
        void Start()
        {
            isFinish = true;
            btn = GetComponent<Button>();
            outline = GetComponent<Outline>();
            text = GetComponent<Text>();
            EnableBtn(false);
        }

        public void EnableBtn(bool isEnable)
        {
            btn.interactable = isEnable;
            // Enabling or disabling also clears a pending step, so the next click is accepted even
            // if Finish never ran.
            isFinish = true;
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

        public void OnPointerClick(PointerEventData go)
        {
            if (isFinish)
            {
                // Set before calling Back so a click arriving during the step is dropped.
                isFinish = false;
                ManualBoardManager.instance.Back(Finish);
            }
        }

        void Finish()
        {
            isFinish = true;
        }
    }
}
