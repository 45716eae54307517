// The start: builds the objects the game's scene and prefabs would hold in Unity (the scene file and
// the prefab assets are not part of the code), with their components and inspector values.
using System;
using System.Collections.Generic;
using System.Linq;
using GameClient;
using PelveLor;
using UI;
using PlayerType = UI.PlayerType;
using Update;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

namespace Example
{
	/// <summary>
	/// Builds the whole object hierarchy that the game scripts expect at start-up. It first makes
	/// the menu, dialog, list-item and effect templates and registers them with EngineHost by name.
	/// It then makes three inactive roots, fills their inspector fields and activates them in
	/// waking order. After that it answers lookups by name, path or label text for the tap command,
	/// and turns board points into local tap positions.
	/// </summary>
	public class Scene
	{
		/// <summary>The scene's root objects, in the order they wake: MGUpdate, Client, the UI root.</summary>
		public GameObject mgUpdate, client, uiRoot;

		/// <summary>Board sprite size: 10 x 11 cells of 100 (the board is 9 x 10 points with a one-cell margin).</summary>
		public const float BoardWidth = 1000, BoardHeight = 1100;

		/// <summary>
		/// A new array on each call, in the order Build activates the roots. Active() walks the
		/// roots in this same order, so lookups list MGUpdate's objects first, then Client's, then
		/// the UI's.
		/// </summary>
		public GameObject[] Roots { get { return new[] { mgUpdate, client, uiRoot }; } }

		/// <summary>Builds the scene on a fresh engine (EngineHost.Reset first) and wakes it; frames start it.</summary>
		public static Scene Build()
		{
			var s = new Scene();
			// The templates are built and registered before any root is activated, so every name
			// in the menu and dialog tables can already be found in EngineHost when the UI root
			// wakes.
			BuildPrefabs();
			// Root creates the object inactive and adds the components in the listed order, so
			// none of these scripts runs before the gamekey field below is set.
			s.mgUpdate = Root("MGUpdate", typeof(UIPreLoadManager), typeof(UpdateManager), typeof(CheckAdsController), typeof(CheckUpdate), typeof(MGUpdate));
			// This is set while the root is still inactive, which is why it must come before the
			// activation loop at the end of Build.
			s.mgUpdate.GetComponent<MGUpdate>().gamekey = new GameKey();
			s.client = Root("Client", typeof(Client), typeof(CommonPlayerSetting));
			// Each module gets its own child object named after its type, for example
			// "ModEndGame". The children are active themselves but sit under the inactive Client
			// root, so they wake together with it.
			foreach (var module in new[] { typeof(ModPlugin), typeof(ModNetWork), typeof(ModEndGame), typeof(ModGame), typeof(ModPlayer), typeof(ModAds) })
				Obj(s.client, module.Name, module);
			// The includeInactive flag is needed here because the Client root is still inactive,
			// which makes every child inactive in the hierarchy. The endgame module starts with an
			// empty chapter list, not null.
			s.client.GetComponentInChildren<ModEndGame>(true).chapterList = new List<string>();
			// The store plug-in answers by UnitySendMessage to the object of this name.
			Obj(s.client.transform.Find("ModPlugin").gameObject, "BillingManager", typeof(BillingManager));
			// The UI root is built last and also starts inactive. Its menu, dialog and tip tables
			// are complete before it wakes.
			s.uiRoot = BuildUIRoot();
			// Unity's script execution order: MGUpdate wakes before Client, the UI after both.
			foreach (var root in s.Roots) root.SetActive(true);
			// The returned Scene holds the three roots, which Find and Active use later for
			// lookups.
			return s;
		}

		// ---------------------------------------------------------------- helpers

		/// <summary>A UI object under parent with those components (added in that order).</summary>
		public static GameObject Obj(GameObject parent, string name, params Type[] types)
		{
			// Every object gets a RectTransform as its transform. SetParent with
			// worldPositionStays false keeps the default local position, rotation and scale, so no
			// position is carried over from the parent.
			var go = new GameObject(name, typeof(RectTransform));
			if (parent != null) go.transform.SetParent(parent.transform, false);
			// Components are added in the order given. Btn and Ok depend on this order to put
			// Text, Button and Outline before the button scripts.
			foreach (var t in types) go.AddComponent(t);
			return go;
		}

		/// <summary>
		/// T is always the first component added, so GetComponent&lt;T&gt; returns the instance
		/// made here even when the extra types repeat a base type.
		/// </summary>
		static T Add<T>(GameObject parent, string name, params Type[] more) where T : Component
		{
			return Obj(parent, name, new[] { typeof(T) }.Concat(more).ToArray()).GetComponent<T>();
		}

		/// <summary>A root built inactive, so nothing wakes before its inspector values are set.</summary>
		static GameObject Root(string name, params Type[] types)
		{
			var go = new GameObject(name, typeof(RectTransform));
			// Deactivating before any AddComponent call is what keeps every script from waking
			// before its fields are set. Prefab relies on this too.
			go.SetActive(false);
			foreach (var t in types) go.AddComponent(t);
			return go;
		}

		/// <summary>
		/// Returns the same object it was given, so hiding can wrap a creation call inline.
		/// </summary>
		static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

		/// <summary>
		/// The Text is the first component on the label's object. Any extra types, such as Outline
		/// or a button script, come after it.
		/// </summary>
		static Text Label(GameObject parent, string name, string text, params Type[] more)
		{
			var label = Add<Text>(parent, name, more);
			label.text = text;
			return label;
		}

		/// <summary>A text button as the Btn* scripts use it: Button, Outline and Text on the object, then its scripts.</summary>
		static GameObject Btn(GameObject parent, string name, string text, params Type[] scripts)
		{
			// The resulting component order is Text, Button, Outline, then the scripts. Program's
			// Describe prints such an object as one line with its text, plus a * mark when a click
			// handler on it is enabled.
			return Label(parent, name, text, new[] { typeof(Button), typeof(Outline) }.Concat(scripts).ToArray()).gameObject;
		}

		/// <summary>A dialog button that closes the dialog first, then runs its scripts (which may open another).</summary>
		static GameObject Ok(GameObject parent, string name, string text, params Type[] scripts)
		{
			// CommonBackButton is placed ahead of the other scripts. On Ok buttons it is therefore
			// the first click handler on the object.
			var go = Btn(parent, name, text, new[] { typeof(CommonBackButton) }.Concat(scripts).ToArray());
			// CloseDialog is set on every Ok button. Back, below, lets the caller pick the type
			// instead, such as Back for menu return buttons.
			go.GetComponent<CommonBackButton>().type = BackButtonType.CloseDialog;
			return go;
		}

