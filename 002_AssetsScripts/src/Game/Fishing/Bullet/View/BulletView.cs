/*
 * Moves a pooled bullet each physics step, bounces it off the play area edges and turns its first
 * valid fish contact into a hit request and a net. RefreshBullte must run before use, since it
 * resets the per-shot state of a reused object. The BtnLockClick event can switch a live bullet
 * between straight flight and following a fish, and follow falls back to straight flight once the
 * target is gone, beyond bounds or has its collider disabled.
 */
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.BaseThing;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.Game.Fishing.Fish.View;
using Assets.Scripts.Game.Fishing.Player;
using Assets.Scripts.Manager.Audio;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.Fishing.Bullet.View
{
    public class BulletView : FsThing
    {
        public Bullet MyBullet;
        public Vector3 DirectVector3;
        public float MoveSpeed;
        public AttackMode attackMode;
        public FishView LockFishView;
        Vector3 lastVector3;
        /// <summary>
        /// Set on the first counted hit; OnTriggerStay2D fires every step while overlapping, so
        /// this keeps one hit request per shot.
        /// </summary>
        private bool _isCreate; //判断单颗子弹是否创建渔网
        private bool isVipShow;

        void Start()
        {
            // Start runs once per component, so whether a pooled bullet listens for lock changes
            // is fixed by the flag set on its first refresh.
            if (!isVipShow)
            {
                GameSingle<FishGameManager>.Instance.addEventListener("BtnLockClick", LockFish);
            }
        }
        public void FixedUpdate()
        {
            MoveTarget();
        }

        /// <summary>
        /// 刷新子弹
        /// </summary>
        /// <param name="bullet">自身数据类</param>
        /// <param name="initVector3">初始位置</param>
        /// <param name="direction">初始方向</param>
        /// <param name="speed">鱼速度</param>
        /// <param name="attackmode">是否锁定鱼</param>
        /// <param name="isvipshow">是不是VIP功能使用</param>
        /// <param name="fishid">锁定鱼的唯一ID</param>
        public void RefreshBullte(Bullet bullet, Vector3 initVector3, Vector3 direction, float speed, AttackMode attackmode, bool isvipshow, int fishid = -1)
        {
            // Per-shot state is cleared here because the object is reused from the pool.
            StopAllCoroutines();
            _isCreate = false;
            isVipShow = isvipshow;
            MyBullet = bullet;
            this.gameObject.transform.localPosition = initVector3;
            DirectVector3 = direction;
            MoveSpeed = speed;
            attackMode = attackmode;
            //如果是锁定的鱼
            if (fishid != -1)
            {
                LockFishView = GameSingle<FishMananger>.Instance.GetFishToOnlyId(fishid);
            }
            else
            {
                LockFishView = null;
            }

            //子弹方向
            float z = 360 - Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
            // The rotation makes local up point along direction: (0,1) gives atan2 0 and z 360,
            // facing up; (1,0) gives 90 and z 270, which turns up to face right.
            transform.eulerAngles = new Vector3(0, 0, z);
        }

        private void LockFish(EventX obj)
        {
            LocalSelectLockData data = (LocalSelectLockData)obj.mData;
            // Only the shooter's own lock changes affect this bullet.
            if (MyBullet.PlayerId != data.playerid)
            {
                return;
            }
            //直接选择当前锁定鱼
            if (data.islock)
            {
                attackMode = AttackMode.Follow;
                LockFishView = GameSingle<FishMananger>.Instance.GetFishToOnlyId(data.fishid);
            }
            //取消锁定
            else
            {
                LockFishView = null;
                attackMode = AttackMode.Nomarl;
            }
        }

        /// <summary>
        /// 子弹往该方向自动移动.若瞄准目标鱼，则往该方向移动
        /// </summary>
        public void MoveTarget()
        {
            switch (attackMode)
            {
                case AttackMode.Nomarl:
                    // In FixedUpdate Time.deltaTime is the fixed step, so at speed 150 and a 0.02
                    // s step the bullet moves 3 units per step.
                    transform.Translate(Vector3.up * Time.deltaTime * MoveSpeed, Space.Self);
                    break;
                case AttackMode.Follow:
                    // Drops the lock when the fish is missing, beyond bounds or has its collider
                    // off; the return skips this step's move and edge check.
                    if (LockFishView == null || LockFishView.IsBeyond || !LockFishView._boxCollider2D.enabled)
                    {
                        attackMode = AttackMode.Nomarl;
                        LockFishView = null;
                        return;
                    }
                    // Re-aims every step at the fish's current point, with the same angle formula
                    // as RefreshBullte.
                    Vector2 targetVector2 = LockFishView.PointVector3 - transform.GetComponent<RectTransform>().anchoredPosition;
                    targetVector2.Normalize();
                    float z = 360 - Mathf.Atan2(targetVector2.x, targetVector2.y) * Mathf.Rad2Deg;
                    transform.eulerAngles = new Vector3(0, 0, z);
                    transform.Translate(Vector3.up * Time.deltaTime * MoveSpeed, Space.Self);
                    break;
            }
            IeAutoDestroy();
        }

        #region 碰到鱼消失

        /// <summary>
        /// 碰到鱼消失
        /// </summary>
        /// <param name="other"></param>
        protected override void FsSendMessage(Collider2D other)
        {
            FishView FISH = other.transform.GetComponent<FishView>();
            //这里是VIP功能，没有其他功能，直接碰到消失
            if (isVipShow)
            {
                // VIP bullets pass through non-VIP fish; on a VIP fish they play its death, spawn
                // a net and pool themselves without any hit request.
                if (FISH.IsVipShow)
                {
                    FISH.Fish.DestroySomeThing();
                    MyBullet.CreateFishNet();
                    MyBullet.DestroySomeThing();
                }
                return;
            }
            // A locked bullet ignores every fish except its target.
            if (LockFishView != null && other.transform != LockFishView.transform && attackMode == AttackMode.Follow)
            {
                return;
            }
            if (_isCreate)
            {
                return;
            }
            _isCreate = true;
            // A hit request goes out only for the local player or a robot, the robot's carrying
            // the player id; for any other type no request is sent, but the sound and net still
            // play.
            PlayerType type = GameSingle<FishGameManager>.Instance.IsLocalPlayerOrRobotShoot(MyBullet.PlayerId);
            if (type == PlayerType.RealPerson)
            {
                GameSingle<FishMananger>.Instance.SendPBHitReq(FISH.OnlyFishId, MyBullet.BulletOnlyId);
            }
            else if (type == PlayerType.Robot)
            {
                GameSingle<FishMananger>.Instance.SendPBHitReq(FISH.OnlyFishId, MyBullet.BulletOnlyId, (int)MyBullet.PlayerId);
            }
            //玩家子弹击中鱼
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishattacked", 0.8f);
            // The net reads the view's position, so it is made before the bullet is pooled.
            MyBullet.CreateFishNet();
            MyBullet.DestroySomeThing();
        }
        #endregion

        #region 子弹碰到屏幕边缘反弹

        /// <summary>
        /// 碰到屏幕边缘反弹
        /// </summary>
        private void IeAutoDestroy()
        {
            // Crossing a side edge mirrors the heading by negating z, and the top or bottom edge
            // uses 180 - z, so z 30 (up-left) becomes 150 (down-left) at the top; the bullet is
            // then put back at the previous step's position so it does not stay outside.
            if (transform.localPosition.x < GameSingle<FishingTool>.Instance.LeftTop.x)
            {
                transform.eulerAngles = new Vector3(0, 0, -transform.eulerAngles.z);
                transform.localPosition = lastVector3;
            }
            if (transform.localPosition.y > GameSingle<FishingTool>.Instance.LeftTop.y)
            {
                transform.eulerAngles = new Vector3(0, 0, 180 - transform.eulerAngles.z);
                transform.localPosition = lastVector3;
            }
            if (transform.localPosition.x > GameSingle<FishingTool>.Instance.RightTop.x)
            {
                transform.eulerAngles = new Vector3(0, 0, -transform.eulerAngles.z);
                transform.localPosition = lastVector3;
            }
            if (transform.localPosition.y < GameSingle<FishingTool>.Instance.LeftDown.y)
            {
                transform.eulerAngles = new Vector3(0, 0, 180 - transform.eulerAngles.z);
                transform.localPosition = lastVector3;
            }

            lastVector3 = transform.localPosition;
        }
        #endregion
    }
}
