/*
 * On click, tells OnlineGame to agree to the draw, closes the open dialog, and only then opens the
 * WaitIngResult dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using GameClient;

namespace UI
{
	public class BtnOnlineDrawAgree : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.tryDrawnAgree();
			MainUIController.Instance.CloseDialogButton();
			MainUIController.Instance.Show(DialogType.WaitIngResult);
		}
	}
}