		static GameObject Back(GameObject parent, string name, string text, BackButtonType type)
		{
			var go = Btn(parent, name, text, typeof(CommonBackButton));
			go.GetComponent<CommonBackButton>().type = type;
			return go;
		}

		/// <summary>
		/// uiType picks which of the two target fields the button uses. This overload fills only
		/// the dialog field.
		/// </summary>
		static GameObject Open(GameObject parent, string name, string text, DialogType dialog)
		{
			var b = Btn(parent, name, text, typeof(CommonUIButton)).GetComponent<CommonUIButton>();
			b.uiType = UIType.Dialog;
			b.dialog = dialog;
			return b.gameObject;
		}

		/// <summary>
		/// Same as the dialog overload, but it sets uiType to Menu and fills only the menu field.
		/// </summary>
		static GameObject Open(GameObject parent, string name, string text, MenuType menu)
		{
			var b = Btn(parent, name, text, typeof(CommonUIButton)).GetComponent<CommonUIButton>();
			b.uiType = UIType.Menu;
			b.menu = menu;
			return b.gameObject;
		}

		/// <summary>
		/// Menu and dialog buttons that start a game use this helper. Each one carries the game
		/// mode it selects.
		/// </summary>
		static GameObject Mode(GameObject parent, string name, string text, GAMEMODE mode)
		{
			var go = Btn(parent, name, text, typeof(BtnGameModeSelect));
			go.GetComponent<BtnGameModeSelect>().gameMode = mode;
			return go;
		}

		/// <summary>
		/// With no sprite name the Image has no sprite at all. With a name it gets a 100 x 100
		/// sprite carrying that name, which Program's Board prints for pieces.
		/// </summary>
		static Image Pic(GameObject parent, string name, string sprite = null)
		{
			var image = Add<Image>(parent, name);
			if (sprite != null) image.sprite = Art(sprite, 100, 100);
			return image;
		}

