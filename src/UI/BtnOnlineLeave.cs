/*
 * Attaches a click handler in Start that makes OnlineGame leave the current room.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnOnlineLeave : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.leaveRoom();
		}
	}
}
