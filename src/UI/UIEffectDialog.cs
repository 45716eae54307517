/*
 * Plays open and close animations for a dialog. Awake builds a scale tween and/or an alpha tween
 * on the CanvasGroup, both running 0 to 1, depending on openClass and closeClass. Opening plays
 * these tweens forward and closing plays them backward. Both tweens report to OnFinished at either
 * end: after a close it deactivates the object, and after an open it calls onDone. OnEnable plays
 * the open animation, so each activation animates in.
 */
using DG.Tweening;
using UnityEngine;

namespace UI
{
    public class UIEffectDialog : BaseEffect
    {
        /// <summary>
        /// Built once in CheckComponent and not rebuilt while it is non-null. An open plays it from
        /// scale 0 to 1, and a close plays it back toward 0.
        /// </summary>
        public Tweener tweScale;
        public Tweener tweAlpha;
        /// <summary>
        /// Extra tweens: each is rewound and played forward on open, or rewound and played backward
        /// on close. None of them calls OnFinished.
        /// </summary>
        public Tweener[] moreOpen;
        public Tweener[] moreClose;
        public UIAnimationClass openClass = UIAnimationClass.Both;
        public UIAnimationClass closeClass = UIAnimationClass.Both;

        public TweenCallback onScaleFinish;
        public TweenCallback onAlphaFinish;
        /// <summary>
        /// The ContextMenu attribute lets Awake, and with it CheckComponent, also be run from the
        /// component's context menu in the editor.
        /// </summary>
        [ContextMenu("Execute")]
        void Awake()
        {
            CheckComponent();
        }

        void OnEnable()
        {
            PlayUIAnimation(true);
        }

        /// <summary>
        /// 开启需要的组件
        /// </summary>
        void CheckComponent()
        {
            // With mode None no tween is built; opening then does nothing and closing just
            // deactivates the object.
            if (mode != UIAnimationMode.None)
            {
                //初始化位置为零
                if (openClass == UIAnimationClass.Scale || openClass == UIAnimationClass.Both || closeClass == UIAnimationClass.Scale || closeClass == UIAnimationClass.Both)
                {
                    if (tweScale == null)
                    {
                        transform.localScale = Vector3.zero;
                        // This tween has no SetAutoKill of its own, so replaying it after it
                        // finishes relies on DOTween.defaultAutoKill being false when it is built.
                        tweScale = transform.DOScale(Vector3.one, 0.3f);
                        tweScale.ChangeValues(Vector3.zero, Vector3.one, 0.3f);
                        onScaleFinish = new TweenCallback(OnFinished);
                        tweScale.OnComplete(onScaleFinish);
                        // A close plays backward and ends at the start, so it reports through
                        // OnRewind; an open reports through OnComplete.
                        tweScale.OnRewind(onScaleFinish);
                    }
                }
            }
            if (mode != UIAnimationMode.None)
            {
                if (openClass == UIAnimationClass.Alpha || openClass == UIAnimationClass.Both || closeClass == UIAnimationClass.Alpha || closeClass == UIAnimationClass.Both)
                {
                    if (tweAlpha == null)
                    {
                        // Alpha animation requires a CanvasGroup on this object.
                        gameObject.GetComponent<CanvasGroup>().alpha = 0;
                        tweAlpha = gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
                        tweAlpha.ChangeValues(0f, 1f, 0.3f);
                        onAlphaFinish = new TweenCallback(OnFinished);
                        tweAlpha.OnComplete(onAlphaFinish);
                        tweAlpha.OnRewind(onAlphaFinish);
                    }
                }
            }


        }
        /// <summary>
        /// 缩放回调--内部专用
        /// </summary>
        public void OnFinished()
        {
            // Both tweens call this method. The first to arrive does the work and clears
            // isDoneFinish, so the second returns here.
            if (!isDoneFinish)
            {
                return;
            }
            if (type == UIAnimationType.CloseDialog)
            {
                // Deactivating ends the close; the next SetActive(true) runs OnEnable, which plays
                // the open again.
                gameObject.SetActive(false);
            }
            else if (type == UIAnimationType.OpenDialog)
            {
                if (onDone != null)
                {
                    onDone();
                }
            }

            isDoneFinish = false;
            isPlaying = false;
            if (onPlay != null)
                onPlay(isPlaying);
            type = UIAnimationType.None;
            
        }


