/*
 * Keeps the project's package settings in a ScriptableObject asset and exposes it through a lazily
 * loaded static accessor, so callers read GameConfig.Instance.pConfig once an asset named
 * GameConfig sits in a Resources folder.
 */
using System;
using UnityEngine;

namespace Config
{
    /// <summary>
    /// 工程配置，从Resources下的GameConfig资源读取（不是服务器上的GameConfig.json广告配置）
    /// </summary>
    public class GameConfig : ScriptableObject
    {
        [Serializable]
        public class PackageConfig
        {
            /// <summary>
            /// 包版本号，三段，如1.0.0
            /// </summary>
            public string packageVersion;
            public ReleaseState releaseState;
            public bool showClientLog;
            /// <summary>
            /// 本机开发模式（ReleaseState.Local）的服务器地址
            /// </summary>
            public string localHost;
        }

        public PackageConfig pConfig;

        private static GameConfig instance;
        public static GameConfig Instance
        {
            get
            {
                // Unity's null check also treats a destroyed asset as null, so it is loaded again;
                // if no asset is found, Load returns null and every later access retries.
                if (instance == null)
                {
                    instance = Resources.Load<GameConfig>("GameConfig");
                }
                return instance;
            }
        }
    }
}
