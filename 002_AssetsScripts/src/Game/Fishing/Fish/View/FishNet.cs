/*
 * Shows the net that opens where a bullet lands and reports hits on the fish it covers. InitStart
 * turns the net to face the bullet's direction, grows it from zero with an overshoot while its two
 * child images fade from white to clear, and sends the object back to the pool once the scale
 * tween ends. While the net's trigger overlaps fish colliders, OnTriggerStay2D reports hits
 * filtered by the bullet's owner and locked target. OnTriggerStay2D reads _myBullet, so InitStart
 * must run before any overlap is processed.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Bullet;
using Assets.Scripts.Game.Fishing.Player;
using Assets.Scripts.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Game.Fishing.Fish.View
{
    public class FishNet : MonoBehaviour
    {
        public Transform NetParent;
        protected float ScaleTimer = 0.5f;

        /// <summary>
        /// 覆盖的鱼
        /// </summary>
        public Dictionary<int,FishView> FishViews = new Dictionary<int, FishView>();

        private Bullet.Bullet _myBullet;
        
        public void InitStart(Bullet.Bullet myBullet)
        {
            _myBullet = myBullet;
            // Atan2(x, y) measures the angle from +Y toward +X, and 360 minus it gives the Z
            // rotation that turns the net's up axis onto the bullet direction; for direction (1,0)
            // Atan2 gives 90°, so the angle is 270°, which turns +Y onto +X.
            float angle = 360f - Mathf.Atan2(myBullet.BulletView.DirectVector3.x, myBullet.BulletView.DirectVector3.y) * Mathf.Rad2Deg;
            
            transform.eulerAngles = new Vector3(0,0,angle);
            NetParent.localScale = Vector3.zero;
            Tweener tweenerEffectA = NetParent.DOScale(new Vector3(1f,1f,1f), ScaleTimer).SetEase(Ease.OutBack);

            NetParent.GetChild(0).GetComponent<Image>().color = Color.white;
            NetParent.GetChild(1).GetComponent<Image>().color = Color.white;
            var tween1=NetParent.GetChild(0).GetComponent<Image>().DOColor(Color.clear, ScaleTimer).SetEase(Ease.InBack);
            var tween2=NetParent.GetChild(1).GetComponent<Image>().DOColor(Color.clear, ScaleTimer).SetEase(Ease.InBack);
            // The scale and fade tweens share ScaleTimer, so they end together; this callback
            // stops all three tweens before pooling so none keeps acting on the reused object.
            tweenerEffectA.onComplete = () =>
            {
                tweenerEffectA.Kill(false);
                tween1.Kill(false);
                tween2.Kill(false);
                GameSingle<GamePoolManager>.Instance.IntoPool(gameObject);
            };
        }
        
        private void OnTriggerStay2D(Collider2D other)
        {
            var fishView = other.gameObject.GetComponent<FishView>();
            // A bullet with PlayerId 0 hits every fish the net covers; any other bullet hits fish
            // only for the local player, and only the locked fish (matched by OnlyFishId) when the
            // bullet has one.
            if (_myBullet.PlayerId==0)
            {
                fishView.BeiAttack();
            }
            else
            {
                if(_myBullet.PlayerId!=GameSingle<FishGameManager>.Instance.MyPlayerId)
                    return;
                if (null != _myBullet.BulletView.LockFishView)
                {
                    if (_myBullet.BulletView.LockFishView.OnlyFishId != fishView.OnlyFishId)
                        return;
                }
                fishView.BeiAttack();
            }
        }

       
    }
}
