/*
 * Carries an AI level set per button instance and hooks its object's pointer clicks in Start.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnStartGame:MonoBehaviour
	{
		public AILEVEL level;
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}

		void OnPointerClick(GameObject gobj)
		{
		}
	}
}
