/*
 * UICamera registers itself as the static Instance and caches its Camera in Awake. In Start it
 * raises the orthographic size when needed, so the view is at least devWidth world units wide.
 * UIData and UIInfo only hold static values.
 */
using UnityEngine;

namespace UI
{
    public class UICamera : MonoBehaviour
    {
        public static UICamera Instance;


        [HideInInspector]
        public Camera Camera;

        float devHeight = 9.6f;
        float devWidth = 6.4f;

        void Awake()
        {
            Instance = this;
			Camera = GetComponent<Camera>();
            
        }

        void Start()
        {
            float screenH = Screen.height;
            float orthographicSize = GetComponent<Camera>().orthographicSize;
            float screenScale = (Screen.width * 1f) / Screen.height;
            // Visible width is twice the orthographic size times the aspect. Example: size 4.8 on
            // 1080x2400 gives a width of 4.32, below 6.4, so the size becomes 6.4 / 0.9 ≈ 7.11. On
            // 1920x1080 the width is 17.07 and nothing changes.
            float screenSize = orthographicSize * 2 * screenScale;
            if (screenSize < devWidth)
            {
                orthographicSize = devWidth / (2 * screenScale);
                GetComponent<Camera>().orthographicSize = orthographicSize;
            }
        }

        void Update()
        {

        }
    }

    public class UIData : MonoBehaviour
    {
        public static string IS_MUSIC_PAUSED = "isMusicPaused";
        public static string IS_EFFECTS_PAUSED = "isEffectsPaused";
    }


    public class UIInfo : MonoBehaviour
    {
        public static int rewardCount;

        private static string noticeStr;
        public static string NoticeStr
        {
            get { return UIInfo.noticeStr; }
            set { UIInfo.noticeStr = value; }
        }

        public static int chargeAwardCount = 0;
        public static bool isFirstPassEndGame;// 第一次通关最终关卡
        public static int selectUnlockindex;// 神器id
        public static bool UnlockInGame; // 开启别的界面

        public static string captureTurPath; //截图路劲
    }
}
