/*
 * Switches the game to the mode set on this button, shows the gameplay menu, and then logs an
 * analytics event for that mode.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnGameModeSelect:MonoBehaviour
	{
		/// <summary>
		/// Set per button instance. With NONE or any unlisted value, the click still changes the
		/// mode and the menu but logs no event.
		/// </summary>
		public GAMEMODE gameMode;
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}

		void OnPointerClick(GameObject obj)
		{
            Client.ModGame.GameMode = gameMode;
			MainUIController.Instance.Show(MenuType.GamePlay);
			switch (gameMode) {
			case GAMEMODE.NONE:
				break;
			case GAMEMODE.PLAYER_AI:
				//埋点——点击人机对战
				Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_SG);
				break;
			case GAMEMODE.PLAYER_PALYER:
				//埋点——点击玩家对战
				Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_MG);
				break;
			case GAMEMODE.ENDGAME:
				//埋点——点击残局挑战		
				Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_EG);
				break;
			case GAMEMODE.ONLINE:
				//埋点——点击线上对战		
				Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG);
				break;
			default:
				break;
			}
		}
	}
}
