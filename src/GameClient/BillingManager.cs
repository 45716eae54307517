/*
 * Drives in-app purchases of ad removal through native store functions and reacts to the outcome.
 * Init, Buy and Restore pass straight to the native entry points. The Do methods log, then set
 * UIInfo.NoticeStr before showing the Notice dialog. On purchase or restore success they also turn
 * on ModAds.RemoveAds and report the stored order id to analytics.
 */
using System.Runtime.InteropServices;
using DG.Tweening;
using UnityEngine;
using UI;

namespace GameClient
{
    public class BillingManager : MonoBehaviour
    {
        [DllImport("__Internal")]
        private static extern void _InitStore();

        [DllImport("__Internal")]
        private static extern void _Buy(string productID,string uid);

        [DllImport("__Internal")]
        private static extern void _Restore(string productID);

        public void Init()
        {
            InitStore();
        }

        public void InitStore()
        {
            _InitStore();
        }

        public void Buy(string productID, string uid)
        {
            _Buy(productID, uid);
        }

        public void Restore(string productID)
        {
            _Restore(productID);
        }

        /// <summary>
        /// Success reports the order id kept in AnalyticsManager.RemoveAdsOrder, while
        /// DoRestoreSuccess uses RestoreOrder; whichever field is read must already hold the order
        /// id.
        /// </summary>
        public void DoSuccess()
        {
            UnityEngine.Debug.LogError("购买成功");
            UIInfo.NoticeStr = "恭喜你购买了移除广告功能，现在可以愉快的玩耍了！";
            UI.MainUIController.Instance.Show(DialogType.Notice);
            Client.ModAds.RemoveAds = true;
            Client.ModPlugin.AnalyticsManager.OnChargeSuccess(Client.ModPlugin.AnalyticsManager.RemoveAdsOrder);
        }

        public void DoFail()
        {
            UnityEngine.Debug.LogError("购买失败");
            UIInfo.NoticeStr = "移除广告购买失败，请稍后重试！";
            UI.MainUIController.Instance.Show(DialogType.Notice);
        }

        /// <summary>
        /// Cancel only logs: no notice dialog is shown and RemoveAds is left unchanged.
        /// </summary>
        public void DoCancel()
        {
            UnityEngine.Debug.LogError("购买取消");
        }

        public void DoRestoreSuccess()
        {
            UnityEngine.Debug.LogError("恢复内购成功");
            UIInfo.NoticeStr = "移除广告功能恢复成功，现在可以愉快的玩耍了！";
            UI.MainUIController.Instance.Show(DialogType.Notice);
            Client.ModAds.RemoveAds = true;
            Client.ModPlugin.AnalyticsManager.OnChargeSuccess(Client.ModPlugin.AnalyticsManager.RestoreOrder);
        }

        public void DoRestoreFail()
        {
            UnityEngine.Debug.LogError("恢复内购失败");
            UIInfo.NoticeStr = "内购恢复失败！，请稍后重试！";
            UI.MainUIController.Instance.Show(DialogType.Notice);
        }
    }
}
