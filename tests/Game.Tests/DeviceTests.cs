/*
 * Drives the game's device-facing jobs end to end. Each test calls Start, which gives a fresh
 * engine on a new data folder, builds the scene and waits until both the main menu and the ad
 * module are ready. It then taps the game's buttons by name through Tap, which lets 0.6 seconds of
 * engine time pass so dialogs and animations settle. Results are read back from the client's
 * modules (coins, ad and rate flags), from the notice and reward-tip texts, and from what
 * Launch.Printed captures on the console and on native standard output. The store test puts the
 * native store into its paid state and sets it back in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Example;
using GameClient;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The jobs that reach the phone's services (ads, video reward, rate reward, remove ads, the store), on the
    /// scene the start builds, through the game's own buttons. Each test has its own data folder.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// Set by Start, which every test calls first, so the helpers below always work on the
        /// scene of the current launch.
        /// </summary>
        Scene scene;

        /// <summary>The native store stand-in (stubs/Native/internal.c), the library the game's "__Internal" resolves to.</summary>
        [DllImport("Internal")]
        static extern void StoreStandIn_SetPaid(int paid);

        void Start()
        {
            Launch.Fresh();
            scene = Scene.Build();
            // The ad tests need the ad module initialised, so the wait of up to 5 seconds covers
            // AdsInitOver as well as the main menu button.
            Assert.True(EngineHost.RunUntil(() => scene.Find("BtnSingleGame") != null && Client.ModAds != null && Client.ModAds.AdsInitOver, 5));
        }

        void Tap(string name)
        {
            scene.Tap(name);
            // Each tap is followed by 0.6 seconds of engine time, so the dialog or animation it
            // starts has run before the next assertion reads anything.
            EngineHost.Run(0.6f);
        }

        /// <summary>
        /// Null unless the notice dialog is the current one, so an assertion against a notice text
        /// also proves that the notice is showing.
        /// </summary>
        string Notice { get { return MainUIController.Instance.CurrentDialogType == DialogType.Notice ? scene.Find("NoticeDialog/Tip").GetComponent<Text>().text : null; } }

        string RewardTip { get { return scene.Find("RewardTip/RewardText").GetComponent<Text>().text; } }

        /// <summary>
        /// Counts the occurrences of part in text. Split gives one more piece than there are
        /// matches: "a shown b shown" split on "shown" gives three pieces, so the count is 2.
        /// </summary>
        static int Count(string text, string part) { return text.Split(part).Length - 1; }

        [Fact]
        public void J10_VideoPays1000FromTheMainMenuAnd1600AfterAGameWithTheRewardTip()
        {
            Start();
            Tap("BtnWatchVideo");
            Tap("BtnWatchVideoOK");
            // A fresh save holds 10000 coins, so 11000 is the main-menu video reward of 1000.
            Assert.Equal(11000, Client.ModPlayer.CoinNum);
            Assert.Equal("恭喜你获得1000个铜钱奖励", RewardTip);

            Tap("BtnSingleGame");
            Tap("BtnPlayerToAi");
            // The game-over dialog is shown directly instead of playing a game to its end.
            MainUIController.Instance.Show(DialogType.GameOver);
            EngineHost.Run(0.6f);
            Tap("BtnGameOverWatchVideo");
            // 11000 plus the after-game reward of 1600 gives 12600.
            Assert.Equal(12600, Client.ModPlayer.CoinNum);
            Assert.Equal("恭喜你获得1600个铜钱奖励", RewardTip);
        }

        [Fact]
        public void J11_EverySecondPauseShowsAnInterstitialWithTheMusicPausedThenResumed()
        {
            Start();
            Tap("BtnSingleGame");
            Tap("BtnPlayerToAi");
            // Four pause-and-resume rounds, each with its own captured output, so the counts below
            // are per round.
            string[] pauses = Enumerable.Range(0, 4).Select(i => Launch.Printed(() => { Tap("BtnPause"); Tap("BtnResume"); })).ToArray();
            // Only the second and fourth pauses show the interstitial, each exactly once.
            Assert.Equal(new[] { 0, 1, 0, 1 }, pauses.Select(p => Count(p, "interstitial ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID shown")));
            // In the round that has the ad, the game music line must come after the ad's closed
            // line; that is how the test shows the music comes back only once the ad is gone.
            Assert.True(pauses[1].IndexOf("Audio: music Music_Game") > pauses[1].IndexOf("shown and closed"));
        }

        [Fact]
        public void J12_RemoveAdsTakes500000CoinsAndTooFewCoinsGiveTheNoticeAndTakeNothing()
        {
            Start();
            Tap("BtnRemoveAds");
            Tap("BtnCoinRemoveAds");
            Tap("BtnRemoveAdsOk");
            // With the starting 10000 coins, the coin purchase gives the shortage notice and the
            // balance stays unchanged.
            Assert.Equal("铜钱不足哟，独立挑战残局可以获得丰厚的铜钱奖励！", Notice);
            Assert.Equal(10000, Client.ModPlayer.CoinNum);

            // The balance is set directly above the price: 600000 minus 500000 leaves the asserted
            // 100000.
            Client.ModPlayer.CoinNum = 600000;
            // Dismisses the earlier notice before the flow is started again.
            Tap("BtnOk");
            Tap("BtnRemoveAds");
            Tap("BtnCoinRemoveAds");
            Tap("BtnRemoveAdsOk");
            Assert.Equal(100000, Client.ModPlayer.CoinNum);
            Assert.False(Client.ModAds.RemoveAds);
        }

        [Fact]
        public void J12_StoreAnswersUnpaidWithTheFailureNoticeAndOnlyATestMakesItPaid()
        {
            Start();
            Tap("BtnRemoveAds");
            Tap("BtnBuyRemoveAds");
            Assert.Equal("移除广告购买失败，请稍后重试！", Notice);
            Tap("BtnOk");
            Tap("BtnRemoveAds");
            Tap("BtnRestore");
            Assert.Equal("内购恢复失败！，请稍后重试！", Notice);

            // Makes the native store answer as paid. The finally block sets it back to unpaid, so
            // later tests in the same process see the default.
            StoreStandIn_SetPaid(1);
            try
            {
                Tap("BtnOk");
                Tap("BtnRemoveAds");
                Tap("BtnBuyRemoveAds");
                Assert.Equal("恭喜你购买了移除广告功能，现在可以愉快的玩耍了！", Notice);
                Assert.False(Client.ModAds.RemoveAds);
            }
            finally { StoreStandIn_SetPaid(0); }
        }

        [Fact]
        public void J13_RatingPays5000CoinsOnlyTheFirstTime()
        {
            Start();
            // The rate dialog is shown and confirmed twice, but the 5000 reward is paid once:
            // 10000 becomes 15000, not 20000.
            for (int i = 0; i < 2; i++)
            {
                MainUIController.Instance.Show(DialogType.RateMe);
                EngineHost.Run(0.6f);
                Tap("BtnRateMeOk");
            }
            Assert.Equal(15000, Client.ModPlayer.CoinNum);
            Assert.True(Client.ModGame.HasRate);
        }

        [Fact]
        public void J14_GameOverShareHandsTheCapturedScreenFileToTheShareCall()
        {
            Start();
            Tap("BtnSingleGame");
            Tap("BtnPlayerToAi");
            MainUIController.Instance.Show(DialogType.GameOver);
            EngineHost.Run(0.6f);
            string shared = Launch.Printed(() => Tap("BtnOverShare"));
            // The share call must carry the share text and the screenshot path inside the
            // persistent data path, which is the new folder that Start set.
            Assert.Contains("Java com.cyvezo.Plugin.CommonUtil.ShowShare(" + Client.ModPlugin.SocialPlugin.GetShareText() + ", " + Application.persistentDataPath + "/gameUI.png)", shared);
        }

        [Fact]
        public void J15_FeedbackOpensTheFeedbackAgentAndTheClickReachesAnalytics()
        {
            Start();
            string printed = Launch.Printed(() => Tap("BtnFeedbook"));
            Assert.Contains("Java com.umeng.fb.FeedbackAgent.startFeedbackActivity()", printed);
            // A single tap must reach both the feedback screen and the analytics count for that
            // button.
            Assert.Contains("Java com.cyvezo.Plugin.AnalyticsManager.OnEventCount(" + AnalyticsEventId.Btn_FeedBook + ")", printed);
        }
    }
}