		static Sprite Art(string name, float width, float height)
		{
			// No texture is given. Only the rect size, a centred pivot and the name, set below,
			// describe the sprite, so the board's 1000 x 1100 size comes from this rect.
			var sprite = Sprite.Create(null, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
			sprite.name = name;
			return sprite;
		}

		/// <summary>
		/// This list is static and shared by every Build call. BuildPrefabs clears it first, so a
		/// second Build does not register the earlier templates again.
		/// </summary>
		static readonly List<GameObject> prefabs = new List<GameObject>();

		/// <summary>A prefab template: built inactive, registered by BuildPrefabs once its tree is done.</summary>
		static GameObject Prefab(string name, params Type[] types)
		{
			// Templates are inactive roots with no parent, so they stay out of Roots and out of
			// every lookup, and their scripts never wake.
			var go = Root(name, types);
			prefabs.Add(go);
			return go;
		}

		/// <summary>
		/// The enum's ToString gives the object name. That name must match what MainUIController's
		/// menu tables and Program's Shown&lt;MenuName&gt; look for.
		/// </summary>
		static GameObject Menu(MenuName name, params Type[] types) { return Prefab(name.ToString(), types); }

		/// <summary>A dialog with its script(s) and, unless tip is null, a "Tip" text.</summary>
		static GameObject Dialog(DialogName name, string tip, params Type[] types)
		{
			// Every dialog's first child is an image named "BackGround". GameOverDialog and
			// OnlineGameOverDialog fetch it by that name further down.
			var go = Prefab(name.ToString(), types);
			Pic(go, "BackGround");
			// An empty string still creates the "Tip" child with no text, for dialog scripts that
			// fill it in at run time. Null leaves the child out.
			if (tip != null) Label(go, "Tip", tip);
			return go;
		}

		/// <summary>
		/// This only works on dialogs built with a non-null tip. Otherwise Transform.Find returns
		/// null and the GetComponent call on it throws.
		/// </summary>
		static Text Tip(GameObject dialog) { return dialog.transform.Find("Tip").GetComponent<Text>(); }

		// ---------------------------------------------------------------- UI root

		static GameObject BuildUIRoot()
		{
			// The UI root carries the controllers for menus, tips, the Escape key and audio.
			// Program reads MainUIController.Instance and TipRootController.instance from this
			// root.
			var ui = Root("MenuUIManager", typeof(Canvas), typeof(MainUIController), typeof(TipRootController), typeof(EscapeInputCrl), typeof(AudioController));
			var main = ui.GetComponent<MainUIController>();
			// Each MenuType lists the MenuName templates it shows. CoinBoard is part of every menu
			// type, so the coin counter stays on screen across menus.
			main.menus = new[]
			{
				Menus(MenuType.Main, MenuName.MainMenuBoard, MenuName.CoinBoard),
				Menus(MenuType.SinglePlayer, MenuName.SinglePlayerBoard, MenuName.CoinBoard),
				Menus(MenuType.EndGame, MenuName.EndGameBoard, MenuName.CoinBoard),
				Menus(MenuType.GamePlay, MenuName.GameBoard, MenuName.CoinBoard),
				Menus(MenuType.Coin, MenuName.CoinBoard),
			};
			// The dialog types whose DialogName is not "<type>Dialog".
			main.dialogs = new[]
			{
				Dialogs(DialogType.WaittingLogin, DialogName.WaitIngLoginDialog),
				Dialogs(DialogType.Draw, DialogName.OnlineDrawDialog),
				Dialogs(DialogType.Defent, DialogName.OnlineDefentDialog),
				Dialogs(DialogType.ShieldLayer, DialogName.ShieldDialog),
			};

			// Tips: shown and hidden by TipRootController, each fading out by itself or closed by a tap.
			var reward = FadingTip(ui, "RewardTip", TipType.Reward);
			// The reward text starts without content. Its AwardTipText script sits on the same
			// object as the Text.
			Add<Text>(reward, "RewardText", typeof(AwardTipText));
			var outOfLine = FadingTip(ui, "OutOfEndGameTip", TipType.OutOfEndGame);
			Label(outOfLine, "Text", "已脱谱");
			// The move tip has no fade script, unlike the two fading tips. It is hidden at first
			// and its text is wired to its MannalMoveTip script.
			var moveTip = Hidden(Obj(ui, "MoveTip", typeof(MannalMoveTip)));
			Obj(moveTip, "MoveTipBack", typeof(Image), typeof(TipBackGround_Back));
			moveTip.GetComponent<MannalMoveTip>().tip = Label(moveTip, "MoveTipText", "");
			// Program's Tips reports a tip type whenever any of its items is active in the
			// hierarchy. Each container here holds exactly one item.
			ui.GetComponent<TipRootController>().tips = new[]
			{
				new TipContainer { type = TipType.Reward, items = new[] { reward } },
				new TipContainer { type = TipType.OutOfEndGame, items = new[] { outOfLine } },
				new TipContainer { type = TipType.MoveTip, items = new[] { moveTip } },
			};
			return ui;
		}

		/// <summary>
		/// Menu types list their boards in the given order, for example Main: MainMenuBoard, then
		/// CoinBoard.
		/// </summary>
		static MenuContainer Menus(MenuType type, params MenuName[] items) { return new MenuContainer { type = type, menuItems = items }; }

		static DialogContainer Dialogs(DialogType type, DialogName name)
		{
			// Each listed dialog type opens the shared black backdrop first and its own dialog
			// second.
			return new DialogContainer { type = type, dialogItems = new[] { DialogName.DialogBlackBG, name } };
		}

		static GameObject FadingTip(GameObject parent, string name, TipType type)
		{
			// The tip starts hidden. Its fade script gets the tip type, its own CanvasGroup and a
			// delay of one second.
			var tip = Hidden(Obj(parent, name, typeof(CanvasGroup), typeof(TipFadeAction)));
			var fade = tip.GetComponent<TipFadeAction>();
			fade.type = type;
			fade.canvasGroup = tip.GetComponent<CanvasGroup>();
			fade.delayTime = 1f;
			return tip;
		}

		// ---------------------------------------------------------------- prefabs

		static void BuildPrefabs()
		{
			// Clearing keeps the list limited to this build's templates before the registration
			// loop at the end runs.
			prefabs.Clear();
			MainMenu();
			SinglePlayerMenu();
			EndGameMenu();
			GameMenu();
			// The coin board has no script of its own. Its child CoinUpdate is given the label
			// that starts at "0".
			var coin = Menu(MenuName.CoinBoard);
			var coins = Obj(coin, "CoinUpdate", typeof(CoinUpdate));
			coins.GetComponent<CoinUpdate>().coinLabel = Label(coins, "Coins", "0");
			GameDialogs();
			OnlineDialogs();
			ServiceDialogs();
			Items();
			// Registration waits until every template tree is complete, so anything created from a
			// template by name gets the full set of children.
			foreach (var p in prefabs) EngineHost.RegisterPrefab(p.name, p);
		}

		static void MainMenu()
		{
			var go = Menu(MenuName.MainMenuBoard, typeof(MainMenuBoard));
			var m = go.GetComponent<MainMenuBoard>();
			Obj(go, "MenuEffect", typeof(MainMenuEffect));
			m.versionStr = Label(go, "Version", "");
			// The four decorations slide in pairs to the two targets when the single-player group opens.
			m.rtList = new[] { "Deco0", "Deco1", "Deco2", "Deco3", "DecoTarget0", "DecoTarget1" }.Select(n => (RectTransform)Pic(go, n).transform).ToArray();
			// The main and single-player groups are CanvasGroups. The single-player group starts
			// hidden.
			m.mainGroup = Add<CanvasGroup>(go, "MainGroup");
			Btn(m.mainGroup.gameObject, "BtnSingleGame", "单机对战", typeof(BtnSingleGame));
			Open(m.mainGroup.gameObject, "BtnEndGame", "残局挑战", MenuType.EndGame);
			Mode(m.mainGroup.gameObject, "BtnOnline", "联网对战", GAMEMODE.ONLINE);
			Open(m.mainGroup.gameObject, "BtnSetting", "设置", DialogType.GameSetting);
			Btn(m.mainGroup.gameObject, "BtnAboutUs", "关于我们", typeof(BtnAboutUs));
			// EscapeInputCrl looks the open single-player group up by this name.
			m.singleGroup = Add<CanvasGroup>(go, "PlayerToAi");
			// Hidden at first, so only the main group's buttons can be tapped at start.
			Hidden(m.singleGroup.gameObject);
			Mode(m.singleGroup.gameObject, "BtnPlayerToAi", "人机对战", GAMEMODE.PLAYER_AI);
			Mode(m.singleGroup.gameObject, "BtnPlayerToPlayer", "人人对战", GAMEMODE.PLAYER_PALYER);
			// The shield starts hidden. It holds an Image and a MainMenuShield script.
			m.shieldLayer = Hidden(Obj(go, "MainMenuShield", typeof(Image), typeof(MainMenuShield)));
			// Both platform button groups are built. The menu script gets the groups, plus each
			// group's rate button, to work with.
			m.androidBtnGroup = Obj(go, "AndroidBtnGroup");
			Btn(m.androidBtnGroup, "BtnShare", "分享", typeof(BtnShare));
			m.andoroidBtnRateMe = Btn(m.androidBtnGroup, "BtnRateMe", "评价", typeof(BtnRateMe));
			Btn(m.androidBtnGroup, "BtnRemoveAds", "去广告", typeof(BtnRemoveAds));
			Btn(m.androidBtnGroup, "BtnFeedbook", "反馈", typeof(BtnFeedbook));
			Btn(m.androidBtnGroup, "BtnRank", "排行", typeof(BtnRank));
			Btn(m.androidBtnGroup, "BtnWatchVideo", "看视频", typeof(BtnWatchVideo));
			m.iosBtnGroup = Obj(go, "IosBtnGroup");
			Btn(m.iosBtnGroup, "BtnRestore", "恢复购买", typeof(BtnRestore));
			Btn(m.iosBtnGroup, "BtnShowAchievemenu", "成就", typeof(BtnShowAchievemenu));
			m.iosBtnRateMe = Btn(m.iosBtnGroup, "BtnRateMeIos", "评价", typeof(BtnRateMe));
		}

		static void SinglePlayerMenu()
		{
			var go = Menu(MenuName.SinglePlayerBoard, typeof(SinglePlayerBoard));
			Mode(go, "BtnAi", "人机对战", GAMEMODE.PLAYER_AI);
			Mode(go, "BtnPvp", "人人对战", GAMEMODE.PLAYER_PALYER);
			Back(go, "BtnBack", "返回", BackButtonType.Back);
		}

		static void EndGameMenu()
		{
			var go = Menu(MenuName.EndGameBoard, typeof(EndGameBoard));
			var board = go.GetComponent<EndGameBoard>();
			// EscapeInputCrl looks the open endgame list up by this name.
			var panel = Obj(go, "EndgameBoard");
			Back(panel, "BtnBack", "返回", BackButtonType.Back);
			board.btnChapter = Label(panel, "BtnChapter", "", typeof(BtnChapter)).GetComponent<BtnChapter>();
			board.btnChapter.chapterTitle = board.btnChapter.GetComponent<Text>();
			var scroll = Obj(panel, "EndGameScrollRect", typeof(ScrollRect));
			// The scroll rect is also tagged, so it can be found by tag as well as through the
			// sRect field.
			scroll.tag = "EndGameScrollRect";
			board.sRect = scroll.GetComponent<ScrollRect>();
			// The EnhancedScroller and its controller share one object. The controller's
			// scrollRect field holds the scroller, not the ScrollRect.
			var list = Obj(scroll, "EndGameList", typeof(EnhancedScroller), typeof(EndGameListController)).GetComponent<EndGameListController>();
			list.scrollRect = list.GetComponent<EnhancedScroller>();
			// The item name matches the EndGameItem template registered in Items.
			list.itemName = ListItemName.EndGameItem;
			board.chapterListScrollView = Add<ChapterListScrollView>(panel, "ChapterListScrollView");
			// The chapter list starts hidden. Its grid cells are 400 x 60.
			Hidden(board.chapterListScrollView.gameObject);
			var chapters = Add<ChapterListItem>(board.chapterListScrollView.gameObject, "ChapterList", typeof(GridLayoutGroup));
			chapters.itemName = ListItemName.ChapterItem;
			chapters.gridLayoutGroup = chapters.GetComponent<GridLayoutGroup>();
			chapters.gridLayoutGroup.cellSize = new Vector2(400, 60);
			// The shield is a hidden sibling on the endgame panel, not a child of the chapter
			// list.
			chapters.shieldLayer = Hidden(Pic(panel, "ChapterShield").gameObject);
		}

		static void GameMenu()
		{
			// The game board object carries both GameBoard and ChessBoardManager. Every mode's
			// controls hang under it, hidden until that mode is chosen.
			var go = Menu(MenuName.GameBoard, typeof(GameBoard), typeof(ChessBoardManager));
			var g = go.GetComponent<GameBoard>();
			g.titile = Label(go, "Title", "");
			// The board: PieceManager reads the cell size off its parent image's sprite.
			g.gameBoard = Pic(go, "Board").gameObject;
			// Both the live board and the manual board get a 1000 x 1100 sprite named "board",
			// matching BoardWidth and BoardHeight.
			g.gameBoard.GetComponent<Image>().sprite = Art("board", BoardWidth, BoardHeight);
			Obj(g.gameBoard, "Pieces", typeof(PieceManager));
			Markers(Add<PieceSelectManager>(g.gameBoard, "Select"));
			Obj(g.gameBoard, "TipList", typeof(TipListManager));
			Obj(g.gameBoard, "Effects", typeof(EffectManager));
			// Program's square command finds this component and taps its object at the position
			// SquarePoint computes.
			Obj(g.gameBoard, "DetectionClickPoint", typeof(Image), typeof(DetectionClickPoint));

			// The replay board starts hidden and has its own piece manager and move markers.
			g.manualBoard = Hidden(Pic(go, "ManualBoard").gameObject);
			g.manualBoard.GetComponent<Image>().sprite = Art("board", BoardWidth, BoardHeight);
			g.manualBoard.AddComponent<ManualBoardManager>();
			Obj(g.manualBoard, "ManualPieces", typeof(PieceManualManager));
			Markers(Add<PieceManualSelectManager>(g.manualBoard, "ManualSelect"));

			// Single-player, endgame and online controls start hidden. Each Undo button gets its
			// own undo counter label.
			g.singleGame = Hidden(Obj(go, "SingleGame", typeof(SingleGame)));
			g.singleGame.GetComponent<SingleGame>().btnUndo = Undo(g.singleGame);
			Btn(g.singleGame, "BtnRestart", "重新开始", typeof(RestartButton));
			Open(g.singleGame, "BtnPause", "暂停", DialogType.Pause);

			g.endGame = Hidden(Obj(go, "EndGame", typeof(EndGame)));
			var e = g.endGame.GetComponent<EndGame>();
			// Within the endgame controls, the normal game buttons start visible and the replay
			// buttons hidden.
			e.game = Obj(g.endGame, "GameButtons");
			e.btnUndo = Undo(e.game);
			Btn(e.game, "BtnRestart", "重新开始", typeof(RestartButton));
			Btn(e.game, "BtnManual", "打谱", typeof(BtnManual));
			e.nextBtnObj = Btn(e.game, "BtnNextEndGame", "下一关", typeof(BtnNextEndGame));
			Open(e.game, "BtnPause", "暂停", DialogType.Pause);
			e.manual = Hidden(Obj(g.endGame, "ManualButtons", typeof(ManualBtnGroup)));
			var mg = e.manual.GetComponent<ManualBtnGroup>();
			mg.btnBegin = Btn(e.manual, "BtnManualBegin", "开始", typeof(BtnManualBegin)).GetComponent<BtnManualBegin>();
			mg.btnBack = Btn(e.manual, "BtnManualBack", "后退", typeof(BtnManualBack)).GetComponent<BtnManualBack>();
			mg.btnForward = Btn(e.manual, "BtnManualForward", "前进", typeof(BtnManualForward)).GetComponent<BtnManualForward>();
			mg.btnEnd = Btn(e.manual, "BtnManualEnd", "结束", typeof(BtnManualEnd)).GetComponent<BtnManualEnd>();
			mg.btnAuto = Btn(e.manual, "BtnManualAuto", "自动", typeof(BtnManualAuto)).GetComponent<BtnManualAuto>();
			Btn(e.manual, "BtnManualLeave", "返回对局", typeof(BtnManualLeave));
			// The move-tip button is hidden inside the already hidden replay group.
			e.moveTipObj = Hidden(Btn(e.manual, "BtnShowMannalMoveTip", "提示", typeof(BtnShowMannalMoveTip)));

			g.onlineGame = Hidden(Obj(go, "OnlineGame", typeof(OnlineGame)));
			var o = g.onlineGame.GetComponent<OnlineGame>();
			// The online controls hold both players' info panels, hidden ready marks, a time board
			// with four labels, and counter labels for undo and draw.
			o.startBtn = Btn(g.onlineGame, "BtnOnlineStart", "开始匹配", typeof(BtnOnlineStart));
			o.lpGamePlayerInfo = Player(g.onlineGame, "LocalPlayer", PlayerType.LocalPlayer);
			o.lpReadyImage = Hidden(Pic(g.onlineGame, "LocalReady").gameObject);
			o.rpGamePlayerInfo = Player(g.onlineGame, "RemotePlayer", PlayerType.RemotePlayer);
			o.rpReadyImage = Hidden(Pic(g.onlineGame, "RemoteReady").gameObject);
			o.timeBoard = Add<TimeBoard>(g.onlineGame, "TimeBoard");
			o.timeBoard.lpSetTime = Label(o.timeBoard.gameObject, "LocalSetTime", "");
			o.timeBoard.lpStepTime = Label(o.timeBoard.gameObject, "LocalStepTime", "");
			o.timeBoard.rpSetTime = Label(o.timeBoard.gameObject, "RemoteSetTime", "");
			o.timeBoard.rpStepTime = Label(o.timeBoard.gameObject, "RemoteStepTime", "");
			o.btnChat = Btn(g.onlineGame, "BtnChat", "聊天", typeof(BtnChat)).GetComponent<BtnChat>();
			o.btnOnlineUndo = Btn(g.onlineGame, "BtnOnlineUndo", "悔棋", typeof(BtnOnlineUndo)).GetComponent<BtnOnlineUndo>();
			o.btnOnlineUndo.undoCount = Label(o.btnOnlineUndo.gameObject, "UndoCount", "");
			o.btnDefent = Btn(g.onlineGame, "BtnDefent", "认输", typeof(BtnDefent)).GetComponent<BtnDefent>();
			o.btnOnlineDraw = Btn(g.onlineGame, "BtnOnlineDraw", "求和", typeof(BtnOnlineDraw)).GetComponent<BtnOnlineDraw>();
			o.btnOnlineDraw.drawnCount = Label(o.btnOnlineDraw.gameObject, "DrawnCount", "");
			Btn(g.onlineGame, "BtnOnlineLeave", "离开", typeof(BtnOnlineLeave));
			Open(g.onlineGame, "BtnOnlineSetting", "设置", DialogType.OnlineGameSetting);

			// The screen overlay starts hidden.
			g.screenObject = Hidden(Pic(go, "ScreenObject").gameObject);
		}

		/// <summary>The from/to markers of the red (b*) and black (r*) moves, as the select managers name them.</summary>
		static void Markers(MonoBehaviour manager)
		{
			var m = manager.gameObject;
			// Four hidden marker images are made in this order, and the index order below depends
			// on it.
			var rt = new[] { "RedStart", "RedEnd", "BlackStart", "BlackEnd" }.Select(n => (RectTransform)Hidden(Pic(m, n).gameObject).transform).ToArray();
			var pm = manager as PieceSelectManager;
			// Both manager types take the same four fields. The b fields get the Red markers and
			// the r fields the Black ones.
			if (pm != null) { pm.bStart = rt[0]; pm.bEnd = rt[1]; pm.rStart = rt[2]; pm.rEnd = rt[3]; return; }
			// Any manager type other than these two makes this cast throw InvalidCastException.
			var mm = (PieceManualSelectManager)manager;
			mm.bStart = rt[0]; mm.bEnd = rt[1]; mm.rStart = rt[2]; mm.rEnd = rt[3];
		}

		static BtnUndo Undo(GameObject parent)
		{
			var undo = Btn(parent, "BtnUndo", "悔棋", typeof(BtnUndo)).GetComponent<BtnUndo>();
			undo.undoCount = Label(undo.gameObject, "UndoCount", "");
			// undoObj points at the button's own object.
			undo.undoObj = undo.gameObject;
			return undo;
		}

		static GamePlayerInfo Player(GameObject parent, string name, PlayerType type)
		{
			// The info panel's object carries GamePlayerInfo, Image and BtnShowPlayerInfo. The
			// player type is set on the BtnShowPlayerInfo script.
			var info = Add<GamePlayerInfo>(parent, name, typeof(Image), typeof(BtnShowPlayerInfo));
			info.GetComponent<BtnShowPlayerInfo>().playerType = type;
			info.cCIcon = Pic(info.gameObject, "CCIcon");
			info.nameLabel = Label(info.gameObject, "Name", "");
			info.chatBackground = Hidden(Pic(info.gameObject, "ChatBackground").gameObject);
			info.chatInfoLabel = Label(info.chatBackground, "ChatText", "");
			return info;
		}

		// ---------------------------------------------------------------- dialogs

		static void GameDialogs()
		{
			// The backdrop and the shield are built as bare templates. They have no BackGround or
			// Tip children, because they do not go through Dialog.
			Prefab(DialogName.DialogBlackBG.ToString(), typeof(Image), typeof(DialogBlackBG));
			Prefab(DialogName.ShieldDialog.ToString(), typeof(Image));

			var pause = Dialog(DialogName.PauseDialog, "暂停", typeof(PauseDialog));
			Ok(pause, "BtnResume", "继续游戏");
			Ok(pause, "BtnPauseRestart", "重新开始", typeof(RestartButton));
			Btn(pause, "BtnPauseHome", "返回主页", typeof(BackHomeButton));
			Open(pause, "BtnPauseSetting", "设置", DialogType.GameSetting);

			// A null tip leaves out the "Tip" child. The dialog's own labels take its place.
			var over = Dialog(DialogName.GameOverDialog, null, typeof(GameOverDialog));
			var d = over.GetComponent<GameOverDialog>();
			d.backGround = over.transform.Find("BackGround").GetComponent<Image>();
			d.titleText = Label(over, "Title", "", typeof(Outline));
			d.rewordCount = Label(over, "RewardCount", "");
			d.videoTip = Label(over, "VideoTip", "");
			// The watch-video button is a child of the video tip label, and parentObj points back
			// at that label.
			Btn(d.videoTip.gameObject, "BtnGameOverWatchVideo", "观看视频", typeof(BtnGameOverWatchVideo)).GetComponent<BtnGameOverWatchVideo>().parentObj = d.videoTip.gameObject;
			// The two button groups are filled separately: group 0 holds restart, home and share,
			// and group 1 holds next level, home and share.
			d.btnGroup0 = Obj(over, "BtnGroup0");
			Ok(d.btnGroup0, "BtnOverRestart", "再来一局", typeof(RestartButton));
			Btn(d.btnGroup0, "BtnOverHome", "返回", typeof(BackHomeButton));
			Btn(d.btnGroup0, "BtnOverShare", "分享", typeof(BtnGameShare));
			d.btnGroup1 = Obj(over, "BtnGroup1");
			Ok(d.btnGroup1, "BtnOverNext", "下一关", typeof(BtnGameOverNext));
			Btn(d.btnGroup1, "BtnOverHome1", "返回", typeof(BackHomeButton));
			Btn(d.btnGroup1, "BtnOverShare1", "分享", typeof(BtnGameShare));

			// The settings dialog has no dialog script. Its switches and close button do the work.
			var setting = Dialog(DialogName.GameSettingDialog, "设置");
			Switch(setting, "BtnMusic", SettingType.Set_Music, "开", "关");
			Switch(setting, "BtnSound", SettingType.Set_Sound, "开", "关");
			Switch(setting, "BtnTip", SettingType.Set_Tip, "开", "关");
			Switch(setting, "BtnWhoFirst", SettingType.Set_WhoFirst, "电脑先", "玩家先");
			Switch(setting, "BtnAiLevel", SettingType.Set_AiLevel, "简单", "普通", "困难");
			Switch(setting, "BtnWaterWave", SettingType.Set_OpenWaterWave, "开", "关");
			Ok(setting, "BtnClose", "关闭");

			// The empty tip creates the Tip label, and the unlock script is given it as tipLabel
			// to fill in.
			var unlock = Dialog(DialogName.UnlockEndGameDialog, "", typeof(UnlockEndgameDialog));
			unlock.GetComponent<UnlockEndgameDialog>().tipLabel = Tip(unlock);
			Ok(unlock, "BtnUnlockEndGame", "解锁", typeof(BtnUnlockEndGame));
			Ok(unlock, "BtnCancel", "取消");

			var manual = Dialog(DialogName.UnlockManualDialog, "", typeof(UnlockManualDialog));
			manual.GetComponent<UnlockManualDialog>().tipLabel = Tip(manual);
			manual.GetComponent<UnlockManualDialog>().descLabel = Label(manual, "Desc", "解锁后可查看本关的标准解法");
			Ok(manual, "BtnUnlockManualOk", "解锁", typeof(BtnUnlockManualOk));
			Ok(manual, "BtnCancel", "取消");

			var notice = Dialog(DialogName.NoticeDialog, "", typeof(NoticeDialog));
			notice.GetComponent<NoticeDialog>().tipLabel = Tip(notice);
			Ok(notice, "BtnOk", "确定");

			Ok(Dialog(DialogName.AboutUsDialog, "中国象棋残局 · 关于我们"), "BtnClose", "关闭");
			var exit = Dialog(DialogName.ExitGameDialog, "确定退出游戏?");
			Btn(exit, "BtnExitGame", "退出", typeof(BtnExitGame));
			Ok(exit, "BtnCancel", "取消");
		}

		/// <summary>A settings switch: one outlined text per state, the lit one being the current state.</summary>
		static void Switch(GameObject dialog, string name, SettingType type, params string[] states)
		{
			// The switch object carries both BtnSettingSwitch and an Image.
			var s = Add<BtnSettingSwitch>(dialog, name, typeof(Image));
			s.sType = type;
			// Each state is a child label named after its own text, with an Outline. Program's
			// Describe prints the texts of the states whose Outline is enabled, joined by "/".
			s.textList = states.Select(t => Label(s.gameObject, t, t, typeof(Outline)).GetComponent<Outline>()).ToList();
		}

		static void OnlineDialogs()
		{
			// The cancel button here is a plain Btn, so no CommonBackButton closes the dialog when
			// it is tapped.
			Btn(Dialog(DialogName.WaitIngLoginDialog, "正在登录..."), "BtnOnlineCancelLogin", "取消", typeof(BtnOnlineCancelLogin));
			var disconnect = Dialog(DialogName.DisConnectDialog, "与服务器断开连接");
			Ok(disconnect, "BtnOnlineReLogin", "重新登录", typeof(BtnOnlineReLogin));
			Btn(disconnect, "BtnDisconnectHome", "返回主页", typeof(BackHomeButton));

			var match = Dialog(DialogName.MatchDialog, "", typeof(MatchDialog));
			var md = match.GetComponent<MatchDialog>();
			md.tip = Tip(match);
			// The slider is a child named "Slider" under the match dialog.
			md.slider = Add<Slider>(match, "Slider");
			Btn(match, "BtnOnlineCancelMatch", "取消匹配", typeof(BtnOnlineCancelMatch));

			var over = Dialog(DialogName.OnlineGameOverDialog, null, typeof(OnlineGameOverDialog));
			var od = over.GetComponent<OnlineGameOverDialog>();
			od.gameResultLabel = Label(over, "Result", "", typeof(Outline));
			od.gameResultOutline = od.gameResultLabel.GetComponent<Outline>();
			od.localResultInfo = Result(over, "LocalResult", PlayerType.LocalPlayer);
			od.remoteResultInfo = Result(over, "RemoteResult", PlayerType.RemotePlayer);
			od.backGroundObj = over.transform.Find("BackGround").gameObject;
			Ok(over, "BtnOnlineCloseGameOverDialog", "关闭", typeof(BtnOnlineCloseGameOverDialog));
			Ok(over, "BtnOnlineRestart", "再来一局", typeof(BtnOnlineRestart));
			Btn(over, "BtnOnlineShare", "分享", typeof(BtnGameShare));

			Btn(Dialog(DialogName.WaitIngReadyDialog, "等待双方准备..."), "BtnOnlineCancelReady", "取消准备", typeof(BtnOnlineCancelReady));
			var leave = Dialog(DialogName.OnlineLeaveRoomDialog, "对局中离开将判负，确定离开?");
			Ok(leave, "BtnOnlineRunAway", "离开", typeof(BtnOnlineRunAway));
			Ok(leave, "BtnCancel", "取消");
			Dialog(DialogName.WaitIngResultDialog, "等待对方回应...");
			Btn(Dialog(DialogName.ServerMaintainDialog, "服务器维护中"), "BtnMaintainHome", "返回主页", typeof(BackHomeButton));
			Btn(Dialog(DialogName.NetWorkErrorDialog, "网络连接错误"), "BtnNetWorkHome", "返回主页", typeof(BackHomeButton));

			var undo = Dialog(DialogName.OnlineUndoDialog, "对方请求悔棋");
			Ok(undo, "BtnOnlineUndoAgree", "同意", typeof(BtnOnlineUndoAgree));
			Ok(undo, "BtnOnlineUndoDisAgree", "拒绝", typeof(BtnOnlineUndoDisAgree));
			var draw = Dialog(DialogName.OnlineDrawDialog, "对方请求和棋");
			// Draw agree is a plain Btn without CommonBackButton. Draw disagree is an Ok button,
			// so it closes the dialog.
			Btn(draw, "BtnOnlineDrawAgree", "同意", typeof(BtnOnlineDrawAgree));
			Ok(draw, "BtnOnlineDrawDisAgree", "拒绝", typeof(BtnOnlineDrawDisAgree));
			var defeat = Dialog(DialogName.OnlineDefentDialog, "确定认输?");
			Ok(defeat, "BtnOnlineDefeat", "认输", typeof(BtnOnlineDefeat));
			Ok(defeat, "BtnCancel", "取消");
			var askUndo = Dialog(DialogName.OnlineRequestUndoDialog, "向对方请求悔棋?");
			Ok(askUndo, "BtnOnlineRequestUndo", "请求", typeof(BtnOnlineRequestUndo));
			Ok(askUndo, "BtnCancel", "取消");
			var askDraw = Dialog(DialogName.OnlineRequestDrawDialog, "向对方请求和棋?");
			Ok(askDraw, "BtnOnlineRequestDraw", "请求", typeof(BtnOnlineRequestDraw));
			Ok(askDraw, "BtnCancel", "取消");

			var chat = Dialog(DialogName.ChatDialog, "聊天");
			// The chat list uses a 400 x 60 grid of ChatItem templates.
			var chats = Add<ChatListItem>(chat, "ChatList", typeof(GridLayoutGroup));
			chats.itemName = ListItemName.ChatItem;
			chats.gridLayoutGroup = chats.GetComponent<GridLayoutGroup>();
			chats.gridLayoutGroup.cellSize = new Vector2(400, 60);
			Ok(chat, "BtnClose", "关闭");

			var info = Dialog(DialogName.PlayerInfoDialog, null, typeof(PlayerInfoDialog));
			var pd = info.GetComponent<PlayerInfoDialog>();
			pd.portraitImage = Pic(info, "Portrait");
			pd.nameLb = Label(info, "Name", "");
			pd.titleLb = Label(info, "Designation", "");
			pd.rankLb = Label(info, "Rank", "");
			pd.scoreLb = Label(info, "Score", "");
			pd.winRateLb = Label(info, "WinRate", "");
			pd.recordLb = Label(info, "Record", "");
			Ok(info, "BtnClose", "关闭");

			var setting = Dialog(DialogName.OnlineGameSettingDialog, "设置");
			Switch(setting, "BtnMusic", SettingType.Set_Music, "开", "关");
			Switch(setting, "BtnSound", SettingType.Set_Sound, "开", "关");
			Ok(setting, "BtnOnlineSettingLeave", "离开对局", typeof(BtnOnlineLeave));
			Ok(setting, "BtnClose", "关闭");
		}

		static GameOverOnlineResultInfo Result(GameObject parent, string name, PlayerType type)
		{
			var r = Add<GameOverOnlineResultInfo>(parent, name);
			// The player type is set on the result script itself, not on a button script as in
			// Player.
			r.playerType = type;
			r.icon = Pic(r.gameObject, "Icon");
			r.playerName = Label(r.gameObject, "Name", "");
			r.resoultScore = Label(r.gameObject, "ResultScore", "");
			r.score = Label(r.gameObject, "Score", "");
			r.rank = Label(r.gameObject, "Rank", "");
			r.reasonImage = Pic(r.gameObject, "Reason");
			return r;
		}

		/// <summary>Update, ads, store and rating dialogs.</summary>
		static void ServiceDialogs()
		{
			var update = Dialog(DialogName.UpdateTipDialog, "", typeof(UpdateTipDialog));
			update.GetComponent<UpdateTipDialog>().tipText = Tip(update);
			Ok(update, "BtnUpdateNow", "立即更新", typeof(BtnUpdateNow));
			// noTipText is the Text component on the "later" button's own object.
			update.GetComponent<UpdateTipDialog>().noTipText = Ok(update, "BtnUpdateTipLater", "稍后提示", typeof(BtnUpdateTipLater)).GetComponent<Text>();
			// The force-update dialog's button is a plain Btn, so tapping it does not close the
			// dialog.
			Btn(Dialog(DialogName.ForceUpdateTipDialog, "当前版本过低，请更新到最新版本"), "BtnForceUpdateNow", "立即更新", typeof(BtnUpdateNow));

			var qipu = Dialog(DialogName.QiPuUpdateDialog, "", typeof(QiPuUpdateDialog));
			qipu.GetComponent<QiPuUpdateDialog>().tipText = Tip(qipu);
			Ok(qipu, "BtnOk", "确定");

			var video = Dialog(DialogName.WatchVideoDialog, "", typeof(WatchVideoDialog));
			video.GetComponent<WatchVideoDialog>().tip = Tip(video);
			Ok(video, "BtnWatchVideoOK", "观看", typeof(BtnWatchVideoOK));
			Ok(video, "BtnCancel", "取消");

			var store = Dialog(DialogName.StoreDialog, "商店");
			Btn(store, "BtnBuyRemoveAds", "购买去广告", typeof(BtnBuyRemoveAds));
			// The coin option opens the RemoveAds dialog, which is registered under
			// RemoveAdsDialog below.
			Open(store, "BtnCoinRemoveAds", "铜钱去广告", DialogType.RemoveAds);
			Btn(store, "BtnRestore", "恢复购买", typeof(BtnRestore));
			Ok(store, "BtnClose", "关闭");

			var removeAds = Dialog(DialogName.RemoveAdsDialog, "", typeof(RemoveAdsDialog));
			removeAds.GetComponent<RemoveAdsDialog>().tipLabel = Tip(removeAds);
			Ok(removeAds, "BtnRemoveAdsOk", "确定", typeof(BtnRemoveAdsOk));
			Ok(removeAds, "BtnCancel", "取消");

			var rate = Dialog(DialogName.RateMeDialog, "", typeof(RateMeDialog));
			rate.GetComponent<RateMeDialog>().tipText = Tip(rate);
			Ok(rate, "BtnRateMeOk", "去评价", typeof(BtnRateMeOk));
			Ok(rate, "BtnCancel", "取消");
		}

		// ---------------------------------------------------------------- items and effects

		static void Items()
		{
			// These three templates have no child objects.
			Prefab("Piece", typeof(Image), typeof(Piece));
			Prefab("TipPoint", typeof(Image));
			Prefab("MainMenuEff", typeof(Image));

			// Program's Describe prints an endgame item as its number and name text, adding
			// [locked] when the Lock image is active or [done] when the Finish image is.
			var item = Prefab(ListItemName.EndGameItem.ToString(), typeof(Image), typeof(EndGameItem)).GetComponent<EndGameItem>();
			item.numLabel = Label(item.gameObject, "Num", "");
			item.nameLabel = Label(item.gameObject, "Name", "");
			item.lockImage = Pic(item.gameObject, "Lock");
			item.shieldImage = Pic(item.gameObject, "Shield");
			item.finishImage = Pic(item.gameObject, "Finish");

			var chapter = Prefab(ListItemName.ChapterItem.ToString(), typeof(Image), typeof(ChapterItem)).GetComponent<ChapterItem>();
			chapter.nameLabel = Label(chapter.gameObject, "Name", "");
			chapter.selectObj = Pic(chapter.gameObject, "Select").gameObject;
			chapter.unlockObj = Pic(chapter.gameObject, "Lock").gameObject;

			// A chat item's Text, script and click handler all sit on one object.
			var chat = Prefab(ListItemName.ChatItem.ToString(), typeof(Text), typeof(ChatItem), typeof(BtnOnlineChat)).GetComponent<ChatItem>();
			chat.chatLabel = chat.GetComponent<Text>();

			// One effect template is made for each EffectType value, named by its ToString, each
			// with an "Effect" image child.
			foreach (EffectType type in Enum.GetValues(typeof(EffectType)))
			{
				var effect = Prefab(type.ToString(), typeof(ShowEffect)).GetComponent<ShowEffect>();
				effect.effectObject = Pic(effect.gameObject, "Effect").gameObject;
			}
		}

		// ---------------------------------------------------------------- lookup (for taps)

		/// <summary>
		/// An active object by name or by the end of its path ("GameBoard/SingleGame/BtnUndo"); "name#N" is
		/// the N-th such object (from 1, in hierarchy order); failing those, an active object with a click
		/// handler whose label reads that text.
		/// </summary>
		public GameObject Find(string nameOrPath)
		{
			// For example, "BtnUndo#2" gives hash 7 and nth 2 and searches for "BtnUndo". For
			// "a#b" TryParse fails and zeroes nth, so the else branch sets it back to 1 and the
			// whole string is kept. A leading '#' (hash 0) is never treated as an index.
			int nth = 1, hash = nameOrPath.LastIndexOf('#');
			if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), out nth)) nameOrPath = nameOrPath.Substring(0, hash);
			else nth = 1;
			var parts = nameOrPath.Split('/');
			// The list is built once. Both the path search and the label search filter this same
			// snapshot of active objects.
			var all = Active().ToList();
			var found = all.Where(go => PathEndsWith(go, parts)).ToList();
			if (found.Count == 0)
				found = all.Where(go => go.GetComponent<IPointerClickHandler>() != null && go.GetComponentsInChildren<Text>().Any(t => t.text == nameOrPath)).ToList();
			// Matches are counted in hierarchy order from 1. If there are fewer than N matches the
			// result is null, which Program reports as "No active object".
			return found.Count >= nth ? found[nth - 1] : null;
		}

		static bool PathEndsWith(GameObject go, string[] parts)
		{
			var t = go.transform;
			// The parts are compared from the last one upward through the parents. For
			// "SingleGame/BtnUndo", BtnUndo must be named that and its parent SingleGame. A path
			// longer than the object's depth reaches a null parent and fails.
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.gameObject.name != parts[i]) return false;
			return true;
		}

		/// <summary>Every active object of the scene, parents before children.</summary>
		public IEnumerable<GameObject> Active()
		{
			// The result is lazy and depth-first with parents first. Children of inactive objects
			// are still visited, but they fail the activeInHierarchy filter.
			return Roots.SelectMany(r => Tree(r.transform)).Where(go => go.activeInHierarchy);
		}

		/// <summary>
		/// A recursive pre-order walk, with children in index order. This gives the hierarchy order
		/// that "#N" counts in.
		/// </summary>
		static IEnumerable<GameObject> Tree(Transform t)
		{
			yield return t.gameObject;
			for (int i = 0; i < t.childCount; i++)
				foreach (var go in Tree(t.GetChild(i))) yield return go;
		}

		/// <summary>
		/// The local point of DetectionClickPoint's object that it reads back as that board point (file 0-8
		/// from the left, rank 0-9 from the top): its OnPointerClick computed backwards.
		/// </summary>
		public static Vector2 SquarePoint(int file, int rank)
		{
			var pm = PieceManager.instance;
			// The one-cell margin explains the +1. With cell 100 x 100 and a rect of 1000 x 1100,
			// file 4 and rank 0 give x = 500 - 500 = 0 and y = 550 - 100 = 450, so local (0,0) is
			// the rect's centre and y grows upward.
			return new Vector2((file + 1) * pm.cellWidth - pm.rtWidth * 0.5f, pm.rtHight * 0.5f - (rank + 1) * pm.cellHight);
		}

		public static string PathOf(GameObject go)
		{
			var path = go.name;
			// The path is built from the root down, joined by "/". Find accepts it back, because
			// the full path is also a suffix of itself.
			for (var t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			return path;
		}
	}
}
