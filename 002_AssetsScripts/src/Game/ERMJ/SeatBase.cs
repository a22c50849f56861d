/*
 * Draws one player's seat in a tile game: the hand, the claimed sets, the discard rows and a
 * sliding panel listing the tiles the hand waits on. Draw, discard and claim requests are not run
 * at once. They go into a queue, and a repeating 0.1 s poll runs at most one per tick, skipping
 * its turn while an animation has set actionPause. handCardValueList holds the tile values and
 * handCardList the matching tile objects; UpdateHandCard makes the objects match the values. The
 * Reset* methods rebuild the whole seat from server arrays, and the hand's gap and shift depend on
 * heapCardList, so they follow the order of calls.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.ERMJ;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.ERMJ
{    
    /// <summary>
    /// Subclasses can override _outCard, _operateCard and GetHandCardPos; every horizontal offset
    /// here is multiplied by direction so one layout can be mirrored.
    /// </summary>
    public abstract class SeatBase : UIBase
    {
        #region UI
        public Transform handHolder; // 手牌父物体
        public Transform heapHolder; // 碰杠牌父物体
        public Transform hisHolder; // 已出牌父物体
        public GameObject tingFlag; // 听牌提示
        public Transform tingStateBg; // 听牌列表背景
        public Button btnTingBg; // 听牌列表开关按钮
        public Transform ting_arrow; // 听牌面板箭头

        public GameObject double_Bg; //倍数背景
        public Text double_text; //具体倍数
        public HandCard handCard; // 手牌模板
        public HeapCard heapCard; // 碰杠牌模板
        public HisCard hisCard; // 已出牌模板
        public TingCard tingCard; // 听牌模板
        #endregion

        #region Tween配置
        /// <summary>
        /// Used as the length of each DealTween scale-and-fade.
        /// </summary>
        protected float tweenTimer = 0.12f; // 换牌动画时间
        protected float tweenInterval = 0.05f; // 发牌间隔
        /// <summary>
        /// A dealt tile starts this far off its slot on both x and y, e.g. (40, 40), and DealTween
        /// slides it back to zero offset.
        /// </summary>
        protected float tweenOffset = 40f; // 发牌偏移
        #endregion

        #region 自定义数据
        protected float handSizeX; // 手牌物体Rect宽度
        protected float handSizeY; // 手牌物体Rect高度
        protected float hisSizeX; // 已出牌物体Rect宽度
        protected float hisSizeY; // 已出牌物体Rect高度
        protected float heapSizeX; // 碰杠牌物体Rect宽度
        /// <summary>
        /// Extra gap that GetHandCardPos adds before the last hand slot when the hand is full
        /// enough.
        /// </summary>
        protected float lastHandCardSpace = 20; // 最后一张牌间隔
        protected float tingBgPosX; // 听牌背景原始位置Rect位置
        protected float tingBgPosY; // 听牌背景原始位置Rect位置
        protected bool isTingShow; // 听牌按钮是否开启
        /// <summary>
        /// Sign applied to every x offset, to the drawn tile's starting rotation and to the y of
        /// the second discard row; 1 lays out rightward, -1 mirrors it.
        /// </summary>
        protected int direction = 1; // 对象处于左右方向
        protected Vector2 handHolderOriginPos; // 手牌Holder初始位置
        #endregion

        #region  属性
        /// <summary>
        /// Set by _outCard to the discard tile it just created.
        /// </summary>
        protected HisCard newOutCard;
        /// <summary>
        /// After UpdateHandCard, entry i shows handCardValueList[i]; a freshly drawn tile is
        /// appended unsorted at the end until the next discard re-sorts it.
        /// </summary>
        public List<HandCard> handCardList; // 手牌列表
        /// <summary>
        /// Sorted tile values of the hand; tile objects are synced from this list, not the other
        /// way round.
        /// </summary>
        public List<int> handCardValueList; // 手牌列表
        public List<HisCard> hisCardList; // 已出牌牌列表
        public List<HeapCard> heapCardList; // 碰杠牌列表
        /// <summary>
        /// Pending seat actions; UpdateAction runs them in order, one per poll.
        /// </summary>
        protected Queue<Action> actionQ;
        /// <summary>
        /// While true, UpdateAction leaves the queue alone; each animating action sets it and
        /// clears it when its tween ends.
        /// </summary>
        protected bool actionPause; // 动作暂停
        #endregion

        /// <summary>
        /// Lists and queue are created here, before Start, so other code can fill them or enqueue
        /// actions before the first frame.
        /// </summary>
        public override void OnPreAwake()
        {
            base.OnPreAwake();
            handCardList = new List<HandCard>();
            handCardValueList = new List<int>();
            hisCardList = new List<HisCard>();
            heapCardList = new List<HeapCard>();
            actionQ = new Queue<Action>();
        }

        /// <summary>
        /// Tile sizes are read from the template RectTransforms; GetHandCardPos, GetHisCardPos and
        /// the heap layout all depend on them, so layout before Start gets zero sizes.
        /// </summary>
        protected void Start()
        {
            // 缓存基础数据
            handHolderOriginPos = handHolder.localPosition;
            handSizeX = handCard.GetComponent<RectTransform>().sizeDelta.x;
            handSizeY = handCard.GetComponent<RectTransform>().sizeDelta.y;
            hisSizeX = hisCard.GetComponent<RectTransform>().sizeDelta.x;
            hisSizeY = hisCard.GetComponent<RectTransform>().sizeDelta.y;
            heapSizeX = heapCard.GetComponent<RectTransform>().sizeDelta.x;
            // The panel's starting anchored position becomes its home, used by ShowTingCard and
            // CancelTingInfo.
            tingBgPosX = tingStateBg.GetComponent<RectTransform>().anchoredPosition.x;
            tingBgPosY = tingStateBg.GetComponent<RectTransform>().anchoredPosition.y;

            // 注册UI通知
            btnTingBg.onClick.AddListener(() =>
            {
                if (isTingShow)
                {
                    HideTingCard();
                }
                else
                {
                    ShowTingCard();
                }
            });

            // The poll is called by name every 0.1 s, so three queued actions with no pause need
            // about 0.3 s to all start.
            InvokeRepeating("UpdateAction", 0.1f, 0.1f);
        }

        /// <summary>
        /// New lists are assigned rather than cleared; actionQ and actionPause keep their current
        /// state.
        /// </summary>
        public void Reset()
        {
            // 重置数据
            handCardList = new List<HandCard>();
            handCardValueList = new List<int>();
            hisCardList = new List<HisCard>();
            heapCardList = new List<HeapCard>();

            // 清理槽上物体
            GameObjectUtils.DestroyAllChild(handHolder.gameObject, 1);
            GameObjectUtils.DestroyAllChild(heapHolder.gameObject, 1);
            GameObjectUtils.DestroyAllChild(hisHolder.gameObject, 1);

            // 初始化全局状态
            handHolder.localPosition = handHolderOriginPos;
            CancelTingInfo();
            tingFlag.SetActive(false);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Stops the poll so queued closures no longer run on this seat.
            CancelInvoke("UpdateAction");
        }

        private void UpdateAction()
        {
            // The dequeued action runs synchronously, so an action that starts an animation has
            // already set actionPause before the next tick.
            if (!actionPause && actionQ.Count > 0)
            {
                actionQ.Dequeue()();
            }
        }
        #region 动作
        /// <summary>
        /// 开局发牌
        /// </summary>
        public IEnumerator DealCard(List<int> cards, Action callBack)
        {
            actionPause = true;
            // 排序
            cards.Sort();
            // The caller's list, sorted in place, becomes the value list itself rather than a
            // copy.
            handCardValueList = cards;
            // 发牌
            for (int i = 0; i < cards.Count; i++)
            {
                // 生成牌
                var item = CreateHandCard(cards[i]);
                item.transform.localScale = Vector3.one * 0.5f;
                item.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                // GetHandCardPos already sees the full value count, so the last slot can get the
                // extra gap during the deal.
                item.transform.localPosition = GetHandCardPos(i) + Vector2.one * tweenOffset;
                DealTween(item.transform, GetHandCardPos(i));
                // 频率
                yield return new WaitForSeconds(tweenInterval);
            }
            yield return new WaitForEndOfFrame();
            actionPause = false;
            // 开始游戏
            if (callBack != null)
            {
                callBack();
            }
        }
        /// <summary>
        /// 外部摸牌接口
        /// </summary>
        public void DrawCard(int value, Action callBack = null)
        {
            actionQ.Enqueue(() =>
            {
                _drawCard(value);
                if (callBack != null)
                {
                    callBack();
                }
            });
        }

        /// <summary>
        /// 摸牌
        /// </summary>
        protected void _drawCard(int value)
        {
            actionPause = true;
            // 将手牌下滚
            MoveAllDown();
            // 生成牌并播放上升动画，插入手牌队列
            var item = Instantiate(handCard);
            // Appended unsorted, so the drawn tile sits in the last slot until the next discard.
            handCardValueList.Add(value);
            handCardList.Add(item);
            // Computed after the Add so index Count-1 is the new tile, which also makes it
            // eligible for the last-slot gap.
            var targetPos = GetHandCardPos(handCardValueList.Count - 1);
            // 调整位置层级旋转等
            item.transform.SetParent(handHolder);
            item.transform.localScale = Vector3.one;
            // Starts rotated a quarter turn and one tile height above its slot, then rotates to
            // zero and drops into place over 0.2 s.
            item.transform.localEulerAngles = new Vector3(0, 0, 90 * direction);
            item.transform.localPosition = targetPos + new Vector2(0f, handSizeY);
            item.gameObject.SetActive(true);
            item.SetSprite(value);
            // 插入动画
            item.transform.DORotate(Vector3.zero, 0.2f);
            item.transform.DOLocalMove(targetPos, 0.2f).OnComplete(() =>
            {
                actionPause = false;
            });
        }

        /// <summary>
        /// 外部出牌接口
        /// </summary>
        public void OutCard(int value)
        {
            actionQ.Enqueue(() =>
            {
                _outCard(value);
            });
        }

        /// <summary>
        /// 出牌
        /// </summary>
        public virtual void _outCard(int value)
        {
            // Cleared again by InsertCard once the hand has closed the gap; if no matching tile is
            // found it is cleared immediately and nothing else happens.
            actionPause = true;
            // 找到牌
            var outCard = GetOutCard(value);
            if (outCard == null)
            {
                Debug.LogError("out card error!");
                actionPause = false;
            }
            // 生成牌至已出牌队列
            var targetPos = hisHolder.position + new Vector3(hisCardList.Count * hisSizeX * direction, 0f, 0f);
            // 播放牌出牌动画
            if (outCard != null)
            {
                outCard.transform.DOMove(targetPos, 0.1f).OnComplete(() =>
                {
                    // 生成历史牌
                    newOutCard = CreateHisCard(value);
                    newOutCard.StartArrowEffect();
                    // 插入
                    InsertCard(outCard);
                    handCardValueList.Remove(outCard.value);
                    handCardList.Remove(outCard);
                    // 删除
                    GameObjectUtils.DestroySelf(outCard.gameObject, true);
                });
            }
        }

        /// <summary>
        /// 外部碰杠接口
        /// </summary>
        public void OperateCard(PBMeld meld)
        {
            actionQ.Enqueue(() =>
            {
                _operateCard(meld);
            });
        }

        /// <summary>
        /// 碰杠
        /// </summary>
        public virtual void _operateCard(PBMeld meld)
        {
            if (meld.meld_type == 3 && meld.sub_tye == 3)
            {
                // 改自己的碰牌
                foreach (var item in heapCardList)
                {
                    // Finds the first claimed set with meld_type 1 and the same tile and converts
                    // it in place; no new set or shift is made.
                    if (item.meld_type == 1 && item.card == meld.card)
                    {
                        item.ChgPengToGang();
                        break;
                    }
                }
            }
            else
            {
                // With heapSizeX 100 the first set shifts the hand 100 units; once two or more
                // sets already exist each new one shifts 120, sign set by direction.
                var moveWidth = heapSizeX + (heapCardList.Count > 1 ? 20 : 0);
                handHolder.transform.localPosition = handHolder.transform.localPosition + new Vector3(moveWidth, 0f, 0f) * direction;
                // 生成碰杠牌
                CreateHeapCard(meld);
            }
            // 删除手牌
            RemoveHandCard(meld);
            // 重刷手牌
            UpdateHandCard();
        }

        /// <summary>
        /// 进入动作队列
        /// </summary>
        public void EnterQueen(Action callBack)
        {
            actionQ.Enqueue(() =>
            {
                callBack();
            });
        }

        /// <summary>
        /// 将手牌下滚
        /// </summary>
        public void MoveAllDown()
        {
            if (handCardList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < handCardList.Count; i++)
            {
                handCardList[i].MoveDown();
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取指定牌
        /// </summary>
        HandCard GetOutCard(int value)
        {
            try
            {
                // Takes the first tile with that value; duplicate values are indistinguishable
                // here.
                var outCard = handCardList.FirstOrDefault(item => item.value == value);
                if (handCardList != null && handCardList.Count > 0 && outCard == null && value == handCardList[handCardList.Count - 1].value)
                {
                    outCard = handCardList[handCardList.Count - 1];
                }
                if (outCard == null)
                {
                    string log = "手牌列表没有：" + value + "牌\n";
                    // Logs the hand as values joined by "|", e.g. "5|7|9|", when the value is
                    // absent; the method then returns null.
                    log = handCardList.Aggregate(log, (current, card) => current + (card.value + "|"));
                    GameDebug.LogGreen(log);
                }
                return outCard;
            }
            catch (Exception)
            {
                // Any exception during the lookup, such as a null list, is replaced by a plain
                // Exception naming the value.
                throw new Exception(value + "card not find");
            }
        }
        
        /// <summary>
        /// 停止左侧出牌动画
        /// </summary>
        public void StopHisCardEffect()
        {
            // Stops the arrow on every discard, not just the newest.
            foreach (HisCard h in hisCardList)
            {
                h.StopArrowEffect();
            }
        }

        /// <summary>
        /// 显示双倍动画
        /// </summary>
        public void SetDoubleEffect(int id)
        {
            // Indexes that are too large are ignored.
            if (hisCardList.Count > id)
            {
                hisCardList[id].SetDouble();
            }
        }

        /// <summary>
        /// 插入牌
        /// </summary>
        protected void InsertCard(HandCard outCard)
        {
            var value = handCardList.IndexOf(outCard);
            // 插在了最后
            if (value == handCardList.Count - 1)
            {
                actionPause = false;
                return;
            }
            // 先不考虑插到中间，动画也是先全部往一个方向挪
            var last = handCardList[handCardList.Count - 1];
            var zero2last = handCardList.Count - 2;
            // The drawn tile already belongs at the end, so every tile after the discarded one
            // slides one slot left; unpausing waits the same 0.2 s as the slide.
            if (last.value >= handCardList[zero2last].value)
            {
                // 挪动动画
                for (int i = zero2last + 1; i > value; i--)
                { 
                    handCardList[i].transform.DOLocalMoveX(GetHandCardPos(i - 1, true).x, 0.2f);
                }
                vp_Timer.In(0.2f, () =>
                {
                    actionPause = false;
                });
                return;
            }
            // 需要插入，先找到索引
            int insertIndex = zero2last;
            for (int i = 0; i <= zero2last; i++)
            {
                if (handCardList[i].value > last.value)
                {
                    insertIndex = i;
                    break;
                }
            }
            // 如果插在了刚出的牌右侧，需要调整
            if (insertIndex > value)
            {
                insertIndex--;
            }
            // 挪动动画
            var dir = insertIndex < value ? 1 : -1;
            for (int i = insertIndex; i != value + dir; i += dir)
            {
                handCardList[i].transform.DOLocalMoveX(GetHandCardPos(i + dir, true).x, 0.2f);
            }
            // 插入动画
            Sequence sequence = DOTween.Sequence();
            // Lift by one tile height, slide, then drop: 0.4 s in all before the final resync and
            // unpause.
            sequence.Append(last.transform.DOLocalMoveY(handSizeY, 0.1f));
            sequence.Append(last.transform.DOLocalMoveX(GetHandCardPos(insertIndex, true).x, 0.2f));
            sequence.Append(last.transform.DOLocalMoveY(0f, 0.1f));
            sequence.OnComplete(() =>
            {
                UpdateHandCard();
                actionPause = false;
            });
        }

        /// <summary>
        /// 移除历史牌中的碰杠牌
        /// </summary>
        public void RemoveOperateHisCard()
        {
            // Destroys only the newest discard; an empty row is left unchanged.
            if (hisCardList.Count > 0)
            {
                var outIndex = hisCardList.Count - 1;
                GameObjectUtils.DestroySelf(hisCardList[outIndex].gameObject, true);
                hisCardList.RemoveAt(outIndex);
            }
        }

        /// <summary>
        /// 删除碰杠的手牌
        /// </summary>
        protected void RemoveHandCard(PBMeld meld)
        {
            // meld_type 2 removes the two partner values next to card. sub_tye 1 removes card+1
            // and card+2, 2 removes card-1 and card+1, and 3 removes card-2 and card-1; e.g. card
            // 5 with sub_tye 2 removes 4 and 6.
            if (meld.meld_type == 2)
            {
                handCardValueList.Remove(meld.card + ((1 - meld.sub_tye) == 0 ? 1 : (1 - meld.sub_tye)));
                handCardValueList.Remove(meld.card + ((3 - meld.sub_tye) == 0 ? -1 : (3 - meld.sub_tye)));
                return;
            }
            int removeCardNum = 2; // 删除个数,碰
            if (meld.meld_type == 3)
            {
                if (meld.sub_tye == 1) { removeCardNum = 3; } // 暗杠
                if (meld.sub_tye == 2) { removeCardNum = 4; } // 明杠
                if (meld.sub_tye == 3) { removeCardNum = 1; } // 补杠
            }
            // Each Remove drops one matching value; a value not in the hand is skipped silently.
            for (int j = 0; j < removeCardNum; j++)
            {
                handCardValueList.Remove(meld.card);
            }
        }

        /// <summary>
        /// 外部刷新手牌接口
        /// </summary>
        public void UpdateHandCard()
        {
            // Sorting first means slot i always gets the i-th smallest value.
            handCardValueList.Sort();
            var count = handCardList.Count;
            // 增加纸牌
            if (handCardValueList.Count > handCardList.Count)
            {
                // Existing objects are reused with new sprites, and only the surplus values get
                // new objects.
                for (int i = 0; i < handCardValueList.Count; i++)
                {
                    if (i >= count)
                    {
                        CreateHandCard(handCardValueList[i]);
                    }
                    else
                    {
                        handCardList[i].SetSprite(handCardValueList[i]);
                    }
                }
            }
            // 减少纸牌
            else
            {
                // Walks backward so RemoveAt does not shift unvisited entries; e.g. 14 objects and
                // 11 values destroys indices 13, 12 and 11.
                for (int i = count - 1; i >= 0; i--)
                {
                    if (i >= handCardValueList.Count)
                    {
                        GameObjectUtils.DestroySelf(handCardList[i].gameObject, true);
                        handCardList.RemoveAt(i);
                    }   
                    else
                    {
                        handCardList[i].SetSprite(handCardValueList[i]);
                    }
                }
            }
            // Every tile is snapped to its slot without animation, and its raised flag is cleared.
            for (int i = 0; i < handCardList.Count; i++)
            {
                handCardList[i].transform.localPosition = GetHandCardPos(i);
                handCardList[i].isUp = false;
            }
        }

        /// <summary>
        /// 隐藏听牌提示
        /// </summary>
        protected void HideTingCard()
        {
            // The button stays disabled for the whole 0.2 s tween so repeated clicks cannot
            // overlap.
            btnTingBg.interactable = false;
            isTingShow = false;
            // 逻辑动画
            float startX = btnTingBg.transform.GetComponent<RectTransform>().anchoredPosition.x;
            float endX = tingStateBg.GetComponent<RectTransform>().anchoredPosition.x;
            float distance = endX - startX;
            var tween = DOTween.To(() => startX, (x) => startX = x, endX, 0.2f);
            tween.OnUpdate(() =>
            {
                btnTingBg.GetComponent<RectTransform>().anchoredPosition = new Vector3(startX, tingBgPosY);
                tingStateBg.GetComponent<RectTransform>().anchoredPosition = new Vector3(startX + distance, tingBgPosY);
            }).OnComplete(() =>
            {
                btnTingBg.interactable = true;
                // The panel is hidden only after the slide, and the arrow is flipped to point the
                // other way.
                tingStateBg.gameObject.SetActive(false);
                ting_arrow.localEulerAngles = new Vector3(0, 180, 0);
            });
        }

        /// <summary>
        /// 显示听牌提示
        /// </summary>
        protected void ShowTingCard()
        {
            btnTingBg.interactable = false;
            isTingShow = true;
            // Activated before the slide so it is visible while moving back to its home x.
            tingStateBg.gameObject.SetActive(true);
            // 逻辑动画
            float startX = tingStateBg.GetComponent<RectTransform>().anchoredPosition.x;
            float endX = tingBgPosX;
            float distance = endX - startX;
            var tween = DOTween.To(() => startX, (x) => startX = x, endX, 0.2f);
            tween.OnUpdate(() =>
            {
                // The button keeps the starting distance from the panel as both slide together.
                btnTingBg.GetComponent<RectTransform>().anchoredPosition = new Vector2(startX + distance, tingBgPosY);
                tingStateBg.GetComponent<RectTransform>().anchoredPosition = new Vector3(startX, tingBgPosY);
            }).OnComplete(() =>
            {
                ting_arrow.localEulerAngles = new Vector3(0, 0, 0);
                btnTingBg.interactable = true;
            });
        }

        /// <summary>
        /// 更新听牌信息
        /// </summary>
        public void UpdateTingInfo(PBPairInt[] infos)
        {
            // 移除之前听牌信息
            GameObjectUtils.DestroyAllChild(tingStateBg.gameObject, 1);

            // 生成听牌信息
            isTingShow = true;
            tingStateBg.gameObject.SetActive(true);
            btnTingBg.gameObject.SetActive(true);

            for (var i = 0; i < infos.Length; i++)
            {
                // key is the waited tile value; its remaining count comes from the game panel at
                // build time.
                var remainCount = GameSingle<GameManager>.Instance.gamePanel.GetRemainCard(infos[i].key);
                var item = Instantiate(tingCard);
                item.transform.SetParent(tingStateBg);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.gameObject.SetActive(true);
                item.Init(infos[i].key, infos[i].value, remainCount);
            }
            // The button sits left of the panel by 78 units per entry plus 48; three entries put
            // it 282 units left.
            btnTingBg.transform.localPosition = tingStateBg.localPosition - new Vector3((78 * infos.Length + 48), 0);
        }

        /// <summary>
        /// 刷新听牌信息，仅仅刷新张数
        /// </summary>
        public void UpdateTingInfo()
        {
            // Starts at child index 1, skipping the first child of the panel, and only refreshes
            // the remaining counts.
            for (var i = 1; i < tingStateBg.childCount; i++)
            {
                var tingCard = tingStateBg.GetChild(i).GetComponent<TingCard>();
                var remainCount = GameSingle<GameManager>.Instance.gamePanel.GetRemainCard(tingCard.value);
                tingCard.ChangeZhang(remainCount);
            }
        }

        /// <summary>
        /// 取消听牌信息
        /// </summary>
        public void CancelTingInfo()
        {
            // Hides the panel and button and returns both to the panel's home position, so a later
            // ShowTingCard starts from a known place.
            isTingShow = false;
            tingStateBg.gameObject.SetActive(false);
            btnTingBg.gameObject.SetActive(false);
            //添加对回放倒退的中断
            double_Bg.SetActive(false);
            GameObjectUtils.DestroyAllChild(tingStateBg.gameObject, 1);
            ting_arrow.localEulerAngles = Vector3.zero;
            tingStateBg.GetComponent<RectTransform>().anchoredPosition = new Vector2(tingBgPosX, tingBgPosY);
            btnTingBg.GetComponent<RectTransform>().anchoredPosition = new Vector2(tingBgPosX, tingBgPosY);
            MoveAllDown();
        }

        /// <summary>
        /// 设置倍数
        /// </summary>
        public void SetMultiple(int n)
        {
            // A multiplier of 1 hides the badge and skips the count refresh.
            if (n == 1)
            {
                double_Bg.SetActive(false);
                return;
            }
            double_Bg.SetActive(true);
            // E.g. n 2 shows "X2", then the panel's remaining counts are refreshed.
            double_text.text = "X" + n;

            UpdateTingInfo();
        }

        /// <summary>
        /// 生成历史牌
        /// </summary>
        protected HisCard CreateHisCard(int value)
        {
            var item = Instantiate(hisCard);
            item.transform.SetParent(hisHolder);

            item.transform.localScale = Vector3.one;
            // Positioned before the Add, so the new tile takes index equal to the old count.
            item.transform.localPosition = GetHisCardPos();
            item.gameObject.SetActive(true);
            item.SetSprite(value);
            hisCardList.Add(item);

            return item;
        }

        /// <summary>
        /// 获取历史牌位置
        /// </summary>
        private Vector2 GetHisCardPos()
        {
            float x;
            float y;

            x = hisCardList.Count ;
            y = 0;

            // 坐标ListView没有统一处理
            if (hisCardList.Count >= 15)
            {
                x = hisCardList.Count - 15;
                y = hisSizeY * direction;
            }

            return new Vector3(x * hisSizeX * direction, y);
        }
        

        /// <summary>
        /// 生成碰杠牌
        /// </summary>
        protected HeapCard CreateHeapCard(PBMeld meld, bool isReset = false)
        {
            var item = Instantiate(heapCard);
            item.transform.SetParent(heapHolder);

            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(heapCardList.Count * (heapSizeX + 20f) * direction, 0f, 0f);
            item.gameObject.SetActive(true);
            item.ShowOperate(meld, isReset);
            heapCardList.Add(item);

            return item;
        }

        /// <summary>
        /// 生成手牌
        /// </summary>
        protected HandCard CreateHandCard(int value)
        {
            var item = Instantiate(handCard);
            item.transform.SetParent(handHolder);

            item.transform.localScale = Vector3.one;
            item.gameObject.SetActive(true);
            item.SetSprite(value);
            handCardList.Add(item);

            return item;
        }

        /// <summary>
        /// 手牌出现动画
        /// </summary>
        protected Tween DealTween(Transform tr, Vector2 origin)
        {
            float value = 0;
            float endValue = 1f;
            var tween = DOTween.To(() => value, (x) => value = x, endValue, tweenTimer);
            tween.OnUpdate(() =>
            {
                tr.localScale = Vector3.one * value;
                tr.GetComponent<Image>().color = new Color(1, 1, 1, value);
                tr.localPosition = origin + Vector2.one * (1 - value) * tweenOffset;
            }).SetEase(Ease.Linear);
            return tween;
        }

        /// <summary>
        /// 获取手牌i位置
        /// </summary>
        protected virtual Vector2 GetHandCardPos(int i, bool noSapce = false)
        {
            Vector2 ret = new Vector2(i * handSizeX * direction, 0);
            // Counts each claimed set as three tiles; e.g. one set and 11 values totals 14 and
            // turns the gap on, while 13 values with no sets does not.
            bool hardSpace = (heapCardList.Count * 3 + handCardValueList.Count >= 14) ? true : false; // 手牌数量剩余13张或者听牌状态特殊处理间隔
            if (!noSapce && hardSpace)
            {
                // Only the last slot, or any slot past it, gets the gap; with handSizeX 80 and 11
                // values, i 10 lands at 820 instead of 800.
                if (i >= handCardValueList.Count - 1)
                {
                    ret += new Vector2(lastHandCardSpace * direction, 0);
                }
            }
            return ret;
        }
        #endregion

        #region 逻辑重制  断线重连
        /// <summary>
        /// 重置手牌
        /// </summary>
        /// <param name="handCards">Hand cards.</param>
        public void ResetHandCard(int[] handCards)
        {
            if (handCards == null)
            {
                return;
            }

            // 碰杠数量 其实就是将牌组移动距离
            foreach (var item in heapCardList)
            {
                float moveWidth = heapSizeX + (heapCardList.Count > 1 ? 20 : 0);
                handHolder.transform.localPosition = handHolder.transform.localPosition + new Vector3(moveWidth, 0f, 0f) * direction;
            }
            // 重置手牌
            handCardValueList = handCards.toList();
            // Rebuilds the tile objects from the new values and places them.
            UpdateHandCard();
        }

        /// <summary>
        /// 重置出牌列表
        /// </summary>
        /// <param name="outCards">Out cards.</param>
        public void ResetHisCard(int[] outCards, bool isLast)
        {
            if (outCards == null)
            {
                return;
            }
            if (hisCardList.Count > 1)
            {
                hisCardList[hisCardList.Count - 1].StopArrowEffect();
            }
            // 重置弃牌
            if (outCards.Length > hisCardList.Count)
            {
                for (int i = 0; i < outCards.Length; i++)
                {
                    if (i >= hisCardList.Count)
                    {
                        CreateHisCard(outCards[i]);
                    }
                    else
                    {
                        hisCardList[i].SetSprite(outCards[i]);
                    }
                }
            }
            else
            {
                for (int i = hisCardList.Count - 1; i >= 0; i--)
                {
                    if (i >= outCards.Length)
                    {
                        GameObjectUtils.DestroySelf(hisCardList[i].gameObject, true);
                        hisCardList.RemoveAt(i);
                    }
                    else
                    {
                        hisCardList[i].SetSprite(outCards[i]);
                    }
                }
            }

            // Only the newest discard gets the arrow.
            if (isLast)
            {
                hisCardList[hisCardList.Count - 1].StartArrowEffect();
            }
        }

        /// <summary>
        /// 重置碰杠列表
        /// </summary>
        /// <param name="melds">Melds.</param>
        public void ResetHeapCard(PBMeld[] melds)
        {
            if (melds == null)
            {
                return;
            }
            // 删除原有碰杠
            GameObjectUtils.DestroyAllChild(heapHolder.gameObject, 1);
            // 重刷碰杠
            for (int i = 0; i < melds.Length; i++)
            {
                CreateHeapCard(melds[i], true);
            }
        }
        /// <summary>
        /// 重置听牌状态
        /// </summary>
        /// <param name="isTing">If set to <c>true</c> is ting.</param>
        /// <param name="infos">Ting info.</param>
        public void ResetTing(bool isTing, PBPairInt[] infos)
        {
            tingFlag.SetActive(isTing);
            if (isTing)
            {
                // 生成
                if (infos == null)
                {
                    return;
                }
                UpdateTingInfo(infos);
            }
        }
        #endregion
    }
}
