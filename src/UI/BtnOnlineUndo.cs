/*
 * Lets a player in a started online game open the undo request dialog, shows the undo count, and
 * keeps the button's enabled look in step with ChessBoardManager.UndoEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using GameClient;

namespace UI
{
	public class BtnOnlineUndo : MonoBehaviour , IPointerClickHandler{

		Button btn;
		Outline outline;
		Text text;
		public Text undoCount;
		
		void Start(){
			btn = this.GetComponent<Button>();
			outline = this.GetComponent<Outline>();
			text = this.GetComponent<Text>();
		}
		public void EnableBtn(bool isEnable)
		{
			// Components are fetched lazily here so EnableBtn also works when called before Start,
			// for example from UndoCountChange.
			if(btn == null){
				btn = this.GetComponent<Button>();
			}
			btn.interactable = isEnable;
			enabled = isEnable;
			
			if(outline == null){
				outline = this.GetComponent<Outline>();
			}
			outline.enabled = isEnable;
			
			if(text == null){
				text = this.GetComponent<Text>();
			}
			if(isEnable)
				text.color = Color.black;
			else
				text.color = Color.white;
		}
		
		public void OnPointerClick(PointerEventData eventData)
		{
			// Both checks must pass: the game must be running and ChessBoardManager must still
			// allow an undo.
			if (OnlineGame.instance.IsGameStarted&&ChessBoardManager.instance.UndoEnable)
			{
				MainUIController.Instance.Show(DialogType.OnlineRequestUndo);
				GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_OG_Undo);
			}
		}
		
		public void UndoCountChange(int count){
			undoCount.text = count.ToString();
			// The enabled state comes from UndoEnable, not from count, so a count of 0 disables
			// the button only if UndoEnable is false.
			EnableBtn(ChessBoardManager.instance.UndoEnable);
		}
	}
}
