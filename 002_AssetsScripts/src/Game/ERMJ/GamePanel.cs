/*
 * Mirrors server game events onto the two seats at this two-player table: the local player's seat
 * and the opponent's seat. Each event method checks whether the acting position equals
 * GameManager.mySeat, routes the change to that seat, and clears the other seat's last-discard
 * effect or discard where needed. It also plays sounds and animations, and it passes option lists
 * to GameState for the action buttons. GetRemainCard rebuilds a count of unseen copies from the
 * seats' discard, hand and meld lists. GameManager.otherDisCard and myTingCount are shared state
 * that GameState reads when it builds the chi choices and places its buttons.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.ERMJ
{
    /// <summary>
    /// Panel for the play table; seatMine, seatOther and gameState are assigned from outside and
    /// must be set before any event method runs.
    /// </summary>
    public class GamePanel : NBasePanel
    {
        /// <summary>
        /// 蒙板按钮
        /// </summary>
        public Button game_mask;

        /// <summary>
        /// 我座位上的牌信息及方法
        /// </summary>
        public SeatMine seatMine;
        /// <summary>
        /// 别人座位上的牌信息
        /// </summary>
        public SeatOther seatOther;

        /// <summary>
        /// 游戏当前状态
        /// </summary>
        public GameState gameState;

        /// <summary>
        /// 听牌数量
        /// </summary>
        public int myTingCount;


        protected override void OnInit()
        {
            // The base panel's mask collider is turned off so it neither blocks clicks nor tints
            // the table; game_mask takes over desk clicks instead.
            if (BaseNMaskCollider)
            {
                BaseNMaskCollider.IsCollider = false;
                BaseNMaskCollider.IsColor = false;
            }
            game_mask.onClick.AddListener(OnDeskClick);
        }


        protected override void OnRemove()
        {
        }


        protected override void OnStart()
        {
        }

        /// <summary>
        /// 出牌界面点击
        /// </summary>
        void OnDeskClick()
        {
            //滑动手牌恢复
            if (seatMine)
            {
                // A click anywhere on the desk drops any hand card the player has lifted back into
                // the row.
                seatMine.MoveAllDown();
            }
        }

        #region 准备之后回显数据
        /// <summary>
        /// 游戏开始准备之后,同步公共牌信息
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="lastPos"></param>
        public void SetGameInfo(NetWork.ERMJ.PBMJDeskInfo[] infos, int lastPos)
        {
            // Restores the table after a reconnect. The lastPos flag is true only for the seat
            // that made the latest discard: mySeat for my seat, any other value for the opponent.
            if (infos == null) { return; }
            foreach (var t in infos)
            {
                if (t.pos == GameManager.mySeat)
                {
                    seatMine.ResetHeapCard(t.melds);
                    seatMine.ResetHandCard(t.hand_cards);
                    seatMine.ResetHisCard(t.out_cards, lastPos == GameManager.mySeat);
                    seatMine.ResetTing(t.ready_hand, t.ready_cards.list);
                    // myTingCount is only overwritten when a ready hand with a list arrives;
                    // otherwise it keeps its earlier value.
                    GameManager.myId = t.playerId;
                    if (t.ready_hand && t.ready_cards.list != null)
                    {
                        myTingCount = t.ready_cards.list.Length;
                    }
                }
                else
                {
                    seatOther.ResetHeapCard(t.melds);
                    seatOther.ResetHandCard(t.hand_cards);
                    seatOther.ResetHisCard(t.out_cards, lastPos != GameManager.mySeat);
                    seatOther.ResetTing(t.ready_hand, t.ready_cards.list);
                    // The opponent's newest restored discard becomes otherDisCard, which GameState
                    // passes to the chi choice tiles, so a chi offered right after reconnect shows
                    // the right tile.
                    if (seatOther.hisCardList.Count > 0)
                    {
                        GameManager.otherDisCard = seatOther.hisCardList[seatOther.hisCardList.Count - 1].value;
                    }
                }
            }
        }
        /// <summary>
        /// 双倍信息
        /// </summary>
        /// <param name="infos"></param>
        public void SetDoubleInfos(NetWork.Common.PBPairInt[] infos)
        {
            PacketDebug.Log(infos, false);
            // A null list leaves both seats' double effects as they were; each pair's key is a
            // seat and its value is handed to that seat.
            if (infos == null) { return; }
            foreach (var t in infos)
            {
                if (t.key == GameManager.mySeat)
                {
                    seatMine.SetDoubleEffect(t.value);
                }
                else
                {
                    seatOther.SetDoubleEffect(t.value);
                }
            }
        }
        #endregion

        #region 游戏过程中
        /// <summary>
        /// 将所有牌归位
        /// </summary>
        public void MoveAllDown()
        {
            seatMine.MoveAllDown();
        }
        /// <summary>
        /// 出牌
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="value"></param>
        public void OutCard(int pos, int value)
        {
            //发送出牌声音
            try
            {
                // Audio failures are caught and logged so a missing clip never stops the discard
                // from being shown.
                AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.send_tile));
            }
            catch (Exception)
            {
                GameDebug.LogRed("音频文件播放失效： send_tile");
            }
            // Starting a new discard clears the highlight on the other seat's last discard first.
            // The opponent's discard is kept in otherDisCard because a chi is always claimed on
            // it.
            if (pos == GameManager.mySeat)
            {
                seatOther.StopHisCardEffect();
                seatMine.OutCard(value);
            }
            else
            {
                seatMine.StopHisCardEffect();
                seatOther.OutCard(value);
                GameManager.otherDisCard = value;
            }
        }
        /// <summary>
        /// 摸牌
        /// </summary>
        /// <param name="data"></param>
        public void DrawCard(NetWork.ERMJ.PBDrawCard data)
        {
            try
            {
                AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.get_tile));
            }
            catch (Exception)
            {
                GameDebug.Log("音频播放失效：AudioCommon.get_tile");
            }
            //玩家摸牌显示牌值
            if (data.pos == GameManager.mySeat)
            {
                // The option buttons only appear from the draw callback, so they show after my
                // seat has finished placing the drawn card; the opponent's draw needs no
                // follow-up.
                seatMine.DrawCard(data.card, () =>
                {
                    if (data.operation_list != null && data.operation_list.Length > 0)
                    {
                        ShowOptration(data.operation_list, data.discard_to_ready_hand);
                    }
                });
            }
            else
            {
                seatOther.DrawCard(data.card, null);
            }
        }

        /// <summary>
        /// 显示可执行操作
        /// </summary>
        /// <param name="opts"></param>
        public void ShowOptration(int[] opts, int[] tings = null)
        {
            // Buttons are shown for the options and my seat's countdown starts; a null list does
            // neither.
            if (opts == null) { return; }

            gameState.ShowOptration(opts, tings);
            GameManager.Instance.playerPanel.CountDown(GameManager.mySeat);
        }

        /// <summary>
        /// 操作牌-碰、吃、杠
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="meld"></param>
        public void OperateCard(int pos, NetWork.ERMJ.PBMeld meld)
        {
            if (pos == GameManager.mySeat)  //我碰杠吃
            {
                // Every meld except meld_type 3 with sub_tye 2 takes the claimed tile off the
                // other seat's discard row before the meld is placed.
                if (meld.meld_type != 3 || meld.sub_tye != 2)  //别人的吃碰杠先把放纸上的牌给拿走
                {
                    seatOther.RemoveOperateHisCard();
                }
                seatMine.OperateCard(meld);
            }
            else
            {
                if (meld.meld_type != 3 || meld.sub_tye != 2)  //别人的吃碰杠先把放纸上的牌给拿走
                {
                    seatMine.RemoveOperateHisCard();
                }
                seatOther.OperateCard(meld);
            }
        }
        /// <summary>
        /// 出听牌
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="value"></param>
        public void OutTingCard(int pos, int value)
        {
            // The ting animation starts at once and its loop music starts 1.2 s later. OutCard
            // runs next so the discard sound and placement happen as usual, and only my seat
            // switches to auto play after declaring.
            AnimPool.Instance.ShowAnimByType(OperateType.ting, null);
            //延迟1.2秒播放听牌背景音乐
            vp_Timer.In(1.2f, () =>
            {
                AudioManager.Instance.PlayMusicLoop(AudioPool.Instance.GetCommonAudio(AudioCommon.ting_bg));
            });
            OutCard(pos, value);
            if (pos == GameManager.mySeat)
            {
                AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetMyAudio("ting"));
                seatMine.tingFlag.SetActive(true);
                seatMine.SetAutoCard(true);
            }
            else
            {
                AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetOtherAudio("ting"));
                seatOther.tingFlag.SetActive(true);
            }
        }
        /// <summary>
        /// 明牌时刷新对家所有牌状态
        /// </summary>
        public void SetAllTing(NetWork.ERMJ.PBMJOtherCard data)
        {
            // Runs through the opponent seat's queue so it waits behind earlier queued seat
            // actions. The opponent hand list then holds real values, which GetRemainCard
            // subtracts, and my ting info is refreshed afterwards.
            seatOther.EnterQueen(() =>
            {
                seatOther.isMingPai = true;
                seatOther.handCardValueList = data.hand_card.toList<int>();
                seatOther.UpdateHandCard();
                if (data.ready_cards != null && data.ready_cards.list.Length > 0)
                {
                    seatOther.ResetTing(true, data.ready_cards.list);
                }
                seatMine.UpdateTingInfo();
            });
        }

        public void SetMultiple(int pos, int value)
        {
            // The doubling animation and sound play at once, while the new value is applied
            // through the acting seat's queue.
            AnimPool.Instance.ShowAnimByType(OperateType.jiabei, null);
            AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.doubles));
            if (pos == GameManager.mySeat)
            {
                seatMine.EnterQueen(() =>
                {
                    seatMine.SetMultiple(value);
                });
            }
            else
            {
                seatOther.EnterQueen(() =>
                {
                    seatOther.SetMultiple(value);
                });
            }
        }
        #endregion

        #region 展示游戏结果
        /// <summary>
        /// 发牌
        /// </summary>
        /// <param name="myCards"></param>
        public void DealCards(int[] myCards, Action callBack)
        {
            // Both seats are handed the same callback. The opponent's count is 27 minus mine: 13
            // cards for me gives the opponent 14.
            GameDebug.Log(myCards.Length);
            seatMine.Deal(myCards.toList(), callBack);
            var otherCardCount = 27 - myCards.Length;
            seatOther.Deal(otherCardCount, callBack);
        }
        /// <summary>
        /// 重连时显示霍牌信息
        /// </summary>
        /// <param name="infos"></param>
        public void ShowHuInfo(NetWork.Common.PBPairInt[] infos)
        {
            // On reconnect the number of winning tiles both sets myTingCount and moves the cancel
            // button left. For example, 3 entries move it 60 + 60*3 = 240 px.
            myTingCount = infos.Length;
            seatMine.UpdateTingInfo(infos);
            gameState.SetCancelPos(infos.Length);
        }

        /// <summary>
        /// 获取某一张牌剩余牌的数量
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int GetRemainCard(int value)
        {
            // Starts from 4 copies of each value and subtracts every copy visible in discards,
            // hands and melds. The result can drop below 0 if the same copies are counted twice.
            var leftCount = 4;

            foreach (var v in seatMine.hisCardList)
            {
                if (v.value == value)
                {
                    leftCount--;
                }
            }
            foreach (var v in seatOther.hisCardList)
            {
                if (v.value == value)
                {
                    leftCount--;
                }
            }
            foreach (var v in seatMine.handCardValueList)
            {
                if (v == value)
                {
                    leftCount--;
                }
            }
            foreach (var v in seatOther.handCardValueList)
            {
                // The scan of the opponent hand ends at the first 0 entry, so nothing after a 0 is
                // counted.
                if (v == 0) { break; }
                if (v == value)
                {
                    leftCount--;
                }
            }
            foreach (var v in seatMine.heapCardList)
            {
                // meld_type 1 removes 3 copies and meld_type 3 removes 4. For meld_type 2 the
                // run's middle is card - sub_tye + 2, and values within 1 of it count once: card
                // 5, sub_tye 1 gives middle 6, covering 5, 6 and 7.
                if (v.card == value && v.meld_type == 1)
                {
                    leftCount -= 3;
                }
                if (v.card == value && v.meld_type == 3)
                {
                    leftCount -= 4;
                }
                if (v.meld_type == 2 && Math.Abs(v.card - v.sub_tye + 2 - value) <= 1)
                {
                    leftCount--;
                }
            }
            // The opponent's melds are counted with the same rules as mine.
            foreach (var v in seatOther.heapCardList)
            {
                if (v.meld_type == 1 && v.card == value)
                {
                    leftCount -= 3;
                }
                if (v.meld_type == 3 && v.card == value)
                {
                    leftCount -= 4;
                }
                if (v.meld_type == 2 && Math.Abs(v.card - v.sub_tye + 2 - value) <= 1)
                {
                    leftCount--;
                }
            }
            return leftCount;
        }

        public void GameDraw(NetWork.ERMJ.PBMJOtherCard data)
        {
            AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.draw));
            // The next Ready is sent only when the draw animation finishes; the opponent's hand is
            // revealed at once.
            AnimPool.Instance.ShowAnimByType(OperateType.draw, () =>
            {
                GameManager.Instance.Ready();
            });

            seatOther.ShowResultCards(data.hand_card.toList());
        }

        public void GameOver(NetWork.ERMJ.PBWin data)
        {
            if (data.win_way == 1 || data.win_way == 3)//自摸
            {
                AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.zimo));
                AnimPool.Instance.ShowAnimByType(OperateType.zimo, null);
            }
            else
            {
                if (data.pos == GameManager.mySeat)
                {
                    AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.hu));
                }
                else
                {
                    AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.fangqiang));
                }
                AnimPool.Instance.ShowAnimByType(OperateType.fangqiang, null);
            }
            // After 1.2 s, and only when the socket type is Room, the result panel is created and
            // shown, gold is updated, and a win or lose sound plays.
            vp_Timer.In(1.2f, () =>
            {
                if (NetWorkManager.Instance.socketType == SocketType.Room)
                {//仅房卡模式下展示结算界面
                    GameManager.Instance.resultPanel = NuiManager.Instance.AddStaticPanel<ResultPanel>(typeof(ResultPanel), 0, 0, 0, null);
                    GameManager.Instance.resultPanel.Show(data);
                    GameManager.Instance.playerPanel.SetPlayerGold(data.after_calc);
                    //成功添加结算面板
                    if (data.pos == GameManager.mySeat)
                    {
                        AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.win));
                    }
                    else
                    {
                        AudioManager.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.lose));
                    }
                }

            });
            seatOther.ShowResultCards(data.other_card.hand_card.toList());
        }

        /// <summary>
        /// Besides clearing both seats, this clears the opponent's open-hand flag and my
        /// auto-discard flag.
        /// </summary>
        public void CardsReset()
        {
            seatMine.Reset();
            seatOther.Reset();
            seatOther.isMingPai = false;
            seatMine.isAutoOut = false;
        }
        #endregion

    }
}