        public override void PlayUIAnimation(bool show)
        {
            // This local shadows the type field; the field is set only when mode allows the
            // animation to play.
            UIAnimationType type;
            if (show)
            {
                type = UIAnimationType.OpenDialog;
            }
            else
            {
                type = UIAnimationType.CloseDialog;
            }
            // IsShow follows the request even when mode blocks the animation.
            IsShow = show;
            switch (type)
            {
                case UIAnimationType.OpenDialog:

                    if (mode == UIAnimationMode.Both || mode == UIAnimationMode.Open)
                    {
                        this.type = type;
                        isDoneFinish = true;
                        isPlaying = true;
                        if (onPlay != null)
                        {
                            onPlay(isPlaying);
                        }

                        if (openClass == UIAnimationClass.Both || openClass == UIAnimationClass.Scale)
                        {
                            if (mode == UIAnimationMode.Both)
                            {
                                // In Both mode the tween is rewound to 0 only when the previous
                                // call was also an open. After a close it plays forward from where
                                // it is, so an open that interrupts a close at scale 0.5 grows
                                // from 0.5 to 1.
                                if (lastType == type)
                                {
                                    tweScale.Rewind(true);
                                }
                                tweScale.PlayForward();
                            }
                            else
                            {
                                // In Open-only mode the open always restarts from scale 0.
                                tweScale.Rewind(true);
                                tweScale.PlayForward();
                            }
                        }
                        if (openClass == UIAnimationClass.Both || openClass == UIAnimationClass.Alpha)
                        {
                            if (mode == UIAnimationMode.Both)
                            {
                                if (lastType == type)
                                {
                                    tweAlpha.Rewind(true);
                                }
                                tweAlpha.PlayForward();
                            }
                            else if (mode == UIAnimationMode.Open)
                            {
                                tweAlpha.Rewind(true);
                                tweAlpha.PlayForward();
                            }
                        }
                        if (moreOpen != null)
                        {
                            foreach (var item in moreOpen)
                            {
                                item.Rewind(true);
                                item.PlayForward();
                            }
                        }
                    }
                    // Recorded even when mode blocked the animation.
                    lastType = type;
                    break;
                case UIAnimationType.CloseDialog:
                    if (mode == UIAnimationMode.Both || mode == UIAnimationMode.Close)
                    {
                        this.type = type;
                        isDoneFinish = true;
                        isPlaying = true;
                        if (onPlay != null)
                        {
                            onPlay(isPlaying);
                        }
                        if (closeClass == UIAnimationClass.Both || closeClass == UIAnimationClass.Scale)
                        {
                            if (mode == UIAnimationMode.Both)
                            {
                                // The Both and Close branches act the same way: rewind to the
                                // start value when the previous call was also a close, then play
                                // backward.
                                if (lastType == type)
                                {
                                    tweScale.Rewind(true);
                                }
                                tweScale.PlayBackwards();
                            }
                            else if (mode == UIAnimationMode.Close)
                            {
                                if (lastType == type)
                                {
                                    tweScale.Rewind(true);
                                }
                                tweScale.PlayBackwards();
                            }
                        }
                        if (closeClass == UIAnimationClass.Both || closeClass == UIAnimationClass.Alpha)
                        {
                            if (mode == UIAnimationMode.Both)
                            {
                                if (lastType == type)
                                {
                                    tweAlpha.Rewind(true);
                                }
                                tweAlpha.PlayBackwards();

                            }
                            else if (mode == UIAnimationMode.Close)
                            {
                                if (lastType == type)
                                {
                                    tweAlpha.Rewind(true);
                                }
                                tweAlpha.PlayBackwards();
                            }
                        }
                        if (moreClose != null)
                        {
                            foreach (var item in moreClose)
                            {
                                item.Rewind(true);
                                item.PlayBackwards();
                            }
                        }
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                    lastType = type;
                    break;
                default:
                    break;
            }
        }
    }
}
