/*
 * Computes the root folders for downloaded updates and for a cache on each platform. The editor
 * uses a folder one level above Assets, desktop players use a folder inside their data folder, and
 * iOS and Android use the persistent data path. Web players and any unlisted platform get an empty
 * string, so paths built from it become relative. Both values are recomputed on each read.
 */
using UnityEngine;
using GameClient;

namespace Update
{
	public class SysDef
	{
		public static string PERSISTENT_RES_URL
		{
			get
			{
				switch(Application.platform)
				{
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.OSXEditor:
					return Application.dataPath + "/../update/";

				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.LinuxPlayer:
				case RuntimePlatform.OSXPlayer:
					return Application.dataPath + "/update/";
						
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
						return string.Empty;
						
				case RuntimePlatform.IPhonePlayer:
					return Application.persistentDataPath + "/update/";
						
				case RuntimePlatform.Android:
					return Application.persistentDataPath + "/update/";
				}
				
				return string.Empty;
			}
		}
		
		public static string PERSISTENT_CACHE_URL
		{
			get
			{
				switch(Application.platform)
				{
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.OSXEditor:
					return Application.dataPath + "/../cache/";

				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.LinuxPlayer:
				case RuntimePlatform.OSXPlayer:
					return Application.dataPath + "/cache/";
						
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
						return string.Empty;
						
				case RuntimePlatform.IPhonePlayer:
					return Application.persistentDataPath + "/cache/";
						
				case RuntimePlatform.Android:
					return Application.persistentDataPath + "/cache/";
				}
				
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Matches the literal fallback version used in SysConf.
		/// </summary>
		public const string DEFAULT_VERSION = "1.0.0.0";
		public const string SCENE_SUFFIX = "_package";
	}
}
