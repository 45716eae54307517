/*
 * Tests online play in real time against a server process started for each test, plus a second
 * game process where two players are needed. StartScene launches the game. StartServer builds the
 * server once per process and runs it with its gate on the client's port. Copy runs another game
 * instance that takes commands on standard input, queues its printed lines and reads them back
 * with Show. Because the network answers in real time, Until runs engine frames with short sleeps
 * against a stopwatch. Each test stops the ServerManager in finally, and the using blocks then
 * kill the processes. One test exercises the client's message queue alone.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Example;
using GameClient;
using SimpleJson;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Online play (J7) through the game's scene, ServerManager and the Pomelo client, against the server
    /// stand-in (stubs/GameServer) that each test starts: its gate on Client.Port, where the game looks
    /// for it, the connector and HTTP on free ports.
    /// </summary>
    public class OnlineTests
    {
        [Fact]
        public void LoginMatchWithTheRobotStartAndResignEndInGameOverWithScoreAndRank()
        {
            Scene scene = StartScene();
            using (StartServer())
            {
                try
                {
                    Tap(scene, "BtnOnline");
                    // Login counts as done once no dialog is open and the match button shows.
                    Assert.True(Until(() => LoggedIn(scene), 10));
                    Assert.Equal(1000, Client.ModPlayer.localPlayer.Score);

                    // Nobody else is waiting, so the match dialog falls back to play-with-self.
                    Tap(scene, "BtnOnlineStart");
                    Assert.True(Until(() => OnlineGame.instance.IsGameStarted, 30));
                    Assert.True(OnlineGame.instance.IsPlayWithSelf);
                    // Colours are 0 and 1, so each side must hold the other's colour.
                    Assert.Equal(1 - Client.ModPlayer.remotePlayer.ChessColor, Client.ModPlayer.localPlayer.ChessColor);

                    Tap(scene, "BtnDefent");
                    Tap(scene, "BtnOnlineDefeat");
                    // The wait needs both the game-over dialog and rank 2 before the result fields
                    // are read.
                    Assert.True(Until(() => MainUIController.Instance.CurrentDialogType == DialogType.OnlineGameOver && Client.ModPlayer.localPlayer.Rank == 2, 10));
                    Assert.False(OnlineGame.instance.IsGameStarted);
                    Assert.Equal(1, Client.ModPlayer.localPlayer.FailCount);
                    // Resigning costs 15: 1000 becomes 985, with a result score of -15.
                    Assert.Equal(985, Client.ModPlayer.localPlayer.Score);
                    Assert.Equal(-15, Client.ModPlayer.localPlayer.ResultScore);
                    Assert.True(Client.ModPlayer.localPlayer.IsDefeat);
                }
                finally
                {
                    // Stops the client's connection even when an assertion fails; this runs before
                    // the using block kills the server.
                    ServerManager.Instance.stop();
                }
            }
        }

        [Fact]
        public void J8_UndoRefusedThenAgreedDrawRefusedChatAndARematchAgainstASecondCopy()
        {
            Scene scene = StartScene();
            using (StartServer())
            using (var other = new Copy())
            {
                try
                {
                    StartGameWith(scene, other);
                    Assert.False(OnlineGame.instance.IsPlayWithSelf);

                    // Each side plays its own moves from its own side of the board until this side has made two.
                    int own = 0, theirs = 0;
                    // Play moves whichever side is to move, so the loop runs until this side has
                    // moved twice.
                    while (own < 2)
                        Play(other, ref own, ref theirs);
                    Tap(scene, "BtnOnlineUndo");
                    Tap(scene, "BtnOnlineRequestUndo");
                    // While the undo request is pending, the undo button stays disabled.
                    Assert.False(Button(scene, "BtnOnlineUndo").interactable);
                    Assert.True(other.Shows("dialog: OnlineUndo", 10));
                    other.Do("tap BtnOnlineUndoDisAgree");
                    // The refusal comes back as a line from the fixed chat table, shown in this
                    // copy's chat bubble.
                    Assert.True(Until(() => Chat(scene) == DataDef.chatInfo[12], 10));
                    Assert.False(Button(scene, "BtnOnlineUndo").interactable);

                    Tap(scene, "BtnOnlineDraw");
                    Tap(scene, "BtnOnlineRequestDraw");
                    Assert.True(other.Shows("dialog: Draw", 10));
                    other.Do("tap BtnOnlineDrawDisAgree");
                    Assert.True(Until(() => Chat(scene) == DataDef.chatInfo[13], 10));

                    // The other copy's board is recorded before two more moves, so the agreed undo
                    // can be checked against it.
                    string board = Board(other.Show());
                    int plies = Plies;
                    Play(other, ref own, ref theirs);
                    Play(other, ref own, ref theirs);
                    Tap(scene, "BtnOnlineUndo");
                    Tap(scene, "BtnOnlineRequestUndo");
                    Assert.True(other.Shows("dialog: OnlineUndo", 10));
                    other.Do("tap BtnOnlineUndoAgree");
                    // The agreed undo takes back both moves, bringing the count back to plies on
                    // this side and the same board on the other.
                    Assert.True(Until(() => Plies == plies && ChessBoardManager.instance.CanOperation, 10));
                    Assert.True(Until(() => Board(other.Show()) == board, 10));

                    other.Do("tap BtnChat");
                    // The other copy picks a chat line by its text, which must then appear in this
                    // copy's chat bubble.
                    other.Do("tap " + DataDef.chatInfo[1]);
                    Assert.True(Until(() => Chat(scene) == DataDef.chatInfo[1], 10));

                    // A rematch starts with no own moves counted: the requests wait for the second own move.
                    Tap(scene, "BtnDefent");
                    Tap(scene, "BtnOnlineDefeat");
                    Assert.True(Until(() => MainUIController.Instance.CurrentDialogType == DialogType.OnlineGameOver, 10));
                    Assert.True(other.Shows("dialog: OnlineGameOver", 10));
                    other.Do("tap BtnOnlineRestart");
                    Tap(scene, "BtnOnlineRestart");
                    Assert.True(Until(() => OnlineGame.instance.IsGameStarted, 10));
                    // The rematch starts a new game, so both move counters restart at the first
                    // entry of OwnMoves.
                    own = theirs = 0;
                    while (own < 1)
                        Play(other, ref own, ref theirs);
                    // After one own move, both the undo and the draw requests are still disabled.
                    Assert.False(Button(scene, "BtnOnlineUndo").interactable);
                    Assert.False(Button(scene, "BtnOnlineDraw").interactable);

                    // Leaving mid-game and logging in again closes the old connection: the other side wins at once.
                    EngineHost.PressKey(KeyCode.Escape);
                    Tap(scene, "BtnOnline");
                    Assert.True(Until(() => LoggedIn(scene), 10));
                    Assert.True(other.Shows("dialog: OnlineGameOver", 10));
                }
                finally
                {
                    ServerManager.Instance.stop();
                }
            }
        }

        [Fact]
        public void WhenRedRunsOutOfTimeRedSeesTheLoseEffectAndBlackTheWinEffect()
        {
            Scene scene = StartScene();
            // Passes the server a step time of 3, so a side that does not move loses within the
            // 15-second wait below.
            using (StartServer(" --step-time 3"))
            using (var other = new Copy())
            {
                try
                {
                    StartGameWith(scene, other);
                    // Red moves first and does not move.
                    Assert.True(Until(() => MainUIController.Instance.CurrentDialogType == DialogType.OnlineGameOver, 15));
                    bool red = Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.REDCHESS;
                    // Exactly one effect is shown, and it depends on this side's colour: red gets
                    // the lose effect, black the win effect.
                    Assert.Equal(new[] { red ? "Lose" : "Win" }, EffectManager.instance.effectDic.Keys);
                }
                finally
                {
                    ServerManager.Instance.stop();
                }
            }
        }

        [Fact]
        public void APlayerBadgeTakesItsPortraitBeforeItsFirstFrame()
        {
            StartScene();
            // The badge's object needs an Image, and the portrait is set right after AddComponent,
            // before any frame runs.
            GamePlayerInfo badge = new GameObject("LocalPlayer", typeof(UnityEngine.UI.Image)).AddComponent<GamePlayerInfo>();
            Sprite portrait = AtlasManager.GetSprite("Atlas_Menu", "1");
            badge.SetPortraitImage(portrait);
            // Same checks that the very sprite instance that was passed in is the one on the
            // Image.
            Assert.Same(portrait, badge.GetComponent<UnityEngine.UI.Image>().sprite);
        }

        /// <summary>Both copies log in and ask for a match, and the game against the other copy starts.</summary>
        static void StartGameWith(Scene scene, Copy other)
        {
            Tap(scene, "BtnOnline");
            Assert.True(Until(() => LoggedIn(scene), 10));
            // The other copy is ready once its online button shows with its label; it can take up
            // to 20 seconds to start.
            Assert.True(other.Shows("BtnOnline: 联网对战", 20));
            other.Do("tap BtnOnline");
            Assert.True(other.Shows("BtnOnlineStart", 10));
            // Both copies ask for a match, and the game must start here within 10 seconds.
            other.Do("tap BtnOnlineStart");
            Tap(scene, "BtnOnlineStart");
            Assert.True(Until(() => OnlineGame.instance.IsGameStarted, 10));
        }

        /// <summary>
        /// Each move is file, rank, to file, to rank, and each side plays them from its own side of
        /// the board through its own counter, so a side has at most three moves per game.
        /// </summary>
        static readonly int[][] OwnMoves = { new[] { 7, 7, 4, 7 }, new[] { 7, 9, 6, 7 }, new[] { 1, 9, 2, 7 } };

        static int Plies { get { return ChessBoardManager.instance.pos.mvList.Count; } }

        /// <summary>The next move of the side whose turn it is: this copy taps the board, the other copy types it.</summary>
        static void Play(Copy other, ref int own, ref int theirs)
        {
            Assert.True(Until(() => ChessBoardManager.instance.CanOperation, 10));
            int plies = Plies;
            // IsSelfTurn decides which process makes the next move.
            if (Client.ModPlayer.localPlayer.IsSelfTurn)
            {
                var m = OwnMoves[own++];
                // The new game's pieces start on the next frame.
                EngineHost.Run(0.5f);
                var point = UnityEngine.Object.FindObjectOfType<DetectionClickPoint>().gameObject;
                EngineHost.Tap(point, Scene.SquarePoint(m[0], m[1]));
                EngineHost.Tap(point, Scene.SquarePoint(m[2], m[3]));
                // Waits until the move is counted, the board takes input and the turn has passed
                // to the other side.
                Assert.True(Until(() => Plies == plies + 1 && ChessBoardManager.instance.CanOperation && !Client.ModPlayer.localPlayer.IsSelfTurn, 10));
            }
            else
            {
                var m = OwnMoves[theirs++];
                // The other copy moves once it has this side's last move on its board.
                other.Do("wait 1");
                other.Do("square " + m[0] + " " + m[1]);
                other.Do("square " + m[2] + " " + m[3]);
                // The other copy's move only counts here once it has reached this copy's board.
                Assert.True(Until(() => Plies == plies + 1 && ChessBoardManager.instance.CanOperation, 10));
            }
        }

        static UnityEngine.UI.Button Button(Scene scene, string name)
        {
            return scene.Find(name).GetComponent<UnityEngine.UI.Button>();
        }

        static string Chat(Scene scene)
        {
            // Null when the chat bubble is absent, so Until can poll it before any chat has
            // arrived.
            return scene.Find("RemotePlayer/ChatBackground/ChatText")?.GetComponent<UnityEngine.UI.Text>().text;
        }

        static string Board(string shown)
        {
            // Keeps the other copy's output from "board:" onward so boards compare without the
            // other lines; the marker must be present or Substring throws.
            return shown.Substring(shown.IndexOf("board:"));
        }

        [Fact]
        public void RepliesAndPushesRunInMsgIndexOrderAndALateIndexFails()
        {
            var ran = new List<int>();
            JsonObject failed = null;
            // Messages that fail are handed to this callback, which records the last one.
            var queue = new ClientEventHandler(e => failed = e);

            // Messages pushed out of order wait: 2 and 1 run nothing until 0 arrives, then 0, 1
            // and 2 run in order.
            queue.PushEvent(Msg(2), m => ran.Add(2));
            queue.PushEvent(Msg(1), m => ran.Add(1));
            Assert.Empty(ran);
            queue.PushEvent(Msg(0), m => ran.Add(0));
            Assert.Equal(new[] { 0, 1, 2 }, ran);

            // An index that has already run fails, and its action never runs.
            queue.PushEvent(Msg(1), m => ran.Add(-1));
            Assert.NotNull(failed);
            Assert.Equal(3, ran.Count);

            // A reply with no msgIndex fails; a second 4 while 3 is missing fails and does not stall 5.
            failed = null;
            queue.PushEvent(new JsonObject(), m => ran.Add(-1));
            Assert.NotNull(failed);
            queue.PushEvent(Msg(4), m => ran.Add(4));
            // The duplicate 4 fails without blocking, so 3 then releases 3 and 4, and 5 runs right
            // after.
            queue.PushEvent(Msg(4), m => ran.Add(-1));
            queue.PushEvent(Msg(3), m => ran.Add(3));
            queue.PushEvent(Msg(5), m => ran.Add(5));
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, ran);
        }

        [Fact]
        public void NoServerShowsTheDisconnectDialogReLoginWorksOnceItRunsAndADropShowsItAgain()
        {
            Scene scene = StartScene();
            try
            {
                Tap(scene, "BtnOnline");
                // With no server running, the online tap ends at the disconnect dialog.
                Assert.True(Until(() => MainUIController.Instance.CurrentDialogType == DialogType.DisConnect, 10));

                using (StartServer())
                {
                    Tap(scene, "BtnOnlineReLogin");
                    Assert.True(Until(() => LoggedIn(scene), 10));
                }
                // Leaving the using block kills the server, and the dropped connection brings the
                // dialog back.
                Assert.True(Until(() => MainUIController.Instance.CurrentDialogType == DialogType.DisConnect, 10));
            }
            finally
            {
                ServerManager.Instance.stop();
            }
        }

        static JsonObject Msg(int index)
        {
            var msg = new JsonObject();
            // Only the message index is set, since the handler orders messages by it alone.
            msg[ServerInfoData.MSGINDEX] = index;
            return msg;
        }

        static bool LoggedIn(Scene scene)
        {
            return MainUIController.Instance.CurrentDialogType == DialogType.None && scene.Find("BtnOnlineStart") != null;
        }

        /// <summary>A new launch on its own data folder, run until the main menu shows.</summary>
        static Scene StartScene()
        {
            Launch.Fresh();
            Scene scene = Scene.Build();
            // The main menu counts as shown once the online button exists.
            Assert.True(EngineHost.RunUntil(() => scene.Find("BtnOnline") != null, 5));
            return scene;
        }

        /// <summary>Lets a button that just appeared start (and its dialog open) before the tap, and what it shows start after.</summary>
        static void Tap(Scene scene, string name)
        {
            // Half a second first, so a button that has just appeared has started before it is
            // tapped; one frame after, so the tap's effects begin.
            EngineHost.Run(0.5f);
            scene.Tap(name);
            EngineHost.Frame();
        }

        /// <summary>Runs frames until cond holds, at about three times real time, as the network answers in real time.</summary>
        static bool Until(Func<bool> cond, double seconds)
        {
            // Real time, not engine time: the stopwatch bounds the wait while each pass runs one
            // frame and sleeps 10 ms.
            Stopwatch clock = Stopwatch.StartNew();
            while (!cond())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    return false;
                EngineHost.Frame();
                Thread.Sleep(10);
            }
            return true;
        }

        // ---------------------------------------------------------------- the server stand-in

        static readonly Lazy<string> ServerDll = new Lazy<string>(() =>
        {
            // Builds the server project once per process into a shared temporary folder, and Lazy
            // hands later tests the same DLL path. A failed build fails the first test that needs
            // the server.
            string root = RepoRoot();
            string artifacts = Path.Combine(Path.GetTempPath(), "game-tests-server");
            Process build = Process.Start(new ProcessStartInfo("dotnet", "build \"" + Path.Combine(root, "stubs/GameServer/GameServer.csproj") + "\" --artifacts-path \"" + artifacts + "\" -nologo -v q --disable-build-servers") { UseShellExecute = false });
            build.WaitForExit();
            Assert.Equal(0, build.ExitCode);
            return Path.Combine(artifacts, "bin/GameServer/debug/GameServer.dll");
        });

        static string RepoRoot([CallerFilePath] string thisFile = null)
        {
            // Two levels up from this source file's folder; CallerFilePath fills in the file path
            // at compile time.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "../.."));
        }

        sealed class Server : IDisposable
        {
            public Process process;
            public void Dispose()
            {
                // Kills the server and waits for it to exit, so the next test can use the same
                // gate port.
                process.Kill();
                process.WaitForExit();
            }
        }

        /// <summary>A second copy of the game (the example's start, with its own data folder and device id), driven by typed commands.</summary>
        sealed class Copy : IDisposable
        {
            readonly Process process;
            /// <summary>
            /// Lines from the other copy's output. The output event adds them on another thread,
            /// and Show takes them.
            /// </summary>
            readonly BlockingCollection<string> lines = new BlockingCollection<string>();

            public Copy()
            {
                // Runs the example's assembly as a separate dotnet process with its standard input
                // and output redirected.
                var info = new ProcessStartInfo("dotnet", "\"" + typeof(Scene).Assembly.Location + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    StandardOutputEncoding = System.Text.Encoding.UTF8,
                };
                string data = Launch.NewFolder();
                // Gives the copy its own data folder and device id, so it shares no saved data
                // with this process.
                info.Environment["UNITY_DATA_PATH"] = info.Environment["UNITY_PERSISTENT_PATH"] = data;
                info.Environment["UNITY_DEVICE_ID"] = "second-copy";
                process = Process.Start(info);
                process.OutputDataReceived += (sender, e) => { if (e.Data != null) lines.Add(e.Data); };
                // Starts the asynchronous line reads that feed the output event above.
                process.BeginOutputReadLine();
            }

            public void Do(string command)
            {
                process.StandardInput.WriteLine(command);
            }

            /// <summary>What `show` prints once the commands before it have run; this copy's frames go on meanwhile.</summary>
            public string Show()
            {
                // "wait 0" marks the end of the output. Lines are collected until its echo "> wait
                // 0" arrives, so the result holds everything show printed.
                Do("show");
                Do("wait 0");
                var shown = new System.Text.StringBuilder();
                string line = null;
                // AppendLine returns the builder, never null, so for every other line the
                // condition is false and Until keeps taking.
                Assert.True(Until(() => lines.TryTake(out line) && (line == "> wait 0" || shown.AppendLine(line) == null), 20));
                return shown.ToString();
            }

            public bool Shows(string text, double seconds)
            {
                // Repeats show until the text appears; each call is a full round trip to the other
                // copy.
                return Until(() => Show().Contains(text), seconds);
            }

            public void Dispose()
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        static Server StartServer(string options = "")
        {
            // The gate listens on the client's own port, connector port 0 lets the system choose,
            // and the HTTP port is a free one found just before.
            var info = new ProcessStartInfo("dotnet", "\"" + ServerDll.Value + "\" --gate-port " + Client.Instance.Port + " --connector-port 0 --http-port " + FreePort() + options)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            var server = new Server { process = Process.Start(info) };
            // The first line comes once every port listens.
            Assert.StartsWith("gate", server.process.StandardOutput.ReadLine());
            // The rest of the server's output is read and discarded in the background rather than
            // left in the pipe.
            server.process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            return server;
        }

        static int FreePort()
        {
            // Binds port 0 so the system picks a free port, reads that port and releases it for
            // the server to use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
