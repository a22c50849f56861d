/*
 * Holds one bullet's data and drives its pooled view and fish net. A player shot is built with the
 * second constructor and then shown by CreateSomeThing, which BulletMananger.CreateBullet calls;
 * the third constructor shows a VIP-mode bullet at once under a given parent. On a hit the view
 * calls CreateFishNet, which reads the view's position, and then DestroySomeThing, so the net must
 * be made before the bullet returns to the pool; DestroyFishNet pools the net later.
 */
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Bullet.Mananger;
using Assets.Scripts.Game.Fishing.Bullet.View;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.Game.Fishing.Fish.View;
using Assets.Scripts.Tools;
using UnityEngine;

namespace Assets.Scripts.Game.Fishing.Bullet
{
    public class Bullet : IFsThing
    {
        //在场景里子弹的唯一ID
        public int BulletOnlyId;
        public Vector3 InitVector3;
        public Vector3 Direction;
        public BulletView BulletView;
        protected GameObject BulletObject;
        public long PlayerId;
        /// <summary>
        /// 是否锁定鱼
        /// </summary>
        protected AttackMode _AttackMode;
        protected BulletTypeEnum MyBulletType;
        protected int FishId;
        protected FishNet MyFishNet;
        protected GameObject FishNetObject;
        /// <summary>
        /// Parent for both the bullet and its net: BulletRoot for player shots, the caller's
        /// transform for the third constructor.
        /// </summary>
        protected Transform MyFishNetParent;

        public virtual string BulletName
        {
            get
            {
                return "Bullet";
            }
        }

        /// <summary>
        /// Units per second along the bullet's local up axis; subclasses override it.
        /// </summary>
        public virtual float MoveSpeed
        {
            get
            {
                return 150;
            }
        }

        /// <summary>
        /// 静态子弹构造
        /// </summary>
        /// <param name="init"></param>
        public Bullet(Vector3 init)
        {
            InitVector3 = init;
        }
        /// <summary>
        /// 玩家发射子弹构造
        /// </summary>
        /// <param name="playerid"></param>
        /// <param name="init"></param>
        /// <param name="direction"></param>
        /// <param name="fishid"></param>
        /// <param name="bulletType"></param>
        public Bullet(long playerid, Vector3 init, Vector3 direction, int bulletId, BulletTypeEnum bulletType = BulletTypeEnum.Bullet0, int fishid = -1)
        {
            PlayerId = playerid;
            InitVector3 = init;
            Direction = direction;
            BulletOnlyId = bulletId;
            // -1 means no target, so FishId and the attack mode keep their defaults.
            if (fishid != -1)
            {
                FishId = fishid;
                _AttackMode = AttackMode.Follow;
            }
            MyBulletType = bulletType;
            
        }

        /// <summary>
        /// 收到服务器回调的子弹构造
        /// </summary>
        /// <param name="init"></param>
        /// <param name="direction"></param>
        /// <param name="bulletTransform"></param>
        /// <param name="bulletType"></param>
        public Bullet(Vector3 init, Vector3 direction, Transform bulletTransform, BulletTypeEnum bulletType = BulletTypeEnum.Bullet0)
        {
            InitVector3 = init;
            Direction = direction;
            MyBulletType = bulletType;
            MyFishNetParent = bulletTransform;
            // The prefab path uses the enum member's name, so Bullet0 loads
            // Game/Fishing/Prefab/Bullet/Bullet0.
            BulletObject = GameSingle<GamePoolManager>.Instance.GetPool("Game/Fishing/Prefab/Bullet/" + Enum.GetName(typeof(BulletTypeEnum), MyBulletType), InitVector3, MyFishNetParent);
            BulletView = BulletObject.GetComponent<BulletView>();
            // true marks a VIP bullet: the view skips the lock listener, reacts only to VIP fish
            // and sends no hit request.
            BulletView.RefreshBullte(this, InitVector3, Direction, MoveSpeed, _AttackMode, true);
        }
        public virtual void CreateSomeThing()
        {
            MyFishNetParent = GameSingle<BulletMananger>.Instance.BulletRoot.transform;
            BulletObject = GameSingle<GamePoolManager>.Instance.GetPool("Game/Fishing/Prefab/Bullet/" + Enum.GetName(typeof(BulletTypeEnum), MyBulletType), InitVector3, MyFishNetParent);
            BulletView = BulletObject.GetComponent<BulletView>();
            switch (_AttackMode)
            {
                case AttackMode.Nomarl:
                    BulletView.RefreshBullte(this, InitVector3, Direction, MoveSpeed, _AttackMode, false);
                    break;
                // Only the follow case passes FishId, so the view looks that fish up and steers to
                // it.
                case AttackMode.Follow:
                    BulletView.RefreshBullte(this, InitVector3, Direction, MoveSpeed, _AttackMode, false, FishId);
                    break;
            }
        }
        public virtual void CreateFishNet()
        {
            Vector3 initcVector3 = BulletView.transform.localPosition;
            // Unlike the bullet prefab, the net prefab is keyed by the enum's integer value, not
            // its name.
            FishNetObject = GameSingle<GamePoolManager>.Instance.GetPool("Game/Fishing/Prefab/FishNet/FishNet" + (int)MyBulletType, initcVector3, MyFishNetParent);
            FishNetObject.transform.localPosition = initcVector3;
            MyFishNet = FishNetObject.GetComponent<FishNet>();
            MyFishNet.InitStart(this);
        }

        public virtual void DestroyFishNet()
        {
            GameSingle<GamePoolManager>.Instance.IntoPool(FishNetObject);
        }

        public virtual void DestroySomeThing()
        {
            GameSingle<GamePoolManager>.Instance.IntoPool(BulletObject);
        }
    }
}
