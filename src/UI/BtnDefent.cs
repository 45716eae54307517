/*
 * Opens the Defent dialog and logs an analytics event when clicked during a started online game;
 * EnableBtn toggles interactivity, outline and text colour as one state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using GameClient;

namespace UI
{
	public class BtnDefent : MonoBehaviour , IPointerClickHandler{

		Button btn;
		Outline outline;
		Text text;
		
		void Start(){
			btn = this.GetComponent<Button>();
			outline = this.GetComponent<Outline>();
			text = this.GetComponent<Text>();
		}
		public void EnableBtn(bool isEnable)
		{
			btn.interactable = isEnable;
				// Turning the behaviour off also stops pointer clicks from reaching
				// OnPointerClick.
				enabled = isEnable;
			outline.enabled = isEnable;
			if(isEnable)
				text.color = Color.black;
			else
				text.color = Color.white;
		}
		public void OnPointerClick(PointerEventData data)
		{
			// Clicks before the game has started do nothing.
			if(OnlineGame.instance.IsGameStarted)
				{
					MainUIController.Instance.Show(DialogType.Defent);
					GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_OG_Defeat);
			}
		}
	}
}
