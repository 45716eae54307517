/*
 * Holds shared constants and two static phrase lists: board dimensions, undo and draw counts,
 * atlas names, a piece action time and message text. Nothing here reads or changes them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataDef
{
    /// <summary>
    /// These are C# constants, so their values are copied into any code that uses them. Changing
    /// one requires rebuilding that code.
    /// </summary>
    public const int CHESSBOARDX = 9;
    public const int CHESSBOARDY = 10;
    public const int UNDOCOUNT = 3;
    public const int DRAWNCOUNT = 3;

    public const string AtlasMenuName = "Atlas_Menu";
    public const string AtlasDialogName = "Atlas_Dialog";

    public const float pieceActionTime = 0.3f;
    public const string CoinNotEnough = "铜钱不足哟，独立挑战残局可以获得丰厚的铜钱奖励！";
    public const string UnlockIndexExpTip = "请按顺序解锁!";

    //聊天信息
    public static List<string> chatInfo = new List<string> { "请君，神速些吧！",
        "急甚，容我——再思量思量。",
        "呀！大意失荆州啊！",
        "与你对局，此乃幸事！",
        "再与我对弈一局？",
        "呵呵！小卒过河赛大车！",
        "一着不慎，满盘皆输！",
        "你这是，单车寡炮瞎胡闹啊。",
        "两军相争勇者胜！",
        "当局者迷，旁观者清。",
        "观棋不语真君子，落子无悔大丈夫！",
        "让你悔、让你悔！",
        "不给悔，你就快认输吧！",
        "想和棋？没门！"};

    //提示信息
    public static List<string> tipInfo = new List<string> { "提示：挑战高段位对手可以获得更高积分！"
    , "提示：马走日，象走田，卒子一步一走。"
    , "提示：当头炮，马来招。"
    , "提示：开局炮胜马，残局马胜炮。"
    , "提示：连车重炮卧槽马，城里老将挨死打。"
    , "提示：车临头，马挂角，老将活不了。"
    , "提示：小卒坐大堂，将帅活不长。"};

}
