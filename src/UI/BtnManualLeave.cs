/*
 * Registers a click handler in Start that leaves the manual board and returns to the game board
 * through GameBoard.ShowManualBoard(false).
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class BtnManualLeave : MonoBehaviour {
		
		void Start () {
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
		}
		
	    private void OnPointerClick(GameObject go)
		{
			GameBoard.instance.ShowManualBoard(false);
		}

	}
}
