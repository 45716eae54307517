/*
 * Attaches a click handler in Start that starts a new OnlineGame.loginServer attempt on every
 * click.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnOnlineReLogin : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.loginServer ();
		}
	}
}
