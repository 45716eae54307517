/*
 * Collects the string ids the client hands to its analytics calls, grouped by game mode, screen
 * and purchase. Each is a public static string, so callers read the current value at runtime and
 * pass it on. For example, AnalyticsManager.Event forwards it unchanged to the Java plugin. Most
 * values equal their field names; a few end in '-' or '_', and the IAP group holds text and codes
 * instead.
 */
namespace GameClient
{
    /// <summary>
    /// The fields are static but neither const nor readonly, so assigning one anywhere changes the
    /// id that every later reader sends.
    /// </summary>
    public class AnalyticsEventId
    {
        // 事件ID
        public static string Btn_ShowVideo = "Btn_ShowVideo";
        public static string Btn_ShowVideo_Ok = "Btn_ShowVideo_Ok";
        public static string Btn_RateMe_Ok = "Btn_RateMe_Ok";
        public static string Btn_RateMe = "Btn_RateMe";
        public static string Btn_FeedBook = "Btn_FeedBook";
        public static string Btn_Share = "Btn_Share";
        public static string Btn_Achievement = "Btn_Achievement";
        public static string Btn_RemoveAds = "Btn_PlayVideo";
        public static string Btn_Restore = "Btn_Restore";

        //暂停游戏
        public static string Btn_PauseGame = "Btn_PauseGame";

        //Action--Step
		public static string Btn_SG = "Btn_SG";
		public static string Btn_SG_Retract = "Btn_SG_Retract";
		public static string Btn_SG_Share = "Btn_SG_Share";

        // OnEvent -- Mark
		public static string Game_AI_Easy = "Game_AI_Easy";
		/// <summary>
		/// The three AI levels are separate ids, so each reaches the analytics call as its own
		/// event name rather than as a value on one shared event.
		/// </summary>
		public static string Game_AI_Normal = "Game_AI_Normal";
		public static string Game_AI_Hard = "Game_AI_Hard";

        // OnEventValue -- Mark
		public static string SG_Win = "SG_Win";
		public static string SG_Fail = "SG_Fail";
		public static string SG_Tie = "SG_Tie";
		public static string SG_Time = "SG_Time";

        //排位赛
		public static string Btn_MG = "Btn_MG";
		public static string Btn_MG_Share = "Btn_MG_Share";
		public static string MG_Time = "MG_Time";

        //残局赛
		public static string Btn_EG = "Btn_EG";
		public static string Btn_EG_ULS = "Btn_EG_ULS";
		/// <summary>
		/// This value ends in '-' and so differs from its field name; appending a number gives a
		/// string such as 'Btn_EG_ULS-3', distinct from the plain Btn_EG_ULS id above.
		/// </summary>
		public static string Btn_EG_ULSID = "Btn_EG_ULS-";

		public static string Btn_EG_Chpater = "Btn_EG_Chpater";
		public static string Btn_EG_Change_CP = "Btn_EG_Change_CP";

        /// <summary>
        /// Unlock ids exist as one unnumbered entry plus numbered ones for chapters 1 to 8; a
        /// chapter number outside 1..8 has no field of its own here.
        /// </summary>
        public static string EG_UnlockChapter = "EG_UnlockChapter";
        public static string EG_UnlockChapter1 = "EG_UnlockChapter1";
        public static string EG_UnlockChapter2 = "EG_UnlockChapter2";
        public static string EG_UnlockChapter3 = "EG_UnlockChapter3";
        public static string EG_UnlockChapter4 = "EG_UnlockChapter4";
        public static string EG_UnlockChapter5 = "EG_UnlockChapter5";
        public static string EG_UnlockChapter6 = "EG_UnlockChapter6";
        public static string EG_UnlockChapter7 = "EG_UnlockChapter7";
        public static string EG_UnlockChapter8 = "EG_UnlockChapter8";
        /// <summary>
        /// The finish ids mirror the unlock ids: an unnumbered EG_FinishChapter plus one field for
        /// each of chapters 1 to 8.
        /// </summary>
        public static string EG_FinishChapter1 = "EG_FinishChapter1";
        public static string EG_FinishChapter = "EG_FinishChapter";
        public static string EG_FinishChapter2 = "EG_FinishChapter2";
        public static string EG_FinishChapter3 = "EG_FinishChapter3";
        public static string EG_FinishChapter4 = "EG_FinishChapter4";
        public static string EG_FinishChapter5 = "EG_FinishChapter5";
        public static string EG_FinishChapter6 = "EG_FinishChapter6";
        public static string EG_FinishChapter7 = "EG_FinishChapter7";
        public static string EG_FinishChapter8 = "EG_FinishChapter8";

        public static string Btn_EG_Play_Finish = "Btn_EG_Play_Finish";
        public static string Btn_EG_Play_Unlock = "Btn_EG_Play_Unlock";
		public static string Btn_EG_Share = "Btn_EG_Share";

		public static string Btn_EG_Unlock_Manual = "Btn_EG_Unlock_Manual";
        public static string EG_View_Manual = "EG_View_Manual";

		public static string Btn_EG_Restart = "Btn_EG_Restart";
		public static string Btn_GameOVer_Next = "Btn_GameOVer_Next";

        public static string EG_Win = "EG_Win";
        public static string EG_Fail = "EG_Fail";
        public static string EG_Tie = "EG_Tie";
        public static string EG_Time = "EG_Time";

        //Online
		public static string Btn_OG = "Btn_OG";

