/*
 * Clicking this object calls ShowAchievemenu on the common plugin manager, then logs an
 * achievement button event to analytics.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnShowAchievemenu:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}

		public void OnPointerClick(GameObject go)
		{
			Client.ModPlugin.CommonPluginManger.ShowAchievemenu();	
			//埋点——点击排行榜
			Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_Achievement);
		}
	}
}
