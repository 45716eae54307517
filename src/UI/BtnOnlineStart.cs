/*
 * Begins matching against a remote player on click via OnlineGame.tryMatchRemotePlayer, without
 * the analytics event BtnOnlineRestart adds.
 */
using UnityEngine;

namespace UI
{
	public class BtnOnlineStart : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.tryMatchRemotePlayer ();
		}
	}
}
