/*
 * Holds the client's shared constants. These include string keys for saved game data and settings,
 * coin rewards and costs, ad rate defaults, leaderboard and achievement identifiers, and a win
 * threshold for each achievement. Everything is a compile-time constant except
 * DefaultTipTimestamps, which is a static array.
 */
namespace GameClient
{
    public class ClientData
    {
        #region 游戏数据字段 ***** 游戏数据字段
        /// <summary>
        /// Constant names and their string values don't always match: RemoveAds holds "aiPlayFor",
        /// HasRate holds "playwithai" and SelectIndex holds "touchidx". When tracing a key, search
        /// by its value as well as its name.
        /// </summary>
        public const string TOTAL_SCORE = "TotalScore";
        public const string TOTAL_WIN = "TotalWin";
        public const string TOTAL_FAIL = "TotalFail";
        public const string TOTAL_TIE = "TotalTie";
        public const string SelectIndex = "touchidx";
        public const string SelectSection = "selectSection";
        public const string UnlockCount = "unlocknum";
        public const string EndGamePlayOver = "playover";
        public const string IsViewEndGame = "isviewEndgame";
        public const string IsOpenWaterWave = "openWaterWave";
        public const string ChessTip = "isOpenMoveInfo";

        public const string AiLevel = "aiLevel";
        public const string AiFirst = "aiFirst";
        public const string RemoveAds = "aiPlayFor";
        public const string HasRate = "playwithai";
        public const string ISDISPLAYRATEME = "displayrateme";
        public const string CoinNum = "coinsnum";
        public const string FinishAllEndGame = "finishAllEndGame";
        public const string GameFEN = "rnbakabnr/9/1c5c1/p1p1p1p1p/9/9/P1P1P1P1P/1C5C1/9/RNBAKABNR w - - 0 1";
        public const string InterCountKey = "interCount";
        public const string AdmobBanRate = "admobBanRate";
        public const string AdmobInterRate = "admobInterRate";
        public const string VungleVideoRate = "vungleVideoRate";

        public const string GameVersion = "gameVersion";
        public const string MinVersion = "minVersion";
        public const string updateTip = "updateTip";
        public const string UpdateTipTimeKey = "updateTipTime";
        public const string LastTipTimestamp = "lastTipTimestamp";
        public const string CyvezoUpdateUrl = "xiaoxiupdateurl";
        public const string EndGameUpdateTip = "qipuUpdateTip";
        public const string OldUser = "oldUser";
        #endregion
        /// <summary>
        /// Unlike the constants around it, this is a plain static field, so its elements can be
        /// changed at runtime by any code.
        /// </summary>
        public static long[] DefaultTipTimestamps = new long[] { 345600, 172800, 0 };

        #region Constants
        /// <summary>
        /// 10 * 1000 gives 10000 coins as an int. Several rewards below are strings and must be
        /// parsed before any arithmetic.
        /// </summary>
        public const int InitCoins = 10 * 1000;
        /// <summary>
        /// SingleGameReward and EndGameReward hold "800" and "500" as strings, while
        /// EndGameCosumeNum is the int 250.
        /// </summary>
        public const string SingleGameReward = "800";
        public const string EndGameReward = "500";
        public const int EndGameCosumeNum = 250;
        public const string AwardPower = "10";
        public const string AwardRate = "5000";
        /// <summary>
        /// 50 * 10000 gives 500000 coins.
        /// </summary>
        public const int RemoveAdsCoins = 50 * 10000;
        public const string AwardWatchVideoInMainMenu = "1000";
        public const string AwardWatchVideoInGame = "1600";
        public const string UnlockLevels = "1500";
        public const string UnlockMannal = "3000";
        /// <summary>
        /// ChapterCount is 50 and InitUnlockCount is 5, both plain ints.
        /// </summary>
        public const int ChapterCount = 50;
        public const int InitUnlockCount = 5;
        public const int DefaultInterCount = 2;
        /// <summary>
        /// DefaultAdmobRate is 1 and DefaulVungleVideoRate is 1f, while DefaultAdmobInterRate is
        /// 0f.
        /// </summary>
        public const float DefaultAdmobRate = 1;
        public const float DefaultAdmobInterRate = 0f;
        public const float DefaulVungleVideoRate = 1f;
        public const int DefaultUpdateTipTime = 3;
        #endregion

