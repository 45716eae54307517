using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnRank:MonoBehaviour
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
			// Opens the achievements view and logs no analytics event.
			Client.ModPlugin.CommonPluginManger.ShowAchievemenu();
		}
	}
}
