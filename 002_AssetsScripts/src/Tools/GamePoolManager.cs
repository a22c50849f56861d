/*
 * Pools instantiated GameObjects under the last segment of their resource path. GetPool reuses the
 * first idle object for that name, or loads the asset and instantiates a new one. IntoPool
 * deactivates an object, parents it to a shared root and adds it to the list for its name, finding
 * that list by GameObject.name. Init creates the root and starts a coroutine that only waits.
 * ClearPool destroys idle objects but keeps an empty list for every name.
 */
using Assets.Scripts.Core.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Tools
{
    /// <summary>
    /// 模型对象池管理器
    /// </summary>
    public class GamePoolManager : GameSingle<GamePoolManager>
    {
        /// <summary>
        /// 查询对象池时间间隔
        /// </summary>
        private float CheckTime = 10f;

        //对象池的数据容器存放id和list
        private Dictionary<string, List<GameObject>> GamePool = new Dictionary<string, List<GameObject>>();
        //创建根节点容器存放闲置对象池根节点
        private Dictionary<string, GameObject> GamePoolIdle = new Dictionary<string, GameObject>();

        /// <summary>
        /// 自动创建根节点
        /// </summary>
        protected override void Init()
        {
            var go = new GameObject();   //自动创建根节点
            go.name = "(PoolRoot)";
            // IntoPool looks the root up by this key, so Init must have run before any object is
            // returned.
            GamePoolIdle.Add("(PoolRoot)", go);    //字典增加对象池节点，后面使用

            StartCoroutine(CheckPool());
        }

        protected override void OnReset()
        {
        }

        /// <summary>
        /// 从对象池获取对象
        /// </summary>
        /// <param name="path">对象路径</param>
        /// <param name="position">位置</param>
        /// <returns></returns>
        public GameObject GetPool(string path, Vector3 position)
        {
            //拿到物体名字
            var newId = path.Split('/')[path.Split('/').Length - 1];

            // The key is the text after the last '/': "Prefabs/Fx/Hit" gives "Hit", and a path
            // with no '/' is its own key, so different paths ending in the same name share one
            // list.
            GameObject go;

            //判断bool是否包含这个id且这个id的List数量是否大于0
            if (GamePool.ContainsKey(newId) && GamePool[newId].Count > 0)
            {
                //将他返回
                go = GamePool[newId][0];
                //从容器中移除此游戏物体
                GamePool[newId].RemoveAt(0);
            }
            //如果包含Id但是数量为0
            else if (GamePool.ContainsKey(newId) && GamePool[newId].Count <= 0)
            {
                //就实例化进行处理
                var nGameObject = ResourceManager.LoadABGameObject(path);

                // A known key with an empty list means no idle object is available, so a new
                // instance is made; it joins the list only when IntoPool is called.
                go = Instantiate(nGameObject, position, Quaternion.identity);
            }
            else
            {
                var nGameObject = ResourceManager.LoadABGameObject(path);
                go = Instantiate(nGameObject, position, Quaternion.identity);  //实例化一个对象：根据参数（对象，位置，角度）克隆（实例化）一个游戏对象

                // The first request for a name creates its empty list, which IntoPool needs later;
                // the new object itself is not added now.
                GamePool.Add(newId, new List<GameObject>()); //在字典中添加键和一个值（List容器）
                //创建键值对对象池，对象池名为newId，它包含装游戏物体的容器一个列表
            }

            // Reused objects come back inactive and still parented to the pool root, so they are
            // reactivated and localPosition is relative to that root.
            go.SetActive(true);
            go.transform.localPosition = position;
            go.transform.localScale = Vector3.one;
            // Instantiate appends "(Clone)" to the name, and IntoPool finds the list by name, so
            // the name is reset to the key.
            go.name = newId;
            return go;
        }
        /// <summary>
        /// 从对象池获取对象
        /// </summary>
        /// <param name="path">对象路径</param>
        /// <param name="position">位置</param>
        /// <param name="parent">父节点(离场动画要求回中间距要是0， 所以加一个父对象统一父节点给位移动画)</param>
        /// <returns></returns>
        public GameObject GetPool(string path, Vector3 position, Transform parent)
        {
            //拿到物体名字
            var newId = path.Split('/')[path.Split('/').Length - 1];

            GameObject go;

            //判断bool是否包含这个id且这个id的List数量是否大于0
            if (GamePool.ContainsKey(newId) && GamePool[newId].Count > 0)
            {
                //将他返回
                go = GamePool[newId][0];
                //从容器中移除此游戏物体
                GamePool[newId].RemoveAt(0);
            }
            //如果包含Id但是数量为0
            else if (GamePool.ContainsKey(newId) && GamePool[newId].Count <= 0)
            {
                //就实例化进行处理
                var nGameObject = ResourceManager.LoadABGameObject(path);

                // If the asset fails to load, this overload returns null.
                if(nGameObject != null)
                    go = Instantiate(nGameObject, position, Quaternion.identity);
                else
                    return null;
            }
            else
            {
                var nGameObject = ResourceManager.LoadABGameObject(path);
                // On a failed load the key is not added, so the next request for this name takes
                // the first-use branch again.
                if (nGameObject != null)
                    go = Instantiate(nGameObject, position, Quaternion.identity);
                else
                    return null;
                GamePool.Add(newId, new List<GameObject>()); //在字典中添加键和一个值（List容器）
                //创建键值对对象池，对象池名为newId，它包含装游戏物体的容器一个列表
            }

            go.SetActive(true);
            // The parent is set before localPosition, so the position is relative to it; a null
            // parent moves the object to the scene root.
            go.transform.SetParent(parent);
            go.name = newId;
            go.transform.localPosition = position;
            go.transform.localScale = Vector3.one;
            return go;
        }
        /// <summary>
        /// 对象放回对象池
        /// </summary>
        /// <param name="go">对象的id</param>
        public void IntoPool(GameObject go)
        {
            // The name must be a key GetPool created; an unknown name makes the dictionary lookup
            // throw KeyNotFoundException.
            var goid = go.name;

            go.transform.SetParent(GamePoolIdle["(PoolRoot)"].transform);
            GamePool[goid].Add(go);
            go.SetActive(false);
        }

        /// <summary>
        /// 清空对象池里所有的游戏物体
        /// </summary>
        public void ClearPool()
        {
            foreach (var item in GamePool)
            {
                foreach (var item2 in item.Value)
                {
                    // Only idle pooled objects are destroyed; objects that are out of the pool
                    // still exist. After this, they can still be returned, because the keys are
                    // kept.
                    DestroyImmediate(item2);
                }
            }
            var keys = new List<string>(GamePool.Keys);
            GamePool = new Dictionary<string, List<GameObject>>();
            foreach (var key in keys)
                GamePool.Add(key, new List<GameObject>());
            StopCoroutine(CheckPool());
        }

        /// <summary>
        /// 检查对象池里面的对象
        /// </summary>
        /// <returns></returns>
        public IEnumerator CheckPool()
        {
            // Each pass only waits CheckTime (10 seconds) and does nothing with the pool.
            while (true)
            {
                yield return new WaitForSeconds(CheckTime);
            }
        }

    }
}