		//OnEvent
		public static string OG_Net_TimeOut = "OG_Net_TimeOut";
		/// <summary>
		/// Each network failure name has its own id, so OG_Net_TimeOut and OG_Net_Disconnect, for
		/// instance, arrive as different event names when passed to AnalyticsManager.Event.
		/// </summary>
		public static string OG_Net_Disconnect = "OG_Net_Disconnect";
		public static string OG_Net_Close = "OG_Net_Close";
		public static string OG_NetWorkError = "OG_NetWorkError";
		public static string OG_EnterGate_Error = "OG_EnterGate_Error";
		public static string OG_EnterConn_Error = "OG_EnterConn_Error";
		public static string OG_Login_Error = "OG_Login_Error";
		public static string OG_GetUserData_Error = "OG_GetUserData_Error";
		public static string OG_SerrorError = "OG_SerrorError";
		public static string OG_Disconnect = "OG_Disconnect";

		public static string OG_LoginSuccess  = "OG_LoginSuccess";
		public static string OG_Match  = "OG_Match";
		public static string OG_MatchCancel  = "OG_MatchCancel";
		public static string OG_Start = "OG_Start";
		public static string OG_Time  = "OG_Time";


		public static string Btn_OG_Chat  = "Btn_OG_Chat";
		/// <summary>
		/// The value 'Btn_OG_Chat_' ends in an underscore, unlike Btn_OG_Chat; concatenating an
		/// index yields ids such as 'Btn_OG_Chat_2'.
		/// </summary>
		public static string Btn_OG_Chat_Index  = "Btn_OG_Chat_";
		
		
		/// <summary>
		/// The undo ids run from the button through Ok, Agree and DisAgree to OG_Undo_Success; the
		/// draw ids below repeat the same Ok/Agree/DisAgree suffixes but have no success entry.
		/// </summary>
		public static string Btn_OG_Undo  = "Btn_OG_Undo";
		public static string Btn_OG_Undo_Ok  = "Btn_OG_Undo_Ok";
		public static string Btn_OG_Undo_Agree  = "Btn_OG_Undo_Agree";
		public static string Btn_OG_Undo_DisAgree  = "Btn_OG_Undo_DisAgree";
		public static string OG_Undo_Success  = "OG_Undo_Success";
		
		
		public static string Btn_OG_Draw  = "Btn_OG_Draw";
		public static string Btn_OG_Draw_Ok  = "Btn_OG_Draw_Ok";
		public static string Btn_OG_Draw_Agree  = "Btn_OG_Draw_Agree";
		public static string Btn_OG_Draw_DisAgree  = "Btn_OG_Draw_DisAgree";

		public static string Btn_OG_Defeat  = "Btn_OG_Defeat";
		public static string Btn_OG_Defeat_OK  = "Btn_OG_Defeat_OK";
		public static string Btn_OG_RunAway  = "Btn_OG_RunAway";
		public static string Btn_OG_RunAway_OK  = "Btn_OG_RunAway_OK";
		public static string OG_LoginOut  = "OG_LoginOut";
		
		
		/// <summary>
		/// OG_PlayWithUser and OG_PlayWithAi are distinct ids, followed by the outcome set
		/// OG_TimeOut, OG_Win, OG_Fail and OG_Tie, which parallels the SG_ and EG_ outcome ids.
		/// </summary>
		public static string OG_PlayWithUser  = "OG_PlayWithUser";
		public static string OG_PlayWithAi  = "OG_PlayWithAi";
		public static string OG_TimeOut  = "OG_TimeOut";
		public static string OG_Win  = "OG_Win";
		public static string OG_Fail  = "OG_Fail";
		public static string OG_Tie  = "OG_Tie";
		
		public static string Btn_OG_Share  = "Btn_OG_Share";
		
		public static string Btn_OG_GameOver_Restart  = "Btn_OG_GameOver_Restart";
		public static string Btn_OG_Restart  = "Btn_OG_Restart";
		
		
		public static string Btn_OG_View_SelfInfo  = "Btn_OG_View_SelfInfo";
		public static string Btn_OG_View_RemoteInfo  = "Btn_OG_View_RemoteInfo";


		public static string OG_Net_MsgIndexError = "OG_Net_MsgIndexError";

		//关卡等级
		public static string OG_Level = "OG_Level"; //对战
		public static string SG_Level = "SG_Level"; //人机
		public static string MG_Level = "MG_Level"; //时间赛
		/// <summary>
		/// Of the four *_Level entries only this value ends in '-', so 'EG_Level-' plus a number,
		/// e.g. 'EG_Level-12', has a different form from the other three.
		/// </summary>
		public static string EG_Level = "EG_Level-"; //闯关赛

        //登录时的时间
		public static string OG_LoginTime = "OG_LoginTime";

        //视频奖励
		public static string ReWard_SG_Win = "ReWard_SG_Win";
		public static string Reward_Rete = "Reward_Rete";
		public static string Reward_EG_Win = "Reward_EG_Win";
		public static string Reward_View_Video = "Reward_View_Video";

        //内购解锁
        public static string Use_UnlockLevels = "Use_UnlockLevels";
        public static string Use_UnlockManual = "Use_UnlockManual";

        //内购 Request
        public static string IAP_WatchVideo_MainMenu = "主界面视频奖励";
        /// <summary>
        /// Unlike the ids above, these first five IAP_ values are Chinese text rather than copies
        /// of their field names.
        /// </summary>
        public static string IAP_WatchVideo_Game = "游戏界面视频奖励";
        public static string IAP_RemoveADs = "移除广告";
        public static string IAP_Restore = "恢复内购";
        public static string IAP_RateMe = "评价奖励";
        /// <summary>
        /// IAP_Suffix holds 'android' and IAP_CurrencyType holds 'CNY', the ISO 4217 code for the
        /// Chinese yuan; both are short codes, not labels.
        /// </summary>
        public static string IAP_Suffix = "android";
        public static string IAP_CurrencyType = "CNY";
    }
}
