/*
 * Plays the game's offline jobs end to end. Each test calls Start for a fresh engine; when two
 * Start calls are given the same folder, the second acts as a relaunch that reads back what was
 * saved. Tests then drive the scene with named taps, board moves and list-item taps. Move waits
 * until the board accepts input and taps the from and to squares. It then waits until the move
 * list has grown by the move plus the expected number of computer answers, and leaves time for the
 * animation. Assertions read the client's modules, the board's move list and on-screen texts, and
 * Launch.Printed captures output to check analytics and native calls.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using GameClient;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The offline jobs from the main menu, on the scene the start builds (example/Scene.cs), through the
    /// game's own buttons and board taps. Each test has its own data folder.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The scene of the current launch; each Start replaces it.
        /// </summary>
        Scene scene;

        /// <summary>A fresh engine on that data folder, run until the main menu shows.</summary>
        void Start(string data = null)
        {
            // Null makes Launch.Fresh create a new folder, while passing a folder keeps what an
            // earlier run saved there.
            Launch.Fresh(data);
            scene = Scene.Build();
            // The main menu counts as shown once its single-game button exists, checked for up to
            // 5 seconds.
            Assert.True(EngineHost.RunUntil(() => scene.Find("BtnSingleGame") != null, 5));
        }

        void Tap(string name)
        {
            scene.Tap(name);
            // 0.6 seconds of engine time after each tap, so dialogs and transitions finish before
            // the test reads the scene.
            EngineHost.Run(0.6f);
        }

        /// <summary>
        /// The number of moves made so far in the board's position; Move, the undo checks and the
        /// restart checks compare it before and after.
        /// </summary>
        static int Plies { get { return ChessBoardManager.instance.pos.mvList.Count; } }

        /// <summary>A move by tapping its two points once the board is free; waits out the computer's answer(s) and the animation.</summary>
        static void Move(int file, int rank, int toFile, int toRank, int answers = 0)
        {
            // Taps are sent only once the board reports CanOperation, waiting up to 10 seconds for
            // it.
            Assert.True(EngineHost.RunUntil(() => ChessBoardManager.instance.CanOperation, 10));
            var point = UnityEngine.Object.FindObjectOfType<DetectionClickPoint>().gameObject;
            // Recorded before the taps, so the wait below expects exactly plies + 1 + answers.
            // Against the computer with answers 1, a move made at 4 plies waits for 6.
            int plies = Plies;
            EngineHost.Tap(point, Scene.SquarePoint(file, rank));
            EngineHost.Tap(point, Scene.SquarePoint(toFile, toRank));
            Assert.True(EngineHost.RunUntil(() => Plies == plies + 1 + answers, 10));
            // Extra time after the count is reached, so the last move's animation has finished.
            EngineHost.Run(0.7f);
        }

        static void Move(string stored, int answers = 0)
        {
            // A stored move is two two-digit numbers joined by '-', with the tens digit as the
            // file and the units digit as the rank. For example, "86-85" is file 8, rank 6 to file
            // 8, rank 5.
            int from = int.Parse(stored.Split('-')[0]), to = int.Parse(stored.Split('-')[1]);
            Move(from / 10, from % 10, to / 10, to % 10, answers);
        }

        static string Text(GameObject go) { return go.GetComponent<Text>().text; }

        static void TapItem<T>(Func<T, bool> which) where T : Component
        {
            // Taps the first object of type T that matches; First throws when none does, which
            // fails the test.
            EngineHost.Tap(UnityEngine.Object.FindObjectsOfType<T>().First(which).gameObject);
            EngineHost.Run(0.6f);
        }

        [Fact]
        public void J1_StartShowsTheMainMenuWithCoinsAndItsSinglePlayerGroup()
        {
            Start();
            // A fresh data folder starts with 10000 coins.
            Assert.Equal("10000", Text(scene.Find("CoinBoard/CoinUpdate/Coins")));
            Tap("BtnSingleGame");
            Assert.NotNull(scene.Find("BtnPlayerToAi"));
            Assert.Null(scene.Find("BtnSingleGame"));
        }

        [Fact]
        public void J2_ComputerAnswersAtEachLevelAndAWinPays800WithTheGameOverDialog()
        {
            Start();
            Tap("BtnSingleGame");
            Tap("BtnPlayerToAi");
            foreach (AILEVEL level in new[] { AILEVEL.SIMPLE, AILEVEL.NORMAL, AILEVEL.HARD })
            {
                // The level is set before each restart so that the new game uses it, and every
                // level must give exactly one answer to the opening move.
                Client.ModGame.AiLevel = level;
                Tap("BtnRestart");
                Move(7, 7, 4, 7, answers: 1);
            }
            // A position where red mates in one: the rook on i0 goes to i9.
            Client.ModGame.gameInfo.Fen = "3k5/R8/9/9/9/9/9/9/9/4K3R w - - 0 1";
            // The restart picks up the new FEN, so the game begins from the mating position.
            Tap("BtnRestart");
            string reported = Launch.Printed(() =>
            {
                // No answer is expected because this move ends the game; the game-over dialog must
                // then appear within 3 seconds.
                Move(8, 9, 8, 0);
                Assert.True(EngineHost.RunUntil(() => MainUIController.Instance.CurrentDialogType == DialogType.GameOver, 3));
            });
            // 10000 plus the 800 win reward.
            Assert.Equal(10800, Client.ModPlayer.CoinNum);
            Assert.Equal("红方胜", Text(scene.Find("GameOverDialog/Title")));
            // The first win reaches Game Center: the newcomer achievement is done, the win board counts it.
            Assert.Contains("Native: Game Center achievement com_valletor_ccendgame_newcomer_achievement at 100.0%, finish 0", reported);
            Assert.Contains("Native: Game Center score 1 to ccendgame_un_win_gamecenter", reported);
        }

        [Fact]
        public void J3_TwoPlayersTakeTurnsWithoutComputerUndoOrCoinsAndBlacksMateNamesBlack()
        {
            Start();
            Tap("BtnSingleGame");
            Tap("BtnPlayerToPlayer");
            Assert.Null(scene.Find("BtnUndo"));
            // In two-player mode, neither the undo button nor the coin display is present.
            Assert.Null(scene.Find("CoinUpdate"));
            Move(7, 7, 4, 7);
            // One more second before the second player's move is sent.
            EngineHost.Run(1);
            Move(1, 2, 4, 2);
            Assert.Equal("人人对战", Text(scene.Find("GameBoard/Title")));
            // Black's two cannons mate on the middle file.
            foreach (var move in new[] { "86-85", "00-01", "47-43", "42-46", "43-41", "72-42" }) Move(move);
            Assert.True(EngineHost.RunUntil(() => MainUIController.Instance.CurrentDialogType == DialogType.GameOver, 3));
            Assert.Equal("黑方胜", Text(scene.Find("GameOverDialog/Title")));
        }

        [Fact]
        public void J4_ThreeUndosThenEscapePausesAndPauseRestartsOrGoesHome()
        {
            Start();
            Client.ModGame.AiLevel = AILEVEL.SIMPLE;
            Tap("BtnSingleGame");
            Tap("BtnPlayerToAi");
            int start = Plies;
            // Three rounds of move and undo. Each undo takes back both the player's move and the
            // computer's answer, so the count returns to start every time.
            for (int i = 0; i < 3; i++)
            {
                Move(7, 7, 4, 7, answers: 1);
                Tap("BtnUndo");
                Assert.True(EngineHost.RunUntil(() => ChessBoardManager.instance.CanOperation, 3));
                Assert.Equal(start, Plies);
            }
            // After three undos the undo button is disabled.
            Assert.False(scene.Find("BtnUndo").GetComponent<Button>().interactable);
            Move(7, 7, 4, 7, answers: 1);
            // Escape during a game opens the pause dialog.
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Run(0.5f);
            Assert.Equal(DialogType.Pause, MainUIController.Instance.CurrentDialogType);
            // Restart from the pause dialog closes it, clears the moves and sets the undo count
            // back to 3.
            Tap("BtnPauseRestart");
            Assert.Equal(DialogType.None, MainUIController.Instance.CurrentDialogType);
            Assert.Equal(start, Plies);
            Assert.Equal("3", Text(scene.Find("BtnUndo/UndoCount")));
            Tap("BtnPause");
            Tap("BtnPauseHome");
            Assert.NotNull(scene.Find("MainMenuBoard"));
            // Going home leaves the game mode at NONE.
            Assert.Equal(GAMEMODE.NONE, Client.ModGame.GameMode);
        }

        [Fact]
        public void J5_PuzzleFollowsTheStoredLineToAWinThenNextLevelAndUnlockFor1500()
        {
            Start();
            Tap("BtnEndGame");
            Tap("BtnChapter");
            // Closed and opened again before the close ends, the chapter list stays open.
            scene.Tap("BtnChapter");
            // Only 0.2 seconds pass after the closing tap, so the next tap lands while the close
            // is still running.
            EngineHost.Run(0.2f);
            Tap("BtnChapter");
            TapItem<ChapterItem>(c => c.index == 0);
            Assert.Equal(0, Client.ModEndGame.SelectSection);
            TapItem<EndGameItem>(e => e.itemIndex == 0);
            // From index 1, the odd entries are the player's moves and each following even entry
            // is the expected answer. With four entries, the player plays 1 and 3, the computer
            // answers 2, and move 3 ends the line with no answer.
            var line = Client.ModEndGame.levelInfo.moveList;
            // An undo takes back the first move and its answer; the line is then followed again from its start.
            Move(line[1].value, answers: 1);
            Tap("BtnUndo");
            for (int i = 1; i < line.Count; i += 2)
            {
                // The last player move expects no answer, because it ends the line.
                Move(line[i].value, answers: i + 1 < line.Count ? 1 : 0);
                Assert.True(EndGame.instance.InMannal);
                // The computer's answer must be the stored next entry, converted to the board's
                // move value before comparing.
                if (i + 1 < line.Count) Assert.Equal(CChess.ConvertMV(line[i + 1].value), ChessBoardManager.instance.pos.mvList.Last());
            }
            Assert.True(EngineHost.RunUntil(() => MainUIController.Instance.CurrentDialogType == DialogType.GameOver, 3));
            // 10000 plus 5000 for solving the puzzle.
            Assert.Equal(15000, Client.ModPlayer.CoinNum);
            Tap("BtnOverNext");
            // Next moves to the second puzzle, index 1, whose title starts with its number 2.
            Assert.Equal(1, Client.ModEndGame.SelectIndex);
            Assert.StartsWith("2.", Text(scene.Find("GameBoard/Title")));
            Tap("BtnPause");
            Tap("BtnPauseHome");
            // Picks the first locked puzzle, one past the unlock count. A fresh save unlocks
            // indexes 0 to 4, so this is index 5.
            TapItem<EndGameItem>(e => e.itemIndex == Client.ModEndGame.UnlockCount + 1);
            Tap("BtnUnlockEndGame");
            // 15000 minus the 1500 unlock price is 13500.
            Assert.Equal(13500, Client.ModPlayer.CoinNum);
            Assert.Equal(5, Client.ModEndGame.UnlockCount);
            Assert.Equal(EndingItemStatu.Ending_UnLock, Client.ModEndGame.GetEndGameIndexStatu(5));
            // Marks puzzles 1 to 49 finished; with puzzle 0 won above, all 50 of the first chapter
            // are finished, so the chapter check reports its event.
            for (int i = 1; i < 50; i++) Client.ModEndGame.SetEndGameIndexStatu(i, EndingItemStatu.Ending_Finish);
            Assert.Contains("OnEventCount(EG_FinishChapter1)", Launch.Printed(() => Client.ModEndGame.CheckChapterFinish(0)));
        }

        [Fact]
        public void J6_SolutionReplayUnlocksFor3000AndStepsThroughTheLine()
        {
            Start();
            Tap("BtnEndGame");
            TapItem<EndGameItem>(e => e.itemIndex == 0);
            Tap("BtnManual");
            // Unlocking the solution costs 3000, leaving 7000 of 10000, and the use is reported to
            // analytics.
            Assert.Contains("AnalyticsManager.OnUse(Use_UnlockManual, 3000)", Launch.Printed(() => Tap("BtnUnlockManualOk")));
            Assert.Equal(7000, Client.ModPlayer.CoinNum);
            // The index of the last step the replay can reach.
            int last = Client.ModEndGame.levelInfo.moveList.Count - 1;
            var replay = ManualBoardManager.instance;
            Tap("BtnManualForward");
            Assert.Equal(1, replay.moveIndex);
            Tap("BtnManualBack");
            Assert.Equal(0, replay.moveIndex);
            Tap("BtnManualEnd");
            Assert.Equal(last, replay.moveIndex);
            Tap("BtnManualBegin");
            Assert.Equal(0, replay.moveIndex);
            Tap("BtnManualAuto");
            // Runs last + 1 seconds of engine time, after which auto play must stand on the last
            // step.
            EngineHost.Run(last + 1);
            Assert.Equal(last, replay.moveIndex);
            Tap("BtnManualLeave");
            Assert.NotNull(scene.Find("GameBoard/Board"));
        }

        [Fact]
        public void J9_CoinsShownAndKeptAcrossRuns()
        {
            // One folder serves both launches, so the second Start reads the coins the first one
            // saved.
            string data = Launch.NewFolder();
            Start(data);
            Tap("BtnEndGame");
            TapItem<EndGameItem>(e => e.itemIndex == 5);
            Tap("BtnUnlockEndGame");
            // 10000 minus 1500 for unlocking puzzle 5.
            Assert.Equal("8500", Text(scene.Find("CoinUpdate/Coins")));
            Start(data);
            Assert.Equal("8500", Text(scene.Find("CoinUpdate/Coins")));
        }

        [Fact]
        public void J16_AboutUsThenEscapeOffersExitAndExitQuits()
        {
            Start();
            Tap("BtnAboutUs");
            Assert.Equal(DialogType.AboutUs, MainUIController.Instance.CurrentDialogType);
            Tap("BtnClose");
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Run(0.5f);
            Assert.Equal(DialogType.ExitGame, MainUIController.Instance.CurrentDialogType);
            Tap("BtnExitGame");
            // The exit button only records a quit request in the engine host, and the test checks
            // that flag.
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void J17_SettingSwitchesAreSavedAndUsedInTheNextGame()
        {
            string data = Launch.NewFolder();
            Start(data);
            Tap("BtnSetting");
            // One tap on each switch flips it from its default; the relaunch below then checks
            // that every change was saved.
            foreach (var name in new[] { "BtnMusic", "BtnSound", "BtnTip", "BtnWhoFirst", "BtnAiLevel" }) Tap(name);
            Start(data);
            Assert.True(AudioController.Instance.IsMusicPause);
            Assert.True(AudioController.Instance.IsAudioPause);
            Assert.False(Client.ModGame.ChessTip);
            Assert.True(Client.ModGame.AIFirst);
            Assert.Equal(AILEVEL.HARD, Client.ModGame.AiLevel);
            Tap("BtnSetting");
            // Of the music switch's labels exactly one is enabled, and it must be the off text.
            Assert.Equal("关", Text(scene.Find("BtnMusic").GetComponent<BtnSettingSwitch>().textList.Single(o => o.enabled).gameObject));
            Tap("BtnClose");
            Tap("BtnSingleGame");
            Tap("BtnPlayerToAi");
            // The computer plays red first; the player's black pieces show no move hints when picked.
            Assert.True(EngineHost.RunUntil(() => Plies == 2 && ChessBoardManager.instance.CanOperation, 10));
            EngineHost.Tap(UnityEngine.Object.FindObjectOfType<DetectionClickPoint>().gameObject, Scene.SquarePoint(0, 9));
            // With the tip switch off, picking the piece on square (0, 9) adds no hint images.
            Assert.Empty(TipListManager.instance.GetComponentsInChildren<Image>());
        }
    }
}
