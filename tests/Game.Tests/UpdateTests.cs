/*
 * Runs game launches against a local HttpListener that answers from the served map and records
 * every requested path, then checks what each launch downloaded and which dialog it opened. The
 * listener thread and the test share served and requests under one lock, which Serve, Requests and
 * the package setup also take. Start launches on the same data folder each time, so repeated calls
 * act as successive launches that keep what earlier launches persisted. Paths not in served get a
 * 404, and Dispose closes the listener, which ends its thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Example;
using GameClient;
using UI;
using Update;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The updates from the game's HTTP host (J18, J19) as the game starts, against files this test
    /// serves on http://127.0.0.1:80/ (the address the settings give; the server stand-in must not run).
    /// </summary>
    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// The game requests Config and Mannal itself; Package is fetched only because its path is
        /// put into the url field of the Mannal answer.
        /// </summary>
        const string Config = "/upload/android/GameConfig.json", Mannal = "/upload/android/MannalConfig.json", Package = "/upload/android/test-package.zip";
        readonly Dictionary<string, byte[]> served = new Dictionary<string, byte[]>();
        readonly List<string> requests = new List<string>();
        readonly HttpListener http = new HttpListener();
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own data folder while
        /// launches within one test share it.
        /// </summary>
        readonly string data = Launch.NewFolder();
        Scene scene;

        public UpdateTests()
        {
            http.Prefixes.Add("http://127.0.0.1:80/");
            http.Start();
            new Thread(() =>
            {
                while (http.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws HttpListenerException once Dispose closes the listener,
                    // and returning ends the serving thread.
                    try { context = http.GetContext(); } catch (HttpListenerException) { return; }
                    string path = context.Request.Url.AbsolutePath;
                    byte[] bytes;
                    lock (served)
                    {
                        requests.Add(path);
                        served.TryGetValue(path, out bytes);
                    }
                    // An unserved path still counts as a request, which is why Start can wait on
                    // Mannal in tests that never serve it.
                    context.Response.StatusCode = bytes == null ? 404 : 200;
                    if (bytes != null) context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { http.Close(); }

        void Serve(string path, string text) { lock (served) served[path] = Encoding.UTF8.GetBytes(text); }

        /// <summary>
        /// Only minVersion and gameVersion vary between calls; every other config field stays
        /// fixed.
        /// </summary>
        void ServeConfig(string minVersion, string gameVersion)
        {
            Serve(Config, "{\"interCount\": 2, \"admobBanRate\": 1.0, \"admobInterRate\": 0.5, \"vungleVideoRate\": 1.0, \"minVersion\": \"" + minVersion
                + "\", \"gameVersion\": \"" + gameVersion + "\", \"displayrateme\": false, \"xiaoxiupdateurl\": \"http://127.0.0.1/\"}");
        }

        int Requests(string path) { lock (served) return requests.FindAll(p => p == path).Count; }

        /// <summary>Frames in real time (the requests run in the background) until cond holds.</summary>
        static bool Until(Func<bool> cond, float seconds)
        {
            // A wall-clock deadline is used because the responses arrive on other threads,
            // independent of frame count.
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!cond())
            {
                if (DateTime.UtcNow > end) return false;
                EngineHost.Frame();
                Thread.Sleep(5);
            }
            return true;
        }

        /// <summary>A launch on the test's data folder, run until it has asked for both config files and had the answers.</summary>
        void Start()
        {
            // Counts taken before the launch make the wait require fresh requests from this launch
            // rather than earlier ones.
            int config = Requests(Config), mannal = Requests(Mannal);
            Launch.Fresh(data);
            scene = Scene.Build();
            Assert.True(Until(() => scene.Find("BtnSingleGame") != null && Requests(Config) > config && Requests(Mannal) > mannal, 5));
            // This condition never holds, so the call just runs frames for half a second to let
            // the answers be processed.
            Until(() => false, 0.5f);
        }

        static DialogType Dialog { get { return MainUIController.Instance.CurrentDialogType; } }

        [Fact]
        public void J19_ANewerPackageIsUnpackedItsLevelsAddedLockedAndNotFetchedAgain()
        {
            // The package index is the shipped index plus one entry for puzzle 901, so a newer
            // index adds exactly one level.
            var index = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/fileName.json"))).AsArray();
            int shipped = index.Count;
            index.Add(new JsonObject { ["index"] = shipped + 1, ["qipu_index"] = 901, ["name"] = "新关" });
            const string puzzle = "{\"FEN\": \"4k4/9/9/9/9/R7R/9/9/9/3K5 w - - 0 1\", \"moveList\": []}";
            var zip = new MemoryStream();
            // leaveOpen keeps the stream usable after the archive is disposed, which is when the
            // zip's closing records are written; ToArray must come after the using block.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                using (var w = new StreamWriter(archive.CreateEntry("fileName.json").Open())) w.Write(index.ToJsonString());
                using (var w = new StreamWriter(archive.CreateEntry("qipu/qipu-901.json").Open())) w.Write(puzzle);
            }
            lock (served) served[Package] = zip.ToArray();
            Serve(Mannal, "{\"version\": \"1.0.0.1\", \"url\": \"" + Package + "\"}");

            Start();
            Assert.True(Until(() => Dialog == DialogType.QiPuUpdate, 5));
            Assert.Equal(1, Client.ModEndGame.newLevelsCount);
            Assert.Equal(shipped + 1, Client.ModEndGame.EndGameCount);
            Assert.Equal("新关", Client.ModEndGame[shipped].name);
            Assert.Equal(EndingItemStatu.Ending_Lock, Client.ModEndGame[shipped].statu);
            Assert.Equal(puzzle, UpdateResManager.ReqQipu("qipu-901"));
            // The accepted version is written to config.txt, which is how the next launch knows
            // the package is already installed.
            Assert.Equal("VERSION = 1.0.0.1", File.ReadAllText(SysDef.PERSISTENT_RES_URL + ResPathManager.ConfigPath + "config.txt").Trim());

            // The next launch has the version and the levels, and neither downloads nor tells again.
            Start();
            // Still one request in total: the second launch did not fetch the package again.
            Assert.Equal(1, Requests(Package));
            Assert.Equal(DialogType.None, Dialog);
            Assert.Equal(shipped + 1, Client.ModEndGame.EndGameCount);
        }

        [Fact]
        public void OnlyAFourPartVersionAboveTheLocalOneDownloads()
        {
            Start();
            // The local version is the package version with ".0": 1.0.0.0. Only the last one is taken.
            foreach (var version in new[] { "0.9.9.9", "1.0.0.0", "1.0.1", "1.0.0.1" })
                MGUpdate.UpdateManager.ParseUpdateInfo("{\"version\": \"" + version + "\", \"url\": \"" + Package + "\"}");
            Assert.True(Until(() => Requests(Package) > 0, 5));
            Until(() => false, 0.5f);
            // The extra half second above gives any second download time to show up in this count.
            Assert.Equal(1, Requests(Package));
        }

        [Fact]
        public void J18_ANewerGameVersionTipsUntilLaterAndAHigherMinVersionForcesOnEveryLaunch()
        {
            // minVersion 1.0.0 with gameVersion 1.0.1 is the case that offers the optional tip
            // rather than forcing.
            ServeConfig("1.0.0", "1.0.1");
            Start();
            Assert.True(Until(() => Dialog == DialogType.UpdateTip, 2));
            scene.Tap("BtnUpdateTipLater");
            // One frame lets the tap be handled before the dialog is checked.
            EngineHost.Frame();
            Assert.Equal(DialogType.None, Dialog);

            // Later waits two days, so the next launch shows no tip; a raised minimum forces, launch after launch.
            Start();
            Assert.Equal(DialogType.None, Dialog);
            // Raising minVersion to 1.0.1 makes the update forced; each of the two launches below
            // shows ForceUpdateTip, and tapping update now leaves it open.
            ServeConfig("1.0.1", "1.0.1");
            for (int launch = 0; launch < 2; launch++)
            {
                Start();
                Assert.Equal(DialogType.ForceUpdateTip, Dialog);
                scene.Tap("BtnForceUpdateNow");
                EngineHost.Frame();
                Assert.Equal(DialogType.ForceUpdateTip, Dialog);
            }
        }
    }
}
