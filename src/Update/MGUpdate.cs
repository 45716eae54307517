/*
 * Bootstraps update and preload. MGUpdate is a singleton component that survives scene loads. On
 * Awake it loads the system config, sets resource paths and collects its sibling UIPreLoadManager
 * and UpdateManager. On Start it preloads UI atlases and fonts, which shows the main menu and
 * disables the component when done. If the network is reachable it also has the sibling
 * CheckAdsController and CheckUpdate fetch the remote configs. UpdateResManager is a static helper
 * that reads text and objects from the persistent update folder or from Resources, decrypting
 * bundled text.
 */
using System.IO;
using SimpleJson;
using UI;
using UnityEngine;
using TorleLia.Data.Json;
using Update.Resource;

namespace Update
{
	/// <summary>
	/// Serializable so Unity can show and store these strings in the Inspector through the gamekey
	/// field.
	/// </summary>
	[System.Serializable]
	public class GameKey 
	{
		public string DesKey;

		public string DesIv;

		public string MsmKey;

		public string WebIv;

		public string WebKey;
	}

public class MGUpdate : MonoBehaviour
    {
		public PubishType publishType = PubishType.Debug;
		public GameKey gamekey;

		[HideInInspector]
		public bool initOver;

		private UIPreLoadManager _preLoadManager;

		private UpdateManager updateManager;

		private System.Action<string> versionChangeAction;

		private string updateUrl;

		[HideInInspector]
		public string updatePath;

		public bool isUpdateQipu;

		private static MGUpdate _instance = null;

		/// <summary>
		/// Returns the cached instance, falling back to a scene search when none is cached, for
		/// example when read before Awake or after OnDestroy cleared it.
		/// </summary>
		public static MGUpdate Instance
		{
			get
			{
				if (_instance == null) {
					_instance = FindObjectOfType<MGUpdate>();
				}
				return _instance;
			}
		}

		void Awake()
		{
			initOver = false;
			// Only the first instance registers itself; a later copy still persists across scenes
			// and runs Init, but Instance keeps returning the first.
			if (_instance == null) {
				_instance = this;
				

			}
			DontDestroyOnLoad(gameObject);
			Init();
		}

		// Use this for initialization
		void Start () {
			this.PreloadData();
            this.CheckUpdate();
        }

        public void CheckUpdate()
        {
            // Without reachability no remote request is made; both checker components are fetched
            // with GetComponent, so they must sit on this same GameObject.
            if (GameClient.Client.ModNetWork.NetWorkReachable)
            {
                var checkAdsController = GetComponent<CheckAdsController>();
                checkAdsController.CheckAds();

                var checkUpdate = GetComponent<CheckUpdate>();
                checkUpdate.Check();
            }
        }

		private void PreloadData() {
			// onFinish is assigned before loading begins so the finish handler is in place when
			// loading completes.
			PreloadManager.onFinish = () => {
				MainUIController.Instance.Show(UI.MenuType.Main);
				SetDisable();
			};
			PreloadManager.LoadUIAtlasAndFont ();

		}

		void Init(){

			// Only the Windows player is told to keep running while unfocused.
			if (Application.platform == RuntimePlatform.WindowsPlayer)
				Application.runInBackground = true;

		    // These references back the static PreloadManager and UpdateManager properties, so
		    // both components must be on this GameObject.
		    _preLoadManager = GetComponent<UIPreLoadManager>();
			updateManager = GetComponent<UpdateManager>();

			// -> launch init
			LaunchInit(null);

			ResPathManager.SetUpgradeResDic();

			// set update path
			updatePath = SysDef.PERSISTENT_RES_URL;
			isUpdateQipu = false;

			// initOver becomes true only after every Init step above has run.
			initOver = true;

		}



		// Update is called once per frame
		void Update () {
		}

        void OnDestroy()
        {
            // Clearing the cache lets the Instance getter search the scene again.
            _instance = null;
        }
        
		public static UIPreLoadManager PreloadManager
		{
			get
			{
				return Instance._preLoadManager;
			}
		}

		public static UpdateManager UpdateManager
		{
			get
			{
				return Instance.updateManager;
			}
		}

		public System.Action<string> VersionChangeAction
		{
			set
			{
				versionChangeAction = value;
			}
		}

		public string MannalConfigUrl
		{
			get
			{
				var configUrl = "/upload/android/MannalConfig.json";
				return configUrl;
			}
			set
			{
				updateUrl = value;
			}
		}

		public string GameConfigUrl
		{
			get
			{
				var configUrl = "/upload/android/GameConfig.json";
				return configUrl;
			}
			set
			{
				updateUrl = value;
			}
		}
       

