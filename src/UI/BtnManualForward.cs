/*
 * Steps the manual board forward one move per click, using the finish flag to ignore further
 * clicks until ManualBoardManager calls back Finish.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using GameClient;

namespace UI
{
	public class BtnManualForward : MonoBehaviour, IPointerClickHandler {
		
		/// <summary>
		/// True means ready for a click; false while a Forward call is still in progress.
		/// </summary>
		private bool finish = false;
		
		private Button btn;
		private Outline outline;
		private Text text;
		
		void Start(){
			finish = true;
			btn = this.GetComponent<Button>();
			outline = this.GetComponent<Outline>();
			text = this.GetComponent<Text>();
		}
		public void EnableBtn(bool isEnable)
		{
			// Enabling or disabling also clears any pending lock, so the button is not left
			// waiting on an earlier callback.
			finish = true;
			
			btn.interactable = isEnable;
			enabled = isEnable;
			outline.enabled = isEnable;
			if(isEnable)
				text.color = Color.black;
			else
				text.color = Color.white;
		}
		
		public void OnPointerClick (PointerEventData go){
			
			if(finish)
			{
				finish = false;
				ManualBoardManager.instance.Forward(Finish);
			}
			
		}
		
		private void Finish()
		{
			finish = true;
		}
	}
}
