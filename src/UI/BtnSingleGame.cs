/*
 * Clicking this object calls ShowSingleMenu on the MainMenuBoard.instance singleton.
 */
using UnityEngine;

namespace UI
{
	public class BtnSingleGame:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}

		void OnPointerClick(GameObject obj)
		{
			MainMenuBoard.instance.ShowSingleMenu();
		}
	}
}
