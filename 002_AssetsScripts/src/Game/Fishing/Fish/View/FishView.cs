/*
 * Drives one on-screen fish in the fishing game. RefreshStart binds the view to a Fish data object
 * and a FishRoute built from a point list. After that, each FixedUpdate fades the tint, turns the
 * fish toward the route's current target point and checks whether it lies outside the screen
 * bounds held by FishingTool. A "FishEscape" event makes a visible fish flee, while a fish that is
 * off screen, or whose route has ended, is finished through Fish.DestroyThing. Hits flash the fish
 * red and fade it back to white, and FishDieAnimation disables it and calls the caller's action
 * when its wobble tween ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.GameTool;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Game.Fishing.Manager;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.Game.Fishing.Fish.Data;
using Assets.Scripts.Game.Fishing.Player;
using Assets.Scripts.Tools;
using foundation;

namespace Assets.Scripts.Game.Fishing.Fish.View
{
    public class FishView : MonoBehaviour
    {
        [Tooltip("深度")]
        public int Depth;

        [Tooltip("速度")]
        public float Speed;

        [Tooltip("独一无二的鱼Id")]
        public int OnlyFishId;

        [Tooltip("鱼的类型")]
        public int FishType;

        [Tooltip("颜色渐变")]
        public bool isColorLerp = false;

        [Tooltip("颜色渐变开始时间")]
        public float startTime;

        [Tooltip("我所经过的路线")]
        public FishRoute MyFishRoute;

        [Tooltip("对应的鱼数据")]
        public Assets.Scripts.Game.Fishing.Fish.Data.Fish Fish;

        [Tooltip("是否超出Beyond")]
        public bool IsBeyond = false;

        [Tooltip("是否出现过")]
        public bool IsFirstInScreen = false;

        [Tooltip("转身速度")]
        private const float RotSpeed = 1.5f;

        [Tooltip("鱼的身体")]
        public Image ImgBg;

        [Tooltip("鱼的特效")]
        GameObject FishEffect;

        [Tooltip("盒子碰撞")]
        public BoxCollider2D _boxCollider2D;

        [Tooltip("移动方向")]
        public MoveDir MoveDire;

        [SerializeField]
        private const float EscapeRotSpeed = 500;

        [SerializeField]
        private const float RunAwaySpeed = 500;

        [HideInInspector]
        public bool IsVipShow = false;

        /// <summary>
        /// Set by EventFishEscape only for a fish on screen and cleared by ResetState(true); while
        /// true, DirectUpdate turns at a fixed rate instead of easing.
        /// </summary>
        private bool _isTaoPao;


        /// <summary>
        /// Only assigned for fish types 29 and 30, from the sign of the first route segment's x.
        /// </summary>
        public enum MoveDir
        {
            LeftToRight,
            RightToLeft,
        }

        /// <summary>
        /// Expects the body image with a Shadow as the second child (index 1); child 0 is the part
        /// ResetState shows and hides and that holds the circle effect.
        /// </summary>
        private void Awake()
        {
            ImgBg = transform.GetChild(1).GetComponent<Image>();
            _boxCollider2D = GetComponent<BoxCollider2D>();
            Shadow shadow = ImgBg.GetComponent<Shadow>();
            // Each instance gets its own randomly picked shadow offset, with a black colour at
            // alpha 200 of 255.
            shadow.effectDistance = new Vector2(UnityEngine.Random.Range(-15, -20), UnityEngine.Random.Range(-15, -20));
            shadow.effectColor = new Color32(0, 0, 0, 200);
        }

        /// <summary>
        /// Gives the RectTransform's anchored UI position, not the localPosition that the steering
        /// and bounds checks use.
        /// </summary>
        public Vector2 PointVector3
        {
            get
            {
                return transform.GetComponent<RectTransform>().anchoredPosition;
            }
        }

        void Start() { }

        /// <summary>
        /// 开关在内部实现
        /// </summary>
        protected void FixedUpdate()
        {
            // Runs every physics step even after death, so DirectUpdate still reads
            // NowRouteVector3 while the route component is disabled.
            FishColorLerp();
            DirectUpdate();
            FishSelfDestruction();
        }

        private void FishColorLerp()
        {
            if (isColorLerp)
            {
                // The factor is 1.2 times the seconds since startTime, and Color.Lerp clamps it at
                // 1. From about 0.83 s on, the colour is set straight to white; at 0.5 s each step
                // moves it 0.6 of the remaining gap. isColorLerp stays true until ResetState, so
                // white keeps being assigned.
                ImgBg.color = Color.Lerp(ImgBg.color, Color.white, 1.2f * (Time.time - startTime));
                if (ImgBg.transform.childCount != 0)
                {
                    // Children are lerped from the body's freshly updated colour, not from their
                    // own, so they track the body.
                    for (int i = 0; i < ImgBg.transform.childCount; i++)
                    {
                        (ImgBg.transform.GetChild(i).GetComponent<Image>()).color = Color.Lerp(ImgBg.color, Color.white, 1.2f * (Time.time - startTime));
                    }
                }
            }
        }

        /// <summary>
        /// Pooled, inactive objects ignore the event. An off-screen fish ends at once; a visible
        /// one keeps its route but speeds up to RunAwaySpeed and turns faster.
        /// </summary>
        private void EventFishEscape(EventX obj)
        {
            if (gameObject.activeSelf == false)
                return;

            if (IsBeyond)
            {
                Fish.DestroyThing();
            } else
            {
                _isTaoPao = true;
                MyFishRoute.FishSpeed = RunAwaySpeed;
            }
        }

        /// <summary>
        /// 这是实例化
        /// </summary>
        public void RefreshStart(Assets.Scripts.Game.Fishing.Fish.Data.Fish fish, int id, float speed, float speedTime, List<Vector3> pointlist, bool isvipshow = false)
        {
            // Stops coroutines left over from the object's previous use before it is rebound.
            StopAllCoroutines();
            // 必须先赋值
            Fish = fish;
            OnlyFishId = id;
            Speed = speed;
            FishType = fish.FishType;
            IsFirstInScreen = false;
            IsVipShow = isvipshow;
            // This runs on every refresh; the signal keeps one entry per listener, so a reused fish
            // listens once. VIP show fish never listen.
            if (!IsVipShow)
                GameSingle<FishMananger>.Instance.addEventListener("FishEscape", EventFishEscape, 0);
            // 获取脚本
            MyFishRoute = GetComponent<FishRoute>();


            // The route component is added once and then kept on the object for later refreshes.
            if (MyFishRoute == null)
            {
                MyFishRoute = gameObject.AddComponent<FishRoute>();
            }
            // Set on every refresh, so a reused route follows this fish, not the one it had before.
            MyFishRoute.Fish = fish;

            // 因为使用translate方式，方向可能有问题
            MyFishRoute.TargetTransform = transform;

            // 重新设置属性
            MyFishRoute.FishSpeed = Speed;
            MyFishRoute.SpeedTime = speedTime;


            // 路径走完实例化函数
            MyFishRoute.EndRoute += delegate ()
            {
                // Reads the Fish field when the route ends, so it finishes whichever Fish the view
                // holds at that moment.
                Fish.DestroyThing();
            };

            // 初始化
            MyFishRoute.Init(pointlist);

            // Must follow the route setup, because ResetState(true) enables MyFishRoute.
            ResetState(true);

            // pointlist needs at least two points. Setting the facing at once from the first
            // segment means steering starts from the path's direction rather than from the
            // rotation left by earlier use.
            Vector2 tempvlues = pointlist[1] - pointlist[0];
            transform.eulerAngles = new Vector3(0, 0, AlwaySingle<GameToolMananger>.Instance.TwoPointToAngle(pointlist[0], pointlist[1]) + 90);

            switch (fish.specialFishType)
            {
                case SpecialFishType.YiWangDaJin:
                    // Only YiWangDaJin gets an extra effect. It is parented under child 0, so it
                    // hides with that child at death, and the next ResetState(true) destroys it.
                    FishEffect = GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/Fishing/Prefab/Tx/FishCircleEffect"));
                    FishEffect.transform.SetParent(transform.GetChild(0));
                    FishEffect.transform.localScale = Vector3.one;
                    FishEffect.transform.localPosition = Vector3.zero;
                    break;
                case SpecialFishType.DaSanYuan:
                case SpecialFishType.DaSiXi:
                    break;
                case SpecialFishType.Boss:
                    break;
                default://SpecialFishType.Normal
                    break;
            }

            if (FishType == 29 || FishType == 30)
            {
                // Example: from (100,0) to (40,10), x is -60, so the fish is RightToLeft and its
                // body is flipped 180 degrees about x.
                if (tempvlues.x < 0)
                {
                    MoveDire = MoveDir.RightToLeft;
                    ImgBg.transform.localEulerAngles = new Vector3(180, 0, 0);
                }
                else
                {
                    MoveDire = MoveDir.LeftToRight;
                    ImgBg.transform.localEulerAngles = new Vector3(0, 0, 0);
                }

                if (FishType == 29)
                {
                    // Type 29 also shows a warning banner under the game root at anchored position
                    // (0,-165) for 3 seconds.
                    GameObject asd = GameObject.Instantiate(ResourceManager.LoadABGameObject("Game/Fishing/Prefab/Tx/BossComingNotice"));
                    asd.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
                    asd.transform.localPosition = Vector3.zero;
                    asd.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -165, 0);
                    asd.transform.localScale = Vector3.one;
                    Destroy(asd, 3);
                }
            }
        }

        /// <summary>
        /// Ignored while the object is inactive; virtual so a subclass can change the hit reaction.
        /// </summary>
        public virtual void BeiAttack()
        {
            if (gameObject.activeSelf)
            {
                AttackFish();
            }
        }

        /// <summary>
        /// 直接追踪鱼
        /// </summary>
        protected virtual void DirectUpdate()
        {
            // Heading is the flattened, normalised vector from the fish to the route point; Atan2
            // converts it to degrees, e.g. (0,1) gives 90.
            Vector3 targetWay = MyFishRoute.NowRouteVector3 - transform.localPosition;
            targetWay.z = 0;

            targetWay.Normalize();

            float angle = Mathf.Atan2(targetWay.y, targetWay.x) * Mathf.Rad2Deg;
            if (!_isTaoPao)
            {
                // Slerp with 1.5 × deltaTime covers part of the remaining angle each step, while
                // escape turns cap at 500 degrees per second.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, angle), RotSpeed * Time.deltaTime);
            }
            else
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, 0, angle), EscapeRotSpeed * Time.deltaTime);
            }
        }

        /// <summary>
        /// Only fires while the BoxCollider2D is enabled, so fish already set dying cannot be
        /// picked.
        /// </summary>
        private void OnMouseDown()
        {
            if (GameSingle<FishGameManager>.Instance.PlayerItem == null)
                return;
            // Seats are 1-based, hence MySeat - 1; locking only happens in lock mode and when the
            // pointer is not over UI.
            if (GameSingle<FishGameManager>.Instance.PlayerItem[GameSingle<FishGameManager>.Instance.MySeat - 1].isLocking == true)
            {
                if (GameSingle<InputManager>.Instance.isOnUI != false)
                    return;
                GameSingle<FishGameManager>.Instance.PlayerItem[GameSingle<FishGameManager>.Instance.MySeat - 1].LockedFish = this;
                GameSingle<FishGameManager>.Instance.PlayerItem[GameSingle<FishGameManager>.Instance.MySeat - 1].LockedFishId = OnlyFishId;
                GameSingle<FishGameManager>.Instance.PlayerItem[GameSingle<FishGameManager>.Instance.MySeat - 1].isLocked = true;

                // Sends the chosen fish id and the local player id to listeners of "BtnLockClick".
                LocalSelectLockData asd = new LocalSelectLockData();
                asd.islock = true;
                asd.fishid = OnlyFishId;
                asd.playerid = GameSingle<FishGameManager>.Instance.MyPlayerId;
                GameSingle<FishGameManager>.Instance.simpleDispatch("BtnLockClick", asd);
            }

        }

        /// <summary>
        /// Tints the fish red and marks the start of the fade that FishColorLerp applies.
        /// </summary>
        public void AttackFish()
        {
            isColorLerp = true;
            SetMyColor(new Color(1, 0.3f, 0.3f, 1));
            startTime = Time.time;
        }

        //降低下鱼的深度
        public void FishDieAnimation(Action clearAction)
        {
            // VIP show fish skip FishMananger bookkeeping here and in ResetState.
            if (!IsVipShow)
                Fish.SetMyFishDepthMax();

            ResetState(false);
            // Rotates the body toward its current angle plus 45 degrees over 0.3 s. Six yoyo loops
            // give three out-and-back swings, about 1.8 s, before clearAction runs, while the
            // scale grows to 1.2 over 0.5 s.
            Quaternion tempquat = this.ImgBg.gameObject.transform.rotation;
            Vector3 res = tempquat.eulerAngles;
            Vector3 vector2 = new Vector3(0, 0, 45);

            transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.5f);
            DOTween.To(() => ImgBg.transform.rotation, x => ImgBg.transform.rotation = x, res + vector2, 0.3f).SetLoops(6, LoopType.Yoyo).onComplete = delegate ()
            { 
            if (clearAction != null)
                {
                    clearAction();
                }
            };
            // Types 19 through 29 also get a pooled explosion at the fish, scaled 3 times and
            // removed after 0.5 s.
            if (Fish.FishType >= 19 && Fish.FishType <= 29)
            {
                GameObject tempgo = GameSingle<GamePoolManager>.Instance.GetPool("Game/Fishing/Prefab/Tx/FishExplosive", Vector3.zero, transform);
                tempgo.transform.localScale = Vector3.one * 3;
                Destroy(tempgo, 0.5f);
            }
        }

        private void FishSelfDestruction()
        {
            // Bounds are compared in localPosition: x against LeftTop and RightTop, y against
            // LeftTop and LeftDown.
            if (transform.localPosition.x < GameSingle<FishingTool>.Instance.LeftTop.x ||
            transform.localPosition.x > GameSingle<FishingTool>.Instance.RightTop.x ||
            transform.localPosition.y > GameSingle<FishingTool>.Instance.LeftTop.y ||
            transform.localPosition.y < GameSingle<FishingTool>.Instance.LeftDown.y)
            {
                IsBeyond = true;
                return;
            }
            else
            {
                IsBeyond = false;
                // RefreshStart clears IsFirstInScreen, so InScreenAction runs once per use, on the
                // first step the fish is inside.
                if (!IsFirstInScreen)
                {
                    IsFirstInScreen = true;
                    InScreenAction();
                }
            }
        }

        private void InScreenAction()
        {
            if (FishType == 29)
            {
                // The boss entrance effect carries the boss sound and is removed after 3.5
                // seconds.
                GameObject bosseffect = Instantiate(ResourceManager.LoadABGameObject("Game/Fishing/Prefab/Tx/BossComingEffect"));
                bosseffect.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
                bosseffect.transform.localPosition = Vector3.zero;
                bosseffect.transform.localScale = Vector3.one;
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/bosscoming", bosseffect);
                Destroy(bosseffect, 3.5f);
            }
        }

        /// <summary>
        /// true prepares the object for a new use; false sets it up for the death animation.
        /// </summary>
        public void ResetState(bool init)
        {
            isColorLerp = false;
            if (init)
            {
                // Stops tweens on the transform, such as the death scale, without jumping to their
                // end.
                transform.DOKill(false);
                IsBeyond = false;
                _isTaoPao = false;
                MyFishRoute.enabled = true;
                _boxCollider2D.enabled = true;
                // The fish starts fully transparent and fades to white over one second.
                SetMyColor(Color.clear);
                ImgBg.transform.localEulerAngles = Vector3.zero;
                ImgBg.DOColor(Color.white, 1);
                if (ImgBg.transform.childCount != 0)
                {
                    for (int i = 0; i < ImgBg.transform.childCount; i++)
                    {
                        (ImgBg.transform.GetChild(i).GetComponent<Image>()).DOColor(Color.white, 1);
                    }
                }
                Destroy(FishEffect);
                transform.GetChild(0).setActive(true);
                // Calls any Rewind method on components of this object and its children.
                BroadcastMessage("Rewind");
            }
            else
            {
                // Drops the id from FishMananger.FishIdList, then disables clicks, route movement
                // and child 0.
                if (!IsVipShow)
                    GameSingle<FishMananger>.Instance.FishIdList.Remove(OnlyFishId);
                _boxCollider2D.enabled = false;
                SetMyColor(new Color(1, 0.3f, 0.3f, 1));
                MyFishRoute.enabled = false;
                transform.GetChild(0).setActive(false);
            }
        }

        /// <summary>
        /// Sets the body and every direct child, and each child is expected to carry an Image.
        /// </summary>
        public void SetMyColor(Color color)
        {
            ImgBg.color = color;
            if (ImgBg.transform.childCount != 0)
            {
                for (int i = 0; i < ImgBg.transform.childCount; i++)
                {
                    (ImgBg.transform.GetChild(i).GetComponent<Image>()).color = color;
                }
            }
        }
    }
}
