using DG.Tweening;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The UI root (MainUIController, TipRootController, EventTriggerListener, AudioController,
    /// UIPreLoadManager) reached through the game's own buttons and start-up.
    /// </summary>
    [Collection("Engine")]
    public class UiRootTests
    {
        class EnableCount : MonoBehaviour
        {
            public int count;
            void OnEnable() { count++; }
        }

        static MainUIController NewRoot()
        {
            EngineHost.Reset();
            return new GameObject("MenuUIManager").AddComponent<MainUIController>();
        }

        static GameObject Prefab(string name)
        {
            GameObject template = new GameObject(name);
            EngineHost.RegisterPrefab(name, template);
            return template;
        }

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
            Prefab("DialogBlackBG").AddComponent<DialogBlackBG>();

            Tap<CommonUIButton>(b => { b.uiType = UIType.Dialog; b.dialog = DialogType.Pause; });
            EngineHost.Run(0.5f);
            Assert.Equal(DialogType.Pause, ui.CurrentDialogType);
            GameObject dialog = GameObject.Find("PauseDialog");
            Assert.NotNull(dialog);
            Assert.NotNull(GameObject.Find("DialogBlackBG"));

            Tap<CommonBackButton>(b => b.type = BackButtonType.CloseDialog);
            Assert.Equal(DialogType.None, ui.CurrentDialogType);
            Assert.Null(GameObject.Find("DialogBlackBG"));
            Assert.True(dialog.activeSelf);
            EngineHost.Run(0.5f);
            Assert.False(dialog.activeSelf);
            DOTween.defaultAutoKill = true;
        }

        [Fact]
        public void ListenerButtonReachesItsHandlerAndANewDialogReplacesTheOpenOne()
        {
            MainUIController ui = NewRoot();
            Prefab("AboutUsDialog");
            Prefab("NoticeDialog");
            Prefab("DialogBlackBG");
            GameObject btn = new GameObject("BtnAboutUs");
            btn.AddComponent<BtnAboutUs>();
            EngineHost.Frame();

            EngineHost.Tap(btn);
            Assert.Equal(DialogType.AboutUs, ui.CurrentDialogType);
            Assert.NotNull(GameObject.Find("AboutUsDialog"));

            Tap<CommonUIButton>(b => { b.uiType = UIType.Dialog; b.dialog = DialogType.Notice; });
            Assert.Equal(DialogType.Notice, ui.CurrentDialogType);
            Assert.Null(GameObject.Find("AboutUsDialog"));
            Assert.NotNull(GameObject.Find("NoticeDialog"));
            Assert.NotNull(GameObject.Find("DialogBlackBG"));
        }

        [Fact]
        public void MenuChangeHidesOtherMenusAndClosesTheDialogAndBackReturnsOneMenu()
        {
            MainUIController ui = NewRoot();
            ui.menus = new[] {
                new MenuContainer { type = MenuType.Main, menuItems = new[] { MenuName.MenuBackGround, MenuName.MainMenuBoard } },
                new MenuContainer { type = MenuType.GamePlay, menuItems = new[] { MenuName.MenuBackGround, MenuName.GameBoard } } };
            Prefab("MenuBackGround");
            Prefab("MainMenuBoard");
            Prefab("GameBoard").AddComponent<EnableCount>();
            Prefab("PauseDialog");
            Prefab("DialogBlackBG");

            Tap<CommonBackButton>(b => b.type = BackButtonType.BackToMain);
            Tap<CommonUIButton>(b => { b.uiType = UIType.Menu; b.menu = MenuType.GamePlay; });
            ui.Show(DialogType.Pause);
            Assert.Null(GameObject.Find("MainMenuBoard"));
            GameObject board = GameObject.Find("GameBoard");
            Assert.NotNull(GameObject.Find("MenuBackGround"));

            // Showing the current menu again re-enables it, as the next-puzzle buttons need.
            Tap<CommonUIButton>(b => { b.uiType = UIType.Menu; b.menu = MenuType.GamePlay; });
            Assert.Equal(2, board.GetComponent<EnableCount>().count);
            Assert.Equal(DialogType.None, ui.CurrentDialogType);
            Assert.Null(GameObject.Find("PauseDialog"));

            Tap<CommonBackButton>(b => b.type = BackButtonType.Back);
            Assert.NotNull(GameObject.Find("MainMenuBoard"));
            Assert.False(board.activeSelf);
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
            fade.delayTime = 1;
            TipRootController tips = new GameObject("TipRoot").AddComponent<TipRootController>();
            tips.tips = new[] { new TipContainer { type = TipType.Reward, items = new[] { tip } } };

            Tap<CommonUIButton>(b => { b.uiType = UIType.Tip; b.tip = TipType.Reward; });
            Assert.True(tip.activeSelf);
            Assert.Equal(TipType.Reward, tips.GetRootTipType());
            EngineHost.Run(2.5f);
            Assert.False(tip.activeSelf);
            Assert.Equal(TipType.None, tips.GetRootTipType());

            tips.ShowTip(TipType.Reward);
            Tap<TipBackGround_Back>(b => { });
            Assert.False(tip.activeSelf);
        }

        [Fact]
        public void PreloadOpensTheMainMenuWithItsAtlasesThoughLogoTipStartsLater()
        {
            MainUIController ui = NewRoot();
            ui.menus = new[] { new MenuContainer { type = MenuType.Main, menuItems = new[] { MenuName.MainMenuBoard } } };
            Prefab("MainMenuBoard");
            GameObject update = new GameObject("MGUpdate");
            update.AddComponent<global::Update.UIPreLoadManager>();
            update.AddComponent<global::Update.MGUpdate>();
            GameObject logo = new GameObject("Logo");
            logo.SetActive(false);
            LogoTip logoTip = logo.AddComponent<LogoTip>();
            logoTip.logo = new GameObject("logo").AddComponent<Image>();
            logoTip.whiteBg = new GameObject("whiteBg").AddComponent<Image>();
            logo.SetActive(true);

            EngineHost.Frame();
            Assert.NotNull(GameObject.Find("MainMenuBoard"));
            Assert.Equal("Rking", AtlasManager.GetSprite("Atlas_Menu", "Rking").name);
            Assert.Equal("defeat_tag", AtlasManager.GetSprite("Atlas_Dialog", "defeat_tag").name);
        }
    }
}
