/*
 * Handles the "later" choice on the update tip: each click counts the remaining tips down and
 * turns the tip off on the last one.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class BtnUpdateTipLater : MonoBehaviour {
		// Use this for initialization
		void Start () {
		   EventTriggerListener.GetListener(this.gameObject).onPointerClick = new EventTriggerListener.UIDelegate(this.OnPointerClick);
		}
		
		void OnPointerClick(GameObject go)
		{
			if(Client.ModGame.UpdateTip)
			{
				// Example: with UpdateTipTime 3, a click leaves 2 and stamps the current time; at
				// 1, a click sets 0, disables the tip and resets the stamp.
				if(Client.ModGame.UpdateTipTime > 1)
				{
					Client.ModGame.UpdateTipTime--;
					Client.ModGame.LastTipTimestamp = Client.ModNetWork.GetTimeStamp().ToString();
				}
				else if(Client.ModGame.UpdateTipTime == 1)
				{
					Client.ModGame.UpdateTipTime = 0;
					Client.ModGame.UpdateTip = false;

					Client.ModGame.LastTipTimestamp = "0";
				}
			}
		}
	}

}
