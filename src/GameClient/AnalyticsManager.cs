/*
 * Wraps each analytics call in one static Java call: a public method opens an AndroidJavaClass
 * inside a using block, calls a single Java method with its arguments, and disposes the wrapper
 * before returning, so no Java reference is kept between calls. The three order fields are the
 * only state. BillingManager reads RemoveAdsOrder and RestoreOrder when it reports a finished
 * purchase or restore, so they must hold the order id by then; all three start empty.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UI;

namespace GameClient
{
    /// <summary>
    /// Forwards analytics calls to the Java class com.cyvezo.Plugin.AnalyticsManager. The
    /// DllImport entries bind to statically linked native code and are not called from this class.
    /// </summary>
    public class AnalyticsManager : MonoBehaviour
    {
        [HideInInspector]
        public string RemoveAdsOrder = string.Empty;
        [HideInInspector]
        public string RestoreOrder = string.Empty;
        [HideInInspector]
        public string RewardOrder = string.Empty;

        [DllImport("__Internal")]
        private static extern void _OnBegin(string missionId);

        [DllImport("__Internal")]
        private static extern void _OnCompleted(string missionId);

        [DllImport("__Internal")]
        private static extern void _OnFailed(string missionId, string cause);

        [DllImport("__Internal")]
        private static extern void _OnPurchase(string item, int itemNumber, double priceInVirtualCurrency);

        [DllImport("__Internal")]
        private static extern void _OnUse(string item, int itemNumber);

        [DllImport("__Internal")]
        private static extern void _OnReward(double virtualCurrencyAmount, string reason);

        [DllImport("__Internal")]
        private static extern void _OnEventCount(string eventId);

        [DllImport("__Internal")]
        private static extern void _OnEventCalculate(string eventId, int value);

        [DllImport("__Internal")]
        private static extern void _OnChargeRequst(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType);

        [DllImport("__Internal")]
        private static extern void _OnChargeSuccess(string orderId);

        /// <summary>
        /// Both setup methods are empty; ModPlugin.InitSDK calls Init. No Java call depends on
        /// setup, because every method creates its own class wrapper.
        /// </summary>
        public void Init()
        {
        }

        public void InitSDK()
        {
        }

        public void Event(string eventId)
        {
			// The Java method is named OnEventCount, and the id is forwarded as given, e.g.
			// AnalyticsEventId.Btn_Share sends 'Btn_Share'.
			using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.AnalyticsManager"))
			{
				jcls.CallStatic("OnEventCount",eventId);
			}
        }

        public void OnChargeRequst(string orderId,string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
        {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.AnalyticsManager"))
            {
            	// CallStatic picks the Java overload from these argument types, so the two amounts
            	// travel as doubles and the other four as strings.
            	jcls.CallStatic("OnChargeRequst",orderId,iapId,currencyAmount,currencyType,virtualCurrencyAmount,paymentType);
            }
        }

        public void OnChargeSuccess(string orderId)
        {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.AnalyticsManager"))
            {
            	jcls.CallStatic("OnChargeSuccess",orderId);
            }
        }

		public void OnReward(int count,string bounsSource)
		{
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.AnalyticsManager"))
            {
            	// Because count is a C# int, the Java OnReward is looked up with an int followed
            	// by a string.
            	jcls.CallStatic("OnReward",count,bounsSource);
            }
		}

		public void OnUse(string itemId, int count)
		{
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.AnalyticsManager"))
            {
				jcls.CallStatic("OnUse",itemId,count);
            }
		}	

	    public void StartLevel(string levelId)
	    {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.AnalyticsManager"))
            {
            	// StartLevel, FinishLevel and FailLevel map to the Java methods OnBegin,
            	// OnCompleted and OnFailed, passing the level id as the mission id.
            	jcls.CallStatic("OnBegin", levelId);
            }
	    }

	    public void FinishLevel(string levelId)
	    {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.AnalyticsManager"))
            {
            	jcls.CallStatic("OnCompleted", levelId);
            }
	    }

	    public void FailLevel(string levelId)
	    {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.AnalyticsManager"))
            {
            	// No failure cause is collected, so an empty string fills the Java method's second
            	// parameter.
            	jcls.CallStatic("OnFailed", levelId, string.Empty);
            }
	    }
    }
}
