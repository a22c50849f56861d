/*
 * Singleton wrapper that stores and reads float, int and string values by key through Unity's
 * PlayerPrefs and can delete one key or all of them. Writes land in PlayerPrefs' in-memory store,
 * and OnDestroy calls Save so they reach disk when the manager is destroyed.
 */
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Manager.PlayerPrefs
{
    public class PlayerPrefsManager :AlwaySingle<PlayerPrefsManager>
    {
        protected override void Init()
        {
                    
        }

        protected override void OnReset()
        {
            
        }
        protected override void OnDestroy()
        {
            // Fully qualified because inside the Assets.Scripts.Manager.PlayerPrefs namespace the
            // bare name PlayerPrefs resolves to that namespace, not to the Unity class.
            UnityEngine.PlayerPrefs.Save();
        }
        /// <summary>
        ///     存储Float类型数据到本地缓存中
        /// </summary>
        /// <param name="key">保存的键值</param>
        /// <param name="value">保存的内容</param>
        public  void SetFloatPrefs(string key, float value)
        {
            UnityEngine.PlayerPrefs.SetFloat(key, value);
        }

       

        /// <summary>
        ///     存储int类型数据到本地缓存中
        /// </summary>
        /// <param name="key">保存的键值</param>
        /// <param name="value">保存的内容</param>
        public  void SetIntPrefs(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value);
        }

        /// <summary>
        ///     获取本地缓存中的int值
        /// </summary>
        /// <param name="key">存储对应键值</param>
        /// <returns>返回本地缓存数</returns>
        public  int GetIntPrefs(string key)
        {
            // Returns 0 when the key does not exist.
            return UnityEngine.PlayerPrefs.GetInt(key);
        }

        /// <summary>
        ///     存储string类型数据到本地缓存中
        /// </summary>
        /// <param name="key">保存的键值</param>
        /// <param name="value">保存的内容</param>
        public  void SetPrefs(string key, string value)
        {
            UnityEngine.PlayerPrefs.SetString(key, value);
        }

        /// <summary>
        ///     获取本地缓存中的string值
        /// </summary>
        /// <param name="key">存储对应键值</param>
        /// <returns>返回本地缓存数</returns>
        public  string GetPrefs(string key)
        {
            // Returns an empty string when the key does not exist.
            return UnityEngine.PlayerPrefs.GetString(key);
        }

        /// <summary>
        ///     读取缓存中的float值，如果查不到返回0
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public  float GetFloatPrefs(string key)
        {
            return UnityEngine.PlayerPrefs.GetFloat(key);
        }

        /// <summary>
        ///     删除指定的键值和相应的数据
        /// </summary>
        /// <param name="key"></param>
        public  void RemoveKey(string key)
        {
            // Has no effect if the key is absent.
            UnityEngine.PlayerPrefs.DeleteKey(key);
        }

        /// <summary>
        ///     删除所有本地缓存
        /// </summary>
        public  void DeleteAll()
        {
            // Erases every stored key for the app, including keys written by code outside this
            // manager.
            UnityEngine.PlayerPrefs.DeleteAll();
        }
    }
}
