/*
 * Holds the local and remote player objects and the coin balance, which is persisted under the key
 * 'coinsnum' with a default of 10000.
 */
using DG.Tweening;

namespace GameClient
{
    public class ModPlayer : BaseModule
    {
        public LocalPlayer localPlayer;
        public RemotePlayer remotePlayer;

        public int DisplayCoinNum
        {
            get
            {
                return coinNum;
            }
        }

        public int CoinNum
        {
            get
            {
                return CommonUtil.GetInt("coinsnum", 10000);
            }
            set
            {
                // The write happens only when the value differs from what is stored. Setting the
                // same amount changes neither storage nor the cached coinNum that DisplayCoinNum
                // returns.
                int coins = CommonUtil.GetInt("coinsnum", 10000);
                if (coins != value)
                {
                    coinNum = value;
                    CommonUtil.SetInt("coinsnum", coinNum);
                }
            }
        }

        public override void InitData()
        {
            localPlayer = new LocalPlayer();
            // localPlayer.init reads Client.ModPlugin.CommonPluginManger, so the plugin module
            // must be initialized before this runs.
            localPlayer.init();

            remotePlayer = new RemotePlayer();
            InitCoinNum();
        }

        private void Start()
        { }

        private int coinNum = 0;

        private void InitCoinNum()
        {
            coinNum = CoinNum;
        }

        public void ResetCoins()
        {
            CoinNum = 10000;
        }
    }
}
