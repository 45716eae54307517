/*
 * On every enable, fades the Image's alpha from 0 up to the alpha it had at Awake, over 0.2
 * seconds. On disable, it plays the same tween backward.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UIEffectDialogBackground : MonoBehaviour
    {
        public Tweener tweAlpha;
        private float targetFade;
        private float duration = 0.2f;
        private bool animation = true;
        void Awake()
        {
            Image image = gameObject.GetComponent<Image>();
            // SetAutoKill(false) keeps this tween alive so it can be rewound and replayed on each
            // enable.
            tweAlpha = image.DOFade(image.color.a, duration).SetAutoKill(false);
            tweAlpha.ChangeStartValue(0f);
        }
        void OnEnable()
        {
            tweAlpha.Rewind(true);
            tweAlpha.PlayForward();
        }
        void OnDisable()
        {
            tweAlpha.PlayBackwards();
        }
    }
}
