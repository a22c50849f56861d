/*
 * Brings a local bundle folder up to date with a server. StartUpdate resets all state and hashes
 * every local bundle; a coroutine then fetches Assets.xml from the server root, parses it and
 * compares it with the local files. Server files missing locally are queued, and when checkMd5 is
 * set, files whose MD5 differs are queued too and their local copies deleted. Queued files are
 * downloaded through a QueueLoader and written into the save folder, either all at the end
 * (WriteInType.Normal) or one by one (Continuity). Events and an optional ILoadMethod panel
 * receive start, progress, error and completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Assets.Loader.Scripts.Constant;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Loader.Scripts.Logic
{
    /// <summary>
    /// One manifest or local-file entry: the file name with its suffix and its MD5 hex string.
    /// </summary>
    public class AssetBuildScenes
    {
        public string FileName;
        public string Md5;
        public List<string> Dependencies;

        /// <summary>
        /// Creates the list on the first add.
        /// </summary>
        public void AddDependence(string dep)
        {
            if (Dependencies == null)
                Dependencies = new List<string>();
            Dependencies.Add(dep);
        }
    }

    public class UpdateService
    {
        private string _serverIp;
        private string _saveFolde;
        private Dictionary<string, AssetBuildScenes> _fileMap;
        private Dictionary<string, AssetBuildScenes> _fileMapServer;
        private Dictionary<string, AssetBuildScenes> _fileUpdate;
        private List<string> _destoryMd5Name;

        public float LoadingSlowMoving;
        public bool CheckMd5 { get; private set; }

        /// <summary>
        /// A single LoaderUnity is created on a new GameObject named Loader on first access, and it
        /// hosts every coroutine started by the loader classes.
        /// </summary>
        private static LoaderUnity _loaderUnity;

        public static LoaderUnity GetLoaderUnity
        {
            get
            {
                if (_loaderUnity != null)
                    return _loaderUnity;
                var loaderObject = new GameObject(PackUtils.LoaderGobjName);
                _loaderUnity = loaderObject.AddComponent<LoaderUnity>();
                return _loaderUnity;
            }
        }

        private QueueLoader _queueLoader;
        public QueueLoader QueueLoader
        {
            // Created lazily; LoadingServerAssetBundles replaces it with a new loader on each
            // update.
            get { return _queueLoader ?? (_queueLoader = new QueueLoader()); }
        }
        public event Action OnStart;
        public event Action OnCompleted;
        public event Action<LoaderErrorArgs> OnError;
        public event Action<QueueLoaderProgressArgs> OnProgress;
        private LoaderType _loaderType;
        private WriteInType _writeInType;

        [Obsolete("\n该方法参数传递的顺序已经过期，请用新的方法调用\nStartUpdate(saveFolder,remoteXmlUrl,checkMd5=false)")]
        public void StartUpdate(bool checkMd5, string remoteRootUrl, string saveFolder)
        {
            StartUpdate(saveFolder, remoteRootUrl, checkMd5);
        }

        /// <summary>
        /// Every call discards the previous maps. The server fetch runs as a coroutine, so this
        /// returns before comparison and download begin.
        /// </summary>
        public void StartUpdate(string saveFolder, string remoteRootUrl, bool checkMd5 = false)
        {
            _fileMap = new Dictionary<string, AssetBuildScenes>();
            _fileMapServer = new Dictionary<string, AssetBuildScenes>();
            _fileUpdate = new Dictionary<string, AssetBuildScenes>();
            _destoryMd5Name = new List<string>();

            CheckMd5 = checkMd5;
            _saveFolde = saveFolder;
            _serverIp = remoteRootUrl;

            ParseLocalFile();
            GetLoaderUnity.StartCoroutine(LoadServerXml(Path.Combine(_serverIp, PackUtils.AssetXml)));
        }

        /// <summary>
        /// Sets the loader and write modes, which the other overload leaves unchanged; callers that
        /// skip this overload keep the enum defaults.
        /// </summary>
        public void StartUpdate(string saveFolder, string remoteRootUrl, bool checkMd5, LoaderType loaderNormal, WriteInType writeInType)
        {
            _loaderType = loaderNormal;
            _writeInType = writeInType;
            StartUpdate(saveFolder, remoteRootUrl, checkMd5);
        }

        private ILoadMethod _loadPanel;
        /// <summary>
        /// 设置加载进度条
        /// </summary>
        /// <param name="loadPanel"></param>
        public void SetLoadPanel(ILoadMethod loadPanel)
        {
            _loadPanel = loadPanel;
        }

        private void ParseLocalFile()
        {
            var folder = _saveFolde;
            // A folder that had to be created is empty, so the scan is skipped and _fileMap stays
            // empty; DataComparison then queues every server file.
            if (!PackUtils.CreateDirectory(folder)) return;
            var strs = Directory.GetFiles(folder, "*" + PackUtils.Suffix);

            foreach (var str in strs)
            {
                var bundle = Path.GetFileNameWithoutExtension(str);
                // The key is the bare name and FileName adds the suffix back: "ui.assetbundle"
                // gives key "ui" and FileName "ui.assetbundle".
                if (bundle != null)
                    _fileMap.Add(bundle, new AssetBuildScenes { FileName = bundle + PackUtils.Suffix, Md5 = PackUtils.GetFileHash(str) });
            }
        }

        private IEnumerator LoadServerXml(string serverAddress)
        {
            var xmlServer = new WWW(serverAddress);
            yield return xmlServer;
            // On a failed request the error handlers run first; the exception then ends the
            // coroutine, so no comparison or download happens.
            if (!string.IsNullOrEmpty(xmlServer.error))
            {
                OnErrorService(new LoaderErrorArgs { Message = "服务器根目录寻找失败", Url = _serverIp });
                throw new Exception("服务器根目录寻找失败");
            }
            InitializeData(xmlServer.text, _fileMapServer);
            // Order matters: comparison fills the update and delete lists that the next two steps
            // use.
            DataComparison();
            DeleteMd5NotEqual();
            LoadingServerAssetBundles();
        }

        /// <summary>
        /// 反序列化XML文件
        /// </summary>
        /// <param name="text">数据</param>
        /// <param name="dictionary">存储到词典</param>
        private void InitializeData(string text, [NotNull]IDictionary<string, AssetBuildScenes> dictionary)
        {
            var document = new XmlDocument();
            document.LoadXml(text);
            var root = document.SelectSingleNode(PackUtils.RootName);
            if (root == null)
            {
                throw new Exception(ErrorConst.XmlLoadFail);
            }
            foreach (XmlElement xe in root.ChildNodes)
            {
                var scenes = new AssetBuildScenes
                {
                    FileName = xe.GetAttribute(PackUtils.FileName),
                    Md5 = xe.GetAttribute(PackUtils.Md5)
                };

                // A duplicate Name in the manifest throws here; an element without an MD5
                // attribute gets an empty string.
                dictionary.Add(scenes.FileName, scenes);
            }
        }

        private void DataComparison()
        {
            // With no local files, the server map itself becomes the update list, so every
            // manifest entry is downloaded.
            if (_fileMap.Count == 0)
            {
                _fileUpdate = _fileMapServer;
                Debug.Log("本地没有资源");
                return;
            }
            foreach (var serverItem in _fileMapServer)
            {
                var serverScenes = serverItem.Value;
                var isFileAdd = false;
                foreach (var localItem in _fileMap)
                {
                    var localScenes = localItem.Value;

                    // Names are compared case-insensitively, so "UI.assetbundle" on the server
                    // matches "ui.assetbundle" locally.
                    if (serverScenes.FileName.ToLower().Equals(localScenes.FileName.ToLower()))
                    {
                        isFileAdd = true;
                        // A differing hash counts only when CheckMd5 is set; otherwise any local
                        // file with a matching name is kept.
                        if (!(serverScenes.Md5.Equals(localScenes.Md5)) && CheckMd5)
                        {
                            _fileUpdate.Add(localScenes.FileName, serverScenes);
                            _destoryMd5Name.Add(localScenes.FileName);
                            Debug.Log("Md5不同的文件: " + localScenes.FileName);
                        }
                    }
                }

                // A server file with no local name match is queued under its server name.
                if (isFileAdd) continue;
                _fileUpdate.Add(serverScenes.FileName, serverScenes);
                Debug.Log("缺少文件: " + serverScenes.FileName);
            }
            // Completion for an up-to-date folder is raised once, by LoadingServerAssetBundles
            // through OnCompletedService.
            if (_fileUpdate.Count == 0)
            {
                Debug.Log("本地资源已是最新");
            }
        }

        private void DeleteMd5NotEqual()
        {
            // Rescans the folder instead of using _fileMap.
            var files = Directory.GetFiles(_saveFolde, "*" + PackUtils.Suffix);

            foreach (var file in files)
            {
                // Compares the name plus the suffix against the recorded names, which carry the
                // suffix whenever the local scan produced them.
                var filename = Path.GetFileNameWithoutExtension(file);
                foreach (var message in _destoryMd5Name)
                {
                    if (filename != null && (filename + PackUtils.Suffix).Equals(message))
                    {
                        PackUtils.DeleteFile(file);
                        Debug.Log("删除不同文件: " + filename);
                    }
                }
            }
        }

        private void LoadingServerAssetBundles()
        {
            if (OnStart != null)
                OnStart();

            if (_loadPanel != null)
                _loadPanel.OnStart();

            // With nothing to update, OnStart is still raised, then completion follows at once and
            // nothing is written.
            if (_fileUpdate.Count <= 0)
            {
                OnCompletedService();
                return;
            }

            //下载比对不一致的文件并与服务器文件存储
            if (_queueLoader != null) _queueLoader.DisDispose();

            _queueLoader = new QueueLoader(_loaderType)
            {
                LoadingSlowMoving = LoadingSlowMoving
            };

            foreach (var assetBuildScenese in _fileUpdate)
            {
                var serverPath = Path.Combine(_serverIp, assetBuildScenese.Value.FileName);
                // The _fileUpdate key becomes the download key, which WriteBundleFile later uses
                // to fetch the bytes.
                _queueLoader.AddUrl(assetBuildScenese.Key, serverPath);
            }

            _queueLoader.OnProgress += OnProgressService;
            _queueLoader.OnCompleted += OnCompletedService;
            _queueLoader.OnError += OnErrorService;
            _queueLoader.OnCompletedSingle += OnCompletedSingle;

            _queueLoader.LoadAsync();
        }

        private void WriteBundleFile()
        {
            foreach (var keyValue in _fileUpdate)
            {
                // Names that would resolve outside the save folder are skipped.
                if (!IsInsideSaveFolder(keyValue.Value.FileName))
                    continue;
                // A null result for a key writes nothing.
                var buffer = (byte[])QueueLoader.GetAsset<byte[]>(keyValue.Key);
                if (buffer != null)
                    PackUtils.WriteModelFile(Path.Combine(_saveFolde, keyValue.Value.FileName), buffer,
                        buffer.Length);
            }
        }

        private void OnCompleteWriteSinge()
        {
            // Only Continuity writes per file, using the current queue item's key as the file
            // name.
            if (_writeInType != WriteInType.Continuity)
                return;
            if (!IsInsideSaveFolder(QueueLoader.LoaderItem.Key))
                return;
            var buffer = (byte[])QueueLoader.LoaderItem.LoaderSingle.GetAsset<byte[]>();
            PackUtils.WriteModelFile(Path.Combine(_saveFolde, QueueLoader.LoaderItem.Key), buffer,
                buffer.Length);
        }

        /// <summary>
        /// Resolves fileName against the save folder and accepts it only if the result lies
        /// strictly below it. With folder "/data/b", "x.assetbundle" gives "/data/b/x.assetbundle"
        /// and is accepted, while "../x" gives "/data/x" and is rejected. An empty name, or one
        /// resolving to the folder itself, is also rejected.
        /// </summary>
        private bool IsInsideSaveFolder(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return false;
            // The trailing separator makes the base "/data/b/", so a sibling such as "/data/b2/x"
            // does not pass the StartsWith test.
            var basePath = Path.GetFullPath(_saveFolde)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            return fullPath.StartsWith(basePath, StringComparison.Ordinal) && fullPath.Length > basePath.Length;
        }

        private void OnCompleteWrite()
        {
            // Normal writes every downloaded file in one pass at the end; with Continuity they
            // were already written one at a time.
            if (_writeInType != WriteInType.Normal)
                return;
            WriteBundleFile();
        }

        private void OnProgressService(QueueLoaderProgressArgs args)
        {
            if (OnProgress != null)
                OnProgress(args);
            if (_loadPanel != null)
                _loadPanel.OnProgress(args);
        }

        private void OnCompletedSingle()
        {
            OnCompleteWriteSinge();
        }

        private void OnCompletedService()
        {
            // Files are written before the panel and subscribers are told the update has finished.
            OnCompleteWrite();
            if (_loadPanel != null)
                _loadPanel.OnCompleted();
            if (OnCompleted != null)
                OnCompleted();
        }

        private void OnErrorService(LoaderErrorArgs args)
        {
            if (OnError != null)
                OnError(args);
            if (_loadPanel != null)
                _loadPanel.OnError(args);
        }
    }
}
