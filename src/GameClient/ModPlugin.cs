/*
 * Sets up and exposes the plugin components on this GameObject. InitData loads the stored update
 * URL, finds or adds CommonPluginManager, SocialPlugin, AnalyticsManager and BillingManager, then
 * runs InitSDK. The properties hand these components to the rest of the client through
 * Client.ModPlugin.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace GameClient
{
    public class ModPlugin : BaseModule
    {
        #region 成员变量
        private SocialPlugin _socialPlugin;
        private CommonPluginManager _commonPluginManager;
        private AnalyticsManager _analyticsManager;
        private BillingManager _billingManager;

        private int count;
        private string cyvezoUpdateUrl;
        #endregion

        #region 初始化
        public override void InitData()
        {
            // A stored value wins over the default, and the CyveZoUpdateUrl setter writes back
            // under the same key.
            cyvezoUpdateUrl = CommonUtil.GetString("xiaoxiupdateurl", "http://www.chessgame.example");

            // CommonPluginManager is resolved first, because SocialPlugin.Init, run from InitSDK,
            // calls InitShare on it through Client.ModPlugin.
            _commonPluginManager = GetComponent<CommonPluginManager>();
            if (_commonPluginManager == null)
            {
                _commonPluginManager = gameObject.AddComponent<CommonPluginManager>();
            }

            _socialPlugin = GetComponent<SocialPlugin>();
            if (_socialPlugin == null)
            {
                _socialPlugin = gameObject.AddComponent<SocialPlugin>();
            }

            _analyticsManager = GetComponent<AnalyticsManager>();
            if (_analyticsManager == null)
            {
                _analyticsManager = gameObject.AddComponent<AnalyticsManager>();
            }

            // Only BillingManager is also searched for in child objects; if none is found, it is
            // added to this object itself.
            _billingManager = GetComponentInChildren<BillingManager>();
            if (_billingManager == null)
            {
                _billingManager = gameObject.AddComponent<BillingManager>();
            }

            InitSDK();
        }

        public void InitSDK()
        {
            _socialPlugin.Init();
            _analyticsManager.Init();
            _billingManager.Init();
        }
        #endregion

        #region Opreation
        public CommonPluginManager CommonPluginManger { get { return _commonPluginManager; } }
        public SocialPlugin SocialPlugin { get { return _socialPlugin;} }
		public AnalyticsManager AnalyticsManager { get { return _analyticsManager; } }
		public BillingManager BillingManager { get { return _billingManager; } }
		public string UpdateUrl { get {return CyveZoUpdateUrl; } }
        /// <summary>
        /// RateMeUrl and UpdateUrl both return the same stored URL.
        /// </summary>
        public string RateMeUrl { get { return CyveZoUpdateUrl; } }
        public string CyveZoUpdateUrl
        {
            get
            {
                return cyvezoUpdateUrl;
            }
            set
            {
                // Throws if set before InitData assigns the field, since Equals is called on it; a
                // changed value is saved immediately.
                if(!cyvezoUpdateUrl.Equals(value))
                {
                    cyvezoUpdateUrl = value;
                    CommonUtil.SetString("xiaoxiupdateurl", value);
                }
            }
        }
        #endregion
    }
}
