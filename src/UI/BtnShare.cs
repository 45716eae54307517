/*
 * On click, logs a share event and asks the social plugin to share its text. RecoveryUI is a
 * coroutine that waits one frame at a time until mainUI.png exists in persistentDataPath, then
 * shares that image with the same text.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using GameClient;

namespace UI
{
	public class BtnShare:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointClick);
		}

		void OnPointClick(GameObject obj)
		{
			//埋点——分享
			Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_Share);

			Client.ModPlugin.SocialPlugin.ShowShare(Client.ModPlugin.SocialPlugin.GetShareText());
		}

		IEnumerator RecoveryUI()
		{
			yield return  1;
            while (!File.Exists(Application.persistentDataPath+"/mainUI.png"))
			{
				yield return 1;
			}

            Client.ModPlugin.SocialPlugin.ShowImage(Client.ModPlugin.SocialPlugin.GetShareText(), Application.persistentDataPath + "/mainUI.png");
		}
	}
}
