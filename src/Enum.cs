using UnityEngine;
using HeavyDutyInspector;
using ChartboostSDK;
using Frankfort.Threading;
using GoogleMobileAds.Api;
using Pomelo.DotNetClient;

using UI;
using GameClient;

public enum VegetableType
{
	Bulb,
	Grain,
	Fruit,
	Plant,
	Squash,
}


/// <summary>
/// Gray and Grey are separate members with different values, 3 and 5.
/// </summary>
public enum ColorEnum 
{
		Black ,
		Blue ,
		Cyan ,
		Gray ,
		Green ,
		Grey ,
		Magenta ,
		Red ,
		White ,
		Yellow 
}

public enum FontType
{
	OnlyChs = 1,
	OnlyCht = 2,
	/// <summary>
	/// BothTwo is 3, the bitwise OR of OnlyChs (1) and OnlyCht (2).
	/// </summary>
	BothTwo = 3,
}

/// <summary>
/// 平台码，视频，支付特有, 注意暂时不能打乱这里的次序，因为各SDK内部用到了
/// </summary>
public enum PlatformCode
{
	None,
	iOS,			//iOS（web后台）
	Android,			//android（web后台）
	Windows,             //windows
	Linux,			//linux
	MacOSX,			//mac
}

/// <summary>
/// 流程状态
/// </summary>
public enum ReleaseState
{
	/// <summary>
	/// 远程稳定版本，从官网下载
	/// </summary>
	Stable = 0,
	/// <summary>
	/// 最新稳定版本，从官网下载
	/// </summary>
	Develop,
	/// <summary>
	/// 本机开发模式
	/// </summary>
	Local,
}

/// <summary>
/// 视频激活方式
/// </summary>
public enum ReleaseChannel
{
	/// <summary>
	/// 内网测试平台项目，暂时仅用于MacOSX，iOS，Android
	/// </summary>
	Internal = 1,
	/// <summary>
	/// App正式发布至各远程市场，目前MacOSX，iOS，Android均适用
	/// </summary>
	AppStore,
	/// <summary>
	/// App随包发布，视频用于iOS强更新
	/// </summary>
	iOS = 3,
	/// <summary>
	/// App随包发布，视频用于Android视频激活
	/// </summary>
	Android = 4,
}
