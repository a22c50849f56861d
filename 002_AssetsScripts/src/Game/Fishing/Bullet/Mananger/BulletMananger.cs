/*
 * Singleton that owns the scene roots for bullets and nets and spawns player bullets. Both roots
 * are built on first access under the game root, and BulletRoot is the parent
 * Bullet.CreateSomeThing uses for each player shot.
 */
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.Fishing.Bullet.Mananger
{
    /// <summary>
    /// 子弹管理类
    /// </summary>
    public class BulletMananger : GameSingle<BulletMananger>
    {
        /// <summary>
        /// 子弹父物体
        /// </summary>
        private GameObject _bulletRoot;
        public GameObject BulletRoot
        {
            get
            {
                if (_bulletRoot != null)
                {
                    return _bulletRoot;
                }
                // Built lazily; the RectTransform makes it fit the UI hierarchy, and zero position
                // with unit scale keeps children's local coordinates matching the game root's.
                _bulletRoot = new GameObject("BulletRoot");
                _bulletRoot.AddComponent<RectTransform>();
                _bulletRoot.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
                _bulletRoot.transform.localPosition = Vector3.zero;
                _bulletRoot.transform.localScale = Vector3.one;
                return _bulletRoot;
            }
        }

        /// <summary>
        /// 渔网父物体
        /// </summary>
        private GameObject _fishNetRoot;
        public GameObject FishNetRoot
        {
            get
            {
                if (_fishNetRoot != null)
                {
                    return _fishNetRoot;
                }
                _fishNetRoot = new GameObject("FishNetRoot");
                _fishNetRoot.AddComponent<RectTransform>();
                _fishNetRoot.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
                _fishNetRoot.transform.localPosition = Vector3.zero;
                _fishNetRoot.transform.localScale = Vector3.one;
                return _fishNetRoot;
            }
        }

        protected override void Init()
        {
            
        }

        protected override void OnReset()
        {
            
        }

        /// <summary>
        /// 收到服务器回调刷新子弹
        /// </summary>
        /// <param name="evextX"></param>
        public void BackRefreshBullet(EventX evextX)
        {
            var data = (Bullet)evextX.mData;
        }
        /// <summary>
        /// 创建子弹
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void CreateBullet<T>(T data) where T : Bullet
        {
            // Spawning is left to the bullet's own CreateSomeThing, so subclasses can override it;
            // the fire sound is then played, passing 0.95.
            data.CreateSomeThing();
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fire", 0.95f);
        }


        /// <summary>
        /// Destroys each bullet object under the root outright rather than returning it to the
        /// pool.
        /// </summary>
        public void ClearBulletData()
        {
            // Object.Destroy is deferred to the end of the frame, so childCount does not shrink
            // while the loop runs and indexing by i reaches each child.
            for (int i = 0; i < BulletRoot.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(BulletRoot.transform.GetChild(i).gameObject);
            }
        }
    }
}
