/*
 * Outcome codes from the user system for setup, login, logout, user centre visits and account
 * switching.
 */
using UnityEngine;

/// <summary>
/// 用户系统处理结果
/// </summary>
public enum UserResultCode
{
    None,
	NotSupport,
	InitSuccess,
	InitFailed,
	LoginSuccess,
	LoginFailed,
	LogoutSuccess,
	LogoutFailed,
	EnterUserCenter,
	LeaveUserCenter,
	ChangeUserSuccess,
	ChangeUserFailed
}
