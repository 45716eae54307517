/*
 * Registers a click handler in Start; each click calls OnlineGame.tryRunAway with no further
 * checks.
 */
using UnityEngine;

namespace UI
{
	public class BtnOnlineRunAway : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.tryRunAway();
		}
	}
}
