/*
 * Sends the phrase held by the ChatItem on this same GameObject, shows it locally, closes the
 * dialog and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI
{
	public class BtnOnlineChat : MonoBehaviour , IPointerClickHandler{

		private ChatItem chatItem;
		// Use this for initialization
		void Start () {
			chatItem = this.GetComponent<ChatItem>();
		}
		
		public void OnPointerClick(PointerEventData pdata)
		{
			OnlineGame.instance.tryChat(chatItem.chatIndex);
			OnlineGame.instance.DealChat(true, chatItem.chatIndex);
			MainUIController.Instance.CloseDialogButton();
			// The event id is offset by chatIndex + 1, so the first phrase (index 0) reports
			// Btn_OG_Chat_Index + 1.
			GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_OG_Chat_Index + (chatItem.chatIndex + 1));
		}
		
	}
}
