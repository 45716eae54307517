/*
 * Holds the data for one message window: title, rectangle, drag and modal flags, and callbacks for
 * its draw, open and close steps.
 */
using System;
using UnityEngine;


namespace GameClient
{
    /// <summary>
    /// 消息窗口的数据类
    /// </summary>
    public class GUIWindow
    {
        public string WinTitle;
        public Rect WinRect;
        public bool Dragable;
        public bool IsModel;
        public Action WinFunc;

        public Action OnWinOpen;
        public Action OnWinClose;

        public int WinID = -1;

        public GUIWindow(string title, float width, float height, bool dragable = true)
        {
            WinTitle = title;
            WinRect = new Rect(0, 0, width, height);
            Dragable = dragable;
        }

        public void SetSize(float width, float height)
        {
            // Keeps the center fixed. A 200x100 window at the origin resized to 400x200 moves from
            // x 0, y 0 to x -100, y -50.
            Vector2 center = WinRect.center;
            WinRect.size = new Vector2(width, height);
            WinRect.center = center;
        }
    }
}
