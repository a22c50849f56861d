/*
 * Drives the player seats around a betting table and the chips that fly between those seats and
 * the bet areas. Seats 0–5 show listed players, seat 6 stands for every unlisted bettor, and seat
 * 7 is the local player. Room-info and settlement events rebuild the roleId-to-seat map, and bet
 * events read that map to choose the seat a chip starts from. Spawned chips go into the manager's
 * shared m_ChipItemList, which settlement drains back toward the seats while the marker copies are
 * destroyed. The map is created in OnStart, so the handlers that read it rely on OnStart having
 * run first.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.LHDAndHH.HH;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Tools;
using DG.Tweening;
using foundation;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDPlayer
{
    public class LHDPlayerPanel : NBasePanel
    {
        /// <summary>
        /// Indexed 0–5 for listed players, 6 for everyone else and 7 for the local player; the code
        /// reads index 7 directly, so the array needs at least eight entries.
        /// </summary>
        public LHDPlayerInfo[] m_LHDPlayerInfo;
        public GameObject Null_obj;
        public GameObject Recharge;
        public GameObject PlayerMinInfiPanel;
        public GameObject AddMoneyAmt;
        /// <summary>
        /// Maps a player's roleId (the Userid on chips) to seat 0–5. SetPlayerInfi rebuilds it from
        /// scratch, and a user missing from it bets from seat 6.
        /// </summary>
        private Dictionary<long, int> m_PosAndRoleId;
        public Image XingXing;
        public Image LongThis;
        public Image HuThis;
        public Image HeThis;
        public Transform ChipPrent;
        /// <summary>
        /// Duration in seconds of the DOMove that carries a marker copy to its bet area.
        /// </summary>
        public float XingXingSpeed = 0.7f;

        //金额文本列表
        public List<Text> ChipMoneyText = new List<Text>();
        public List<Text> H_ChipMoneyText = new List<Text>();
        public Image HeiThis;
        public Image HongThis;

        public Image XingYunThis;

        /// <summary>
        /// Holds one marker copy per region key, so a region gets only one marker until
        /// Clone_Xingxing_Dic clears them at settlement.
        /// </summary>
        public Dictionary<int, Image> Xingxing_Dic = new Dictionary<int, Image>();
        public GameObject SumPrent;
        public GameObject ReBetBtn;
        int dataaaa;

        protected override void OnStart()
        {
            SetPlayPos();
            // The template marker stays hidden; MoveXingXing only shows it for the moment it takes
            // to clone it.
            XingXing.gameObject.SetActive(false);
            m_PosAndRoleId = new Dictionary<long, int>();
            UGUIEventTriggerListener.Get(Recharge).onClick += OnClickRecharge;
        }
        protected override void OnInit()
        {
            GameSingle<LHDManger>.Instance.addEventListener("RefreshPlayer", OnRefreshPlayer);
            GameSingle<LHDManger>.Instance.addEventListener("RefreshHistroyScrollData", OnRefreshHistroyScrollData);
            GameSingle<LHDManger>.Instance.addEventListener("RefreshPlayerIsWin", SettlementPlayer);
            GameSingle<LHDManger>.Instance.addEventListener("RefreshSynchronizationUser", SynchronizationUser);
            GameSingle<LHDManger>.Instance.addEventListener("BetsEvent", OnBetsEvent);
            GameSingle<LHDManger>.Instance.addEventListener("RefreshLongHuColliding", OnRefreshLongHuColliding);
        }
        protected override void OnRemove()
        {

        }
        /// <summary>
        /// 适配IPHONEX
        /// </summary>
        private void SetPlayPos()
        {
            // On IphoneX resolution each seat keeps its y and gets an absolute x. Odd indices
            // other than 7, plus index 6, go to -100 and the rest go to +100. For example, seat 3
            // goes to -100 and seat 7 goes to +100.
            if (DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                for (int i = 0; i < m_LHDPlayerInfo.Length; i++)
                {
                    if ((i != 7 && i % 2 == 1) || (i == 6))
                    {
                        m_LHDPlayerInfo[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100f, m_LHDPlayerInfo[i].transform.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                    else
                    {
                        m_LHDPlayerInfo[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(100, m_LHDPlayerInfo[i].transform.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                }
            }
        }
        private void OnClickRecharge(GameObject obj)
        {
            GameSingle<LHDManger>.Instance.OpenPanel(LHDType.ChongZhi);
        }
        /// <summary>
        /// On the colliding event, every seat clears its own chips through ChipClear.
        /// </summary>
        private void OnRefreshLongHuColliding(EventX x)
        {
            foreach (var item in m_LHDPlayerInfo)
            {
                item.ChipClear();
            }
        }
        /// <summary>
        /// 获取路由位置
        /// </summary>
        /// <param name="_ChipData"></param>
        /// <param name="_prent"></param>
        /// <param name="_pos"></param>
        private void GetPosPrent(ChipData _ChipData, ref LHDPlayerInfo _LHDPlayerInfo, ref Transform _prent, ref int _pos)
        {
            //查找是否在映射表中
            if (m_PosAndRoleId.ContainsKey(_ChipData.Userid))
            {
                // A listed player bets from the seat the map gives.
                _pos = m_PosAndRoleId[_ChipData.Userid];
                _LHDPlayerInfo = m_LHDPlayerInfo[_pos];
                //如果相同这显示飞飞飞飞飞
                if (_ChipData.Userid == m_LHDPlayerInfo[1].UserID)
                {
                    // The bettor in seat 1 also sends a marker to the bet region. OnBetsEvent
                    // repeats this check, but MoveXingXing skips a region already in Xingxing_Dic,
                    // so the second call adds nothing.
                    MoveXingXing(_ChipData.Region);
                }
            }
            else
            {
                // An unlisted user falls back to the shared seat 6.
                _pos = 6;
                _LHDPlayerInfo = m_LHDPlayerInfo[_pos];
            }
            //如果为自己则飞飞飞飞飞飞
            if (_ChipData.Userid == m_LHDPlayerInfo[7].UserID)
            {
                // This check runs after the map lookup, so the local player always resolves to
                // seat 7 even if its id is also in the map.
                _pos = 7;
                _LHDPlayerInfo = m_LHDPlayerInfo[_pos];
            }
            // Chips start from the chosen seat's transform.
            _prent = _LHDPlayerInfo.transform;
        }

        /// <summary>
        /// 实例化筹码
        /// </summary>
        /// <param name="_ChipData">数据</param>
        /// <param name="_pos">人物位置</param>
        /// <param name="_prent">父类</param>
        private void InstanceChip(ChipData _ChipData, int _pos, Transform _prent)
        {
            // The pool key is built from Amount; for example, Amount 100 gives
            // "Common/Chip/Prefab/Chip_100". The chip is parented under ChipPrent instead of under
            // the seat.
            GameObject item = GameSingle<GamePoolManager>.Instance.GetPool("Common/Chip/Prefab/Chip_" + _ChipData.Amount, _prent.localPosition, this.ChipPrent.transform);
            if (null == item)
            {
                Debug.LogError("找不到预设筹码id：" + _ChipData.Chipid);
                return;
            }
            item.transform.localScale = Vector3.one * 0.6f;
            // The world position overrides the local position passed to the pool, so the chip
            // starts exactly on the seat.
            item.transform.position = _prent.position;
            ChipItem chipItem = item.GetComponent<ChipItem>();
            if (null == chipItem)
            {
                chipItem = item.gameObject.AddComponent<ChipItem>();
            }
            // The target is the region's bet-area position plus a random offset. The region number
            // both indexes BetsRegion and is cast to ChipType.
            chipItem.Animation_Bets(GameSingle<LHDManger>.Instance.Lhdpanel.BetsRegion[_ChipData.Region].transform.position + GetRandomPos((ChipType)_ChipData.Region), _ChipData.IsReconnect);
            // The face value comes from ChipToMoney(Chipid), not from Amount.
            chipItem.SetShowChip(GameSingle<LHDManger>.Instance.ChipToMoney(_ChipData.Chipid), _pos, (ChipType)_ChipData.Region, BRChipType.None);
            // The chip is registered in the shared list so that ChipAnimation can recover it at
            // settlement.
            GameSingle<LHDManger>.Instance.m_ChipItemList.Add(chipItem);
        }
        private void OnBetsEvent(EventX x)
        {
            ChipData _ChipData = (ChipData)x.mData;
            LHDPlayerInfo _pos = null;
            Transform _prent = null;
            int pos = 6;
            GetPosPrent(_ChipData, ref _pos, ref _prent, ref pos);
            //如果相同这显示飞飞飞飞飞
            if (m_PosAndRoleId.ContainsKey(_ChipData.Userid) && _ChipData.Userid == m_LHDPlayerInfo[1].UserID)
            {
                MoveXingXing(_ChipData.Region);
            }
            int Sum = 0;
            // For the local player the server Sum is used as sent, and RefreshThisRegion is
            // dispatched once per chip.
            if (pos == 7)
            {
                Sum = _ChipData.Sum;
                for (int i = 0; i < Sum; i++)
                {
                    GameSingle<LHDManger>.Instance.simpleDispatch("RefreshThisRegion", _ChipData);
                }
            }
            else if (_ChipData.IsReconnect)
            {
                Sum = _ChipData.Sum;
            }
            else
            {
                // For other live bettors, the seat's GetDownChip decides how many chips count.
                Sum = _pos.GetDownChip(_ChipData);
            }

            // Scores and money totals are updated once per chip, even though fewer chips are drawn
            // below. A seat's balance is reduced only on live bets, not on reconnect.
            for (int i = 0; i < Sum; i++)
            {
                //非重连时
                if (!_ChipData.IsReconnect)
                {
                    _pos.ReduceMoney(_ChipData.Amount);
                }
                GameSingle<LHDManger>.Instance.Lhdpanel.CalculationScore((ChipType)_ChipData.Region, _ChipData.Amount);
                GameSingle<LHDManger>.Instance.simpleDispatch("RefreshChipMoney", GameSingle<LHDManger>.Instance.MoneySum);
            }
            // This caps how many chips are drawn: up to 10 on reconnect and 1 on a live bet. For
            // example, a live Sum of 5 updates the score five times but spawns one chip, and a
            // reconnect Sum of 25 spawns ten.
            if (_ChipData.IsReconnect)
            {
                Sum = Sum > 10 ? 10 : Sum;
            }
            else
            {
                Sum = Sum > 1 ? 1 : Sum;
            }
            // Only seats 0–5 play the seat bet animation; seats 6 and 7 never do.
            if (Sum > 0 && pos < 6)
            {
                _pos.BetsAnimation(pos);
            }
            for (int i = 0; i < Sum; i++)
            {
                InstanceChip(_ChipData, pos, _prent);
            }
        }
        public void SynchronizationUser(EventX x)
        {
            PBSynTBEnterGame PBSynPlayerEnter = (PBSynTBEnterGame)x.mData;
            // Server positions 1–6 map to seats 0–5, so pos 1 goes to seat 0. Pos 0 or any value
            // above 6 is ignored, which keeps seats 6 and 7 out of reach.
            if (PBSynPlayerEnter.pos <= 6 && PBSynPlayerEnter.pos > 0)
            {
                m_LHDPlayerInfo[PBSynPlayerEnter.pos - 1].RefreshPlayer(PBSynPlayerEnter.role, PlayerMinInfiPanel);
                // The seat array is republished to the manager after each change.
                GameSingle<LHDManger>.Instance.F_LHDPlayerInfo = m_LHDPlayerInfo;
                GameSingle<BRPlayerManager>.Instance.AddPlayer(PBSynPlayerEnter.pos, PBSynPlayerEnter.role);
            }
        }

        public void RefreshPlayerExit(EventX x)
        {
            PBSynPlayerLeave roleJoin = (PBSynPlayerLeave)x.mData;
            if (roleJoin.roleLeave != null)
            {
                for (int i = 0; i < m_LHDPlayerInfo.Length; i++)
                {
                    var id = m_LHDPlayerInfo[i].UserID;
                    if (roleJoin.roleLeave.one == id)
                    {
                    }
                }
            }
        }

        private void OnRefreshPlayer(EventX x)
        {
            // The payload type depends on the game state and game type: settlement gives a
            // Dragon-Tiger or Red-Black result, and round start gives room info. Any other state
            // is ignored.
            if (GameSingle<LHDManger>.Instance.RecordGameState == GameState.GameSettlement)
            {
                if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
                {
                    var dragonResult = (PBDragonResult)x.mData;
                    SetPlayerInfi(dragonResult.calc_base.self_info, dragonResult.calc_base.player_list);
                    // LinkInit runs only when the list has entries.
                    if (dragonResult.calc_base.player_list.Length > 0)
                    {
                        GameSingle<BRPlayerManager>.Instance.LinkInit(dragonResult.calc_base.player_list);
                    }
                }
                else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                {
                    var dragonResult = (PBRedBlackResult)x.mData;
                    SetPlayerInfi(dragonResult.calc_base.self_info, dragonResult.calc_base.player_list);
                    if (dragonResult.calc_base.player_list.Length > 0)
                    {
                        GameSingle<BRPlayerManager>.Instance.LinkInit(dragonResult.calc_base.player_list);
                    }
                }
            }
            else if (GameSingle<LHDManger>.Instance.RecordGameState == GameState.Gamestart)
            {
                // At round start the room info carries self_info and player_list directly, not
                // under calc_base.
                var dragonResult = (PBBankerRoomInfo)x.mData;
                SetPlayerInfi(dragonResult.self_info, dragonResult.player_list);
                if (dragonResult.player_list.Length > 0)
                {
                    GameSingle<BRPlayerManager>.Instance.LinkInit(dragonResult.player_list);
                }
            }
        }
        private void SettlementPlayer(EventX x)
        {
            if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                var dragonResult = (PBDragonResult)x.mData;
                CollectionOfChips(dragonResult.calc_base);
            }
            else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
            {
                var dragonResult = (PBRedBlackResult)x.mData;
                CollectionOfChips(dragonResult.calc_base);
            }
            // The running bet total is reset, and the marker copies are removed for the next
            // round.
            GameSingle<LHDManger>.Instance.ThisBetsSum = 0;
            Clone_Xingxing_Dic();
        }
        /// <summary>
        /// 筹码收集动画
        /// </summary>
        /// <param name="_PBCalcInfoBase"></param>
        private void CollectionOfChips(PBCalcInfoBase _PBCalcInfoBase)
        {
            // Result values are divided by 1000 for display, so 2500 shows as 2.5. A non-positive
            // value skips the add-money effect, and a negative value moves no chips because the
            // first face value already meets the target.
            if (_PBCalcInfoBase.self_calc != null && _PBCalcInfoBase.self_calc.value != 0)
            {
                StartCoroutine(m_LHDPlayerInfo[7].ShowAddMoneyText(_PBCalcInfoBase.self_calc.value / 1000f, true));
                if (_PBCalcInfoBase.self_calc.value > 0)
                {
                    PlayAddmoney(7);
                }
                ChipAnimation(_PBCalcInfoBase.self_calc.value, 7);
            }
            // Each non-zero result is matched by key against every seat's UserID, and only the
            // first matching seat gets the text and chips.
            if (_PBCalcInfoBase.showPlayerResult != null)
            {
                for (int i = 0; i < _PBCalcInfoBase.showPlayerResult.Length; i++)
                {
                    if (_PBCalcInfoBase.showPlayerResult[i].value != 0)
                    {
                        for (int j = 0; j < m_LHDPlayerInfo.Length; j++)
                        {
                            if (_PBCalcInfoBase.showPlayerResult[i].key == m_LHDPlayerInfo[j].UserID)
                            {
                                StartCoroutine(m_LHDPlayerInfo[j].ShowAddMoneyText(_PBCalcInfoBase.showPlayerResult[i].value / 1000f, false));
                                if (_PBCalcInfoBase.showPlayerResult[i].value / 1000f > 0)
                                {
                                    PlayAddmoney(j);
                                }
                                ChipAnimation(_PBCalcInfoBase.showPlayerResult[i].value, j);
                                break;
                            }
                        }
                    }
                }
            }
            // After the winners have taken their share, every chip still listed sweeps to seat 6.
            ChipAnimation(0, 6, true);
        }

        public void PlayAddmoney(int User)
        {
            GameSingle<ADDMoneyAmt>.Instance.PlayAmt(m_LHDPlayerInfo[User].transform, 3f);
        }

        private void ChipAnimation(long _Money, int _pos, bool _isEmpty = false)
        {
            int Money = 0;
            // Random.Range with ints excludes the upper bound, so the divisor is 2, 3 or 4. For
            // example, 30 chips with divisor 3 allows at most 10 moves. Fewer chips than the
            // divisor gives 0, which moves nothing unless _isEmpty is set.
            int SumAniamtion = GameSingle<LHDManger>.Instance.m_ChipItemList.Count / Random.Range(2, 5);

            //防止删除中元素的BUG
            for (int i = GameSingle<LHDManger>.Instance.m_ChipItemList.Count - 1; i >= 0; i--)
            {
                Money += GameSingle<LHDManger>.Instance.m_ChipItemList[i].FaceValue;
                if (_isEmpty)
                {
                    GameSingle<LHDManger>.Instance.m_ChipItemList[i].Animation_Recovery(m_LHDPlayerInfo[_pos].transform.position);
                    GameSingle<LHDManger>.Instance.m_ChipItemList.RemoveAt(i);
                }
                else
                {
                    // The face value is added before this test, so the chip that reaches the
                    // target stays in the list. For example, with a target of 500 and chips of 200
                    // each, two chips move and the third stops the loop.
                    if (Money >= _Money || SumAniamtion == 0)
                    {
                        break;
                    }
                    else
                    {
                        SumAniamtion--;
                        GameSingle<LHDManger>.Instance.m_ChipItemList[i].Animation_Recovery(m_LHDPlayerInfo[_pos].transform.position);
                        GameSingle<LHDManger>.Instance.m_ChipItemList.RemoveAt(i);
                    }
                }
            }
        }
        private void OnRefreshHistroyScrollData(EventX x)
        {
            var dragonResult = (PBDragonResult)x.mData;
            SetPlayerInfi(dragonResult.calc_base.self_info, dragonResult.calc_base.player_list);
        }
        private void SetPlayerInfi(PlayerBase _selfInfo, PlayerBase[] _otherInfo)
        {
            // The first six entries of _otherInfo take seats 0–5 in order, and the rest get no
            // seat and bet from seat 6. A roleId repeated within those six makes Dictionary.Add
            // throw.
            m_PosAndRoleId.Clear();
            // The local player always occupies seat 7.
            m_LHDPlayerInfo[7].RefreshPlayer(_selfInfo, PlayerMinInfiPanel);
            int Sum = 0;
            if (_otherInfo.Length > 0)
            {
                for (int i = 0; i < _otherInfo.Length; i++)
                {
                    if (Sum < 6)
                    {
                        m_PosAndRoleId.Add(_otherInfo[i].roleId, Sum);
                        m_LHDPlayerInfo[Sum].RefreshPlayer(_otherInfo[i], PlayerMinInfiPanel);
                    }
                    Sum += 1;
                }
            }
            GameSingle<LHDManger>.Instance.F_LHDPlayerInfo = m_LHDPlayerInfo;
        }
        public void MoveXingXing(int region)
        {
            Image NewXingXing = null;
            // Both branches build the same copy; the first runs when the dictionary is empty and
            // the second when the region is not yet present.
            if (Xingxing_Dic.Count == 0)
            {
                // The template is activated only while it is cloned, so the copy starts active,
                // and then it is hidden again.
                XingXing.gameObject.SetActive(true);
                NewXingXing = Instantiate(XingXing);
                NewXingXing.transform.SetParent(XingXing.transform.parent.transform);
                NewXingXing.transform.position = XingXing.transform.position;
                NewXingXing.transform.localScale = XingXing.transform.localScale;
                XingXing.gameObject.SetActive(false);

                // Region 1 flies to Longpos, region 2 to Hepos, and any other region to Hupos.
                if (region == 1)
                {
                    NewXingXing.transform.DOMove(GameSingle<LHDManger>.Instance.Lhdpanel.Longpos.transform.position, XingXingSpeed);
                }
                else if (region == 2)
                {
                    NewXingXing.transform.DOMove(GameSingle<LHDManger>.Instance.Lhdpanel.Hepos.transform.position, XingXingSpeed);
                }
                else
                {
                    NewXingXing.transform.DOMove(GameSingle<LHDManger>.Instance.Lhdpanel.Hupos.transform.position, XingXingSpeed);
                }
                Xingxing_Dic.Add(region, NewXingXing);
            }
            else
            {
                if (!Xingxing_Dic.ContainsKey(region))
                {
                    XingXing.gameObject.SetActive(true);
                    NewXingXing = Instantiate(XingXing);
                    NewXingXing.transform.SetParent(XingXing.transform.parent.transform);
                    NewXingXing.transform.position = XingXing.transform.position;
                    NewXingXing.transform.localScale = XingXing.transform.localScale;
                    XingXing.gameObject.SetActive(false);
                    if (region == 1)
                    {
                        NewXingXing.transform.DOMove(GameSingle<LHDManger>.Instance.Lhdpanel.Longpos.transform.position, XingXingSpeed);
                    }
                    else if (region == 2)
                    {
                        NewXingXing.transform.DOMove(GameSingle<LHDManger>.Instance.Lhdpanel.Hepos.transform.position, XingXingSpeed);
                    }
                    else
                    {
                        NewXingXing.transform.DOMove(GameSingle<LHDManger>.Instance.Lhdpanel.Hupos.transform.position, XingXingSpeed);
                    }
                    Xingxing_Dic.Add(region, NewXingXing);
                }
            }
        }
        public void Clone_Xingxing_Dic()
        {
            if (Xingxing_Dic.Count != 0)
            {
                foreach (var item in Xingxing_Dic.Values)
                {
                    // Each copy is destroyed before the dictionary is cleared, so no marker object
                    // outlives the round.
                    Destroy(item.gameObject);
                }
                Xingxing_Dic.Clear();
            }
        }

        public Vector3 GetRandomPos(ChipType chiptype)
        {
            Vector3 Tru_Position = Vector3.zero;
            // The offset is in world units around the bet-area centre, and the He area gets a
            // wider, flatter spread. For example, in LHD a He chip lands within ±4.5 by ±0.65, and
            // other areas within ±2 by ±1. A game type that is neither LHD nor HH gets no offset.
            if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                if (chiptype == ChipType.He)
                {
                    Tru_Position = new Vector3(Random.Range(-4.5f, 4.5f), Random.Range(-0.65f, 0.65f), 0);
                }
                else
                {
                    Tru_Position = new Vector3(Random.Range(-2.0f, 2.0f), Random.Range(-1f, 1f), 0);
                }
            }
            else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
            {
                if (chiptype == ChipType.He)
                {
                    Tru_Position = new Vector3(Random.Range(-4.0f, 4.0f), Random.Range(-0.55f, 0.55f), 0);
                }
                else
                {
                    Tru_Position = new Vector3(Random.Range(-1.85f, 1.85f), Random.Range(-0.85f, 0.85f), 0);

                }
            }
            return Tru_Position;
        }
    }
}
