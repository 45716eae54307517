/*
 * Opens the PlayerInfo dialog for the player type set on this button.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnShowPlayerInfo : MonoBehaviour {

		public PlayerType playerType;
		// Use this for initialization
		void Start () {
			
			EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
			
		}
		
	    private void OnPointerClick(GameObject obj)
		{
			// A remote player's info cannot be opened before the game has started; other player
			// types always can.
			if(playerType == PlayerType.RemotePlayer && OnlineGame.instance.IsGameStarted == false)
				return;
			
			// Stored before Show so the value is in place when the dialog opens.
			OnlineGame.instance.clickPlayerType = playerType;
			MainUIController.Instance.Show(DialogType.PlayerInfo);
		}
	}
}
