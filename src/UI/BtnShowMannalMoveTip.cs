/*
 * Shows the move tip through TipRootController on click; the handler is registered in Awake, so it
 * is in place before any Start runs.
 */
using UnityEngine;

namespace UI
{
	public class BtnShowMannalMoveTip : MonoBehaviour {
		
		void Awake () {
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
		}
		
	    public void OnPointerClick(GameObject go)
		{
			TipRootController.instance.ShowTip(TipType.MoveTip);
		}
	}
}
