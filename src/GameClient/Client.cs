/*
 * Hosts the game's persistent root object: a singleton that survives scene loads. It waits for the
 * update step to report done, then initialises its child modules and exposes them through static
 * properties. Awake sets the instance and starts that wait. InitData then finds each module among
 * the children and calls its InitData in a fixed order, setting Inited at the end. It also picks
 * the server host and port from the configured release state, and routes background music pause
 * and resume through a main thread dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Frankfort.Threading;

using GameClient;


using Config;
using Update;
using UI;


namespace GameClient
{
    public class Client : MonoBehaviour
    {
        #region 变量
        /// <summary>
        /// Set in Awake; Instance falls back to a scene search while it is still null.
        /// </summary>
        private static Client instance;
        private ModEndGame modEndGame;
        private ModGame modGame;
        private ModPlayer modPlayer;
        private ModNetWork modNetWork;
        private ModAds modAds;
        private ModPlugin modPlugin;

        private bool inited;
        #endregion

        #region Unity
        public static Client Instance
        {
            get
            {
                // Reached only while no instance is set. The search returns null if no Client
                // exists, and the error log fires on every such lookup.
                if (null == instance)
                {
                    instance = UnityEngine.Object.FindObjectOfType<Client>();
                    Debug.LogError("*****instance=" + instance + "*****");
                }
                return instance;
            }
        }

        void Awake()
        {
            instance = this;
            // Keeps this object and its child modules alive across scene changes, so the static
            // module accessors stay valid.
            GameObject.DontDestroyOnLoad(gameObject);
            StartCoroutine(StartInit());
        }
        #endregion

        #region 初始化
        IEnumerator StartInit()
        {
            // Polls once per frame until MGUpdate reports its init is over; the modules are never
            // initialised before that.
            while (!MGUpdate.Instance.initOver)
            {
                yield return 0;
            }
            InitData();
        }

        void InitData()
        {
            float t = Time.realtimeSinceStartup;

            // Modules come from child objects. A missing child makes the next InitData call throw
            // and leaves inited false. ModPlugin and ModNetWork start first and ModAds last.
            modPlugin = GetComponentInChildren<ModPlugin>();
            modPlugin.InitData();

            modNetWork = GetComponentInChildren<ModNetWork>();
            modNetWork.InitData();

            modEndGame = GetComponentInChildren<ModEndGame>();
            modEndGame.InitData();

            modGame = GetComponentInChildren<ModGame>();
            modGame.InitData();

            modPlayer = GetComponentInChildren<ModPlayer>();
            modPlayer.InitData();

            modAds = GetComponentInChildren<ModAds>();
            modAds.InitData();

            // Set only after every module's InitData has returned without throwing.
            inited = true;
        }
        #endregion

        #region 背景音乐控制
        public void PauseBackGroundMusic()
        {
            // AdmobAds calls this from an ad event handler; the dispatch makes the audio call run
            // on the main thread.
            Loom.DispatchToMainThread(() => { AudioController.Instance.PauseBKMusic(); }, false, true);
        }

        public void ResumeBackGroundMusic()
        {
            Loom.DispatchToMainThread(() => { AudioController.Instance.ResumeBkMusic(); }, false, true);
        }
        #endregion

        #region 辅助函数
        public bool ShowLog
        {
            get { return GameConfig.Instance.pConfig.showClientLog; }
        }

        /** 释放类型 */
        public ReleaseState ReleaseState
        {
            get { return GameConfig.Instance.pConfig.releaseState; }
        }

        /** 服务器IP地址 */
        public string Host
        {
            get
            {
                // Local reads the host from the config. Any other unlisted state logs an error and
                // returns an empty string.
                switch (ReleaseState)
                {
                    case ReleaseState.Stable:
                        return "203.0.113.10";
                    case ReleaseState.Develop:
                        return "203.0.113.11";
                    case ReleaseState.Local:
                        return GameConfig.Instance.pConfig.localHost;
                    default:
                        Debug.LogError("位置的服务器类型 " + GameConfig.Instance.pConfig.releaseState);
                        return string.Empty;
                }
            }
        }

        /** 服务器端口号 */
        public int Port
        {
            get
            {
                // Every release state, and the default branch after its error log, yields the same
                // port, 9627.
                switch (ReleaseState)
                {
                    case ReleaseState.Stable:
                    case ReleaseState.Develop:
                    case ReleaseState.Local:
                        return 9627;

                    default:
                        Debug.LogError("位置的服务器类型 " + GameConfig.Instance.pConfig.releaseState);
                        return 9627;
                }
            }
        }

        public static ModNetWork ModNetWork
        {
            // Each static accessor goes through Instance, so it returns null until InitData has
            // assigned that module.
            get { return Client.Instance.modNetWork; }
        }

        public static ModEndGame ModEndGame
        {
            get { return Client.Instance.modEndGame; }
        }

        public static ModGame ModGame
        {
            get { return Client.Instance.modGame; }
        }

        public static ModPlayer ModPlayer
        {
            get { return Client.Instance.modPlayer; }
        }

        public static ModAds ModAds
        {
            get { return Client.Instance.modAds; }
        }

        public static ModPlugin ModPlugin
        {
            get { return Client.Instance.modPlugin; }
        }

        public bool Inited
        {
            // True once InitData has finished, so callers can check it before using the module
            // accessors.
            get { return inited; }
        }

        #endregion
    }
}
