/*
 * Draws a full-screen black overlay in OnGUI whose alpha changes with elapsed time, producing a
 * fade. FadeIn and FadeOut reset the timer, store the duration, set the direction and enable the
 * component so OnGUI runs. PlayAnimation picks one of them from fadeType, or the opposite one when
 * reverse is set. When alpha reaches zero, the component disables itself and clears IsPlaying.
 */
using UnityEngine;


/// <summary>
/// 控制屏幕渐入渐出的效果，主要是三级界面
/// </summary>
namespace UI
{
    public class ScreenFade : MonoBehaviour
    {
        private Texture2D blackTex;
        private Color color;
        private float timer = float.PositiveInfinity;
        private float time;
        private bool fadeOut;
        public float fadeTime = 1.0f;
        private bool isPlaying;
        public FadeType fadeType = FadeType.FadeIn;
        private bool isSkipAction = false;
        private void Awake()
        {
            // On devices whose model name starts with "Meizu", OnGUI returns at once and draws
            // nothing.
            string name = SystemInfo.deviceModel;
            if (name.StartsWith("Meizu"))
            {
                isSkipAction = true;
            }

            blackTex = new Texture2D(1, 1);
            blackTex.SetPixel(0, 0, new Color(0, 0, 0, 1));
            blackTex.Apply();
            // The component starts disabled, so OnGUI draws nothing until FadeIn or FadeOut
            // enables it.
            enabled = false;
            this.isPlaying = false;
        }
        private void Start()
        {
        }

        public void PlayAnimation(bool reverse = false)
        {
            // reverse swaps directions: a FadeIn setting fades out and a FadeOut setting fades in.
            // Any other fadeType value plays nothing.
            if (!reverse)
            {
                if (this.fadeType == FadeType.FadeIn)
                {
                    this.FadeIn(Color.black, this.fadeTime);
                }
                else if (this.fadeType == FadeType.FadeOut)
                {
                    this.FadeOut(Color.black, this.fadeTime);
                }
            }
            else
            {
                if (this.fadeType == FadeType.FadeOut)
                {
                    this.FadeIn(Color.black, this.fadeTime);
                }
                else if (this.fadeType == FadeType.FadeIn)
                {
                    this.FadeOut(Color.black, this.fadeTime);
                }
            }
        }

        /// <summary>
        /// 动画是否播放结束
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return this.isPlaying;
            }
        }

        void OnGUI()
        {
            if (isSkipAction) return;
            this.timer += Time.deltaTime;
            Rect rect = new Rect(0, 0, Screen.width, Screen.height);
            Color old = UnityEngine.GUI.color;
            // Alpha is the elapsed fraction of the duration, and a fade-in inverts it so it falls
            // toward 0; e.g. with time 1 s and timer 0.25 s, alpha is 0.25 for a fade-out and 0.75
            // for a fade-in.
            this.color.a = this.timer / this.time;
            if (!this.fadeOut)
                this.color.a = 1.0f - this.color.a;

            UnityEngine.GUI.color = this.color;
            UnityEngine.GUI.DrawTexture(rect, blackTex, ScaleMode.StretchToFill);
            // Restoring the previous GUI color keeps the black tint from carrying over to other
            // OnGUI drawing.
            UnityEngine.GUI.color = old;

            // For a fade-in this happens once timer reaches time, e.g. after about one second with
            // the default fadeTime.
            if (this.color.a <= 0)
            {
                enabled = false;
                this.isPlaying = false;
            }
        }

        public void FadeOut(Color color, float time)
        {
            enabled = true;
            this.isPlaying = true;
            timer = 0f;
            this.time = time;
            this.color = color;
            fadeOut = true;
        }
        public void FadeIn(Color color, float time)
        {
            enabled = true;
            this.isPlaying = true;
            timer = 0;
            this.time = time;
            this.color = color;
            this.color.a = 0.8f;
            fadeOut = false;
        }

        [ContextMenu("fadeIn")]
        public void TestFadeIn()
        {
            FadeIn(Color.black, fadeTime);
        }

        [ContextMenu("fadeOut")]
        public void TestFadeOut()
        {
            FadeOut(Color.black, fadeTime);
        }
    }
}
