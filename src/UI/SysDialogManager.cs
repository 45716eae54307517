using UnityEngine;

using UI;
using GameClient;

namespace UI
{
    //保持了UI对话框的主命名与图集名字与图集里面的Text/Image的名字前缀的一致性
    public enum DialogName
    {
        /// <summary>
        /// Numbers do not line up with DialogType. DialogBackGround and DialogBlackBG have no
        /// counterpart there, so PauseDialog is 2 while DialogType.Pause is 1. Convert by name, not
        /// by casting.
        /// </summary>
        None,               //无具体弹窗

        //遮罩层
        DialogBackGround,	
        PauseDialog,                //暂停对话框
        GameOverDialog,             //结算
        GameSettingDialog,          //游戏设置

        WaitIngLoginDialog,             //loading
        /// <summary>
        /// From here on the offset to DialogType is 2: DisConnectDialog is 7, while
        /// DialogType.DisConnect is 5.
        /// </summary>
        DialogBlackBG,                  //屏蔽层
        DisConnectDialog,               //断开连接
        MatchDialog,                    //匹配提示
        OnlineGameOverDialog,           //联网结算
        WaitIngReadyDialog,             //loading
        OnlineLeaveRoomDialog,          //离开房间
        WaitIngResultDialog,            //loading
        ServerMaintainDialog,           //服务器维护
        OnlineUndoDialog,               //离线悔棋
        ChatDialog,                     //聊天
        OnlineDrawDialog,               //离线和棋
        OnlineDefentDialog,             //离线认输
        PlayerInfoDialog,               //玩家信息
        OnlineRequestUndoDialog,        //请求悔棋
        OnlineRequestDrawDialog,        //请求和棋
        RemoveAdsDialog,                //移除广告
        RateMeDialog,                   //系统评价提示
		OnlineGameSettingDialog,        //online pause
        NoticeDialog,				// 公告窗口
        UnlockEndGameDialog,			// 解锁自定义残局界面
        NetWorkErrorDialog,				//连接错误
        ShieldDialog,				// 引导中的拦截屏蔽层
        UnlockManualDialog,				//解锁棋谱
        UpdateTipDialog,				//更新提示弹出框
        WatchVideoDialog,               //看视频获取奖励
        AboutUsDialog,                  //关于我们
        QiPuUpdateDialog,               //棋谱更新提示
        ForceUpdateTipDialog,           //强制更新
        StoreDialog,                    //商店
        ExitGameDialog						// 退出游戏
	}
	
	public enum BackButtonType
	{
		/// <summary>
		/// Numbered from 1; a zero value names no button type.
		/// </summary>
		Back = 1,
		CloseDialog,
		BackToMain
	}
	
	public enum DialogType
	{
        /// <summary>
        /// None is 0 in both enums; every other member here is smaller than its DialogName
        /// counterpart.
        /// </summary>
        None,                               //当前菜单不拥有对话框
		Pause,                              //暂停窗口
		GameOver,                           //游戏结束
		GameSetting,						// 游戏设置窗口
		WaittingLogin,						// 联机等待窗口
		DisConnect,							// 断连窗口
		Match,								// 匹配窗口
		OnlineGameOver,						// 联机结算窗口
		WaitIngReady,						// 等待双方准备窗口
		OnlineLeaveRoom,					// 服务器反馈离开房间窗口
		WaitIngResult,						// 等待棋局请求反馈窗口
		ServerMaintain,						// 服务器维护
		OnlineUndo,							// 服务器反馈悔棋
		Chat,								// 聊天窗口
		Draw,								// 离线和棋窗口
		Defent,								// 离线认输窗口
        PlayerInfo,							// 玩家信息窗口
        OnlineRequestUndo,                  // 联机请求悔棋
        OnlineRequestDraw,                   // 联机请求和棋
        RemoveAds,                          //移除广告窗口
        RateMe,                             //游戏评价提示
		OnlineGameSetting,					// 联网中点击了设置
        Notice,								// 公告窗口
        UnlockEndGame,						// 解锁自定义残局界面
        NetWorkError,						// 连接错误
        ShieldLayer,						// 引导中的拦截屏蔽层
        UnlockManual,						//解锁棋谱
        UpdateTip,							//更新提示弹窗
        WatchVideo,                         //看视频获取奖励
        AboutUs,                            //关于我们
        QiPuUpdate,                         //棋谱更新提示
        ForceUpdateTip,                     //强制更新
        Store,                              //商店
        ExitGame							// 退出游戏
	}
	
	public enum MenuName
	{
        None,					//当前界面不拥有菜单

