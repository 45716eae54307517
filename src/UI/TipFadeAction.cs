/*
 * Each time the object is enabled, fades the tip's CanvasGroup in over 0.5 seconds, holds it for
 * delayTime, then fades it out over 0.5 seconds. It then asks TipRootController to close this tip
 * type. Disabling the object kills the sequence.
 */
using DG.Tweening;
using UnityEngine;

namespace UI
{
    public class TipFadeAction : MonoBehaviour
    {
        public TipType type;
        public CanvasGroup canvasGroup;//弹框的
        public float delayTime;
        private Vector2 originPos;
        private Sequence s;
        void Awake()
        {
            originPos = canvasGroup.GetComponent<RectTransform>().anchoredPosition;
            // The tip starts invisible so the first fade-in begins from alpha 0.
            canvasGroup.alpha = 0;
        }
        void OnEnable()
        {
            ShowTip();
        }
        void OnDisable()
        {
            HideTip();
        }
        // Use this for initialization
        void Start()
        {


        }
         
        public void ShowTip()
        {
            // A new sequence is built on every enable; s holds only the latest one, which is the
            // one HideTip kills.
            s = DOTween.Sequence();
            s.Append(canvasGroup.DOFade(1, 0.5f));
            s.AppendInterval(delayTime);
            s.Append(canvasGroup.DOFade(0, 0.5f));
            s.AppendCallback(() =>
            {
                s.SetAutoKill(true);
                TipRootController.instance.CloseTip(type);
            });
        }

        public void HideTip()
        {
            if(s!=null)
            {
                // Kill(true) sends the sequence to its end state before killing it.
                s.Kill(true);
            }
        }
    }
}
