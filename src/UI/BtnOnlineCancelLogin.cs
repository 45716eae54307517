/*
 * On click, asks OnlineGame to stop logging in to the server; OnPointerClick is virtual so a
 * subclass can replace this behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI
{
	public class BtnOnlineCancelLogin : MonoBehaviour ,IPointerClickHandler
	{		
		// Use this for initialization
		void Start () {
			
			
		}
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			OnlineGame.instance.stopLoginServer ();
		}
	}
}
