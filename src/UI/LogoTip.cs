/*
 * In Awake, resets its flags and timer and enables the logo and white background. In Start, it
 * assigns LoadFinish to PreloadManager.onFinish.
 */
using UnityEngine;
using static Update.MGUpdate;
using UnityEngine.UI;

namespace UI
{
	public class LogoTip : MonoBehaviour
	{
		public Image logo;
		public Image whiteBg;

		bool isFinish;

		float timer;

		bool isLoadOver;

		void Awake ()
		{
			timer = 0;
			isFinish = false;
			isLoadOver = false;
			logo.enabled = true;
			whiteBg.enabled = true;
		}

		void Start ()
		{
			PreloadManager.onFinish = LoadFinish;
		}

		void Update ()
		{

		}

		//游戏资源加载结束
		void LoadFinish ()
		{
		}

		void StartMenu ()
		{
		}
	}
}
