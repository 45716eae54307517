/*
 * On click, sends a defeat request through OnlineGame and then opens the WaitIngResult dialog.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnOnlineDefeat : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.tryDefeat();
			MainUIController.Instance.Show(DialogType.WaitIngResult);
		}
	}
}
