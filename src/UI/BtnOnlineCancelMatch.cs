/*
 * Hooks a click listener in Start that tells OnlineGame to stop matching against a remote player.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnOnlineCancelMatch : MonoBehaviour {
		
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.stopMatchRemotePlayer ();
		}
	}
}
