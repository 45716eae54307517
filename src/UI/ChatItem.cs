/*
 * Holds one chat phrase: its label text and its index in the chat list, both filled in by
 * SetChatInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI
{
	public class ChatItem : MonoBehaviour {

		public Text chatLabel;
		public int chatIndex;

		void Start () {

		}

		public void SetChatInfo(string info , int index){
			chatLabel.text = info;
			chatIndex = index;
		}
	}
}
