/*
 * On click, a player who has not yet rated sees the RateMe dialog and an event is logged; a player
 * who has rated goes straight to the review page at RateMeUrl.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnRateMe:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}

		void OnPointerClick(GameObject obj)
		{
			//埋点——点击评价界面
			if(Client.ModGame.HasRate==false)
			{
				Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_RateMe);

				MainUIController.Instance.Show(DialogType.RateMe);	
			}
			else
			{
				Client.ModPlugin.CommonPluginManger.OpenReview(Client.ModPlugin.RateMeUrl);
			}
		}
	}
}
