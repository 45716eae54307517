/*
 * Restores the remove-ads purchase on click by passing the product id to the billing manager's
 * Restore. It also logs a button event and records a charge request with zero amounts under a
 * fresh order id.
 */
using GameClient;
using UI;
using UnityEngine;

namespace UI
{
    public class BtnRestore : MonoBehaviour
    {
        void Awake()
        {
            EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
        }

        public void OnPointerClick(GameObject go)
        {
    		Client.ModPlugin.BillingManager.Restore("com_valletor_ccendgame_removeAd");
            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_Restore);

            // The order id is the IAP suffix followed by the network timestamp. It is kept on
            // RestoreOrder so that the same string goes to OnChargeRequst.
            Client.ModPlugin.AnalyticsManager.RestoreOrder = AnalyticsEventId.IAP_Suffix + Client.ModNetWork.GetTimeStamp().ToString();
            Client.ModPlugin.AnalyticsManager.OnChargeRequst(Client.ModPlugin.AnalyticsManager.RestoreOrder,
                                                             AnalyticsEventId.IAP_Restore,
                                                             0,
                                                             AnalyticsEventId.IAP_CurrencyType,
                                                             0,
                                                             "AppStore");
        }
    }
}
