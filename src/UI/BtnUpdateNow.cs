/*
 * A click opens the review page through the plugin manager, then turns the update tip off and
 * resets its last-tip timestamp to "0".
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class BtnUpdateNow : MonoBehaviour {
		// Use this for initialization
		void Start () {
		   EventTriggerListener.GetListener(this.gameObject).onPointerClick = new EventTriggerListener.UIDelegate(this.OnPointerClick);
		}
		void OnPointerClick(GameObject go)
		{
			Client.ModPlugin.CommonPluginManger.OpenReview(Client.ModPlugin.RateMeUrl);
			Client.ModGame.UpdateTip = false;

			Client.ModGame.LastTipTimestamp = "0";
		}
	}

}
