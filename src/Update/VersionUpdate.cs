/*
 * Holds the parsed version and package url, and zips or unzips files with SharpZipLib using UTF-8
 * entry names. PackZip fills the static files and paths lists, recursing through folders, then
 * writes each file and each empty folder with a name relative to the item's parent folder.
 * UnpackZip streams entries into a target folder, rejecting any entry that resolves outside it,
 * creating folders on first use and replacing existing files. Both return null on success and the
 * exception for failures they catch.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using SimpleJson;
using TorleLia.Data.Json;
using ICSharpCode.SharpZipLib.Zip;



namespace Update
{
	[System.Serializable]
	public class VersionMainInfo{

		public string version;
		public string url;
		

		/// <summary>
		/// Reads the "version" and "url" strings from the config object.
		/// </summary>
		public VersionMainInfo(JObject json)
		{
			version = json["version"].AsString();
			url = json["url"].AsString();
		}
	}

	//用标准zip库完成压缩解压功能
	public static class ZipUtil
	{

		/// <summary>
		/// Each entry pairs a full file path with the prefix stripped from it to form the entry
		/// name.
		/// </summary>
		static List<string[]> files;

		static List<string[]> paths;

		/// <summary>
		/// Prefix of the folder being walked; GetAllDirectories tags each file it finds with it.
		/// </summary>
		static string root = string.Empty;

		/// <summary>
		/// 类型初始化器，设置SharpZipLib字符编码为UTF8
		/// </summary>
		static ZipUtil()
		{
			// Makes entry names read and written as UTF-8 so non-ASCII file names keep their
			// characters.
			ICSharpCode.SharpZipLib.Zip.ZipConstants.DefaultCodePage = System.Text.Encoding.UTF8.CodePage;
		}

		/// <summary>
		/// Walks depth-first, recording every file; a folder with neither files nor subfolders is
		/// recorded as an empty-directory entry.
		/// </summary>
		static void GetAllDirectories(string rootPath)
		{
			string[] subPaths = Directory.GetDirectories(rootPath);
 
			foreach (string path in subPaths)
			{
				GetAllDirectories(path);
			}

			string[] strFiles = Directory.GetFiles(rootPath);
			foreach(string fileName in strFiles)
			{
				files.Add(new string[]{ fileName, root });
			}


			if(subPaths.Length == strFiles.Length && strFiles.Length == 0)
				paths.Add(new string[]{ rootPath, root });
		}

		/// <summary>
		/// 压缩文件或文件夹,可以一次压缩文件、文件夹或两者混合，且外部路径会被忽略
		/// </summary>
		/// <param name="filesOrDirectoriesPaths">所有的文件或文件夹路径列表</param>
		/// <param name="strZipPath">生成的压缩包路径，包含具体文件名</param>
		/// <param name="intZipLevel">压缩比，0-9之间的值，越大压缩越彻底，但耗时越高</param>
		/// <param name="strPassword">密码，空字符串则无密码</param>
		/// <returns>操作成功->null</returns>
		public static Exception PackZip(List<string> filesOrDirectoriesPaths, string strZipPath, int intZipLevel, string strPassword)
		{
			files = new List<string[]>();
			paths = new List<string[]>();
			root = string.Empty;
			if (filesOrDirectoriesPaths.Count > 0)
			{
				foreach (string path in filesOrDirectoriesPaths)
				{
					if (File.Exists(path))
					{
						// The prefix runs up to the last "/", so "a/b/c.txt" is stored as "c.txt".
						files.Add(new string[]{ path, path.Substring(0, path.LastIndexOf("/") + 1) });
					}
					else if (Directory.Exists(path))
					{
						// For the folder "a/b" the prefix is "a/", so its files keep names
						// beginning with "b/".
						root = path.Substring(0, path.LastIndexOf("/") + 1);
						GetAllDirectories(path);
					}
					else
					{
						return new FileNotFoundException("File not found!", path);
					}
				}
			}

			// The archive is created even when no inputs were given, giving an empty zip.
			ZipOutputStream zs = new ZipOutputStream(File.Create(strZipPath));
			zs.SetLevel(intZipLevel);
			zs.Password = strPassword;

			foreach (string[] fileName in files)
			{
				try
				{
					FileStream fs = File.OpenRead(fileName[0]);
					byte[] data = new byte[fs.Length];
					fs.Read(data, 0, data.Length);
					//最后一个参数是内部路径名称，前面的是文件名称
					ZipEntry entry = new ZipEntry(fileName[0].Replace(fileName[1], string.Empty));
					entry.DateTime = System.DateTime.Now; 
					zs.PutNextEntry(entry);
					zs.Write(data, 0, data.Length);
					fs.Close();
					fs.Dispose();
				}
				catch (System.Exception ex)
				{
					return ex; 
				}
			}

			files.Clear();

			foreach (string[] path in paths)
			{
				// The trailing "/" makes the entry a directory inside the archive.
				ZipEntry entry = new ZipEntry(path[0].Replace(path[1], string.Empty) + "/");
				zs.PutNextEntry(entry);
			}

			paths.Clear();
	
			zs.Finish();
			zs.Close();
			return null;
		}

		/// <summary>
		/// 解压zip的方法，并带密码
		/// </summary>
		/// <param name="zipfilename">要解压的文件</param>
		/// <param name="UnZipDir">解压到哪个目录下</param>
		/// <param name="password">解压密码</param>
		/// <returns>操作成功->null, 操作失败->异常对象</returns>
		public static Exception UnpackZip(string zipfilename, string UnZipDir, string password, System.Action<string> onUnZipFile, System.Action unZipFinish = null)
		{
			if (!File.Exists(zipfilename))
			{
				return new FileNotFoundException("Zip file not found!", zipfilename);
			}
			ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipfilename));
			// A null or empty password leaves the archive read without decryption.
			if (!(password == null || password.Length == 0))
			{
				zipStream.Password = password;
			}

			ZipEntry theEntry;
			// Remembers folders already handled so each is checked on disk once.
			Dictionary<string, int> dicPath = new Dictionary<string, int>();
			try
			{
				//判断目录是否存在
				if (!Directory.Exists(UnZipDir))
				{
					Directory.CreateDirectory(UnZipDir);
				}

				// The normalized target with one trailing separator is the prefix every extracted
				// path must start with.
				string baseFullPath = ToFolderPath(Path.GetFullPath(UnZipDir));

				while ((theEntry = zipStream.GetNextEntry()) != null)
				{	
					string strFullDirPath = UnZipDir;
					string directoryName = Path.GetDirectoryName(theEntry.Name);
					string fileName = Path.GetFileName(theEntry.Name);
					strFullDirPath += "/" + directoryName;
					// Entry names such as "../x" resolve outside UnZipDir; such an entry throws,
					// the catch returns the exception and the unpack stops, keeping files already
					// written.
					if (!IsInsideFolder(baseFullPath, strFullDirPath)
						|| (fileName != string.Empty && !IsInsideFolder(baseFullPath, strFullDirPath + "/" + fileName)))
					{
						throw new IOException("Zip entry outside target folder: " + theEntry.Name);
					}
					//判断对应路径下的文件夹是否都已经创建
					if (!dicPath.ContainsKey(strFullDirPath))
					{
						if (!Directory.Exists(strFullDirPath))
						{
							Directory.CreateDirectory(strFullDirPath);
						}
						dicPath.Add(strFullDirPath, 1);
					}

					// Directory entries have an empty file name and only create folders.
					if (fileName != string.Empty)
					{
						if (onUnZipFile != null)
						{
							onUnZipFile.Invoke(fileName);
						}

						string strFileFullPath = strFullDirPath + "/" + fileName;
						// Any existing file is deleted so the new content replaces it.
						if (File.Exists(strFileFullPath))
						{
							File.Delete(strFileFullPath);
						}
						using FileStream streamWriter = File.Create(strFileFullPath);
						int sizeBuffer = 2048;
						byte[] data = new byte[sizeBuffer];
						while (true)
						{
							// Copies in 2048-byte chunks until Read returns 0 at the end of the
							// current entry.
							sizeBuffer = zipStream.Read(data, 0, data.Length);
							if (sizeBuffer > 0)
							{
								streamWriter.Write(data, 0, sizeBuffer);
							}
							else
							{
								break;
							}
						}
						streamWriter.Close();
					}
				}
				zipStream.Close();

				// Runs only after every entry succeeded, before returning null.
				if (unZipFinish != null)
				{
					unZipFinish.Invoke();
				}
				return null;
			}
			catch (System.Exception ex)
			{
				return ex;
			}
			finally
			{
				// Closing here covers the error path as well.
				zipStream.Close();
			}
		}

		private static string ToFolderPath(string fullPath)
		{
			// Trims trailing separators and adds exactly one, so "/data/a/" and "/data/a" both
			// become "/data/a/" and a sibling "/data/ab" no longer matches the prefix.
			return fullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		}

		private static bool IsInsideFolder(string baseFullPath, string path)
		{
			string fullPath = ToFolderPath(Path.GetFullPath(path));
			// Ordinal comparison, so the match is case-sensitive.
			return fullPath.StartsWith(baseFullPath, StringComparison.Ordinal);
		}

	}
}
