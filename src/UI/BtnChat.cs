/*
 * Opens the chat dialog when clicked during a started online game, plays the click sound and logs
 * an analytics event; EnableBtn switches its look and clickability together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI
{
	public class BtnChat : MonoBehaviour, IPointerClickHandler {
		
		
		/// <summary>
		/// Cached in Start from this same GameObject; EnableBtn dereferences them, so it must not
		/// be called before Start has run.
		/// </summary>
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
			// Disabling this behaviour also stops the EventSystem from delivering OnPointerClick
			// to it.
			enabled = isEnable;
			outline.enabled = isEnable;
			if(isEnable)
				text.color = Color.black;
			else
				text.color = Color.white;
		}
		
		public void OnPointerClick(PointerEventData eventData)
		{
			if (OnlineGame.instance.IsGameStarted)
			{
				AudioController.Instance.SetAudio (AudioName.Audio_BtnClick, AudioState.Play);
				MainUIController.Instance.Show(DialogType.Chat);
				GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_OG_Chat);
			}
		}
	}
}