        #region AppStore地址
        public const int APPID = 0;
        #endregion

        #region 排行榜
        /// <summary>
        /// The purchase identifier sits here alongside the four leaderboard identifiers.
        /// </summary>
        public const string CCENDGAME_REMOVEADS = "com_valletor_ccendgame_removeAd";
        public const string SCORE_LEADERBOARD_ID = "ccendgame_un_score_gamecenter";
        //连胜最高
        public const string WIN_LEADERBOARD_ID = "ccendgame_un_win_gamecenter";
        //负的局数最多
        public const string FAIL_LEADERBOARD_ID = "ccendgame_un_lost_gamecenter";
        //和局最多
        public const string TIE_LEADERBOARD_ID = "ccendgame_un_tie_gamecenter";
        #endregion

        #region 成就
        //新手
        public const string ACHIEVEMENT_ID_1_NEWCOMER = "com_valletor_ccendgame_newcomer_achievement";
        /// <summary>
        /// Each achievement has three constants: a long ID, a short key, and a WIN_SETS threshold
        /// that carries the same number.
        /// </summary>
        public const string ACHIEVEMENT_1_NEWCOMER = "newcomer";
        /// <summary>
        /// Thresholds rise strictly through the list: 1, 50, 100, 300, 500, 1000, 3000, 5000, 7000,
        /// 9000 and 9999.
        /// </summary>
        public const int WIN_SETS_1 = 1;
        //哪里去了
        public const string ACHIEVEMENT_ID_2_GETSOMEWHERE = "com_valletor_ccendgame_somewhere_achievement";
        public const string ACHIEVEMENT_2_GETSOMEWHERE = "somewhere";
        public const int WIN_SETS_2 = 50;
        //所向披靡
        public const string ACHIEVEMENT_ID_3_VICTORIOUS = "com_valletor_ccendgame_victorious_achievement";
        public const string ACHIEVEMENT_3_VICTORIOUS = "victorious";
        public const int WIN_SETS_3 = 100;
        //一骑绝尘
        public const string ACHIEVEMENT_ID_4_PREEMINENCE = "com_valletor_ccendgame_preeminence_achievement";
        public const string ACHIEVEMENT_4_PREEMINENCE = "preeminence";
        public const int WIN_SETS_4 = 300;
        //运筹帷幄
        public const string ACHIEVEMENT_ID_5_STRATEGIZING = "com_valletor_ccendgame_strategizing_achievement";
        public const string ACHIEVEMENT_5_STRATEGIZING = "strategizing";
        public const int WIN_SETS_5 = 500;
        //硝子专用
        public const string ACHIEVEMENT_ID_6_HIKARU = "com_valletor_ccendgame_hikaru_achievement";
        public const string ACHIEVEMENT_6_HIKARU = "hikaru";
        public const int WIN_SETS_6 = 1000;
        //去吧皮卡丘
        public const string ACHIEVEMENT_ID_7_GOUP = "com_valletor_ccendgame_goup_achievement";
        public const string ACHIEVEMENT_7_GOUP = "goup";
        public const int WIN_SETS_7 = 3000;
        //当之无愧棋圣
        public const string ACHIEVEMENT_ID_8_GRANDMASTER = "com_valletor_ccendgame_grandmaster_achievement";
        public const string ACHIEVEMENT_8_GRANDMASTER = "grandmaster";
        public const int WIN_SETS_8 = 5000;
        //战无不胜
        public const string ACHIEVEMENT_ID_9_INVINCIBILITY = "com_valletor_ccendgame_invincibility_achievement";
        public const string ACHIEVEMENT_9_INVINCIBILITY = "invincibility";
        public const int WIN_SETS_9 = 7000;
        //绝世高手
        public const string ACHIEVEMENT_ID_10_KING = "com_valletor_ccendgame_king_achievement";
        public const string ACHIEVEMENT_10_KING = "king";
        public const int WIN_SETS_10 = 9000;
        //Live up to Hikaru
        public const string ACHIEVEMENT_ID_11_GOD = "com_valletor_ccendgame_god_achievement";
        public const string ACHIEVEMENT_11_GOD = "god";
        public const int WIN_SETS_11 = 9999;
        #endregion

        #region 残局分数 ***** 残局分数 2015-12-24
        public const int BASIC_XM_SCORE = 665304;
        #endregion
    }
}
