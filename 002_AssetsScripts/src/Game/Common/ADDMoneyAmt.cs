/*
 * A singleton that spawns short-lived UI effects. It draws a bullet that flies between two points
 * and ends in an explosion, and it shows pop-ups for money won or lost. The bullet and the
 * explosion sit under a shared root object that is created the first time it is needed. When the
 * bullet's tween finishes, its completion callback calls PlayBoom. Both PlayAmt overloads
 * instantiate the same money prefab under a caller-supplied parent and schedule its destruction.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BRNN.Ui;
using Assets.Scripts.Game.Common.BRCommon;
using Assets.Scripts.Game.Zjh.Mananger;
using Assets.Scripts.Module.EldatoHall.Mananger;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Common
{
    /// <summary>
    /// －+ 动态数字
    /// </summary>
    public class ADDMoneyAmt : GameSingle<ADDMoneyAmt>
    {
        private UnityEngine.GameObject _rootTx;
        public UnityEngine.GameObject RootTx
        {
            get
            {
                // The root is built on first access and parented to the NUI root. Because Unity's
                // == treats a destroyed object as null, a root that was destroyed, or one set to
                // null through the setter, is rebuilt on the next read.
                if (_rootTx == null)
                {
                    _rootTx = new UnityEngine.GameObject("RootTx");
                    _rootTx.transform.SetParent(NuiManager.Instance.NuiRoot);
                    NuiTool.InitPrefabs(_rootTx);
                    return _rootTx;
                }
                return _rootTx;
            }
            set
            {
                _rootTx = value;
            }
        }

        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }
        /// <summary>
        /// 播放子弹
        /// </summary>
        /// <param name="posFrom">初始位置</param>
        /// <param name="posTo">目标位置</param>
        /// <param name="trans">播放加币、扣币的父物体</param>
        public void PlayerBulletPosToPos(Vector3 posFrom, Vector3 posTo, Transform trans)
        {
            // The bullet is a child of RootTx, so posFrom and posTo are local coordinates in
            // RootTx space.
            var obj = UnityEngine.Object.Instantiate(ResourceManager.LoadABGameObject(@"Common/Lobby/Prefab/Bullet"), RootTx.transform);
            NuiTool.InitPrefabs(obj);
            obj.transform.localPosition = posFrom;
            GameSingle<ZjhAudioMananger>.Instance.ZjhAudio(true, ZjhAudioEnum.Boom);
            // Tweens the bullet's local position to posTo over 1 second. On completion it spawns
            // an explosion at posTo that lives 1 second, then destroys the bullet.
            DOTween.To(() =>
            {
                return obj.transform.localPosition;
            }, x =>
            {
                obj.transform.localPosition = x;
            }, posTo, 1f).onComplete = delegate ()
            {
                PlayBoom(trans, posTo, 1f);
                UnityEngine.Object.Destroy(obj);
            };
        }

        public UnityEngine.GameObject PlayAmt(Transform transform_, float Time = 3f)
        {
            // Plays only the particle pop-up with no text. A Time of -1 skips the timed Destroy,
            // so the caller must remove the returned object.
            var a = UnityEngine.Object.Instantiate(ResourceManager.LoadABGameObject(@"Common/Lobby/Prefab/AddMoneyAmt"), transform_);
            var MoneyAmtItem_ = a.GetComponent<MoneyAmtItem>();
            a.transform.localPosition = Vector3.one;
            MoneyAmtItem_.UGUIBigShallow_1.IsPlayer = true;
            MoneyAmtItem_.UGUIBigShallow_2.IsPlayer = true;
            MoneyAmtItem_.ParticleSystem_.Play();
            if (Time != -1)
            {
                UnityEngine.Object.Destroy(a, Time);
            }
            return a;
        }
        /// <summary>
        /// boom
        /// </summary>
        public UnityEngine.GameObject PlayBoom(Transform transform_, Vector3 endPos, float Time = 3f)
        {
            // The explosion is parented to RootTx, so endPos is local to RootTx. Time -1 leaves it
            // alive for the caller to destroy.
            var a = UnityEngine.Object.Instantiate(ResourceManager.LoadABGameObject(@"Common/Lobby/Prefab/Boom"), RootTx.transform);
            NuiTool.InitPrefabs(a);
            a.transform.localPosition = endPos;
            if (Time != -1)
            {
                UnityEngine.Object.Destroy(a, Time);
            }
            return a;

        }
        /// <summary>
        ///  金额动画
        /// </summary>
        /// <param name="money">加的钱</param>
        /// <param name="Time">持续时间</param>
        public void PlayAmt(Transform transform_, float money, float Time = 3f, Action win = null, Action fail = null)
        {
            // A zero amount shows nothing: it returns before any object is instantiated.
            if (money == 0f)
            {
                return;
            }
            var a = UnityEngine.Object.Instantiate(ResourceManager.LoadABGameObject(@"Common/Lobby/Prefab/AddMoneyAmt"), transform_);
            var MoneyAmtItem_ = a.GetComponent<MoneyAmtItem>();
            a.transform.localPosition = Vector3.one;

            // For any last selected game id other than 2, 13, 15 or 16, the particle effect is
            // enlarged five times.
            if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id != 2 &&
                AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id != 13 &&
                AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id != 15 &&
                AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id != 16)
            {
                MoneyAmtItem_.ParticleSystem_.transform.localScale = Vector3.one * 5;
            }
            // Positive amounts show the gain text with an explicit "+", for example 12.5 gives
            // "+12.50". Zero was already rejected, so everything else goes to the loss branch.
            if (money > 0f)
            {
                MoneyAmtItem_.AddMoney.SetActive(true);
                MoneyAmtItem_.UGUIBigShallow_1.IsPlayer = true;
                MoneyAmtItem_.UGUIBigShallow_2.IsPlayer = true;
                MoneyAmtItem_.ParticleSystem_.Play();
                MoneyAmtItem_.AddMoney.GetComponentInChildren<Text>().text ="+"+ money.ToString("#0.00") + "元";
                // onKill fires whenever DOTween kills this tween, and it pins the text at (0, 70,
                // 0).
                MoneyAmtItem_.AddMoney.transform.DOLocalMoveY(70, 1.5f).onKill = delegate ()
                {
                    MoneyAmtItem_.AddMoney.transform.localPosition = new UnityEngine.Vector3(0, 70, 0);
                };
                // win runs right away, while the rise animation is only starting.
                if (win != null)
                {
                    win();
                }
            }
            else
            {
                MoneyAmtItem_.UGUIBigShallow_1.gameObject.SetActive(false);
                MoneyAmtItem_.ParticleSystem_.Stop();
                MoneyAmtItem_.reduceMoney.SetActive(true);
                // No sign is added here, because ToString keeps the minus: -3 gives "-3.00".
                MoneyAmtItem_.reduceMoney.GetComponentInChildren<Text>().text = money.ToString("#0.00") + "元";
                MoneyAmtItem_.reduceMoney.transform.DOLocalMoveY(70, 1.5f).onKill = delegate ()
                {
                    MoneyAmtItem_.reduceMoney.transform.localPosition = new UnityEngine.Vector3(0, 70, 0);
                };
            }
            // The whole pop-up is destroyed after Time seconds, whichever branch ran.
            UnityEngine.Object.Destroy(a, Time);
        }
    }
}
