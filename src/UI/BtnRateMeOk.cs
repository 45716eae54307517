/*
 * Opens the review page on every click, but grants the rating reward only while HasRate is false.
 * In that case it adds 5000 coins, shows a reward tip and sets HasRate, so later clicks skip the
 * grant. It also reports the reward, a zero-price charge request and that request's success to
 * analytics.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class BtnRateMeOk:MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
		}

		void OnPointerClick(GameObject obj)
		{
			Client.ModPlugin.CommonPluginManger.OpenReview(Client.ModPlugin.RateMeUrl);
			if(Client.ModGame.HasRate==false)
			{
				//埋点
				int rewardValue=System.Convert.ToInt32("5000");
				Client.ModPlayer.CoinNum+=rewardValue;
                UIInfo.chargeAwardCount =rewardValue;
                TipRootController.instance.ShowTip(TipType.Reward);
				Client.ModGame.HasRate=true;
				Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_RateMe_Ok);

				//虚拟货币--领取奖励
				Client.ModPlugin.AnalyticsManager.OnReward(rewardValue,"评价奖励");

				//虚拟货币--充值接口
				Client.ModPlugin.AnalyticsManager.RewardOrder = AnalyticsEventId.IAP_Suffix + Client.ModNetWork.GetTimeStamp().ToString();
				// The request and the success below both use the stored RewardOrder, so they refer
				// to one order id.
				Client.ModPlugin.AnalyticsManager.OnChargeRequst(Client.ModPlugin.AnalyticsManager.RewardOrder, 
				                                                 AnalyticsEventId.IAP_RateMe, 
				                                                 0, 
				                                                 AnalyticsEventId.IAP_CurrencyType, 
				                                                 rewardValue,
				                                                 "CyveZo");
				//虚拟货币--收到真实币对应的虚拟币
				Client.ModPlugin.AnalyticsManager.OnChargeSuccess(Client.ModPlugin.AnalyticsManager.RewardOrder);
			}
		}
	}
}
