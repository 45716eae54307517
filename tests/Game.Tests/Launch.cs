using System;
using System.IO;
using UnityEngine;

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
            return data;
        }
    }
}
