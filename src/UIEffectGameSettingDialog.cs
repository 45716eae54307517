/*
 * Animates a dialog opening and closing with DOTween: the RectTransform slides to anchored
 * position zero and a CanvasGroup fades from 0 to 1. Awake builds both tweens once. Opening plays
 * them forward and closing plays them backwards, so one tween serves both directions. OnEnable
 * starts the open animation on every activation. When a tween completes or rewinds, OnFinished
 * hides the object after a close or invokes onDone after an open, then clears the playing state
 * held in BaseEffect.
 */
using UnityEngine;
using DG.Tweening;

public class UIEffectGameSettingDialog : BaseEffect
{
    public RectTransform rt;
    /// <summary>
    /// These are created in CheckComponent. PlayUIAnimation uses them without null checks, so each
    /// must exist whenever the open or close setting selects it.
    /// </summary>
    public Tweener tweMove;
    public Tweener tweAlpha;

    /// <summary>
    /// These optional extra tweens are rewound and then played forward on open (moreOpen) or
    /// backwards on close (moreClose).
    /// </summary>
    public Tweener[] moreOpen, moreClose;

    /// <summary>
    /// Selects which built-in tweens an open or a close uses.
    /// </summary>
    public enum UIAnimationC
    {
        None,
        Move,
        Alpha,
        Both
    }

    public UIAnimationC openClass = UIAnimationC.Both;
    public UIAnimationC closeClass = UIAnimationC.Both;

    /// <summary>
    /// Both callbacks are set to OnFinished, and each is registered for both completion and rewind.
    /// </summary>
    public TweenCallback onScaleFinish;
    public TweenCallback onAlphaFinish;

    // Use this for initialization
    [ContextMenu("Execute")]
    void Awake()
    {
        // Awake runs before OnEnable, so the tweens exist before the first open tries to play
        // them.
        CheckComponent();
    }

    void OnEnable()
    {
        // Closing deactivates the object, so each later SetActive(true) replays the open
        // animation.
        PlayUIAnimation(true);
    }

    void CheckComponent()
    {
        // Move
        if (mode != UIAnimationMode.None)
        {
            // Open and close share the move tween, so it is built if either direction needs it.
            if (openClass == UIAnimationC.Move || openClass == UIAnimationC.Both || closeClass == UIAnimationC.Move || closeClass == UIAnimationC.Both)
            {
                if(tweMove == null)
                {
                    rt.anchoredPosition = rt.anchoredPosition;
                    // The tween slides to anchored position zero over 0.5 seconds with an OutCirc
                    // ease. Played backwards, it returns toward its start value.
                    tweMove = rt.DOAnchorPos(Vector2.zero, 0.5f).SetEase(Ease.OutCirc);
                    onScaleFinish = OnFinished;
                    // Rewind fires when a backwards play reaches the start, so OnFinished runs at
                    // the end of a close as well as an open.
                    tweMove.OnComplete(onScaleFinish);
                    tweMove.OnRewind(onScaleFinish);
                }
            }
        }

        // Alpha 
        if (mode != UIAnimationMode.None)
        {
            if (openClass == UIAnimationC.Alpha || openClass == UIAnimationC.Both || closeClass == UIAnimationC.Alpha || closeClass == UIAnimationC.Both)
            {
                if(tweAlpha == null)
                {
                    // Alpha is forced to 0 before the fade is built. A CanvasGroup must be on this
                    // object.
                    gameObject.GetComponent<CanvasGroup>().alpha = 0;
                    tweAlpha = gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
                    // Pins the fade to run from 0 to 1 over 0.5 seconds, so backwards play fades
                    // out to fully transparent.
                    tweAlpha.ChangeValues(0f, 1f, 0.5f);
                    onAlphaFinish = OnFinished;
                    tweAlpha.OnComplete(onAlphaFinish);
                    tweAlpha.OnRewind(onAlphaFinish);
                }
            }
        }
    }

    public void OnFinished()
    {
        // Returns unless PlayUIAnimation started an animation. The flag is cleared below, so when
        // both move and alpha finish, only the first callback acts.
        if(isDoneFinish == false)
        {
            return;
        }

        if (type == UIAnimationType.CloseDialog)
        {
            gameObject.SetActive(false);
        }
        else if (type == UIAnimationType.OpenDialog)
        {
            if (onDone != null)
            {
                onDone.Invoke();
            }
        }

        // onPlay receives false here, matching the true it was sent when the animation began.
        isDoneFinish = false;
        isPlaying = false;
        if (onPlay != null)
        {
            onPlay.Invoke(isPlaying);
        }
        type = BaseEffect.UIAnimationType.None;
    }

