/*
 * Undo button for the board: a click asks ChessBoardManager to retract a move, and
 * UndoCountChange, which EndGame subscribes to the manager's undo event, shows the remaining count
 * and enables or greys the button.
 */
using GameClient;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class BtnUndo : MonoBehaviour, IPointerClickHandler
    {

        public Text undoCount;
        Button btn;
        Outline outline;
        Text text;
        public GameObject undoObj;
		// Use this for initialization
		void Awake () {
            btn = GetComponent<Button>();
            outline = GetComponent<Outline>();
            text = GetComponent<Text>();
        }

        public void EnableBtn(bool isEnable)
        {
            // Components are fetched lazily here too because this can be called before Awake has
            // run.
            if (btn == null)
            {
                btn = GetComponent<Button>();
            }
            btn.interactable = isEnable;
            // Disabling the component also stops it from receiving the click.
            this.enabled = isEnable;
            if (outline == null)
            {
                outline = GetComponent<Outline>();
            }
            outline.enabled = isEnable;
            if(text == null)
            {
                text = GetComponent<Text>();
            }
            if (isEnable)
            {
                text.color = Color.black;
            }
            else
            {
                text.color = Color.white;
            }
        }

        public void OnPointerClick(PointerEventData obj)
        {
			// Undo must be allowed and the board must accept an operation at that moment.
			if (ChessBoardManager.instance.UndoEnable && ChessBoardManager.instance.CanOperation)
            {
                ChessBoardManager.instance.Retract();
			}
        }

        public void UndoCountChange(int count)
        {
            undoCount.text = count.ToString();
            // The enabled state comes from the manager's UndoEnable, not from count.
            EnableBtn(ChessBoardManager.instance.UndoEnable);
        }
    }
}
