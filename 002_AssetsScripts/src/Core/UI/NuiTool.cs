using System;
using System.Security.Cryptography;
using System.Text;
using Assets.Scripts.Module.Common.Ui.BasePanel;

namespace Assets.Scripts.Core.UI
{
    using UnityEngine;

    /// <summary>
    /// Helpers for instancing UI prefabs and a few string and number utilities.
    /// </summary>
    public static class NuiTool
    {
        /// <summary>
        /// 加载并实例化预设, 挂到 parent 下并重置本地位置、旋转和缩放
        /// </summary>
        public static GameObject InstancePrefabs(string path, Transform parent)
        {
            return InstancePrefabs(ResourceManager.LoadABGameObject(path), parent);
        }

        /// <summary>
        /// 复制模板, 挂到 parent 下并重置本地位置、旋转和缩放
        /// </summary>
        public static GameObject InstancePrefabs(GameObject template, Transform parent)
        {
            var go = Object.Instantiate(template, parent);
            InitPrefabs(go);
            return go;
        }

        /// <summary>
        /// 加载并实例化预设, 挂到 parent 下, 保留预设自己的本地位置、旋转和缩放
        /// </summary>
        public static GameObject InstanceNormalPrefabs(string path, Transform parent)
        {
            var prefab = ResourceManager.LoadABGameObject(path);
            var go = Object.Instantiate(prefab, parent);
            go.name = prefab.name; // callers find the instance by the prefab's name (e.g. "MaskCollider")
            return go;
        }

        /// <summary>
        /// 重置本地位置、旋转和缩放
        /// </summary>
        public static void InitPrefabs(GameObject go)
        {
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Gives target a RectTransform (added if missing) stretched over its whole parent, on the
        /// reference's layer.
        /// </summary>
        public static void RefreshRectTransFrom(GameObject target, GameObject reference)
        {
            var rect = target.GetComponent<RectTransform>();
            if (rect == null)
            {
                rect = target.AddComponent<RectTransform>();
            }
            target.layer = reference.layer;
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.anchoredPosition = Vector2.zero;
            rect.sizeDelta = Vector2.zero;
        }

        /// <summary>
        /// 实例化遮罩预设到 parent 下并返回其 MaskCollider
        /// </summary>
        public static MaskCollider MaskCollider(Transform parent)
        {
            var go = InstanceNormalPrefabs(Constant.MaskCollider, parent);
            return go.GetComponent<MaskCollider>();
        }

        /// <summary>
        /// 小写十六进制 MD5 (UTF8)
        /// </summary>
        public static string UserMd5(string str)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
                return BitConverter.ToString(hash).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// 按分隔字符串拆分, 保留空项
        /// </summary>
        public static string[] StringSplit(string str, string separator)
        {
            return str.Split(new[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// 是否有小数部分
        /// </summary>
        public static bool ValueHaveXiaoShu(float value)
        {
            return value % 1 != 0;
        }
    }
}
