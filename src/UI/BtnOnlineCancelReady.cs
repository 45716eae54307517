/*
 * Registers a click callback through EventTriggerListener in Start; each click asks OnlineGame to
 * cancel the ready state.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnOnlineCancelReady : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.tryCancelReady();
		}
	}
}
