/*
 * Drives resource hot updates. On first run OnExtractResourceIE copies the bundled files listed in
 * files.txt out of StreamingAssets into the extract folder, then calls PollingManager.InitStart.
 * StartHotfix turns package IDs into VersionData entries, GetNeedFileData downloads each package
 * manifest and keeps only files that are missing or whose MD5 differs, and StartDown fetches those
 * files and writes them under AppConst.ExtractResourcePath. Every stage has two modes: with a
 * completion callback the caller gets true or false, and without one the code drives the
 * ViewManager progress text. In that UI mode a completed download stores the initial package
 * versions and moves on to StartActivityUpdate, which downloads activity/activity.unity3d when its
 * MD5 differs before handing off to ViewManager.StartRemoteHotfix. VersionAllData must be set
 * before StartHotfix or SetInitialPackage runs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Manager;
using UnityEngine.Networking;
using Assets.Scripts.Module.Tool;
using LitJson;

namespace LuaFramework
{
    //這個類主要用來為下載壓縮包，提供 MD5 ，壓縮包名字等 還有檢查版本
    public  class HotfixManager : Manager
    {

        /// <summary>
        /// Package list from the server. GetVersionData tolerates it being null, but StartHotfix()
        /// and SetInitialPackage iterate its data directly.
        /// </summary>
        public VersionAll VersionAllData;


        //-------------------------------DownLoad    -- 

        /// <summary>
        /// 项目打包或者自动更新用  startDowndata  
        /// </summary>
        public string GetDateTime
        {
            // A yyyyMMddHHmmss timestamp appended as a query string to download URLs, so each
            // request URL differs by time and cached copies are not reused.
            get { return DateTime.Now.ToString("yyyyMMddHHmmss"); }
        }

        public void InitStart(){
            // Entry point with no callbacks, so the UI path through ViewManager is used.
            StartHotfix();
        }   
        /// <summary>
        /// 检测并开始热更新
        /// </summary>
        public  void StartHotfix ()
        {
            GameDebug.Log("[note] StartHotfix 开始更新");

            List<int> GetIDList = new List<int>();

            // Only entries with a negative Id are checked here; for example, ids -1, -2 and 5 give
            // the list [-1, -2].
            foreach (var data in VersionAllData.data)
            {
                if(data.Id < 0) {
                    GetIDList.Add(data.Id);
                    GameDebug.Log("[note] 加入更新："+data.Id);
                }
            }
        
            StartHotfix(GetIDList);
        }
        /// <summary>
        /// 解压资源
        /// </summary>
        public void OnExtractResource()
        {
            StartCoroutine(OnExtractResourceIE());
        }

        /// <summary>
        /// 解压资源
        /// </summary>
        IEnumerator OnExtractResourceIE()
        {
            // Copies the root files.txt to persistentDataPath and treats every line not ending in
            // txt or json as a sub-package folder with its own files.txt. It then collects all
            // listed files, copies them into AppConst.ExtractResourcePath, copies three fixed root
            // files, and finally starts PollingManager.
            GameDebug.Log("[note] OnExtractResourceIE 解压资源（首次需要解压）");
            ViewManager.ShowUpData("首次需要解压", 0);
            string infile = "";
            string outfile = "";

            infile = Application.streamingAssetsPath + "/files.txt";
            outfile = Application.persistentDataPath + "/files.txt";

            // On Android, StreamingAssets sits inside the APK and cannot be read with File APIs,
            // so it is fetched with WWW and the bytes are written out; other platforms copy
            // directly.
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www;
                GameDebug.Log("[note] android 平台開始載入：" + infile);

                www = new WWW(infile);
                yield return www;
                if (www.isDone) File.WriteAllBytes(outfile, www.bytes);
                yield return 0;
            }
            else
            { 
                GameDebug.Log("[note] 其他 平台開始複製：" + infile + " 複製到 " + outfile);
                File.Copy(infile, outfile, true);
            }

            yield return new WaitForEndOfFrame();
             

            List<FileData> ExtractPath = new List<FileData>();

            // Reads the copy just written, so the root file list must have arrived before this
            // point.
            string[] _fileArray = File.ReadAllLines(outfile);
            int x = 0;
            ViewManager.ShowUpData("正在收集数据", 0);
            while (x < _fileArray.Length)
            {
                //单包版本
                if (!_fileArray[x].EndsWith("txt") && !_fileArray[x].EndsWith("json"))
                {

                    // infile and outfile are reused variables; from here they point at the
                    // sub-package list and its copy under the extract folder.
                    infile = Application.streamingAssetsPath + "/" + _fileArray[x] + "/files.txt";

                    // 這裡的話變數，outfile 會被二次指定
                    GameDebug.Log("[note] 解压资源：" + infile);

                    print("====" + _fileArray[x]);

                    string dataPath = AppConst.ExtractResourcePath + _fileArray[x];
                    if (!Directory.Exists(dataPath))
                    {
                        Directory.CreateDirectory(dataPath);
                    }

                    yield return new WaitForFixedUpdate();

                    outfile = dataPath + "/files.txt";

                    GameDebug.Log(string.Format("infile:{0} outfile:{1}", infile, outfile));

                    // Any stale list is removed first so the parse below reads only what was just
                    // copied.
                    if (File.Exists(outfile))
                    {
                        File.Delete(outfile);
                    }

                    if (Application.platform == RuntimePlatform.Android)
                    {
                        WWW www;
                        www = new WWW(infile);
                        yield return www;
                        if (www.isDone) File.WriteAllBytes(outfile, www.bytes);
                        yield return 0;
                    }
                    else
                    {
                        File.Copy(infile, outfile, true);
                    }

                    yield return new WaitForFixedUpdate();
                     
                    foreach (string _ss in File.ReadAllLines(outfile))
                    {
                        // 转换格式为 类
                        string[] vs = _ss.Split('|');
                        FileData fileDate = new FileData();
                        fileDate.Path = vs[0];
                        fileDate.Md5 = vs[1];
                        // Each line is "path|md5|size"; a line with fewer than three fields or a
                        // non-numeric size throws and stops the coroutine.
                        fileDate.Size = int.Parse(vs[2]);

                      
                        GameDebug.Log("解压文件目录:"+ fileDate.Path);
                        GameDebug.Log("[note] 解压文件目录：" + fileDate.Path);

                        ExtractPath.Add(fileDate);
                    }
                }
                x++;
            }
             
            print("解压总数Count:  "+ ExtractPath.Count);
            GameDebug.Log("[note] 解压资源（解压总数Count：" + ExtractPath.Count + "）");

            ViewManager.ShowUpData("正在解压", 0);

            for (int i = 0; i < ExtractPath.Count; i++)
            {
                FileData _file = ExtractPath[i];
                //这里是单个文件目录
                infile = Application.streamingAssetsPath + "/" + _file.Path;
                // 这里是 按照文件MD5 收集异同更新内容后 ，要复制的路径
                outfile = AppConst.ExtractResourcePath + _file.Path;

                // Creates the target's parent folders so nested paths such as a/b/c.unity3d can be
                // written.
                string outfileDir = System.IO.Path.GetDirectoryName(outfile);

                if (!Directory.Exists(outfileDir))
                {
                    Directory.CreateDirectory(outfileDir);
                }

                if (Application.platform == RuntimePlatform.Android)
                {
                    WWW www;
                    www = new WWW(infile);
                    yield return www;
                    if (www.isDone) File.WriteAllBytes(outfile, www.bytes);
                    yield return 0;
                }
                else
                {
                    File.Copy(infile, outfile, true);
                }
                // Progress is i / Count, e.g. 0, 0.25, 0.5, 0.75 for four files; the final 1 comes
                // from the "解压完成" call below, and an empty list skips the loop, so no division by
                // zero occurs.
                ViewManager.ShowUpData("正在解压", (float)i / ExtractPath.Count);
                yield return new WaitForFixedUpdate();
            }

            #region 解压texture.unity3d

            if (!Directory.Exists(AppConst.ExtractResourcePath))
            {
                Directory.CreateDirectory(AppConst.ExtractResourcePath);
            }
            // These three root files are copied by fixed name, independent of the parsed lists.
            infile = Application.streamingAssetsPath + "/texture.unity3d";
            outfile = AppConst.ExtractResourcePath + "texture.unity3d";

            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www;
                www = new WWW(infile);
                yield return www;
                if (www.isDone) File.WriteAllBytes(outfile, www.bytes);
                yield return 0;
            }
            else
            {
                if (File.Exists(outfile))
                {
                    File.Delete(outfile);
                }
                File.Copy(infile, outfile, true);
            }
            yield return new WaitForFixedUpdate();

            infile = Application.streamingAssetsPath + "/StreamingAssets";
            outfile = AppConst.ExtractResourcePath + "StreamingAssets";
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www;
                www = new WWW(infile);
                yield return www;
                if (www.isDone) File.WriteAllBytes(outfile, www.bytes);
                yield return 0;
            }
            else
            {
                if (File.Exists(outfile))
                {
                    File.Delete(outfile);
                }
                File.Copy(infile, outfile, true);
            }

            yield return new WaitForEndOfFrame();

            infile = Application.streamingAssetsPath + "/StreamingAssets.manifest";
            outfile = AppConst.ExtractResourcePath + "StreamingAssets.manifest";
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www;
                www = new WWW(infile);
                yield return www;
                if (www.isDone) File.WriteAllBytes(outfile, www.bytes);
                yield return 0;
            }
            else
            {
                if (File.Exists(outfile))
                {
                    File.Delete(outfile);
                }
                File.Copy(infile, outfile, true);
            }
            #endregion

            yield return new WaitForEndOfFrame();

            GameDebug.Log("[note] 解压资源（解压完成）");
            ViewManager.ShowUpData("解压完成", 1);
            // Hands control to PollingManager.InitStart once every copy has finished.
            PollingManager.InitStart();
        }
 

        /// <summary>
        /// 单个文件热更新  startDowndata 調用這個，目的是自動更新這個 Lua資源文件
        /// </summary>
        /// <param name="ID">ID  的資源ID</param>
        /// <param name="action1">过程委托1      要顯示的文字</param>
        /// <param name="action2">过程委托2      下載完成做什麼事情</param>
        public void StartHotfix(int ID, Action<float> action1, Action<bool> action2)
        {
            // Wraps one ID in a list. Passing the callbacks selects the caller-driven mode instead
            // of the ViewManager UI.
            List<int> list = new List<int>();
            list.Add(ID);

            StartHotfix(list, action1, action2);
        }

        /// <summary>
        /// 检测并开始热更新
        /// </summary>
        /// <param name="ID_list">ID</param>
        /// <param name="action1">过程委托1</param>
        /// <param name="action2">过程委托2</param>
        public void StartHotfix(List<int> ID_list, Action<float> action1 = null, Action<bool> action2 = null)
        {
            GameDebug.Log("[note] StartHotfix 開始单个游戏更新");
             
            #region 获取需要更新的文件
            // Phase one resolves every ID to its VersionData. Phase two, GetNeedFileData, compares
            // files, and StartDown runs only if the summed size is non-zero.
            List<VersionData> _VersionDataList = new List<VersionData>();

            foreach (int ID in ID_list)
            {
                VersionData _VersionData = GetVersionData(ID);
                GameDebug.Log("[note] 開始单个游戏更新：" + _VersionData?.ToString());

                // An unknown ID aborts the whole batch, not just that entry: callers with action2
                // get false, otherwise ViewManager.GetPhpFail(1) is shown.
                if (_VersionData == null)
                {
                    GameDebug.LogYellow("获取信息失败: " + ID);
                    GameDebug.Log("[error][note] 获取信息失败：" + _VersionData?.ToString());
                    if (action2 != null)
                    {
                        action2(false);
                        return;
                    }
                      
                    ViewManager.GetPhpFail(1);
                    return;
                }

                // GetLocalVersion returns false for every entry, so no ID is skipped here and the
                // per-file MD5 check decides what downloads.
                if (GetLocalVersion(_VersionData))
                {
                    GameDebug.LogYellow(_VersionData.Name + " 不需要更新" + JsonMapper.ToJson(_VersionData));
                    continue;
                }

                _VersionDataList.Add(_VersionData);
            }

            // Reached when ID_list is empty. In UI mode this moves straight to StartActivityUpdate
            // and skips SetInitialPackage, which only StartDown calls.
            if (_VersionDataList.Count == 0)
            {
                GameDebug.LogYellow("资源版本，无下载大小");
                GameDebug.Log("[note] 资源版本，无下载大小");

                if (action1 != null)
                {
                    GameDebug.Log("[note] run action1 " + action1?.ToString());
                    action1(1);
                }
                if (action2 != null)
                {
                    GameDebug.Log("[note] run action2 " + action2?.ToString());
                    action2(true);
                    return;
                }

                GameDebug.Log("[note] 检测资源完成");

                ViewManager.ShowUpData("检测资源完成", 1);
                StartActivityUpdate();

                return;
            }

            // The callback sums FileData.Size over the needed files; for example, sizes 120 and 80
            // give 200 and start StartDown with that total. A total of 0 counts as already up to
            // date.
            StartCoroutine(GetNeedFileData(_VersionDataList, action_1 => {
                int size = 0;

                foreach (FileData data in action_1)
                {
                    size += data.Size;
                }

                GameDebug.Log("[note] Size " + size);

                if (size != 0)
                {
                    StartCoroutine(StartDown(action_1, size, action1, action2));
                }
                else
                {
                    GameDebug.Log("[note] 资源相同，无下载大小");

                    // Same finish as the empty-list case above, reported the same way in either
                    // mode.
                    if (action1 != null) action1(1);
                    if (action2 != null)
                    {
                        action2(true);
                        return;
                    }

                    ViewManager.ShowUpData("检测资源完成", 1);
                    StartActivityUpdate();
                }
            }, action2));
            
            
            #endregion
        }


        /// <summary>
        /// 获取需要更新的数据
        /// </summary>
        /// <returns></returns>
        IEnumerator GetNeedFileData(List<VersionData> _VersionDataList, Action<List<FileData>> action1, Action<bool> action2)
        {
            // Downloads each package's manifest from AppConst.GetWebUrl(FilePath) and builds the
            // list of files to fetch. action1 receives that list once all packages are read.
            GameDebug.Log("[note] GetNeedFileData 開始获取更新的数据, action2："+action2?.ToString());

            // A null action2 means the UI path, so progress text is shown only then.
            if (action2 == null)
            {
                ViewManager.ShowUpData("获取需要更新的文件", 0);    //获取需要更新的文件
            }

            List<FileData> FileData_list = new List<FileData>();
              
            foreach (VersionData _VersionData in _VersionDataList)
            {
                string listUrl = AppConst.GetWebUrl(_VersionData.FilePath);
                listUrl += "?" + GetDateTime;

                GameDebug.Log("[note] 開始下載單包版本數據：" + _VersionData?.ToString()+"\n\turl："+ listUrl);

                UnityWebRequest CacheFile = UnityWebRequest.Get(listUrl);
                // Each manifest request gives up after 10 seconds and is treated as a failure.
                CacheFile.timeout = 10;//PHP文件，建议单包不要太大

                yield return CacheFile.SendWebRequest();

                if (CacheFile.result != UnityWebRequest.Result.Success)
                {
                    print(listUrl);
                    GameDebug.LogRed("[error][note] 下載失敗："+ CacheFile.error+" "+ listUrl);
                    // Once action1 is cleared, the list is never delivered, though the loop still
                    // requests the remaining manifests. action2 or GetPhpFail(2) reports the
                    // failure once per failed package.
                    action1 = null;

                    if (action2 != null)
                    {
                        action2(false);
                    }
                    else
                    {
                        ViewManager.GetPhpFail(2);
                    }
                }
                else
                {
                    // 兼容IOS 版本
                    string[] _file = HelpUtils.TrimZWNBSP(CacheFile.downloadHandler.text).Split('\n');

                    // Lines are split on '\n' after HelpUtils.TrimZWNBSP; empty lines, such as the
                    // one after a trailing newline, are skipped.
                    for (int i = 0; i < _file.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(_file[i]))
                        {
                            string[] vs = _file[i].Split('|');
                            FileData fileData = new FileData();
                            fileData.Path = vs[0];
                            fileData.Md5 = vs[1];
                            // Same "path|md5|size" format as the bundled lists. A malformed line
                            // throws and ends the coroutine without calling either callback.
                            fileData.Size = int.Parse(vs[2]);

                            // Entries whose path would land outside the extract folder are dropped
                            // before any disk access.
                            if (!IsInsideExtractPath(fileData.Path))
                            {
                                GameDebug.LogRed("[error][note] 文件路径无效：" + fileData.Path);
                                continue;
                            }
                             
                            string path = (AppConst.ExtractResourcePath + fileData.Path).Replace("\\", "/");

                            // A file is needed when it does not exist locally or its MD5 differs
                            // after trimming both sides. Identical files are left out of the total
                            // size.
                            bool _bool = false;
                            if (File.Exists(path))
                            {
                                string _md5 = fileData.Md5;
                                string pathMd5 = ResourceManager.GetMD5HashFromFile(path);
                                _bool = _md5.Trim() != pathMd5.Trim();
                            }
                            else
                            {
                                _bool = true;
                            }

                            if (_bool)
                            {
                                FileData_list.Add(fileData);
                            }

                        }
                    }
                }
            }

            // Called even when FileData_list is empty; the caller then sees a total size of 0.
            if (action1 != null)
            {
                action1(FileData_list);
            }

            GameDebug.Log("[note] 結束更新的数据, action1：" + action1?.ToString());
        }

        /// <summary>
        /// 检查相对路径是否位于资源目录内
        /// </summary>
        private static bool IsInsideExtractPath(string relativePath)
        {
            // Rejects null or empty paths and any '..' segment on either separator, e.g.
            // "lua/a.bytes" passes but "lua/../../x" fails.
            if (string.IsNullOrEmpty(relativePath)) return false;
            foreach (string segment in relativePath.Split('/', '\\'))
            {
                if (segment == "..") return false;
            }
            // An empty ExtractResourcePath is resolved as ".", the current directory, for the
            // root.
            string basePath = string.IsNullOrEmpty(AppConst.ExtractResourcePath) ? "." : AppConst.ExtractResourcePath;
            string root = Path.GetFullPath(basePath);
            string full = Path.GetFullPath(AppConst.ExtractResourcePath + relativePath);
            // After full resolution the target must start with the root. The comparison is
            // ordinal, so case differences count as outside.
            return full.StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// 开始更新
        /// </summary>
        /// <returns></returns>
        IEnumerator StartDown(List<FileData> FileData_list, int Size, Action<float> action1 = null, Action<bool> action2 = null)
        {
            //action1：进度提示 (float)
            //action2：下载完成

            GameDebug.Log("[note] StartDown 开始下载, Size："+ Size+ ", action1："+ action1?.ToString() + ", action2：" + action2?.ToString());

            print("====  开始下载  ====");
            if (action2 == null)
            {
                ViewManager.ShowUpData("正在更新资源(0/" + Size.ToString() + ")", 0);
                ViewManager.ShowUpData(string.Empty, 0);
            }
            
            // _Progress counts files from 1 and is compared with the file count to find the last
            // one: with 3 files it is 1, 2, 3 at i = 0, 1, 2, and the finish step runs at i = 2.
            float _Progress = 1.0f;
            int _count = FileData_list.Count;
           
            //当前下载量总和
            float m_size = 0;
            // m_size is the summed Size of finished files; m_Progress is the estimated share of
            // the current one.
            float m_Progress = 0;
            float progress = 0;
            //开始下载！
            for (int i = 0; i < FileData_list.Count; i++)
            {
                var item = FileData_list[i];
                string url = AppConst.GetWebUrl(item.Path);
                url += "?" + GetDateTime;
                GameDebug.Log("[note] 開始下載單一檔案 size："+ item.Size + ", url：" + url);

                WWW www = new WWW(url);

                while (!www.isDone)
                {
                    //当前进度=当前文件进度下载量+下载量总和
                    m_Progress = item.Size * www.progress;
                    // Overall progress while a file downloads. With files of 100 and 300 and a
                    // Size of 400, halfway through the second file gives (100 + 150) / 400 =
                    // 0.625.
                    progress = (m_size + m_Progress) / Size;

                    if (action1 != null) action1(progress);
                    if (action2 == null)
                    {
                        ViewManager.ShowUpData("正在更新资源(" + Convert.ToInt32(m_size + m_Progress) + "kb/" + Size.ToString() + "kb)", progress);
                    }
                    yield return new WaitForFixedUpdate();
                }



                // A failed file stops the whole loop. Files written before it stay on disk, and
                // the next run's MD5 check skips any whose hash matches.
                if (www.error != null)
                {
                    GameDebug.Log("[note] www.error：" + www.error);
                    
                    if (action2 != null)
                    {
                        action2(false);
                        break;
                    }

                    // Cancel quits the app, and confirm calls ViewManager.Start.
                    ViewManager.SetMessagePanel("资源下载失败,重新下载", () =>
                    {
                        Application.Quit();
                    }, () =>
                    {
                        GameDebug.Log("[note] 重新下载");
                        GameDebug.LogYellow("重新下载！");
                        //重新更新
                        ViewManager.Start();

                    }, "取    消", "确    定");

                    break;
                }
                if (!IsInsideExtractPath(item.Path))
                {
                    GameDebug.LogRed("[error][note] 文件路径无效：" + item.Path);
                    // Skipped entries still advance _Progress so it stays one ahead of i for the
                    // completion check.
                    _Progress++;
                    continue;
                }
                string path = (AppConst.ExtractResourcePath + item.Path).Replace("\\", "/");
                string fileDir = System.IO.Path.GetDirectoryName(path);

                if (!Directory.Exists(fileDir))
                {
                    Directory.CreateDirectory(fileDir);
                }
                // Overwrites any existing file at the path with the downloaded bytes.
                File.WriteAllBytes(path, www.bytes);

                GameDebug.Log("[note] 下载成功：" + path);
                print("正在下载：" + item.Path + "   "+ item.Size);
                m_size += item.Size;

                progress = m_size / Size;

                if (action2 == null)
                {
                    ViewManager.ShowUpData("正在更新资源(" + Convert.ToInt32(m_size) + "kb/" + Size.ToString() + "kb)", progress);
                }

                if (action1 != null) action1(progress);

                // Finish step: the caller gets action2(true), or in UI mode the initial package
                // versions are stored and the activity check begins.
                if (_Progress == _count)
                {
                    yield return new WaitForFixedUpdate();

                    if (action1 != null) action1(1);
                    if (action2 != null)
                    {
                        action2(true);
                    }
                    else
                    {
                        GameDebug.Log("[note] 更新资源完成");
                        ViewManager.ShowUpData("更新资源完成", 1);

                        // Only a completed download records the package versions in PlayerPrefs.
                        SetInitialPackage();
                        StartActivityUpdate();
                    }
                }
                _Progress++;
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public VersionData GetVersionData(int ID)
        {
            // Returns the first entry with this Id, or null when no data is loaded or no entry
            // matches.
            if (VersionAllData == null)
            {
                return null;
            } 
            foreach (var VersionData in VersionAllData.data)
            {
                if (VersionData.Id == ID)
                {
                    return VersionData;
                } 
            } 
            return null; 
        }

        /// <summary>
        /// 设改初始版本
        /// </summary>
        public void SetInitialPackage()
        {
            GameDebug.Log("[note] SetInitialPackage 開始设置初始包配置");
            foreach (var item in VersionAllData.data)
            {
                // Stores each negative-Id entry's Version. GetVersionData(item.Id) returns item
                // itself unless an earlier entry shares the Id.
                if (item.Id < 0)
                {
                    GameDebug.Log("[note] item："+ item?.ToString()+", GetVersionData："+GetVersionData(item.Id));
                    SetLocalVersion(GetVersionData(item.Id), item.Version);
                }else GameDebug.Log("[note] 不用設定 item：" + item?.ToString());
            }
        }

        /// <summary>
        /// 获取本地版本信息
        /// </summary>
        /// <param name="_VersionData"></param>
        public bool GetLocalVersion(VersionData _VersionData)
        {
            // The stored version is read with -1 as the default but not used; the method returns
            // false for every entry.
            int localVersion = PlayerPrefs.GetInt("DradaVoVersion/" + _VersionData.Name, -1);

             return false;
        }

        /// <summary>
        /// 设置本地版本
        /// </summary>
        /// <param name="_VersionData">游戏的信息</param>
        /// <param name="_Version">版本号</param>
        public void SetLocalVersion(VersionData _VersionData, int _Version)
        {
            GameDebug.Log("[note] SetLocalVersion 设置版本信息："+ _VersionData?.ToString() +", 設定 version："+ _Version); 
            // The key is "DradaVoVersion/" + Name, the same key GetLocalVersion reads; a null
            // _VersionData throws here.
            PlayerPrefs.SetInt("DradaVoVersion/" + _VersionData.Name, _Version);
        }
         
 
        // 強制更新
        public void DownloadAPK(string url, string downLoadPathName, Action<int> actionSzie, Action<float> percentAciton, Action<bool, byte[], string> endAciton)
        {
            // Starts the APK download. Writing the bytes is left to endAciton, which receives the
            // success flag, the bytes and downLoadPathName.
            StartCoroutine(DownloadAPKIE(url, downLoadPathName, actionSzie, percentAciton, endAciton));
        }

        IEnumerator DownloadAPKIE(string url, string downLoadPathName, Action<int> actionSzie, Action<float> percentAciton, Action<bool, byte[], string> endAciton)
        {
            GameDebug.Log("[note] DownloadAPKIE 開始下載 APK："+url);

            WWW www = new WWW(url + "?" + GetDateTime);

            int size = 0;
            
            while (!www.isDone)
            {
                if (percentAciton != null) percentAciton(www.progress);
                if (actionSzie != null)
                {
                    // size holds the previous bytesDownloaded, so this is the bytes since the last
                    // 0.2-second poll. Multiplying by 5 scales it to a per-second figure, e.g.
                    // 40000 bytes in one poll reports 200000.
                    size = www.bytesDownloaded - size;
                    actionSzie(size * 5);
                    size = www.bytesDownloaded;
                }

                yield return new WaitForSeconds(0.2f);
            }

            // On error endAciton gets false and null bytes.
            if (!string.IsNullOrEmpty(www.error))
            {
                GameDebug.LogError("[error][note] apk 下載失敗：" + www.error);

                if (endAciton != null) endAciton(false, null, downLoadPathName);

                yield break;
            }

            if (endAciton != null) endAciton(true, www.bytes, downLoadPathName);

            www.Dispose();


            GameDebug.Log("[note] apk 下載完成");
        }

        /// <summary>
        /// 检测并开始更新活动资源
        /// </summary>
        public void StartActivityUpdate () {
            // The activity bundle is skipped when the stored ActivityMd5 equals
            // AppConfig.ActivityMD5. It is also skipped when the file on disk already hashes to
            // that value, and in that case the hash is stored for next time.
            string checkMd5 = PlayerPrefs.GetString("ActivityMd5");
            if (AppConfig.ActivityMD5.Equals(checkMd5)) {
                GameDebug.Log("活动md5相等不用更新1");
                ViewManager.StartRemoteHotfix();
                return;
            }
            string filePath = AppConst.ExtractResourcePath + "activity/activity.unity3d";
            if (File.Exists (filePath)) {
                string md5Str = ResourceManager.GetMD5HashFromFile (filePath);
                if (AppConfig.ActivityMD5.Equals (md5Str)) {
                    GameDebug.Log("活动md5相等不用更新2");
                    PlayerPrefs.SetString("ActivityMd5", md5Str);
                    ViewManager.StartRemoteHotfix();
                    return;
                }
            }
            // Otherwise the bundle is downloaded. Every path ends in ViewManager.StartRemoteHotfix
            // except a failed download, which waits on the message panel.
            StartCoroutine (StartActivityUpdateImpl (filePath, checkMd5));
        }
        /// <summary>
        /// 执行活动资源的下载
        /// </summary>
        IEnumerator StartActivityUpdateImpl (string filePath, string md5) {
            ViewManager.ShowUpData ("开始更新活动资源", 0);
            string url = AppConst.GetWebUrl ("activity/activity.unity3d");
            WWW www = new WWW (url);
            while (!www.isDone) {
                ViewManager.ShowUpData ("正在更新活动资源", www.progress);
                yield return new WaitForFixedUpdate ();
            }

            // On failure nothing is written: cancel quits, and confirm reruns the full check in
            // StartActivityUpdate.
            if (www.error != null) {
                ViewManager.SetMessagePanel ("资源下载失败,重新下载",
                    () => {
                        Application.Quit ();
                    },
                    () => {
                        GameDebug.Log ("[note] 重新下载");
                        GameDebug.LogYellow ("重新下载！");
                        StartActivityUpdate ();
                    },
                    "取    消",
                    "确    定");
            } else {
                string fileDir = Path.GetDirectoryName (filePath);
                if (!Directory.Exists (fileDir)) {
                    Directory.CreateDirectory (fileDir);
                }
                // The file is overwritten, then the md5 argument is saved under ActivityMd5 before
                // continuing.
                File.WriteAllBytes (filePath, www.bytes);
                GameDebug.Log ("[note] 下载成功：" + filePath);
                PlayerPrefs.SetString ("ActivityMd5", md5);
                ViewManager.StartRemoteHotfix ();
            }
        }
    }
}
