/*
 * Static helpers that find a descendant by name and destroy objects, using Unity's Transform and
 * Object calls.
 */
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ
{
    /// <summary>
    /// 物体查找与销毁工具
    /// </summary>
    public static class GameObjectUtils
    {
        /// <summary>
        /// 在子孙中按名字查找（先找直接子物体，再逐层向下），找不到返回 null
        /// </summary>
        public static Transform SearchChild(Transform root, string name)
        {
            // Transform.Find looks only at direct children, so a direct child wins over any deeper
            // object with the same name.
            Transform found = root.Find(name);
            if (found != null)
                return found;
            // The search is depth-first in child order, so a match anywhere under child 0 is
            // returned before a grandchild under child 1.
            for (int i = 0; i < root.childCount; i++)
            {
                found = SearchChild(root.GetChild(i), name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// 销毁序号从 fromIndex 开始的所有子物体（1 保留模板子物体 0，0 全部清除）
        /// </summary>
        public static void DestroyAllChild(GameObject go, int fromIndex)
        {
            // Counting down keeps indexes stable. With three children and fromIndex 1, children 2
            // and 1 are destroyed and child 0 stays.
            for (int i = go.transform.childCount - 1; i >= fromIndex; i--)
            {
                Object.Destroy(go.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// 销毁自身，immediate 为 true 时立即销毁
        /// </summary>
        public static void DestroySelf(GameObject go, bool immediate = false)
        {
            if (immediate)
                Object.DestroyImmediate(go);
            else
                Object.Destroy(go);
        }
    }
}
