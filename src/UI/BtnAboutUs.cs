/*
 * Opens the About Us dialog through MainUIController when this object is clicked; the listener is
 * attached in Start.
 */
using UnityEngine;

namespace UI
{
	public class BtnAboutUs:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}

		void OnPointerClick(GameObject go)
		{
			MainUIController.Instance.Show(DialogType.AboutUs);
		}
	}
}
