/*
 * Sends an undo request through OnlineGame.tryUndo on each click; unlike BtnOnlineUndo it checks
 * no game state first.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
	public class BtnOnlineRequestUndo : MonoBehaviour, IPointerClickHandler {
		
		// Use this for initialization
		void Start () {
			
		}
		
		public void OnPointerClick(PointerEventData eventData)
		{
			OnlineGame.instance.tryUndo();
		}
	}
}
