/*
 * Displays one player's portrait, name, pulsing icon and a temporary chat bubble; SetChatInfo
 * shows the bubble and a coroutine hides it after 3 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

namespace UI
{
	public class GamePlayerInfo: MonoBehaviour {

		Image portraitImage;
		public Image cCIcon;
		public Text nameLabel;
		public GameObject chatBackground;
		public Text chatInfoLabel;

		/// <summary>
		/// Handle to the running hide timer, kept so a newer message can cancel it.
		/// </summary>
		Coroutine showChat;

		void Awake(){
			showChat = null;
			portraitImage = this.GetComponent<Image>();
		}

		// Use this for initialization
		void Start () {
		}

		public void SetPortraitImage(Sprite sprite){
			portraitImage.sprite = sprite;
		}

		public void SetCCIon(Sprite sprite){
			cCIcon.sprite = sprite;
		}

		public void SetCCIconShow(bool show){
			cCIcon.gameObject.SetActive(show);
		}

		public void SetCCIconAction(bool showAction){
			if(showAction){
				// Fades the icon to 0.5 alpha over 1 s and back, looping until stopped.
				cCIcon.DOFade(0.5f, 1).SetLoops(-1, LoopType.Yoyo);
			}else{
				// Kill the loop first, then snap alpha back to 1 instantly.
				cCIcon.DOKill();
				cCIcon.DOFade(1f, 0).SetAutoKill(false);
			}
		}

		public void SetName(string playerName){
			nameLabel.text = playerName;
		}

		public void SetChatInfo(string chatInfo){
			chatBackground.SetActive(true);
			chatInfoLabel.text = chatInfo;

			// Without this, an older timer would hide a newer message early: messages at 0 s and 2
			// s now hide at 5 s, not 3 s.
			if(showChat != null){
				StopCoroutine(showChat);
			}
			showChat = StartCoroutine(ShowChat());
		}
		
		IEnumerator ShowChat(){
			yield return new WaitForSeconds(3);
			chatBackground.SetActive(false);
			yield return 0;
		}
		
	}
}
