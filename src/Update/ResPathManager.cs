/*
 * Resolves where a resource is read from, so that a copy in the writable update folder wins over
 * the one shipped in the package. Init picks the base folders for each platform and registers five
 * folder keys: the root as an empty key, qipu/, qipuConfig/, the platform config folder and save/.
 * SetUpgradeResDic then records which file names exist under each key. The path getters consult
 * that registry, so Init and a scan must run before any lookup can return a persistent path.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Update
{
	public class ResPathManager
	{
		public static string QipuPath = "qipu/";
		public static string QipuConfigPath = "qipuConfig/";
		public static string SavePath = "save/";
		public static string ConfigPath;
		/// <summary>
		/// Maps each folder key, relative to the persistent update root, to the file names found
		/// there. The int is always set to 1 and only marks that a file is present.
		/// </summary>
		private static Dictionary<string, Dictionary<string, int>> s_upgradeResDic = new Dictionary<string, Dictionary<string, int>>();
		public static string ResPackageBasePath;
		public static string ResPersistentBasePath;
		public static string PlatformFolder;
		
		/// <summary>
		/// Returns the persistent path, with the extension, when the registry lists
		/// resName+resFormat under typeFolder; otherwise it returns the package path without the
		/// extension. Example: ("qipu/", "a", ".txt") gives PERSISTENT_RES_URL + "qipu/a.txt" if
		/// a.txt was scanned, else "update/qipu/a". Web players skip the registry.
		/// </summary>
		public static string GetABResPath(string typeFolder, string resName, string resFormat)
		{
			if (Application.platform != RuntimePlatform.WindowsWebPlayer && Application.platform != RuntimePlatform.OSXWebPlayer)
			{
				if (s_upgradeResDic.ContainsKey(typeFolder))
				{
					if (s_upgradeResDic[typeFolder].ContainsKey(resName + resFormat))
					{
						return SysDef.PERSISTENT_RES_URL + typeFolder + resName + resFormat;
					}
				}
			}
			return ResPackageBasePath + typeFolder + resName;
		}
		
		/// <summary>
		/// Same lookup as GetABResPath, with the same fallback that drops resFormat.
		/// </summary>
		public static string GetTextAssetResPath(string typeFolder, string resName, string resFormat)
		{
			if (Application.platform != RuntimePlatform.WindowsWebPlayer && Application.platform != RuntimePlatform.OSXWebPlayer)
			{
				if (s_upgradeResDic.ContainsKey(typeFolder))
				{
					if (s_upgradeResDic[typeFolder].ContainsKey(resName + resFormat))
					{
						return SysDef.PERSISTENT_RES_URL + typeFolder + resName + resFormat;
					}
				}
			}
			return ResPackageBasePath + typeFolder + resName;
		}
		
		/// <summary>
		/// Sets the base folders for the current platform and adds the folder keys with
		/// Dictionary.Add, so a second call throws on the duplicate keys. On an unrecognised
		/// platform it logs and returns before adding any key, which leaves the registry empty.
		/// </summary>
		public static void Init()
		{
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			{
				ResPackageBasePath = "update/";
				ResPersistentBasePath = "file:///" + Application.dataPath + "/../update/";
				PlatformFolder = "windows/";
			}
			else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
			{
				ResPackageBasePath = "update/";
				ResPersistentBasePath = "file:///" + Application.dataPath + "/update/";
				PlatformFolder = "windows/";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				ResPackageBasePath = "update/";
				ResPersistentBasePath = "file:///" + Application.persistentDataPath + "/update/";
				PlatformFolder = "ios/";
			}
			else if (Application.platform == RuntimePlatform.Android)
			{
				ResPackageBasePath = "update/";
				ResPersistentBasePath = "file:///" + Application.persistentDataPath + "/update/";
				PlatformFolder = "android/";
			}
			else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
			{
				ResPackageBasePath = "update/";
				ResPersistentBasePath = ResPackageBasePath;
				PlatformFolder = "webplayer/";
			}
			else
			{
				Debug.LogError("Platform not be distinguished");
				return;
			}
			// The config folder key is the platform folder itself, for example android/ on
			// Android.
			ConfigPath = PlatformFolder;
			
			s_upgradeResDic.Add(string.Empty, new Dictionary<string, int>());
			s_upgradeResDic.Add(QipuPath, new Dictionary<string, int>());
			s_upgradeResDic.Add(QipuConfigPath, new Dictionary<string, int>());
			s_upgradeResDic.Add(ConfigPath, new Dictionary<string, int>());
			s_upgradeResDic.Add(SavePath, new Dictionary<string, int>());
		}
		
		/// <summary>
		/// Marks each file found directly inside each registered folder under
		/// SysDef.PERSISTENT_RES_URL. Missing folders are skipped, subfolders are not searched, and
		/// entries are only added, never removed.
		/// </summary>
		public static void SetUpgradeResDic()
        {
			foreach(string key in s_upgradeResDic.Keys)
			{
				DirectoryInfo handle = new DirectoryInfo(SysDef.PERSISTENT_RES_URL + key);
				if(handle.Exists)
				{
					FileInfo[] files = handle.GetFiles();
					foreach(FileInfo file in files)
					{
						Dictionary<string, int> map = s_upgradeResDic[key];
						if(!map.ContainsKey(file.Name))
						{
							map.Add(file.Name, 1);
						}
						else
						{
							map[file.Name] = 1;
						}
					}
				}
			}
        }
		
		public static Dictionary<string, Dictionary<string, int>> UpgradeResDic
		{
			get
			{
				return s_upgradeResDic;
			}
		}
	}
}
