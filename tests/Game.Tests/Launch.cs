using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Example;
using UnityEngine;
using Update;

namespace Game.Tests
{
    static class Launch
    {
        public static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>A fresh engine whose saved settings and downloads live in that data folder (a new one if none).</summary>
        public static string Fresh(string data = null)
        {
            data = data ?? NewFolder();
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", data);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_PATH", data);
            EngineHost.Reset();
            // Each test is a new launch, which starts with a new process's statics: ResPathManager's
            // folder map, filled once per process, is empty, and the video-ad plug-in has no listeners yet.
            ((System.Collections.IDictionary)typeof(ResPathManager).GetField("s_upgradeResDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            foreach (var f in typeof(Vungle).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) f.SetValue(null, null);
            return data;
        }

        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int to);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>Runs the action and returns what it printed: the console lines, and the native plug-ins' lines on standard output.</summary>
        public static string Printed(Action action)
        {
            var old = Console.Out;
            var output = new StringWriter();
            string file = Path.GetTempFileName();
            int saved = dup(1), capture = open(file, 1);
            dup2(capture, 1);
            close(capture);
            Console.SetOut(output);
            try { action(); }
            finally
            {
                Console.SetOut(old);
                dup2(saved, 1);
                close(saved);
            }
            return output + File.ReadAllText(file);
        }

        /// <summary>Taps an active object found as the start's tap command finds it.</summary>
        public static void Tap(this Scene scene, string nameOrPath)
        {
            var go = scene.Find(nameOrPath);
            if (go == null) throw new InvalidOperationException("No active object " + nameOrPath);
            EngineHost.Tap(go);
        }
    }
}