		MenuBackGround,			//对应MenuBackGround
		BackGroundPicture,		//对于当前界面的图片内容
		GameTitleBoard,		//各个界面的上面那一排UI，里面有背包，我的盒子，任务，设置，礼物，商店按钮，对应MenuRootBackGround

		MainMenuBoard,		//对应MainMenu
		SinglePlayerBoard,		//对应SinglePlayer
		EndGameBoard,			//对应EndGame
		GameBoard,				//对应GamePlay
		CoinBoard,				//对应Coin
		MenuBackGroundToMain,	//对应MenuBackGroundToMain，所有菜单都有这两种 MenuName.MenuBackGround，MenuName.MenuBackGroundToMain

		MenuRootBackGround		//对应MainBG，UI的最底层，画UIRoot
	}
	
	//MenuType值越低，层级越高
	public enum MenuType
	{
        /// <summary>
        /// By the rule above, Main (1) sits over Coin (5).
        /// </summary>
        None = 0,			        // 没有菜单内容
		Main,			            // 主菜单
		SinglePlayer,	            // 单机版菜单
		EndGame,		            // 残局对战
		GamePlay,		            // 对战窗口
		Coin			            // 下棋币
	}

    /// <summary>
    /// These match AudioName.Chat_0 to Chat_13 by name but not by number: ChatEnum.Chat_0 is 0,
    /// while AudioName.Chat_0 is 20.
    /// </summary>
    public enum ChatEnum
    {
        Chat_0,
        Chat_1,
        Chat_2,
        Chat_3,
        Chat_4,
        Chat_5,
        Chat_6,
        Chat_7,
        Chat_8,
        Chat_9,
        Chat_10,
        Chat_11,
        Chat_12,
        Chat_13
    }

	public enum EffectType
	{
		/// <summary>
		/// Red and black alternate, so red effects are even and black effects odd: Effect_RedWin is
		/// 2 and Effect_BlackWin is 3.
		/// </summary>
		Effect_RedMate,
		Effect_BlackMate,
		Effect_RedWin,
		Effect_BlackWin,
		Effect_RedPoint,
		Effect_BlackPoint,
		Effect_RedTimeOut,
		Effect_BlackTimeOut,
		RedLightning,
		BlackLightning,
		RedFireworks,
		BlackFireworks,
		Win,
		Lose
	}

	public enum FadeType
	{
		FadeIn,
		FadeOut
	}
	
	/// <summary>
	/// 音频枚举，这里面还有其他枚举，目前包括背景音乐和UI音效
	/// </summary>
	public enum AudioName
	{
        /// <summary>
        /// Only None and Music_Menu have explicit numbers. Inserting a member shifts every later
        /// value, including the chat clips.
        /// </summary>
        None = 0,					//无音乐
		//背景音乐
		Music_Menu = 1,	// 主菜单
		Music_Game,                     // 对局音乐

		//UI音效
		Audio_BtnClick,			// 按钮按下音效
		Audio_Click,                    // 棋子被选中
		Audio_Move,                     // 玩家走棋
        Audio_AiMove,               // 电脑走棋
		Audio_Illegal,                  // 非法走棋
		Audio_Eat,                      // 玩家吃子
		Audio_AiEat,                    // 电脑吃子
		Audio_Check,                    // 玩家将军
        Audio_AiCheck,              // 电脑将军
		Audio_Win,                      // 玩家胜利
		Audio_Lose,                     // 玩家失败
		Audio_Draw,                     // 玩家和棋
		Audio_Fail,				// 残局或联机战斗结束败北的声音；发送走棋请求，服务器反馈超时；别人悔棋
		Audio_Tie,				// 和棋
		Audio_TimeOut,				// 玩家超时
		Audio_GameStart,				// 普通对战开始
		
		Audio_Fly,                  // 玩家在残局成功闪现

		/// <summary>
		/// Chat_0 here is 20, which is the ChatEnum value plus 20.
		/// </summary>
		Chat_0,
		Chat_1,
		Chat_2,
		Chat_3,
		Chat_4,
		Chat_5,
		Chat_6,
		Chat_7,
		Chat_8,
		Chat_9,
		Chat_10,
		Chat_11,
		Chat_12,
		Chat_13
	}
    
    /// <summary>
    /// 音频的三种状态
    /// </summary>
    public enum AudioState
	{
		/// <summary>
		/// Stop is 0, so an unset state reads as stopped.
		/// </summary>
		Stop = 0,
		Play,
		Pause
	}

    public enum LoadType
    {
        /// <summary>
        /// None is 0, the default for an unset field.
        /// </summary>
        None,
        Login,
        SelectServer,
        LoadingBar,
        Loading
    }
}
