/*
 * Jumps the manual board back to its first position on click, and starts out disabled because
 * Start calls EnableBtn(false) right after caching the Button, Outline and Text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameClient;
using DG.Tweening;

namespace UI
{
	public class BtnManualBegin : MonoBehaviour, IPointerClickHandler {
		
		
		Button btn;
		Outline outline;
		Text text;
		
		void Start(){
			btn = this.GetComponent<Button>();
			outline = this.GetComponent<Outline>();
			text = this.GetComponent<Text>();
			EnableBtn(false);
		}
		/// <summary>
		/// Enabled means black text with an outline; disabled means white text without one.
		/// </summary>
		public void EnableBtn(bool isEnable)
		{
			btn.interactable = isEnable;
			enabled = isEnable;
			outline.enabled = isEnable;
			if(isEnable)
				text.color = Color.black;
			else
				text.color = Color.white;
		}
		public void OnPointerClick (PointerEventData go){
			ManualBoardManager.instance.JumpToBegin();
		}
	}
}
