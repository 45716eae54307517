/*
 * On click, makes OnlineGame show its start button again; the listener is attached in Start.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnOnlineCloseGameOverDialog : MonoBehaviour {
		
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.ShowStartButton (true);
		}
	}
}
