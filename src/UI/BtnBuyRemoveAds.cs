/*
 * Starts the remove-ads purchase on click: it asks the billing manager to buy the product for the
 * local player's Udid, logs a button event, and then records a charge request under a new order
 * id.
 */
using GameClient;
using UI;
using UnityEngine;

namespace UI
{
    public class BtnBuyRemoveAds : MonoBehaviour
    {
        void Awake()
        {
            EventTriggerListener.GetListener(gameObject).onPointerClick = OnPointerClick;
        }

        public void OnPointerClick(GameObject go)
        {
            Client.ModPlugin.BillingManager.Buy("com_valletor_ccendgame_removeAd", Client.ModPlayer.localPlayer.Udid);
            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_RemoveAds);

            // The order id is the IAP suffix followed by a network timestamp. It is stored on
            // RemoveAdsOrder before being passed to OnChargeRequst, so both hold the same string.
            Client.ModPlugin.AnalyticsManager.RemoveAdsOrder = AnalyticsEventId.IAP_Suffix + Client.ModNetWork.GetTimeStamp().ToString();
            Client.ModPlugin.AnalyticsManager.OnChargeRequst(Client.ModPlugin.AnalyticsManager.RemoveAdsOrder,
                                                             AnalyticsEventId.IAP_RemoveADs,
                                                             12,
                                                             AnalyticsEventId.IAP_CurrencyType,
                                                             0,
                                                             "AppStore");
        }
    }
}
