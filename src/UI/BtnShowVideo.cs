/*
 * Only logs a show-video button event to analytics when clicked; the listener is attached in
 * Start.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnShowVideo:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}
		
		public void OnPointerClick (GameObject go)
		{
			Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_ShowVideo);
		}
	}
}
