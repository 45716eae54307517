/*
 * Sends a draw request through OnlineGame.tryDrawn on each click, with no state checks of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
	public class BtnOnlineRequestDraw : MonoBehaviour , IPointerClickHandler{

		public void OnPointerClick(PointerEventData eventData)
		{
			OnlineGame.instance.tryDrawn();
		}
	}
}
