/*
 * Decides at startup which configuration text to use: the one saved in the writable update folder,
 * or a version line built from the installed package. The chosen key-value pairs are kept in a
 * static map. Load feeds both candidates through OnPersistentConfigLoaded and
 * OnResPathConfigLoaded. CheckUseWho waits until both strings are set, compares their VERSION
 * values as integers and passes the winner to OnLoaded. OnLoaded fills the map, empties the update
 * folders when firstLoad is set, then sets Loaded and fires onLoaded. Load relies on
 * ResPathManager.Init having run, which InitPersistentFolder does.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using GameClient;
using Update.Resource;

namespace Update
{
	class SysConf
	{
		/// <summary>
		/// Parsed configuration: upper-cased keys mapped to trimmed values. Each OnLoaded call
		/// clears it before parsing.
		/// </summary>
		private static Dictionary<string, string> confMap = new Dictionary<string, string>();
		
		private static bool loaded = false;
		/// <summary>
		/// True when the package configuration was chosen, either on first install or because the
		/// package version is newer. OnLoaded then empties the update folders.
		/// </summary>
		private static bool firstLoad = true;
		
		private static OnFailedCallback failedLoadCacheConfig;
		
		public static Action onLoaded;

		/// <summary>
		/// Candidate texts are held here; CheckUseWho does nothing until both are non-empty.
		/// </summary>
		private static string s_persistentConfigStr = string.Empty;
		private static string s_resPathConfigStr = string.Empty;
		
		private static void CheckUseWho()
		{
			if(!string.IsNullOrEmpty(s_resPathConfigStr) && !string.IsNullOrEmpty(s_persistentConfigStr))
			{
				Dictionary<string, string> resPathMap = ParseConfigText(s_resPathConfigStr);
				Dictionary<string, string> persistentPathMap = ParseConfigText(s_persistentConfigStr);
				string resPathVersionStr = string.Empty;
				string persistentPathVersionStr = string.Empty;
				if(resPathMap.ContainsKey("VERSION") && persistentPathMap.ContainsKey("VERSION"))
				{
					resPathVersionStr = resPathMap["VERSION"];
					persistentPathVersionStr = persistentPathMap["VERSION"];
				}
				else if(resPathMap.ContainsKey("VERSION") && !persistentPathMap.ContainsKey("VERSION"))
				{
					resPathVersionStr = resPathMap["VERSION"];
					persistentPathVersionStr = "1.0.0.0";
				}
				else if(!resPathMap.ContainsKey("VERSION") && persistentPathMap.ContainsKey("VERSION"))
				{
					resPathVersionStr = "1.0.0.0";
					persistentPathVersionStr = persistentPathMap["VERSION"];
				}
				else
				{
					Debug.LogError("版本号异常");
					return;
				}
				
				int resPathInt = parseVersionInt(resPathVersionStr);
				int persistentInt = parseVersionInt(persistentPathVersionStr);
				if(resPathInt > persistentInt)
				{
					firstLoad = true;
					OnLoaded(s_resPathConfigStr);
				}
				else
				{
					firstLoad = false;
					OnLoaded(s_persistentConfigStr);
				}
			}
		}
		
		private static void ClearPersistentFolderData(string path)
		{
			try
			{
				DirectoryInfo handle = new DirectoryInfo(path);
				if(handle.Exists)
				{
					FileInfo[] files = handle.GetFiles();
					foreach(FileInfo file in files)
					{
						File.Delete(file.FullName);
					}
				}
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
			}
		}
		
		/// <summary>
		/// Deletes and recreates each registered folder except the root key, so files saved
		/// directly in the update root are kept. With an empty registry it logs, and the loop does
		/// nothing.
		/// </summary>
		public static void ClearPersistentFolder()
        {
			string persistent = SysDef.PERSISTENT_RES_URL;
			if(ResPathManager.UpgradeResDic.Count <= 0)
			{
				Debug.LogError("ClearPersistentFolder Error");
			}
			foreach(string key in ResPathManager.UpgradeResDic.Keys)
			{
				if(key.Equals(string.Empty))
				{
					continue;
				}
				if(Directory.Exists(persistent + key))
				{
					Directory.Delete(persistent + key, true);
					Directory.CreateDirectory(persistent + key);
				}
				else
				{
					Directory.CreateDirectory(persistent + key);
				}
			}
		}
		
		private static void CreateDirectory(string path)
		{
			DirectoryInfo handle = new DirectoryInfo(path);
			if(!handle.Exists)
			{
				Directory.CreateDirectory(path);
			}
		}
		
		private static string GetEncodingString(string key, string value)
		{
			string ret = key + " = " + value;
			return ret;
		}

		/// <summary>
		/// Runs ResPathManager.Init, then makes sure each registered folder exists, the root
		/// included. It returns early when Init registered nothing.
		/// </summary>
		public static void InitPersistentFolder()
		{
			ResPathManager.Init();
			string persistent = SysDef.PERSISTENT_RES_URL;
			if(ResPathManager.UpgradeResDic.Count <= 0)
			{
				Debug.LogError("CreateDirectory Error");
				return;
			}
			foreach(string key in ResPathManager.UpgradeResDic.Keys)
			{
				CreateDirectory(persistent + key);
			}
		}

		public static void Load()
		{
			loaded = false;
			bool firstInstall = !System.IO.File.Exists(SysDef.PERSISTENT_RES_URL + ResPathManager.ConfigPath + "config.txt");
			if(!firstInstall)
			{
				try
				{
					using(FileStream fileStream = new FileStream(SysDef.PERSISTENT_RES_URL + ResPathManager.ConfigPath + "config.txt", FileMode.OpenOrCreate, FileAccess.Read))
					{
						StreamReader steam = new StreamReader(fileStream);
						string text = steam.ReadToEnd();
						string ret = text;
						if(string.IsNullOrEmpty(ret))
						{
							Debug.Log("4");
							OnPersistentConfigLoaded("VERSION = 1.0.0.0");
						}
						else
						{
							Debug.Log("5");
							OnPersistentConfigLoaded(ret);
						}
						steam.Close();
						fileStream.Close();
					}
				}
				catch(IOException)
				{
					OnPersistentConfigLoaded("VERSION = 1.0.0.0");
				}
				// Appends ".0" to PackageVersion. parseVersionInt returns 0 unless the resulting
				// string has exactly four parts.
				OnResPathConfigLoaded("VERSION = " + MGUpdate.Instance.PackageVersion + ".0");
			}
			else
			{
				firstLoad = true;
				OnLoaded("VERSION = " + MGUpdate.Instance.PackageVersion + ".0");
			}
		}
		
		private static void OnLoaded(string text)
		{
			confMap.Clear();
			ParseText(text);
			if(firstLoad)
			{
				ClearPersistentFolder();
			}
			loaded = true;
			if(onLoaded != null)
			{
				onLoaded();
			}
		}
		
		private static void OnPersistentConfigLoaded(string str)
		{
			s_persistentConfigStr = str;
			CheckUseWho();
		}
		
		private static void OnResPathConfigLoaded(string resPathConfig)
		{
			s_resPathConfigStr = resPathConfig;
			CheckUseWho();
		}
		
		/// <summary>
		/// Returns null for null or empty text. Skips blank lines, lines starting with #, and any
		/// line that does not split into exactly two parts on '=', so "A=B=C" is ignored. Keys are
		/// upper-cased, and a repeated key keeps its last value.
		/// </summary>
		private static Dictionary<string, string> ParseConfigText(string text)
		{
			if(text == null || text == string.Empty)
			{
				return null;
			}
			Dictionary<string, string> resultMap = new Dictionary<string, string>();
			char[] trimChars = new char[] { ' ', '\n', '\t', '\r' };
			StringReader reader = new StringReader(text);
            string line = null;
            while ((line = reader.ReadLine()) != null)
            {
				string lineTrimmed = line.Trim(trimChars);
                if (lineTrimmed.StartsWith("#") || lineTrimmed == string.Empty)
                {
                    continue;
                }
				char[] splitChars = new char[] { '=' };
				string[] key_value = lineTrimmed.Split(splitChars);
                if (key_value.Length != 2)
                {
                    continue;
                }
				
                string key = key_value[0].Trim().ToUpper();
                string value = key_value[1].Trim(trimChars);
                if (resultMap.ContainsKey(key))
                {
                    resultMap[key] = value;
                }
                else
                {
                    resultMap.Add(key, value);
                }
            }
			return resultMap;
		}
		
		/// <summary>
		/// Uses the same parsing rules as ParseConfigText but writes into confMap, on top of its
		/// current entries.
		/// </summary>
		private static void ParseText(string text)
		{
			if(text == null || text == string.Empty)
			{
				return ;
			}
			char[] trimChars = new char[] { ' ', '\n', '\t', '\r' };
			StringReader reader = new StringReader(text);
            string line = null;
            while ((line = reader.ReadLine()) != null)
            {
				string lineTrimmed = line.Trim(trimChars);
                if (lineTrimmed.StartsWith("#") || lineTrimmed == string.Empty)
                {
                    continue;
                }
				char[] splitChars = new char[] { '=' };
				string[] key_value = lineTrimmed.Split(splitChars);
                if (key_value.Length != 2)
                {
                    continue;
                }
				
                string key = key_value[0].Trim().ToUpper();
                string value = key_value[1].Trim(trimChars);
                if (confMap.ContainsKey(key))
                {
                    confMap[key] = value;
                }
                else
                {
                    confMap.Add(key, value);
                }
            }
		}
		
		public static int parseVersionInt(string versionStr)
        {
			char[] splitChars = new char[] { '.' };
			string[] versions = versionStr.Split(splitChars);
			int result = 0;
			if(versions.Length == 4)
			{
				result += 1000000 * int.Parse(versions[0].Trim());
				result += 10000 * int.Parse(versions[1].Trim());
				result += 100 * int.Parse(versions[2].Trim());
				result += int.Parse(versions[3].Trim());
			}
			return result;
        }
		
		private static string parseVersionToString(int vNum)
		{
			int thousand = vNum / 1000000;
			vNum = vNum - thousand * 1000000;
			int hundred = vNum / 10000;
			vNum = vNum - hundred * 10000;
			int ten = vNum / 100;
			vNum = vNum - ten* 100;
			
			string vStr = thousand.ToString() + "." + hundred.ToString() + "." + ten.ToString() + "." + vNum.ToString();
			return vStr;
		}
		
		/// <summary>
		/// Does nothing when MGUpdate.Instance.updatePath is empty. Otherwise it truncates
		/// config.txt in the config folder under that path and writes only the VERSION line, so any
		/// other keys in confMap are not saved.
		/// </summary>
		public static void SaveConf()
        {
			if(MGUpdate.Instance.updatePath != string.Empty)
			{
				string filePath = MGUpdate.Instance.updatePath + ResPathManager.ConfigPath + "config.txt";
	            using (FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
	            {
	                fileStream.SetLength(0);
	                StreamWriter writer = new StreamWriter(fileStream);
	                string value = string.Empty;
	                value += GetEncodingString("VERSION", parseVersionToString(VERSION_INT)) + "\n";
	                writer.WriteLine(value);
	                writer.Flush();
	                writer.Close();
	                fileStream.Close();
	            }
			}
        }
		
		#region 属性
        public static bool Loaded
        {
            get
            {
                return loaded;
            }
        }

        public static bool FirstLoad
        {
            get
            {
                return firstLoad;
            }
        }

        public static string VERSION
        {
            get
            {
                return confMap.ContainsKey("VERSION") ? confMap["VERSION"] : "1.0.0.0";
            }
        }
		
		public static int VERSION_INT
		{
			get
			{
				return parseVersionInt(VERSION);
			}
			set
			{
				if(!confMap.ContainsKey("VERSION"))
				{
					confMap.Add("VERSION", string.Empty);
				}
				confMap["VERSION"] = parseVersionToString(value);
			}
		}
        #endregion
	}
}
