/*
 * Jumps the manual board to its last position on click, then disables itself until something such
 * as ManualBtnGroup.Begin or Back calls EnableBtn(true) again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using GameClient;

namespace UI
{
	public class BtnManualEnd : MonoBehaviour, IPointerClickHandler {
		
		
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
			enabled = isEnable;
			outline.enabled = isEnable;
			if(isEnable)
				text.color = Color.black;
			else
				text.color = Color.white;
		}
		public void OnPointerClick (PointerEventData go){
			ManualBoardManager.instance.JumpToEnd();
			EnableBtn(false);
		}
	}
}