    public override void PlayUIAnimation(bool show)
    {
        UIAnimationType _type;

        // IsShow records the request even when the mode skips the animation.
        if (show)
        {
            _type = UIAnimationType.OpenDialog;
        }
        else
        {
            _type = UIAnimationType.CloseDialog;
        }

        IsShow = show;

        switch (_type)
        {
            case UIAnimationType.OpenDialog:
                // When the mode excludes open, nothing plays, but lastType is still updated.
                if (mode == UIAnimationMode.Both || mode == UIAnimationMode.Open)
                {
                    type = _type;
                    isDoneFinish = true;
                    isPlaying = true;
                    if (onPlay != null)
                    {
                        onPlay.Invoke(isPlaying);
                    }

                    // Move
                    if (openClass == UIAnimationC.Both || openClass == UIAnimationC.Move)
                    {
                        if (mode == UIAnimationMode.Both)
                        {
                            // In Both mode, a repeated open restarts from the start. After a
                            // close, the tween instead resumes forward from wherever the backwards
                            // play reached, so an interrupted close turns smoothly back into an
                            // open.
                            if (lastType == _type)
                            {
                                tweMove.Rewind();
                            }
                            tweMove.PlayForward();
                        }
                        else
                        {
                            // Open-only mode always restarts from the start, because no close ever
                            // plays the tween backwards.
                            tweMove.Rewind();
                            tweMove.PlayForward();
                        }
                    }
                    // Alpha
                    if (openClass == UIAnimationC.Both || openClass == UIAnimationC.Alpha)
                    {
                        if (mode == UIAnimationMode.Both)
                        {
                            if (lastType == _type)
                            {
                                tweAlpha.Rewind();
                            }
                            tweAlpha.PlayForward();
                        }
                        else if (mode == UIAnimationMode.Open)
                        {
                            tweAlpha.Rewind();
                            tweAlpha.PlayForward();
                        }
                    }
                    // more
                    if (moreOpen != null)
                    {
                        // Extra tweens always restart from their beginning, unlike the built-in
                        // ones.
                        foreach (Tweener tw in moreOpen)
                        {
                            tw.Rewind();
                            tw.PlayForward();
                        }
                    }
                }
                lastType = _type;
                break;


            case UIAnimationType.CloseDialog:
                if (mode == UIAnimationMode.Both || mode == UIAnimationMode.Close)
                {
                    type = _type;
                    isDoneFinish = true;
                    isPlaying = true;
                    if (onPlay != null)
                    {
                        onPlay.Invoke(isPlaying);
                    }

                    // Move
                    if (closeClass == UIAnimationC.Both || closeClass == UIAnimationC.Move)
                    {
                        // A close plays the shared tweens backwards, and a repeated close rewinds
                        // first, just as a repeated open does.
                        if (mode == UIAnimationMode.Both)
                        {
                            if (lastType == _type)
                            {
                                tweMove.Rewind();
                            }
                            tweMove.PlayBackwards();
                        }
                        else if (mode == UIAnimationMode.Close)
                        {
                            if (lastType == _type)
                            {
                                tweMove.Rewind();
                            }
                            tweMove.PlayBackwards();
                        }
                    }
                    // Alpha
                    if (closeClass == UIAnimationC.Both || closeClass == UIAnimationC.Alpha)
                    {
                        if (mode == UIAnimationMode.Both)
                        {
                            if (lastType == _type)
                            {
                                tweAlpha.Rewind();
                            }
                            tweAlpha.PlayBackwards();
                        }
                        else if (mode == UIAnimationMode.Close)
                        {
                            if (lastType == _type)
                            {
                                tweAlpha.Rewind();
                            }
                            tweAlpha.PlayBackwards();
                        }
                    }

                    // more
                    if (moreClose != null)
                    {
                        // Each extra close tween is rewound before it plays backwards.
                        foreach (Tweener tw in moreClose)
                        {
                            tw.Rewind();
                            tw.PlayBackwards();
                        }
                    }
                }
                else
                {
                    // With no close animation, the dialog hides at once, and neither OnFinished
                    // nor onPlay is called.
                    gameObject.SetActive(false);
                }

                // lastType is recorded in both branches so the next call can tell a repeated
                // request from a change of direction.
                lastType = _type;
                break;
        }
    }
}
