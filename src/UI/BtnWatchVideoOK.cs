/*
 * Confirms the watch-video dialog: a click registered in Start asks the ad module to show the
 * video.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class BtnWatchVideoOK : MonoBehaviour {
		// Use this for initialization
		void Start () {
		  EventTriggerListener.GetListener(this.gameObject).onPointerClick = new EventTriggerListener.UIDelegate(this.OnPointClick);
		}
		void OnPointClick(GameObject obj)
		{
			Client.ModAds.ShowVideo();
		}
	}
}
