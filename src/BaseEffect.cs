/*
 * Base MonoBehaviour for dialog open and close animations. It holds the mode setting, the current
 * and last animation type, the playing and shown flags, and the onDone and onPlay callbacks.
 * PlayUIAnimation does nothing here; UIEffectDialog overrides it.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class BaseEffect : MonoBehaviour
{
    //动画模式
    public enum UIAnimationMode
    {
        None,
        Open,
        Close,
        Both,
    }

    //动画类型
    public enum UIAnimationClass
    {
        None,
        Scale,
        Alpha,
        Both,
    }

    public enum UIAnimationType
    {
        None,
        OpenDialog,
        CloseDialog,
    }
    protected bool isPlaying = false;
    protected bool isShow = false;

    public UIAnimationType type = UIAnimationType.None;
    public UIAnimationMode mode = UIAnimationMode.Both;

    public Action onDone;
    public Action<bool> onPlay;
    /// <summary>
    /// Set when an animation starts and cleared by UIEffectDialog.OnFinished, so the finish
    /// handling runs once per play.
    /// </summary>
    protected bool isDoneFinish;

    protected UIAnimationType lastType;//上次动作播放类型

    public virtual bool IsPlaying
    {
        get { return isPlaying; }
    }
    public virtual bool IsShow
    {
        get { return isShow; }
        set { isShow = value; }
    }
    public virtual void PlayUIAnimation(bool show)
    {

    }
}
