/*
 * Wraps SharpZipLib to pack files or a whole folder into a zip archive, and to extract an archive
 * from a file or stream into a directory. ZipDir walks the folder, turns each path into a relative
 * entry name, and hands both lists to the array overload of Zip. The single-file Zip and the
 * file-path UnZip likewise forward to the general overloads. Every public method catches
 * exceptions, logs them to the Unity console and returns null, so callers test the result for
 * null.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


namespace TorleLia.Zip
{
    public static class ZipUtil
    {
        /**
		 * 压缩文件夹
		 */
        public static string ZipDir(string dir, string outputFile, int compressLevel = 9, string password = null)
        {
            try
            {
                // Includes files in every subfolder; empty subfolders produce no entries.
                var fileNames = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                var entryNames = new string[fileNames.Length];
                for (int i = 0; i < fileNames.Length; i++)
                {
                    // With dir "/data/res" and file "/data/res/a/b.txt", the entry name becomes
                    // "a/b.txt" using the platform separator.
                    entryNames[i] = GetRelativePath(fileNames[i], dir);
                }
                return Zip(fileNames, outputFile, compressLevel, password, entryNames);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }
        private static string GetRelativePath(string filespec, string folder)
        {
            // Both paths go through Uri, which needs absolute paths. A relative dir makes this
            // throw, and ZipDir then returns null.
            Uri pathUri = new Uri(filespec);
            // Folders must end in a slash
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // Without the trailing separator the folder's last segment counts as a file name,
                // so "/data/res/a/b.txt" measured against "/data/res" would come out as
                // "res/a/b.txt".
                folder += Path.DirectorySeparatorChar;
            }
            Uri folderUri = new Uri(folder);
            // Forward slashes from the URI are turned back into the platform separator, and
            // escapes such as %20 are decoded into spaces.
            return Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString().Replace('/', Path.DirectorySeparatorChar));
        }
        /**
		 * 压缩文件
		 */
        public static string Zip(string file, string outputFile, int compressLevel = 9, string password = null, string entryName = null)
        {
            // A null entryName stays null, so the array overload falls back to the bare file name.
            return Zip(new string[] { file }, outputFile, compressLevel, password, entryName == null ? null : new string[] { entryName });
        }

        /**
		 * 压缩文件
		 * 
		 * filesToZip:被压缩的文件路径
		 * outputFile:目标文件的路径
		 * compressLevel：压缩级别，0（无压缩）-9（最大压缩）
		 * password：压缩密码，null表示无密码
		 * entryName：细分文件路径
		 * 
		 * return :目标文件的路径，失败时返回null
		 */
        public static string Zip(string[] filesToZip, string outputFile, int compressLevel = 9, string password = null, string[] entryNames = null)
        {
            try
            {
                // Entry names are optional, but when given they pair with the files by index, so
                // both arrays must have the same length.
                if (entryNames != null && filesToZip.Length != entryNames.Length)
                {
                    throw new Exception("如果你想设置entryName,那么你必须为每一个fileToZip设置entryName,即entryNames数量必须和filesToZip数量一致");
                }
                // File.Create overwrites any existing archive at outputFile.
                using (ZipOutputStream s = new ZipOutputStream(File.Create(outputFile)))
                {
                    s.SetLevel(compressLevel);
                    // A null password writes an archive without encryption.
                    s.Password = password;
                    for (var i = 0; i < filesToZip.Length; ++i)
                    {
                        var fileToZip = filesToZip[i];
                        // Without entryNames each entry is the bare file name, so two files with
                        // the same name in different folders give duplicate entries.
                        var entryName = entryNames == null ? Path.GetFileName(fileToZip) : entryNames[i];
                        ZipEntry entry = new ZipEntry(entryName);
                        s.PutNextEntry(entry);
                        // Each file is read whole into memory before being written.
                        byte[] filedata = File.ReadAllBytes(fileToZip);
                        s.Write(filedata, 0, filedata.Length);
                    }
                    s.Finish();
                    s.Close();
                    return outputFile;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        /**
		 * 解压文件
		 */
        public static string[] UnZip(string zipFile, string outPutDir, string password = null)
        {
            try
            {
                // A failure to open the file, such as a missing path, is caught here and yields
                // null.
                return UnZip(File.OpenRead(zipFile), outPutDir, password);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }
        /**
		 * 解压流
		 */
        public static string[] UnZip(Stream stream, string outPutDir, string password = null)
        {
            try
            {
                //读取压缩文件(zip文件)，准备解压缩
                using (ZipInputStream s = new ZipInputStream(stream))
                {
                    s.Password = password;
                    if (!Directory.Exists(outPutDir))
                    {
                        Directory.CreateDirectory(outPutDir);
                    }
                    var baseFullPath = Path.GetFullPath(outPutDir);
                    // The trailing separator makes the prefix test reject sibling folders: with a
                    // base of "/x/out/", a path under "/x/out2" doesn't match.
                    if (!baseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        baseFullPath += Path.DirectorySeparatorChar;
                    }
                    ZipEntry theEntry;
                    List<string> outPuts = new List<string>();
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        var entryPath = string.Format("{0}/{1}", outPutDir, theEntry.Name);
                        // Entries whose name resolves outside the output folder, such as
                        // "../a.txt", are skipped and left out of the result.
                        if (!IsInsideDir(baseFullPath, entryPath))
                        {
                            continue;
                        }
                        var directoryName = Path.GetDirectoryName(theEntry.Name);//path
                        var fileName = Path.GetFileName(theEntry.Name);//filename
                        // Subfolders named in the entry are created before writing, so archives
                        // without separate folder entries still extract.
                        if (directoryName.Length > 0)
                        {
                            Directory.CreateDirectory(outPutDir + "/" + directoryName);
                        }
                        // Folder entries have an empty file name and produce only their directory.
                        if (fileName != String.Empty)
                        {
                            using (FileStream streamWriter = File.Create(entryPath))
                            {
                                // Copies in 2048-byte chunks until Read returns 0, which marks the
                                // end of the current entry.
                                int size = 2048;
                                byte[] data = new byte[size];
                                while (true)
                                {
                                    var cnt = s.Read(data, 0, data.Length);
                                    if (cnt > 0)
                                    {
                                        streamWriter.Write(data, 0, cnt);
                                    }
                                    else
                                    {
                                        // Records the entry name as stored in the archive, not the
                                        // full output path, once that entry has been fully
                                        // written.
                                        outPuts.Add(theEntry.Name);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    return outPuts.ToArray();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                // Any error discards the names collected so far and returns null; files already
                // written stay on disk.
                return null;
            }
        }

        private static bool IsInsideDir(string baseFullPath, string path)
        {
            var fullPath = Path.GetFullPath(path);
            // Ordinal, case-sensitive prefix test on the fully resolved path.
            return fullPath.StartsWith(baseFullPath, StringComparison.Ordinal);
        }
    }
}
