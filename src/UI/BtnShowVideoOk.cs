/*
 * On click, logs the show-video OK event only when the ads module reports that a video is ready;
 * otherwise it logs nothing.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnShowVideoOk:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}

		public void OnPointerClick(GameObject go)
		{
			if(Client.ModAds.IsVideoReady())
			{
				Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_ShowVideo_Ok);
			}
			else 
			{
			}
		}
	}
}
