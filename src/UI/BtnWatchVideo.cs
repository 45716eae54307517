/*
 * Opens the watch-video dialog if the ad video is ready; otherwise it puts a message in
 * UIInfo.NoticeStr and opens the notice dialog, which reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class BtnWatchVideo : MonoBehaviour {
		// Use this for initialization
		void Start () {
		   EventTriggerListener.GetListener(this.gameObject).onPointerClick = new EventTriggerListener.UIDelegate(this.OnPointClick);
		}
		
		void OnPointClick(GameObject obj)
		{
			if(Client.ModAds.IsVideoReady())
			{
				MainUIController.Instance.Show(DialogType.WatchVideo);
			}
			else
			{
				UIInfo.NoticeStr = "视频尚未准备就绪，请稍后重试！";
				MainUIController.Instance.Show(DialogType.Notice);
			}
		}
	}
}
