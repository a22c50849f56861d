/*
 * A singleton that animates betting chips on a shared table in response to three GameUIManager
 * events. A bet report updates bet totals, seat money and the local player's buttons, then takes
 * pooled chip objects and flies them from the bettor's seat to a bet region. Those chips are
 * tracked in m_ChipObjs. The cumulative chip count per user, face value and region is kept in
 * m_ChipDataDic, so a repeated report for another player only adds the difference. At settlement,
 * losing chips fly to the banker. Winning chips gain a twin sent from the banker, then all of them
 * fly to their owners' seats, and InvokeTime shows the result once those tweens are done. A
 * reconnect event returns every tracked chip to the pool and clears both collections.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core.UI;
using DG.Tweening;
using Assets.Scripts.Game.BRNN.Ui;
using Assets.Scripts.Tools;
using Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG;
using Assets.Scripts.NetWork.BRNN;
using Assets.Scripts.Game.LongHuDou.Configjson;
using foundation;

namespace Assets.Scripts.Game.Common
{
    public class BRChipManger : GameSingle<BRChipManger>
    {
        /// <summary>
        /// Chip components currently on the table. Settlement and reconnect recovery empty this
        /// list.
        /// </summary>
        public List<ChipItem> m_ChipObjs = new List<ChipItem>();
        Tween m_Tween;

        /// <summary>
        /// Nested map: user id, then chip face value, then region, giving the last cumulative Sum
        /// reported for that combination.
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<int, int>>> m_ChipDataDic = new Dictionary<int, Dictionary<int, Dictionary<int, int>>>();

        /// <summary>
        /// Duration of the flights to the banker and to the players at settlement. It is also the
        /// delay before twins leave the banker.
        /// </summary>
        private float m_Shoutime = .5f;

        /// <summary>
        /// Duration of the flight from a seat, or from the banker, into a bet region.
        /// </summary>
        private float m_BetsTime = 0.8f;

        /// <summary>
        /// Each seat's resting x position, kept so that overlapping nudge tweens return to the same
        /// spot instead of drifting.
        /// </summary>
        private Dictionary<GameObject, float> m_SeatHomeX = new Dictionary<GameObject, float>();

        protected override void Init()
        {

            // The handlers are registered in Init and are never removed here.
            GameSingle<GameUIManager>.Instance.addEventListener("BetsEvent", BRChipToAear);
            GameSingle<GameUIManager>.Instance.addEventListener("CollectingChips", OnCollectingChips);
            GameSingle<GameUIManager>.Instance.addEventListener("RefreshRecoveryChip", RecoveryChip);
        }

        protected override void OnReset()
        {
        }

        /// <summary>
        /// 筹码飞向碰撞区
        /// </summary>
        private void BRChipToAear(EventX x)
        {
            var _ChipData = (ChipData)x.mData;
            int forNum = 0;
            // For the local player (non-zero ThisID), forNum is the full reported Sum. The
            // per-chip loop adds Amount to BesSum once per chip. It refreshes the bet buttons with
            // 0 below a balance of 50 or during settlement, with the balance otherwise, and not at
            // all when Money is 0.
            if (_ChipData.Userid == GameSingle<GameUIManager>.Instance.ThisID && GameSingle<GameUIManager>.Instance.ThisID != 0)
            {
                Debug.Log("自己的id" + _ChipData.Userid.ToString() + "/////" + GameSingle<GameUIManager>.Instance.ThisID.ToString());
                forNum = _ChipData.Sum;
                for (int i = 0; i < forNum; i++)


                {
                    GameSingle<GameUIManager>.Instance.simpleDispatch("RefreshThisSum", _ChipData);
                    GameSingle<GameUIManager>.Instance.BesSum += _ChipData.Amount;

                    if (GameSingle<GameUIManager>.Instance.Money != 0)
                    {
                        if (GameSingle<GameUIManager>.Instance.Money < 50)
                        {
                            GameSingle<GameUIManager>.Instance.simpleDispatch("RefreshBtnIsOn_", 0f);
                        }
                        else if (GameSingle<GameUIManager>.Instance.gameState != GameState.GameSettlement)//结算之前
                        {
                            GameSingle<GameUIManager>.Instance.simpleDispatch("RefreshBtnIsOn_", GameSingle<GameUIManager>.Instance.Money);
                        }
                        else //结算
                        {
                            GameSingle<GameUIManager>.Instance.simpleDispatch("RefreshBtnIsOn_", 0f);
                        }
                    }
                }
                // This marks that the local player bet this round, and InvokeTime checks the flag.
                GameSingle<GameUIManager>.Instance.ThisInput = true;
            }
            else
            {


                // For other users, only the increase over the last reported Sum is counted, so
                // re-sent totals produce no extra chips.
                forNum = GetChipData(_ChipData);
            }
            // Bet totals and seat money are updated once per counted chip. Seat money is not
            // reduced for reconnect replays.
            for (int j = 0; j < forNum; j++)
            {
                SumUp(_ChipData.Amount, _ChipData.Region);
                if (GameSingle<GameUIManager>.Instance.playerPanel.GetPlayerId(_ChipData.Userid) != null && !_ChipData.IsReconnect)
                {
                    GameSingle<GameUIManager>.Instance.playerPanel.GetPlayerId(_ChipData.Userid).ReduceMoneytext(_ChipData.Amount);
                }
            }


            //上注区星星
            if (_ChipData.Userid == GameSingle<GameUIManager>.Instance.playerPanel.player[3].UserID)

            {
                GameSingle<GameUIManager>.Instance.playerPanel.MoveXingXing(_ChipData.Region);
            }

            // Only 1 chip object is spawned per event, or up to 3 on reconnect, even though every
            // counted chip was summed. A Sum of 5 is counted five times but draws a single chip.
            if (_ChipData.IsReconnect)
            {
                forNum = forNum > 3 ? 3 : forNum;

            }
            else
            {
                forNum = forNum > 1 ? 1 : forNum;
            }

            for (int j = 0; j < forNum; j++)
            {
                // The pooled prefab is chosen by face value, so every Amount that can arrive needs
                // a matching Chip_ prefab.
                var Obj = GameSingle<GamePoolManager>.Instance.GetPool(@"Common/Chip/Prefab/Chip_" + _ChipData.Amount.ToString(), Vector3.zero);

                var _ChipItem = Obj.GetComponent<ChipItem>();
                _ChipItem.ID = _ChipData.Userid;
                _ChipItem.FaceValue = _ChipData.Amount;
                // Region is stored as the chip type. Settlement uses it to decide win or loss and,
                // minus one, as the BetsRegion index.
                _ChipItem.BRChipType_ = (BRChipType)_ChipData.Region;

                MoveToArea(Obj, _ChipData.Userid, _ChipData.Region, _ChipData.IsReconnect);

                m_ChipObjs.Add(_ChipItem);
            }

        }

        /// <summary>
        /// 开始结算筹码方向
        /// </summary>
        private void OnCollectingChips(EventX x)
        {
            PBNiu100Result pBNiu100Result = (PBNiu100Result)x.mData;

            int[] windList = new int[5];
            // Entry i gets niu_result only for results with at least four poker values; otherwise
            // it stays 0. Entries 0–3 are each compared with entry 4.
            for (int i = 0; i < pBNiu100Result.result_list.Length; i++)
            {
                for (int j = 0; j < pBNiu100Result.result_list[i].poker_value.Length; j++)
                {
                    if (j == 3)
                    {
                        windList[i] = pBNiu100Result.result_list[i].niu_result;
                    }
                }
            }
            // A strict greater-than is used, so a tie counts as a loss for that region.
            bool Dragon = windList[1] > windList[4];
            bool Hu = windList[0] > windList[4];
            bool Door = windList[2] > windList[4];
            bool Peony = windList[3] > windList[4];

            var _Zhuang = GameSingle<GameUIManager>.Instance.playerPanel.GetZhuang();

            //判断大小方向清楚殆尽


            for (int i = m_ChipObjs.Count - 1; i >= 0; i--)
            {


                bool isWin = false;
                switch (m_ChipObjs[i].BRChipType_)
                {
                    case BRChipType.Hei:
                        isWin = Hu;
                        break;
                    case BRChipType.Hong:
                        isWin = Dragon;
                        break;
                    case BRChipType.Mei:
                        isWin = Door;
                        break;
                    case BRChipType.Fang:
                        isWin = Peony;
                        break;

                }
                if (isWin == false)
                {
                    // The object is captured before RemoveAt, because the completion lambda runs
                    // after the list has changed.
                    var _obj = m_ChipObjs[i].gameObject;
                    m_ChipObjs[i].transform.DOMove(_Zhuang.transform.position, m_Shoutime).OnComplete(() =>
                    {
                        GameSingle<GamePoolManager>.Instance.IntoPool(_obj);
                    });
                    m_ChipObjs.RemoveAt(i);
                }
            }

            //赢的重新生成对象
            List<ChipItem> chipItems = new List<ChipItem>(m_ChipObjs);
            var Bets = GameSingle<GameUIManager>.Instance.deskPanel.BetsRegion;
            foreach (var item in chipItems)
            {
                // Each winning chip gets a twin with the same face value and owner. The twin
                // starts at the banker and waits m_Shoutime before flying to its region.
                var Obj = GameSingle<GamePoolManager>.Instance.GetPool(@"Common/Chip/Prefab/Chip_" + item.FaceValue.ToString(), Vector3.zero);
                var _ChipItem = Obj.GetComponent<ChipItem>();
                _ChipItem.FaceValue = item.FaceValue;
                _ChipItem.ID = item.ID;
                m_ChipObjs.Add(_ChipItem);

                Obj.transform.SetParent(GameSingle<GameUIManager>.Instance.playerPanel.ChipParent.transform);
                Obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                Obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0, 180)));
                Obj.transform.position = _Zhuang.transform.position;

                var MovePos = new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), UnityEngine.Random.Range(-0.9f, 0.6f), 0);

                Obj.transform.DOMove(Bets[(int)item.BRChipType_ - 1].transform.position+ MovePos, m_BetsTime).SetDelay(m_Shoutime);


            }
            //结算赢分给玩家
            for (int i = m_ChipObjs.Count - 1; i >= 0; i--)
            {
                var _chipobj = m_ChipObjs[i];
                _chipobj.transform.DOMove(GameSingle<GameUIManager>.Instance.playerPanel.GetPlayerByUserID(_chipobj.ID).transform.position, m_Shoutime).SetDelay(m_Shoutime + m_BetsTime).OnComplete(() =>
                {

                    GameSingle<GamePoolManager>.Instance.IntoPool(_chipobj.gameObject);
                });
                m_ChipObjs.RemoveAt(i);
            }
            Invoke("InvokeTime", m_Shoutime * 2 + m_BetsTime);
            m_ChipObjs.Clear();
            // Resetting the counts lets the next round's cumulative Sums start from zero again.
            m_ChipDataDic.Clear();
        }


        /// <summary>
        /// 断线重连回收筹码
        /// </summary>
        private void RecoveryChip(EventX x)
        {
            // Each chip is pooled without animation, for a reconnect that rebuilds the table.
            for (int i = m_ChipObjs.Count - 1; i >= 0; i--)
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(m_ChipObjs[i].gameObject);
                m_ChipObjs.RemoveAt(i);
            }
            m_ChipObjs.Clear();
            m_ChipDataDic.Clear();
        }


        private void InvokeTime()
        {
            // The settlement panel is shown only if the local player bet (ThisInput) or is the
            // banker.
            GameSingle<GameUIManager>.Instance.playerPanel.SetMoneyData(GameSingle<GameUIManager>.Instance.PBNiu100ResultInfo_.calc_base);
            Debug.Log("是真是假" + GameSingle<GameUIManager>.Instance.ThisInput.ToString());
            if (GameSingle<GameUIManager>.Instance.ThisInput || GameSingle<GameUIManager>.Instance.ThisISZhuang)
            {

                GameSingle<GameUIManager>.Instance.simpleDispatch("RefreshShowSettlement",
                    GameSingle<GameUIManager>.Instance.PBNiu100ResultInfo_);

            }
        }


        /// <summary>
        /// Returns how many new chips a cumulative report represents and stores the new Sum.
        /// Example: Sum 3 first returns 3; Sum 5 next returns 2; a later Sum 4 returns 0 and leaves
        /// 5 stored.
        /// </summary>
        private int GetChipData(ChipData _ChipData)
        {
            if (m_ChipDataDic.ContainsKey(_ChipData.Userid))
            {
                var _ChipDataDic1 = m_ChipDataDic[_ChipData.Userid];
                if (_ChipDataDic1.ContainsKey(_ChipData.Amount))
                {
                    var _ChipDataDic2 = _ChipDataDic1[_ChipData.Amount];
                    if (_ChipDataDic2.ContainsKey(_ChipData.Region))
                    {
                        var SumTime = _ChipData.Sum - _ChipDataDic2[_ChipData.Region];
                        if (SumTime > 0)
                        {
                            _ChipDataDic2[_ChipData.Region] = _ChipData.Sum;
                            return SumTime;
                        }
                        return 0;
                    }
                    else
                    {
                        _ChipDataDic2.Add(_ChipData.Region, _ChipData.Sum);
                        return _ChipData.Sum;
                    }
                }
                else
                {
                    var _ChipDataDic3 = new Dictionary<int, int>();
                    _ChipDataDic3.Add(_ChipData.Region, _ChipData.Sum);

                    _ChipDataDic1.Add(_ChipData.Amount, _ChipDataDic3);
                    return _ChipData.Sum;
                }
            }
            else
            {
                var _ChipDataDic3 = new Dictionary<int, int>();

                _ChipDataDic3.Add(_ChipData.Region, _ChipData.Sum);

                var _ChipDataDic1 = new Dictionary<int, Dictionary<int, int>>();

                _ChipDataDic1.Add(_ChipData.Amount, _ChipDataDic3);

                m_ChipDataDic.Add(_ChipData.Userid, _ChipDataDic1);
                return _ChipData.Sum;

            }

        }


        /// <summary>
        /// 玩家下注动作 向外移动
        /// </summary>
        private void PlayerSendChipAn(int usesrID)
        {
            // Nudges another player's seat sideways and back to show the bet. The local player's
            // seat does not move.
            if (usesrID != GameSingle<GameUIManager>.Instance.ThisID)
            {

                var _GameObject = GameSingle<GameUIManager>.Instance.playerPanel.GetPlayerIdMove(usesrID);
                if (_GameObject != null)
                {
                    float X;
                    // While a nudge is still running, the saved home x is reused, so a mid-tween
                    // position is never taken as home.
                    if (DOTween.IsTweening(_GameObject.transform) && m_SeatHomeX.ContainsKey(_GameObject))
                        X = m_SeatHomeX[_GameObject];
                    else
                        m_SeatHomeX[_GameObject] = X = _GameObject.transform.position.x;
                    // Seats named 4–6 move 1 unit left and the others 1 unit right. Each then
                    // returns to X after 0.05 s.
                    if (_GameObject.name == "4" || _GameObject.name == "5"|| _GameObject.name == "6")
                    {

                        _GameObject.transform.DOMoveX(_GameObject.transform.position.x - 1f, .1f);
                    }
                    else
                    {
                        _GameObject.transform.DOMoveX(_GameObject.transform.position.x + 1f, .1f);
                    }
                    _GameObject.transform.DOMoveX(X, .1f).SetDelay(0.05f);
                }

            }
        }

        /// <summary>
        /// 移动到对应区域
        /// </summary>
        public void MoveToArea(GameObject chip, int userindex, int areaindex, bool IsReconnect)
        {

            // areaindex is 1-based: region 1 uses BetsRegion[0]. Each chip gets a random offset
            // inside the region and a random tilt.
            var Bets = GameSingle<GameUIManager>.Instance.deskPanel.BetsRegion;
            var Player = GameSingle<GameUIManager>.Instance.playerPanel.GetPlayerById(userindex);
            chip.transform.SetParent(GameSingle<GameUIManager>.Instance.playerPanel.ChipParent.transform);
            chip.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            chip.transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0, 180)));
            var MovePos = new Vector3(UnityEngine.Random.Range(-0.8f, 0.8f), UnityEngine.Random.Range(-0.9f, 0.6f), 0);
            // On reconnect, chips appear directly in the region. Otherwise they start at the
            // player's seat, spin seven incremental 20–40° steps and fly there over m_BetsTime.
            if (IsReconnect)
            {
                chip.transform.position = Bets[areaindex-1].transform.position + MovePos;

            }
            else
            {
                chip.transform.position = Player.transform.position;
                chip.transform.DORotate(new Vector3(0f, 0f, UnityEngine.Random.Range(20, 40)), 0.1f).SetLoops(7,LoopType.Incremental);
                 m_Tween = chip.transform.DOMove(Bets[areaindex - 1].transform.position+ MovePos, m_BetsTime);
            }

            // A user id of 0 gets no seat nudge.
            if (userindex != 0)
            {
                PlayerSendChipAn(userindex);
            }


        }

        /// <summary>
        /// 汇总筹码数值
        /// </summary>
        /// <param name="Amount"> 筹码钱数面值</param>
        /// <param name="Region">筹码方向</param>
        public void SumUp(int Amount, int Region)
        {
            // Sends one chip's face value and region so listeners add it to that region's total.
            // It is called once per counted chip.
            ChipData _ChipData = new ChipData();
            _ChipData.Amount = Amount;
            _ChipData.Region = Region;
            GameSingle<GameUIManager>.Instance.simpleDispatch("RefreshBetsSum", _ChipData);
        }
    }


}