		/// <summary>
		/// The persistent folder is prepared and onLoaded replaced by an empty action before
		/// SysConf.Load runs.
		/// </summary>
		public void LaunchInit(System.Action callback)
		{
			SysConf.InitPersistentFolder ();
			SysConf.onLoaded = new System.Action (() => {
			});
			SysConf.Load ();
		}

		public void ParseUpdaeConfig(string json)
		{
		}


		public void SetDisable()
        {
			// Disables only this component; the GameObject and its sibling components keep
			// running.
			gameObject.GetComponent<MGUpdate>().enabled = false;
        }

		public string FilterWords (string input, out bool isFilter)
		{
			return DFA.FilterWords(input, out isFilter);	
		}

		public bool ShowLog
		{
			get
			{
				return false;
			}
		}

		public bool AllPlatformReadLocalRes
		{
			get
			{
				return false;
			}
		}

		public string PackageVersion
		{
			get
			{
				return Config.GameConfig.Instance.pConfig.packageVersion;
			}
		}
			


}

}

namespace Update
{
    public class UpdateResManager
    {
		public static void ReqUrl(string url, WWWForm form, System.Action<string> callBack, System.Action onfailCB)
		{
        }

		// resource
		public static string ReqQipu(string objName){

			// An existing .json file under the resolved path is read from disk; otherwise the
			// "update/" segment is removed and the asset is loaded from Resources, e.g. a path
			// containing "update/x" loads "x".
			string path = ResPathManager.GetTextAssetResPath(ResPathManager.QipuPath, objName, ".json");

			if (path.EndsWith(".json")){
				if (File.Exists(path)){					
						using(FileStream stream = new FileStream(path, FileMode.OpenOrCreate,FileAccess.Read))
						{
							StreamReader sr = new StreamReader(stream);
							string strJson = sr.ReadToEnd();
							sr.Close();
							stream.Close();
							return strJson;

						}
					}
				else{
					return Resources.Load<TextAsset>(path.Replace("update/", string.Empty)).text;
				}
			}
			else{
				return Resources.Load<TextAsset>(path.Replace("update/", string.Empty)).text;
			}
			
		}
	
		/// <summary>
		/// Same disk-then-Resources lookup as ReqQipu, from the root path, with suffix prepended to
		/// the Resources path.
		/// </summary>
		public static string ReqRootPathObject(string objName,string suffix){
			string path = ResPathManager.GetTextAssetResPath(string.Empty,objName, ".json");
			
			if (path.EndsWith(".json")){
				if (File.Exists(path)){					
						using(FileStream stream = new FileStream(path, FileMode.OpenOrCreate,FileAccess.Read))
						{
							StreamReader sr = new StreamReader(stream);
							string strJson = sr.ReadToEnd();
							sr.Close();
							stream.Close();
							return strJson;

						}
					}
				else{
					return Resources.Load<TextAsset>(suffix+path.Replace("update/", string.Empty)).text;

				}
			}
			else{
				return Resources.Load<TextAsset>(suffix+path.Replace("update/", string.Empty)).text;
			}
			
		}

        public static string ReqCode(string objName)
        {
            return ReqCommonText(objName);
        }

        public static string ReqText(string objName)
        {
            return ReqCommonText(objName);
        }

		static string ReqCommonText(string objName)
		{
            TextAsset taObj = Resources.Load<TextAsset>(objName);

            return DecryptTextAsset(taObj);
		}

        /// <summary>
        /// Returns null when the asset is missing or DesUtil.Decrypt yields null.
        /// </summary>
        private static string DecryptTextAsset(TextAsset taObj)
        {
            if (taObj != null)
            {
                byte[] strBytes = DesUtil.Decrypt(taObj.bytes);
                if (strBytes == null)
                {
                    return null;
                }

                // A leading UTF-8 byte order mark (EF BB BF) is skipped so the text does not start
                // with U+FEFF, e.g. 10 decrypted bytes with a mark decode only the last 7.
                if (strBytes.Length >= 3 && strBytes[0] == 0xEF && strBytes[1] == 0xBB && strBytes[2] == 0xBF)
                {
                    //手动去除bom
                    return new System.Text.UTF8Encoding(false).GetString(strBytes, 3, strBytes.Length - 3);
                }
                else
                {
                    return System.Text.Encoding.UTF8.GetString(strBytes);
                }
            }
            else
            {
                return null;
            }
        }

		public static Object ReqObject(string objName)
		{			
			return Resources.Load(objName);
		}

		/// <summary>
		/// Prefers an object already held by the preload manager and falls back to Resources.
		/// </summary>
		public static Object ReqUIObject(string objName)
		{
			if (MGUpdate.PreloadManager.ExistGameObject(objName))
			{
				return MGUpdate.PreloadManager.GetGameObjectByName(objName);
			}
			return Resources.Load (objName);
		}

		public static Object ReqAtlasObject(string objName)
		{
			return Resources.Load(objName);
		}


    }
}
