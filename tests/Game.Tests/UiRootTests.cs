/*
 * Drives the UI root through simulated taps and engine time and checks when dialogs and tips
 * appear and disappear. Each test resets the engine host through NewRoot, registers templates
 * under the names the root later finds them by, taps a configured button component, then advances
 * time with EngineHost.Run. The dialog tests turn DOTween's defaultAutoKill off and restore it at
 * their end, because that setting is global and the tests share the "Engine" collection.
 */
using DG.Tweening;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Rules of the UI root (MainUIController, TipRootController) that the job tests do not reach: a dialog
    /// closes after its animation, and a tip fades and closes itself.
    /// </summary>
    [Collection("Engine")]
    public class UiRootTests
    {
        /// <summary>
        /// Reset comes first, so every test creates its root in a freshly reset engine host.
        /// </summary>
        static MainUIController NewRoot()
        {
            EngineHost.Reset();
            return new GameObject("MenuUIManager").AddComponent<MainUIController>();
        }

        /// <summary>
        /// Returns the registered template itself, so components the caller adds are part of what
        /// the root will instantiate.
        /// </summary>
        static GameObject Prefab(string name)
        {
            GameObject template = new GameObject(name);
            EngineHost.RegisterPrefab(name, template);
            return template;
        }

        /// <summary>
        /// The component is configured before the tap, so the tap handler reads the fields the test
        /// set.
        /// </summary>
        static void Tap<T>(System.Action<T> set) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            set(go.AddComponent<T>());
            EngineHost.Tap(go);
        }

        [Fact]
        public void DialogButtonShowsDialogOverMenuAndCloseButtonHidesItAfterItsAnimation()
        {
            MainUIController ui = NewRoot();
            DOTween.defaultAutoKill = false; // as MainMenuBoard sets it, so a dialog's tweens replay
            UIEffectDialog effect = Prefab("PauseDialog").AddComponent<UIEffectDialog>();
            effect.openClass = effect.closeClass = BaseEffect.UIAnimationClass.Scale;
            // The black background is registered as well; it must appear with the dialog and be
            // gone immediately after the close tap.
            Prefab("DialogBlackBG").AddComponent<DialogBlackBG>();

            Tap<CommonUIButton>(b => { b.uiType = UIType.Dialog; b.dialog = DialogType.Pause; });
            // Half a second lets the Scale open animation play.
            EngineHost.Run(0.5f);
            Assert.Equal(DialogType.Pause, ui.CurrentDialogType);
            GameObject dialog = GameObject.Find("PauseDialog");
            Assert.NotNull(dialog);
            Assert.NotNull(GameObject.Find("DialogBlackBG"));

            Tap<CommonBackButton>(b => b.type = BackButtonType.CloseDialog);
            // Closing clears the dialog type and removes the background at once, while the dialog
            // stays active until its close animation ends.
            Assert.Equal(DialogType.None, ui.CurrentDialogType);
            Assert.Null(GameObject.Find("DialogBlackBG"));
            Assert.True(dialog.activeSelf);
            EngineHost.Run(0.5f);
            Assert.False(dialog.activeSelf);
            DOTween.defaultAutoKill = true;
        }

        [Fact]
        public void DialogWithOnlyACloseAnimationPlaysItBeforeHiding()
        {
            MainUIController ui = NewRoot();
            DOTween.defaultAutoKill = false;
            // The template starts inactive and carries the RectTransform the effect is pointed at,
            // plus a CanvasGroup.
            GameObject template = new GameObject("GameSettingDialog", typeof(RectTransform), typeof(CanvasGroup));
            template.SetActive(false);
            UIEffectGameSettingDialog effect = template.AddComponent<UIEffectGameSettingDialog>();
            effect.rt = template.GetComponent<RectTransform>();
            // With mode Close only a closing animation is set, so the check below shows hiding
            // waits for it: still active right after the tap, inactive 0.6 seconds later.
            effect.mode = BaseEffect.UIAnimationMode.Close;
            EngineHost.RegisterPrefab("GameSettingDialog", template);
            Prefab("DialogBlackBG").AddComponent<DialogBlackBG>();

            Tap<CommonUIButton>(b => { b.uiType = UIType.Dialog; b.dialog = DialogType.GameSetting; });
            EngineHost.Run(1);
            GameObject dialog = GameObject.Find("GameSettingDialog");
            Tap<CommonBackButton>(b => b.type = BackButtonType.CloseDialog);
            Assert.True(dialog.activeSelf);
            EngineHost.Run(0.6f);
            Assert.False(dialog.activeSelf);
            DOTween.defaultAutoKill = true;
        }

        [Fact]
        public void TipFadesAndClosesItselfOrOnABackgroundTap()
        {
            NewRoot();
            GameObject tip = new GameObject("RewardTip", typeof(RectTransform));
            tip.SetActive(false);
            TipFadeAction fade = tip.AddComponent<TipFadeAction>();
            fade.canvasGroup = tip.AddComponent<CanvasGroup>();
            fade.type = TipType.Reward;
            // The one-second delay plus the fade fits within the 2.5 seconds run below, after
            // which the tip is hidden and the root reports no tip.
            fade.delayTime = 1;
            TipRootController tips = new GameObject("TipRoot").AddComponent<TipRootController>();
            // The container maps TipType.Reward to this object, which is how ShowTip and the tip
            // button find it.
            tips.tips = new[] { new TipContainer { type = TipType.Reward, items = new[] { tip } } };

            Tap<CommonUIButton>(b => { b.uiType = UIType.Tip; b.tip = TipType.Reward; });
            Assert.True(tip.activeSelf);
            Assert.Equal(TipType.Reward, tips.GetRootTipType());
            EngineHost.Run(2.5f);
            Assert.False(tip.activeSelf);
            Assert.Equal(TipType.None, tips.GetRootTipType());

            tips.ShowTip(TipType.Reward);
            // A background tap hides the tip immediately, without waiting for the fade.
            Tap<TipBackGround_Back>(b => { });
            Assert.False(tip.activeSelf);
            // The closed tip's fade is stopped: it does not close the tip when shown again.
            EngineHost.Run(1);
            tips.ShowTip(TipType.Reward);
            // Worked timing: the first fade began one second before the second ShowTip, so after
            // 1.5 more seconds it would be 2.5 seconds old and would already have closed the tip;
            // the tip still being active shows that fade was stopped.
            EngineHost.Run(1.5f);
            Assert.True(tip.activeSelf);
        }

    }
}
