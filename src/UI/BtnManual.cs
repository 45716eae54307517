/*
 * Click handler that opens the manual board for the selected end-game level, logging an analytics
 * event, when that manual is already viewable, and otherwise opens the dialog for unlocking it.
 */
using EnhancedUI.EnhancedScroller;
using GameClient;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class BtnManual : MonoBehaviour, IPointerClickHandler
    {
        // Use this for initialization
        void Awake()
        {

        }

        public void OnPointerClick(PointerEventData obj)
        {
            if(Client.ModEndGame.IsViewManual(Client.ModEndGame.SelectIndex))
            {
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.EG_View_Manual);
			    GameBoard.instance.ShowManualBoard(true);
            }
            else
            {
                MainUIController.Instance.Show(DialogType.UnlockManual);
            }
        }
	}
}
