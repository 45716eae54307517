/*
 * Exposes BaseEffect.UIAnimationClass.None as a shared constant to compare a dialog's openClass
 * with.
 */
namespace UI
{
    /// <summary>
    /// 对话框的基础开场动画：openClass 不等于它时，对话框等开场动画结束（onDone）再继续
    /// </summary>
    public static class UIEffectClass
    {
        public const BaseEffect.UIAnimationClass UIEffectClassBase = BaseEffect.UIAnimationClass.None;
    }
}
