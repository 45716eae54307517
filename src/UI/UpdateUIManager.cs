/*
 * Static hooks for the update and login flow that share a CheckLoadRoot step. A one-way flag tells
 * callers whether StartMainMenu has run.
 */
using UnityEngine;
using System;
using UI;

namespace UI
{
    public class UpdateUIManager
    {
        /// <summary>
        /// Only StartMainMenu sets it, and nothing here clears it.
        /// </summary>
        static bool isStartMainMenu = false;
        public static bool IsStartMainMenu
        {
            get { return isStartMainMenu; }
        }

        public static void ShowUpdateNotice(string _text, Action _actionOK, Action _actionNO)
        {
            CheckLoadRoot();
        }

        public static void ShowGameNotice(string _text, Action _action)
        {
            CheckLoadRoot();
        }

        public static void ShowUpdateProgress()
        {
            CheckLoadRoot();
        }
        public static void SetUpdateProgress(string _text)
        {
        }

        public static void SetUpdateProgress(string _text, float _progress)
        {
            CheckLoadRoot();
        }

        public static void ShowLoginMenu()
        {
            CheckLoadRoot();
        }

        public static void ShowRetryTip(string _text, Action _action)
        {
            CheckLoadRoot();
        }

        public static void ShowExitTip(string _text, Action _action)
        {
            CheckLoadRoot();
        }

        public static void ShowMainMenu()
        {
            CheckLoadRoot();

        }

        public static void StartMainMenu()
        {
            isStartMainMenu = true;
        }

        static void CheckLoadRoot()
        {
        }

        /// <summary>
        /// cnt counts the non-empty button labels: the defaults give 2, and passing an empty
        /// strButtonNO gives 1. A null label throws when its Length is read. Unlike the other
        /// members, this is an instance method.
        /// </summary>
        public void ShowError(string errMsg, string strButtonOK = "确定", Action okAction = null, string strButtonNO = "取消", Action noAction = null)
        {
            int cnt = (strButtonOK.Length > 0 ? 1 : 0) + (strButtonNO.Length > 0 ? 1 : 0);
        }
    }
}
