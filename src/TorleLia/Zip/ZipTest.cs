/*
 * Adds Inspector context-menu actions that call ZipUtil to zip one file, several files or a
 * directory, or to unzip an archive, using paths set in the Inspector, and then open the folder of
 * the result.
 */
using System.IO;
using UnityEngine;

namespace TorleLia.Zip
{
    public class ZipTest : MonoBehaviour {

        [Header("zip a file")]
        public string file;
        public string singleOutputZip;
        [Header("zip files")]
        public string[] fileToZip;
        public string outputZip;
        [Header("zip dir")]
        public string dirToZip;
        public string dirZipOutput;
        [Header("unzip")]
        public string zipFile;
        public string outputDir;

        /// <summary>
        /// Every action passes an empty password to ZipUtil as null.
        /// </summary>
        public string password="password";
        /// <summary>
        /// Range keeps the Inspector value between 0 and 9.
        /// </summary>
        [Range(0,9)]
        public int zipLevel = 9;
        
        [ContextMenu("zipAFile")]
        void ZipAFile()
        {
            string path = ZipUtil.Zip(this.file, this.singleOutputZip,zipLevel, string.IsNullOrEmpty(password)?null:password,"this_is_entry_name");
            // Opens the folder that holds the returned archive path, not the archive itself.
            Application.OpenURL(Path.GetDirectoryName(path));
        }

        [ContextMenu("zipFiles")]
        void ZipFiles()
        {
            string path = ZipUtil.Zip(this.fileToZip, this.outputZip, zipLevel, string.IsNullOrEmpty(password) ? null : password, null);
            Application.OpenURL(Path.GetDirectoryName(path));
        }

        [ContextMenu("zipDir")]
        void ZipDir()
        {
            string path = ZipUtil.ZipDir(this.dirToZip, this.dirZipOutput, zipLevel, string.IsNullOrEmpty(password) ? null : password);
            Application.OpenURL(Path.GetDirectoryName(path));
        }

        [ContextMenu("unzip")]
        void UnZip()
        {
            // Unlike the zip actions, this one opens outputDir only when UnZip returns a non-null
            // array.
            string[] paths = ZipUtil.UnZip(this.zipFile, this.outputDir, string.IsNullOrEmpty(password) ? null : password);
            if (null != paths)
                Application.OpenURL(outputDir);
        }
    }
}
