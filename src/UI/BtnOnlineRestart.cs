/*
 * Starts matching a new remote player and logs the Btn_OG_GameOver_Restart analytics event; the
 * matching call is the same one BtnOnlineStart makes.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnOnlineRestart : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			OnlineGame.instance.tryMatchRemotePlayer ();
			GameClient.Client.ModPlugin.AnalyticsManager.Event(GameClient.AnalyticsEventId.Btn_OG_GameOver_Restart);
		}
	}
}
