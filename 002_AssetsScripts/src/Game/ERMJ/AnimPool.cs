/*
 * Loads one animation prefab per OperateType name into a dictionary, then on request places a copy
 * under the game panel and destroys it after a delay. Init must finish before GetAnimByType or
 * ShowAnimByType is called. Release empties the dictionary and asks Unity to unload assets that
 * are no longer referenced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ
{
    // 动画对象池
    public class AnimPool
    {
        private static AnimPool _instance;

        public static AnimPool Instance
        {
            get
            {
                if (_instance == null)
                    _instance = Singleton.GetInstance<AnimPool>();

                return _instance;
            }
        }

        public Dictionary<string, GameObject> animDic;

        /// <summary>
        /// Coroutine that loads one prefab per frame. A missing prefab is logged and still stored
        /// as null under its name.
        /// </summary>
        public IEnumerator Init()
        {
            animDic = new Dictionary<string, GameObject>();

            string[] names = Enum.GetNames(typeof(OperateType));

            for (int i = 0; i < names.Length; i++)
            {
                string animName = names[i];
                GameObject group = ResourceManager.LoadABGameObject("Game/ERMJ/Prefab/Anim/" + animName);
                if (group == null)
                {
                    GameDebug.LogError("can not find prefab in path :Game/ERMJ/Prefab/Anim/" + animName);
                }
                animDic.Add(animName, group);
                yield return null;
            }

        }

        /// <summary>
        /// The key is the enum member name, as stored by Init. A type that was never loaded makes
        /// the indexer throw KeyNotFoundException.
        /// </summary>
        public GameObject GetAnimByType(OperateType type)
        {
            return animDic[type.ToString()];
        }

        public void ShowAnimByType(OperateType type, Action callback = null)
        {
            GameObject anim = GameObject.Instantiate(GetAnimByType(type));
            anim.transform.SetParent(GameSingle<GameManager>.Instance.gamePanel.transform);
            anim.transform.localScale = Vector3.one;
            anim.transform.localPosition = Vector3.zero;

            // After 1.2 seconds the copy is destroyed first, and only then does the optional
            // callback run.
            vp_Timer.In(1.2f, () =>
            {
                GameObjectUtils.DestroySelf(anim, true);
                if (callback != null)
                {
                    callback();
                }
            }, null);
        }

        public void Release()
        {
            animDic.Clear();
            Resources.UnloadUnusedAssets();
        }
    }
}
