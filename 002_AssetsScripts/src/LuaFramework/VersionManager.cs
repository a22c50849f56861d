/*
 * Holds the module version list (VersionAll), loaded either from the bundled VersionName.json or
 * handed in from the server through GetPHPVersionInfo. Each module's installed version is stored
 * in PlayerPrefs under a fixed prefix plus the module's Name. GetVersionData finds a module by Id,
 * and the get, set and up-to-date checks all go through it, so the list has to be loaded and the
 * id present. After a local load, SetDefaultSubgame stores 0 for each GameRoomType module that has
 * no stored version.
 */
using LitJson;
using LuaFramework;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Manager;
using UnityEngine;

namespace LuaFramework
{
    public class VersionManager : Manager
    {
        //以下部分为版本号使用
        private enum GameRoomType 
        {
            /// <summary>
            /// These values are used as module Ids by SetDefaultSubgame, so each must match an Id
            /// in the loaded list.
            /// </summary>
            common = -7,
            lua = -3,
        }
        // 攜帶基本子遊戲名稱、版號資料的檔案
        private VersionAll m_LocalVersionInfo_Name;


        public VersionAll LocalVersionInfo_Name {
            get { return m_LocalVersionInfo_Name; }
        }

        /// <summary>
        /// True while the list comes from the bundled file; GetPHPVersionInfo sets it false.
        /// </summary>
        public bool IsOffline = true;

        /// <summary>
        /// 获取本地VersionName数据
        /// </summary>
        public void GetLocalVersionInfo() {
            // Set before the coroutine runs, so for a while IsOffline is true but
            // m_LocalVersionInfo_Name still holds the previous list.
            IsOffline = true;
            StartCoroutine(GetLocalVersionInfoIE());
        }

        private IEnumerator GetLocalVersionInfoIE() {
            string infile;
            infile = Application.streamingAssetsPath + "/VersionName.json";
            string outfile = AppConst.ExtractResourcePath + "VersionName.json";

            GameDebug.Log("[note] 開始获取本地版本信息\n\tinfile:"  + infile + " \n\toutfile:" + outfile);
            if (Application.platform == RuntimePlatform.Android)
            {

                WWW www = new WWW(infile);
                yield return www;

                if (www.isDone)
                {
                    File.WriteAllBytes(outfile, www.bytes);
                }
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

            string txt = File.ReadAllText(outfile);
            m_LocalVersionInfo_Name = JsonMapper.ToObject<VersionAll>(txt);
            GameDebug.Log("[note] 成功获取本地版本信息：" + txt);
            // Only a local load applies these defaults; GetPHPVersionInfo does not call
            // SetDefaultSubgame.
            SetDefaultSubgame();

        }

        /// <summary>
        /// 获取本地VersionInfo数据
        /// </summary>
        /// <param name="_VersionAll"></param>
        public void GetPHPVersionInfo(VersionAll _VersionAll) {
            m_LocalVersionInfo_Name = _VersionAll;
            IsOffline = false;

        }

        /// <summary>
        /// 设置子游戏的默认版本号
        /// </summary>
        private void SetDefaultSubgame() 
        {
            UnityEngine.Debug.Log("[note] 開始 设置默认的子游戏、公共资源 版本号");

            // GetInt returns -1 when no key exists, so a module that was never installed gets
            // version 0. Stored values are left as they are.
            foreach (int value in System.Enum.GetValues(typeof(GameRoomType))) 
            {
                // 該 GameRoomType 沒有子遊戲，那就設定 0
                if (GetSubGameVersion(value) == -1)
                {
                    SetSubGameVersion(value, 0);
                }
                else
                {
                    UnityEngine.Debug.Log("[note] 沒有 设置版本号，myCode：" + value + ", version：" + GetSubGameVersion(value));
                }
            }
        }

        public VersionData GetVersionData(int _id) 
        {
            // Linear search in which the first matching Id wins. It returns null when no entry
            // matches, and the methods below read .Name or .Version from the result directly.
            foreach (VersionData vd in m_LocalVersionInfo_Name.data) {
                if (vd.Id == _id) {
                    return vd;
                }
            }
            return null;
        }

        /// <summary>
        /// 设置子游戏的版本号
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_Version"></param>
        public void SetSubGameVersion(int _id , int _Version) 
        {
            UnityEngine.PlayerPrefs.SetInt("DradaVoVersion/" + GetVersionData(_id).Name, _Version);
            UnityEngine.Debug.Log("[note] 成功 设置版本号, myCode：" + _id + ", name：" + GetVersionData(_id).Name + ", version：" + _Version);
        }

        /// <summary>
        /// 获取子游戏的版本号
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public int GetSubGameVersion(int _id) 
        {
            // Returns -1 when no version has been stored for that module name.
            return UnityEngine.PlayerPrefs.GetInt("DradaVoVersion/" + GetVersionData(_id).Name, -1);
        }

        /// <summary>
        /// 判断该模块是否已是最新版本
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public bool IsUpToDate(int _id) {
            // True only when the stored version equals the list's Version. For example, list 5
            // with stored 5 is true; stored 4, or -1 when nothing was set, is false.
            return GetVersionData(_id).Version == GetSubGameVersion(_id);
        }

    }
}
