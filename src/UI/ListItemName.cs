/*
 * Serializable identifiers for kinds of scroll list entries: end game, chat and chapter items.
 */
using GameClient;
using System;
using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace UI
{
    [Serializable]
    public enum ListItemName
    {
        None,               //无具体弹窗
        EndGameItem,
        ChatItem,
        ChapterItem
    }
}
