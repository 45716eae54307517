using System;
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
                    Assert.True(Until(() => LoggedIn(scene), 10));
                    Assert.Equal(1000, Client.ModPlayer.localPlayer.Score);

                    // Nobody else is waiting, so the match dialog falls back to play-with-self.
                    Tap(scene, "BtnOnlineStart");
                    Assert.True(Until(() => OnlineGame.instance.IsGameStarted, 30));
                    Assert.True(OnlineGame.instance.IsPlayWithSelf);
                    Assert.Equal(1 - Client.ModPlayer.remotePlayer.ChessColor, Client.ModPlayer.localPlayer.ChessColor);

                    Tap(scene, "BtnDefent");
                    Tap(scene, "BtnOnlineDefeat");
                    Assert.True(Until(() => MainUIController.Instance.CurrentDialogType == DialogType.OnlineGameOver && Client.ModPlayer.localPlayer.Rank == 2, 10));
                    Assert.False(OnlineGame.instance.IsGameStarted);
                    Assert.Equal(1, Client.ModPlayer.localPlayer.FailCount);
                    Assert.Equal(985, Client.ModPlayer.localPlayer.Score);
                    Assert.Equal(-15, Client.ModPlayer.localPlayer.ResultScore);
                    Assert.True(Client.ModPlayer.localPlayer.IsDefeat);
                }
                finally
                {
                    ServerManager.Instance.stop();
                }
            }
        }

        [Fact]
        public void RepliesAndPushesRunInMsgIndexOrderAndALateIndexFails()
        {
            var ran = new List<int>();
            JsonObject failed = null;
            var queue = new ClientEventHandler(e => failed = e);

            queue.PushEvent(Msg(2), m => ran.Add(2));
            queue.PushEvent(Msg(1), m => ran.Add(1));
            Assert.Empty(ran);
            queue.PushEvent(Msg(0), m => ran.Add(0));
            Assert.Equal(new[] { 0, 1, 2 }, ran);

            queue.PushEvent(Msg(1), m => ran.Add(-1));
            Assert.NotNull(failed);
            Assert.Equal(3, ran.Count);
        }

        [Fact]
        public void NoServerShowsTheDisconnectDialogReLoginWorksOnceItRunsAndADropShowsItAgain()
        {
            Scene scene = StartScene();
            try
            {
                Tap(scene, "BtnOnline");
                Assert.True(Until(() => MainUIController.Instance.CurrentDialogType == DialogType.DisConnect, 10));

                using (StartServer())
                {
                    Tap(scene, "BtnOnlineReLogin");
                    Assert.True(Until(() => LoggedIn(scene), 10));
                }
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
            Assert.True(EngineHost.RunUntil(() => scene.Find("BtnOnline") != null, 5));
            return scene;
        }

        /// <summary>Lets a button that just appeared start (and its dialog open) before the tap, and what it shows start after.</summary>
        static void Tap(Scene scene, string name)
        {
            EngineHost.Run(0.5f);
            scene.Tap(name);
            EngineHost.Frame();
        }

        /// <summary>Runs frames until cond holds, at about three times real time, as the network answers in real time.</summary>
        static bool Until(Func<bool> cond, double seconds)
        {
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
            string root = RepoRoot();
            string artifacts = Path.Combine(Path.GetTempPath(), "game-tests-server");
            Process build = Process.Start(new ProcessStartInfo("dotnet", "build \"" + Path.Combine(root, "stubs/GameServer/GameServer.csproj") + "\" --artifacts-path \"" + artifacts + "\" -nologo -v q --disable-build-servers") { UseShellExecute = false });
            build.WaitForExit();
            Assert.Equal(0, build.ExitCode);
            return Path.Combine(artifacts, "bin/GameServer/debug/GameServer.dll");
        });

        static string RepoRoot([CallerFilePath] string thisFile = null)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "../.."));
        }

        sealed class Server : IDisposable
        {
            public Process process;
            public void Dispose()
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        static Server StartServer()
        {
            var info = new ProcessStartInfo("dotnet", "\"" + ServerDll.Value + "\" --gate-port " + Client.Instance.Port + " --connector-port 0 --http-port " + FreePort())
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            var server = new Server { process = Process.Start(info) };
            // The first line comes once every port listens.
            Assert.StartsWith("gate", server.process.StandardOutput.ReadLine());
            server.process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            return server;
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
