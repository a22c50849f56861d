/*
 * Holds shared constants and file helpers for the bundle loader. The constants give the manifest's
 * element and attribute names, its file name and the bundle suffix. The helpers compute a file's
 * MD5, write bytes or text to a path after clearing any old file, empty or create directories, and
 * copy a folder tree recursively. The manifest constants tie together the XML read by AssetUtil
 * and UpdateService, so changing one changes what both expect.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;

namespace Assets.Loader.Scripts.Constant
{
    public class PackUtils
    {
        /// <summary>
        /// Built from Application.dataPath when the class is first used, so both paths lie under
        /// the project's data folder.
        /// </summary>
        public static string InputBundleAddress = Application.dataPath + "/Loader/StreamingAssets/InputBundles";

        public static string OutputBundleAddress = Application.dataPath + "/Loader/StreamingAssets/OutputBundles";

        public const string Assets = "Assets";
        public const string Suffix = ".assetbundle";
        public const string AssetXml = "Assets.xml";
        public const string LoaderGobjName = "Loader";
        /// <summary>
        /// Name of the manifest root element; each child of it carries the attributes named by
        /// FileName and Md5.
        /// </summary>
        public const string RootName = "Assets";
        public const string SonName = "Bundle";
        public const string FileName = "Name";
        public const string Md5 = "MD5";

        /// <summary>
        /// 获取文件的MD5
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetFileHash(string filePath)
        {
            try
            {
                // Reads the whole file into one buffer and then hashes it. Only a missing file is
                // caught, giving an empty string; other IO errors propagate to the caller.
                var fileS = new FileStream(filePath, FileMode.Open);
                var len = (int)fileS.Length;
                var hash = new byte[len];
                fileS.Read(hash, 0, len);
                fileS.Close();
                var md5 = new MD5CryptoServiceProvider();
                var md5Hash = md5.ComputeHash(hash);
                // Each digest byte becomes two lowercase hex characters, for example 0x0A becomes
                // "0a", so the 16-byte MD5 gives 32 characters.
                return md5Hash.Aggregate("", (current, b) => current + b.ToString("x2"));
            }
            catch (FileNotFoundException e)
            {
                Console.WriteLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// 写出路径中的二进制文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="info"></param>
        /// <param name="length"></param>
        public static void WriteModelFile(string path, byte[] info, int length)
        {
            //刪除路径下的文件
            var newFile = new FileInfo(path);
            if (newFile.Exists)
            {
                DeleteFile(path);
            }

            // Only '/' is treated as a separator: "C:/a/b/x.assetbundle" gives fileName
            // "x.assetbundle" and strPath "C:/a/b/".
            var lastDir = path.LastIndexOf("/", StringComparison.Ordinal);
            var fileName = path.Substring(lastDir + 1);
            var strPath = path.Replace(fileName, "");
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath); //作用等同于进行新建文件夹
            }

            //刪除后的新写入
            var fileStream = newFile.Create();
            fileStream.Write(info, 0, length);
            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// Uses the same folder handling as WriteModelFile, but writes info as text.
        /// </summary>
        public static void WriteFile(string path, string info)
        {
            var lastDir = path.LastIndexOf("/", StringComparison.Ordinal);
            var fileName = path.Substring(lastDir + 1);
            var strPath = path.Replace(fileName, "");
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath); //作用等同于进行新建文件夹
            }
            var newFile = new FileInfo(path);
            if (newFile.Exists)
            {
                DeleteFile(path);
            }
            // WriteLine adds a line terminator after info.
            var fileStream = newFile.CreateText();
            fileStream.WriteLine(info);
            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// 文件的删除
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// 删除目录下的所有文件
        /// </summary>
        /// <param name="srcPath"></param>
        public static void DelectDir(string srcPath)
        {

            // Deletes every file and every subdirectory, recursively, but keeps srcPath itself; a
            // missing folder throws CatalogNon.
            if (!Directory.Exists(srcPath))
            {
                throw new ApplicationException(ErrorConst.CatalogNon);
            }
            var dir = new DirectoryInfo(srcPath);
            var fileinfo = dir.GetFileSystemInfos();

            foreach (var i in fileinfo)
            {
                if (i is DirectoryInfo)                    {
                    var subdir = new DirectoryInfo(i.FullName);
                    subdir.Delete(true);
                }
                else
                {
                    File.Delete(i.FullName);
                }
            }
        }

        /// <summary>
        /// Ensures a directory exists. It returns false when it had to
        /// create one, telling callers the folder is new and holds no cached files.
        /// </summary>
        public static bool CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                //如果不存在则CreateDirectory记录方法为false针对使用和不使用缓存的时候判断文件是否发生变化
                return false;
            }
            // ParseLocalFile relies on a false result to skip scanning a folder that was just
            // made.
            return true;
        }

        /// <summary>
        /// Copies sourcePath into savePath recursively, overwriting existing files and skipping any
        /// file named exactly ".lab". Paths are joined with backslashes. Any exception returns
        /// false and leaves a partial copy.
        /// </summary>
        public static bool CopyOldLabFilesToNewLab(string sourcePath, string savePath)
        {
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            try
            {
                string[] dirs = Directory.GetDirectories(sourcePath);
                string[] files = Directory.GetFiles(sourcePath);
                if (files.Length != 0)
                {
                    for (int j = 0; j < files.Length; j++)
                    {
                        if (Path.GetFileName(files[j]) != ".lab")
                        {
                            File.Copy(sourcePath + "\\" + Path.GetFileName(files[j]), savePath + "\\" + Path.GetFileName(files[j]), true);
                        }
                    }
                }
                if (dirs.Length != 0)
                {
                    for (int i = 0; i < dirs.Length; i++)
                    {
                        string[] dirs1 = Directory.GetDirectories(sourcePath + "\\" + Path.GetFileName(dirs[i]));
                        // Each recursive call first creates its matching target subfolder.
                        CopyOldLabFilesToNewLab(sourcePath + "\\" + Path.GetFileName(dirs[i]), savePath + "\\" + Path.GetFileName(dirs[i]));
                    }
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
    }
}
