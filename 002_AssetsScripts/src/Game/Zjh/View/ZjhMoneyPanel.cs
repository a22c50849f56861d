/*
 * Shows the chips thrown onto the table, a countdown ring for each seat, the head state of each
 * seat and the compare-cards selection mask, all driven by events from GameLogicMananger.
 * Listeners are registered in OnStart and removed in OnRemove, and each handler casts the event's
 * mData to the payload type it expects. Chips are loaded by tier, parented to the panel and
 * tracked in MoneyList. They fly from a seat node to a random spot on the table, and later either
 * fly to one seat and are destroyed, or are destroyed at once. While compare mode is on, clicking
 * a seat's timer image sends a compare request for the player seated there.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.Zjh.Common;
using Assets.Scripts.Game.Zjh.Mananger;
using Assets.Scripts.NetWork.SDModel;
using DG.Tweening;
using foundation;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Zjh.View
{
    public class ZjhMoneyPanel : NBasePanel
    {
        /// <summary>
        /// UI上的每个发射金币的坐标
        /// </summary>
        public GameObject[] NodeMoney;
        /// <summary>
        /// 一个位置山生成的金币
        /// </summary>
        public List<GameObject> MoneyList;
        /// <summary>
        /// 倒计时
        /// </summary>
        public Image[] NodeImagesTimer;

        /// <summary>
        /// 每个头像上的状态
        /// </summary>
        public ZjhHeadState[] MyZjhHeadState;

        /// <summary>
        /// 遮罩控制比牌事件
        /// </summary>
        public GameObject MaskGameObject;

        /// <summary>
        /// Effect objects made for each other non-watching seat while compare mode is on; they are
        /// rebuilt each time the mode turns on and destroyed when it turns off.
        /// </summary>
        List<GameObject> _txList;
        protected override void OnAwake()
        {
            base.OnAwake();
            // Empties every ring before any timer is started.
            InitPanel();
        }
        protected override void OnStart()
        {

            // Each registration here has a matching removal in OnRemove; without it the handlers
            // would still be called after the panel is removed.
            GameLogicMananger.Instance.addEventListener(EventEnum.SetMoneyOutPos.ToString(), BackSetMoneyOutPos);

            GameLogicMananger.Instance.addEventListener(EventEnum.SetClearAllMoney.ToString(), BackSetClearAllMoney);

            GameLogicMananger.Instance.addEventListener(EventEnum.SetZjhHeadState.ToString(), BackSetZjhHeadState);

            GameLogicMananger.Instance.addEventListener(EventEnum.SetBiPaiState.ToString(), BackSetBiPaiState);

            foreach (var item in NodeImagesTimer)
            {
                // The click handler parses the clicked image object's name as a view seat index,
                // so these objects must be named with integers.
                UGUIEventTriggerListener.Get(item.gameObject).onClick += OnNodeImagesTimer;
            }
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }
        protected override void OnRemove()
        {
            GameLogicMananger.Instance.removeEventListener(EventEnum.SetMoneyOutPos.ToString(), BackSetMoneyOutPos);
            GameLogicMananger.Instance.removeEventListener(EventEnum.SetClearAllMoney.ToString(), BackSetClearAllMoney);
            GameLogicMananger.Instance.removeEventListener(EventEnum.SetZjhHeadState.ToString(), BackSetZjhHeadState);
            GameLogicMananger.Instance.removeEventListener(EventEnum.SetBiPaiState.ToString(), BackSetBiPaiState);
        }


        void BackSetMoneyOutPos(EventX obj)
        {
            PlayerSetMoneyData setMoneyData = (PlayerSetMoneyData)obj.mData;
            // The lowest tier is ignored here, so no chip is thrown for it through this event.
            if (setMoneyData.Type == MoneyTppe.Money) return;
            ThrowMoneey(setMoneyData.Position, setMoneyData.Type, setMoneyData.IsSend);
        }
        void BackSetClearAllMoney(EventX obj)
        {
            // mData must be a boxed int; an index past the last seat node makes AllMoneyEat
            // destroy every chip without animation.
            int ClearType = (int)obj.mData;
            PlayerAllMoneyEat(ClearType);
        }
        void BackSetZjhHeadState(EventX obj)
        {
            MostHeadState MostHeadState = (MostHeadState)obj.mData;
            // OutPos indexes MyZjhHeadState directly, so it must be a valid view seat.
            MyZjhHeadState[MostHeadState.OutPos].SetHeadState(MostHeadState.MyHeadState);
        }

        /// <summary>
        /// 向桌面发射金额的方法
        /// </summary>
        /// <param name="pos">坐标 0到4的坐标，座子UI正方向顺时针 </param>
        /// <param name="type">什么档次的金币</param>
        /// <param name="send">true 发射  false 不发射</param>
        public void ThrowMoneey(int pos, MoneyTppe type, bool send = true)
        {
            var item = AddMoneyPrefabs(type);
            // A null result means the prefab failed to load, and nothing is placed.
            if (item == null)
            {
                return;
            }
            SetPostion(item, pos);
            SendMoneyToTable(item, send);
        }

        /// <summary>
        /// 预置
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        GameObject AddMoneyPrefabs(MoneyTppe type)
        {
            GameObject item = null;

            switch (type)
            {
                case MoneyTppe.Money:
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem0");
                    break;
                case MoneyTppe.Money1:
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem1");
                    break;
                case MoneyTppe.Money2:
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem2");
                    break;
                case MoneyTppe.Money5:
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem5");
                    break;
                case MoneyTppe.Money10:
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem10");
                    break;
                case MoneyTppe.Money20:
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem20");
                    break;
                case MoneyTppe.Money50:
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem50");
                    break;
                case MoneyTppe.Money100:
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem100");
                    break;
                case MoneyTppe.Money200:
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem200");
                    break;
                default:
                    // Fallback for an unlisted tier: the enum value is halved by integer division,
                    // so a value of 40 would load "MoneyItem20", and an error is logged.
                    item = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/MoneyItem" + (int)type / 2);
                    GameDebug.LogError("无这种类型金币: " + (int)type + " 經過處理為: " + (int)type / 2);
                    break;
            }
            if (item == null)
            {
                return null;
            }
            var temgameobajgec = UnityEngine.Object.Instantiate(item);
            // Parenting to this panel makes the localPosition set in SendMoneyToTable relative to
            // the panel.
            temgameobajgec.transform.SetParent(transform);

            NuiTool.InitPrefabs(temgameobajgec);
            // Tracking the chip here lets AllMoneyEat collect or destroy it later.
            MoneyList.Add(temgameobajgec);
            return temgameobajgec;
        }
        /// <summary>
        /// 通俗的讲吃金币
        /// </summary>
        /// <param name="pos"></param>
        public void PlayerAllMoneyEat(int pos)
        {
            this.StartCoroutine(AllMoneyEat(pos));
        }

        /// <summary>
        /// 清除所有的计时器
        /// </summary>
        public void RemoveLastPosTimer()
        {
            // The loop runs over NodeMoney but also indexes NodeImagesTimer, so both arrays must
            // be at least the same length.
            for (var i = 0; i < NodeMoney.Length; i++)
            {
                GameObject timerLiazi = NodeImagesTimer[i].transform.GetChild(0).gameObject;
                timerLiazi.SetActive(false);
                // Stops the marker's chain of tweens so an older countdown cannot move it again.
                timerLiazi.transform.DOKill();
                var temp = NodeMoney[i].GetComponent<ZjhTimer>();
                NodeImagesTimer[i].fillAmount = 0;
                if (temp != null)
                {
                    // Removing the ZjhTimer stops its callbacks from changing the fill or firing a
                    // completion.
                    Destroy(temp);
                }
            }
        }

        public void SetOutPosTimer(int outPos, Action completed, float nowTime = 10)
        {
            {
                // Clearing every seat first keeps only one countdown running.
                RemoveLastPosTimer();
                float maxTimer = nowTime;
                GameObject timerLiazi = NodeImagesTimer[outPos].transform.GetChild(0).gameObject;
                timerLiazi.SetActive(true);
                timerLiazi.transform.localPosition = new Vector3(0, 50, 0);
                // The marker travels a 100-unit square around the ring, starting at the top
                // middle: an eighth of the time to the top-right corner, a quarter down each side,
                // then an eighth back. With nowTime 10 the legs take 1.25, 2.5, 2.5, 2.5 and 1.25
                // seconds, so the whole trip lasts nowTime.
                var tweener = timerLiazi.transform.DOLocalMove(new Vector3(50, 50, 0), maxTimer / 8);
                tweener.SetEase(Ease.Linear);
                // tweener is reassigned in each callback, so the captured variable always holds
                // the current leg, which is what the expiry handler kills.
                tweener.onComplete = () =>
                {
                    tweener = timerLiazi.transform.DOLocalMove(new Vector3(50, -50, 0), maxTimer / 4);
                    tweener.SetEase(Ease.Linear);
                    tweener.onComplete = () =>
                    {
                        tweener = timerLiazi.transform.DOLocalMove(new Vector3(-50, -50, 0), maxTimer / 4);
                        tweener.SetEase(Ease.Linear);
                        tweener.onComplete = () =>
                        {
                            tweener = timerLiazi.transform.DOLocalMove(new Vector3(-50, 50, 0), maxTimer / 4);
                            tweener.SetEase(Ease.Linear);
                            tweener.onComplete = () => { tweener = timerLiazi.transform.DOLocalMove(new Vector3(0, 50, 0), maxTimer / 8); };
                        };
                    };
                };
                // The ring starts full and is then set to timer.Timer / maxTimer on each update;
                // Timer 4 with maxTimer 10 gives a fill of 0.4.
                NodeImagesTimer[outPos].fillAmount = 1;
                ZjhTimer timer = NodeMoney[outPos].AddComponent<ZjhTimer>();
                timer.InitTimer(maxTimer, () =>
                {
                    var value = timer.Timer / maxTimer;
                    NodeImagesTimer[outPos].fillAmount = value;
                }, () =>
                {
                    // On expiry the marker is stopped and hidden before the optional completed
                    // callback runs.
                    tweener.Kill();
                    timerLiazi.SetActive(false);
                    if (completed != null) completed();
                });
            }
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="item"></param>
        /// <param name="pos"></param>
        void SetPostion(GameObject item, int pos)
        {
            // Only the upper bound is checked; pos equal to or above NodeMoney.Length throws here.
            if (pos > NodeMoney.Length - 1) throw new Exception("发射金币坐标越界");
            item.transform.position = NodeMoney[pos].transform.position;
        }
        /// <summary>
        /// 缓慢飞散的效果
        /// </summary>
        /// <param name="item"></param>
        void SendMoneyToTable(GameObject item, bool send = true)
        {
            // The target is a random local point with x between -170 and 190, y between -40 and
            // 200, and z 0.
            Vector3 newPos = new Vector3(UnityEngine.Random.Range(-170f, 190f), UnityEngine.Random.Range(200f, -40f));
            if (send)
            {
                // With send true the chip glides there over 0.3 seconds; otherwise it is placed at
                // once.
                item.transform.DOLocalMove(newPos, 0.3f);
            }
            else
            {
                item.transform.localPosition = newPos;
            }
        }

        //吃金币的效果
        private IEnumerator AllMoneyEat(int pos)
        {
            // An index past the last seat node means the chips are removed at once with no flight.
            if (pos > NodeMoney.Length - 1)
            {
                foreach (var item in MoneyList)
                {
                    Destroy(item);
                }
                MoneyList.Clear();
                yield break;
            }
            Vector3 iTargetPos = NodeMoney[pos].transform.position;
            for (int i = 0; i < MoneyList.Count; i++)
            {
                // Each chip flies to the seat for 0.3 seconds and is destroyed when the flight
                // ends. Starts are staggered by 0.015 seconds, so all 20 chips of a 20-chip pot
                // are launched after about 0.3 seconds.
                MoneyList[i].transform.DOMove(iTargetPos, 0.3F);
                Destroy(MoneyList[i], 0.3F);
                yield return new WaitForSeconds(0.015f);
                // Range(1, 4) on ints yields 1, 2 or 3, so the first argument is true about one
                // time in three.
                GameSingle<ZjhAudioMananger>.Instance.ZjhAudio(UnityEngine.Random.Range(1, 4) == 1, ZjhAudioEnum.JinBiFly);
            }
            // The list is cleared only after every chip has been launched; the objects destroy
            // themselves through the delayed Destroy calls.
            MoneyList.Clear();
        }

        void InitPanel()
        {
            for (var i = 0; i < NodeImagesTimer.Length; i++)
            {
                NodeImagesTimer[i].fillAmount = 0;
            }
        }

        private void BackSetBiPaiState(EventX obj)
        {
            // mData must be a boxed bool; the mask is shown while it is true.
            bool state = (bool)obj.mData;
            MaskGameObject.SetActive(state);
            if (state)
            {
                if (_txList != null)
                {
                    // Effects from an earlier true event are destroyed first, so repeated events
                    // do not stack them.
                    for (int i = 0; i < _txList.Count; i++)
                    {
                        Destroy(_txList[i]);
                    }
                    _txList.Clear();
                }
                _txList = new List<GameObject>();
                List<PlayerBase> temp = GameSingle<GameMananger>.Instance.MyRoleInfo;
                var zjhPlayerPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel));
                for (int i = 0; i < temp.Count; i++)
                {
                    // Converts each player's chair number into a view seat relative to the local
                    // player's station; seat 0 is skipped, so only the other seated, non-watching
                    // players get an effect.
                    int now = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate(temp[i].station, GameSingle<GameMananger>.Instance.MyStation);
                    if (!zjhPlayerPanel.GetPlayerItem(now).IsWatch)
                    {
                        if (now == 0) continue;
                        var item = NodeMoney[now];
                        // The effect is created from the seat's node transform and kept for later
                        // destruction.
                        var txGameObject = ADDMoneyAmt.Instance.PlayAmt(item.transform);
                        _txList.Add(txGameObject);
                    }
                }
            }
            else
            {
                if (_txList != null)
                {
                    for (int i = 0; i < _txList.Count; i++)
                    {
                        Destroy(_txList[i]);
                    }
                    _txList.Clear();
                }
            }
        }

        private void OnNodeImagesTimer(GameObject obj)
        {
            if (GameSingle<GameMananger>.Instance.IsBiPaiState)
            {
                // Compare requests are only sent in compare mode, and int.Parse throws if the
                // object's name is not an integer.
                int outpos = int.Parse(obj.name);
                var info = GameSingle<GameMananger>.Instance.GetPlayerAtViewPos(outpos);
                var zjhPlayerPanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZjhPlayerPanel>(typeof(ZjhPlayerPanel));
                // A seat with no player ends the click without doing anything.
                if (info == null) return;
                int now = GameSingle<GameLogicMananger>.Instance.ChairNoToNewCoordinate(info.station, GameSingle<GameMananger>.Instance.MyStation);
                if (info != null && !zjhPlayerPanel.GetPlayerItem(now).IsWatch)
                {
                    // Compare mode is turned off before the request is sent, carrying key 3 and
                    // the target player's station.
                    GameSingle<GameLogicMananger>.Instance.SetBiPaiState(false);
                    GameSingle<GameMananger>.Instance.SendOptRq(new ZjhPBPairInt() { key = 3, value = info.station });
                    GameDebug.LogGame("向： " + info + " 位置发起比牌");
                }
            }
        }
    }
}
