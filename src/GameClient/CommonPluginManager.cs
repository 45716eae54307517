/*
 * Puts feedback, Game Center score and achievement reporting, store review and sharing behind one
 * MonoBehaviour. Feedback, review and share go through Android Java classes, while leaderboard,
 * achievement and Game Center checks call statically linked native functions. Start must run
 * before ShowFeedBack can succeed, because it creates the Java feedback object that ShowFeedBack
 * uses.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
using UI;

namespace GameClient
{
    public class CommonPluginManager : MonoBehaviour
    {
        #region Common Functions-- OpenUDID + Share
        [DllImport("__Internal")]
        private static extern void _ShowFeedBack();

        [DllImport("__Internal")]
        private static extern string _GetOpenUDID();
        #endregion

        #region GameCenter Functions

        [DllImport("__Internal")]
        private static extern void _reportScoreToLeaderboard(string gameCenterName, int score);

        [DllImport("__Internal")]
        private static extern void _reportCompletionToAchievement(string achieveName, float point, bool finish);

        [DllImport("__Internal")]
        private static extern void _CheckGameCenter();

        [DllImport("__Internal")]
        private static extern void _ShowAchievement();

        #endregion

        #region Share Functions
        //评价我们
        [DllImport("__Internal")]
        private static extern void _OpenReview(string rateMeUrl);

        //分享社交
        [DllImport("__Internal")]
        private static extern void _OpenShare(string shareText);

        [DllImport("__Internal")]
        private static extern void _OpenShareImage(string shareText, string path);

        [DllImport("__Internal")]
        private static extern void _InitShare();
        #endregion

        /// <summary>
        /// Static, so every instance shares it; each Start call replaces it with a new agent built
        /// on the current activity.
        /// </summary>
        private static AndroidJavaObject feedBackClass;

        private void Start()
        {
			// The current Android activity is read from UnityPlayer.currentActivity and passed to
			// the feedback agent's constructor.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				feedBackClass = new  AndroidJavaObject("com.umeng.fb.FeedbackAgent",jo);
			}
        }

        public void ShowFeedBack()
        {
            // If Start has not yet run, this only logs an error instead of opening the feedback
            // screen.
            if(feedBackClass != null)
            {
                feedBackClass.Call("startFeedbackActivity");
            }
            else
            {
                UnityEngine.Debug.LogError("[ Update ] feedback = null");
            }
        }

        public string GetOpenUDID()
        {
            // Returns an empty string every time, which sends LocalPlayer.initUdid to its
            // SystemInfo fallback.
            return string.Empty;
        }

        public void CheckGameCenter()
        {
            _CheckGameCenter();
        }

        public void ShowAchievemenu()
        {
            _ShowAchievement();
        }

        public void reportScoreToLeaderboard(string gameCenterName, int score)
        {
            _reportScoreToLeaderboard(gameCenterName, score);
        }

        public void reportCompletionToAchievement(string achieveName, float point, bool finish)
        {
            _reportCompletionToAchievement(achieveName, point, finish);
        }

        public void OpenReview(string rateMeUrl)
        {
			// rateMeUrl is not used; the Java OpenMarket method is called with no arguments.
			using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.CommonUtil"))
			{
				jcls.CallStatic("OpenMarket");
			}
        }

        public void InitShare()
        {
        }

        public void OpenShare(string text)
        {
			using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.CommonUtil"))
			{
				// Text-only sharing reuses the Java ShowShare method with an empty path, the same
				// call OpenShareImage makes with a real path.
				jcls.CallStatic("ShowShare",text,string.Empty);
			}
        }

        public void OpenShareImage(string text, string path)
		{
			using (AndroidJavaClass jcls = new AndroidJavaClass("com.cyvezo.Plugin.CommonUtil"))
			{
				jcls.CallStatic("ShowShare",text,path);
			}
        }
	}
}
