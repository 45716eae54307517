using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnFeedbook:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}
		
		// Update is called once per frame
		void Update ()
		{
		
		}

		void OnPointerClick(GameObject go)
		{
			// Opens the platform feedback view, then logs the click.
			Client.ModPlugin.CommonPluginManger.ShowFeedBack();
			//埋点——点击反馈
			Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_FeedBook);
		}
	}
}
