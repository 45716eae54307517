/*
 * Registers a click listener in Start; each click calls OnlineGame.tryDrawnDisagree and, unlike
 * the agree button, neither closes nor opens a dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using GameClient;

namespace UI
{
	public class BtnOnlineDrawDisAgree : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.tryDrawnDisagree();
		}
	}
}
