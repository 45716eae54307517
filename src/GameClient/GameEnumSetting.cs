namespace GameClient
{
	/// <summary>
	/// GAME操作模式
	/// </summary>
    public enum GAMEMODE
    {
        NONE = 0,   //NONE
        PLAYER_AI = 1,  //人机
        /// <summary>
        /// Follows PLAYER_AI = 1, so PLAYER_PALYER is 2, ENDGAME 3 and ONLINE 4.
        /// </summary>
        PLAYER_PALYER,      //玩家
        ENDGAME,        //残局
        ONLINE      //联机对战
    }

	/// <summary>
	/// 一局棋游戏状态
	/// </summary>
	public enum GAMESTATU
	{
		RESULT_UNKNOWN = 0,
		RESULT_WIN,
		RESULT_LOSS,
		RESULT_DRAW
	}
	
	/// <summary>
	/// 残局胜负
	/// </summary>
	public enum CAPGAMESTATU
	{
		NONE_KILL = 0,
		RED_KILL_BLACK,
		BLACK_KILL_RED,
		RED_KILL_BLACK_DEATH,
		BLACK_KILL_RED_DEATH,
		DRAW_DEATH,
	}

	/// <summary>
	/// 残局状态
	/// </summary>
    public enum EndingItemStatu
    {
        Ending_Lock,
        Ending_UnLock,
        Ending_Finish
    }

	/// <summary>
	/// AI
	/// </summary>
    public enum AILEVEL
    {
        SIMPLE = 0,
        NORMAL,
        HARD
    }	
    public enum PlayerType
    {
        /// <summary>
        /// Local is 0, the default for an unset field.
        /// </summary>
        Local = 0,
        Remote
    }
}
