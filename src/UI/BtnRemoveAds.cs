/*
 * Clicking this object opens the Store dialog through MainUIController; this button buys nothing
 * itself.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnRemoveAds:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}

		void OnPointerClick(GameObject obj)
		{
			MainUIController.Instance.Show(DialogType.Store);
		}
	}
}
