/*
 * Drives the per-seat widgets of a card table from events raised by DZPKGameManager: OnInit
 * subscribes eight handlers and OnRemove unsubscribes the same pairs. Each handler casts the event
 * payload to its message type, turns server game positions into local seat indices with
 * DZPKGameController.GamePosToSeat, and updates that index of PlayerItems. State shared through
 * the controller singleton links the handlers: NowPlayingSeat is written when a turn starts and
 * read at settlement to stop that seat's timer, and LocalPlayerState is set when cards are dealt
 * and read when public cards arrive. Dealing, showdown and reset run after delays, through
 * coroutines or tween callbacks.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.DZPK.Manager;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.DZPk;
using Assets.Scripts.NetWork.SDModel;
using DG.Tweening;
using foundation;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.Game.DZPK.UI
{
    public class DZPKPlayerPanel : NBasePanel
    {
        /// <summary>
        /// Indexed by local seat as returned by GamePosToSeat; index 0 is the local player, the
        /// only seat given face-up cards and a hand type.
        /// </summary>
        public DZPKPlayerItem[] PlayerItems;

        protected override void OnStart()
        {
            // Turns off both flags on the inherited mask when the panel starts.
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
        }

        protected override void OnInit()
        {
            // Each subscription here must be matched by a removal in OnRemove with the same name
            // and handler, or the handler stays registered after the panel is removed.
            GameSingle<DZPKGameManager>.Instance.addEventListener("RoomInfo", RoomInfo);
            GameSingle<DZPKGameManager>.Instance.addEventListener("SynOperation", OperationCallBack);
            GameSingle<DZPKGameManager>.Instance.addEventListener("SyncaclResult", GameResult);
            GameSingle<DZPKGameManager>.Instance.addEventListener("SynPublicCard", PublicCard);
            GameSingle<DZPKGameManager>.Instance.addEventListener("SyndealRoleCard", SendPlayerCard);
            GameSingle<DZPKGameManager>.Instance.addEventListener("UserLeft", UserLeft);
            GameSingle<DZPKGameManager>.Instance.addEventListener("UserEnter", UserEnter);
            GameSingle<DZPKGameManager>.Instance.addEventListener("NowOperation", NowOpeartion);
        }

        protected override void OnRemove()
        {
            GameSingle<DZPKGameManager>.Instance.removeEventListener("RoomInfo", RoomInfo);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("SynOperation", OperationCallBack);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("SyncaclResult", GameResult);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("SynPublicCard", PublicCard);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("SyndealRoleCard", SendPlayerCard);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("UserLeft", UserLeft);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("UserEnter", UserEnter);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("NowOperation", NowOpeartion);
        }

        /// <summary>
        /// 房间中已经在游戏的玩家的状态
        /// </summary>
        private void RoomInfo(EventX obj)
        {
            // In each listPos entry, param1 is a role id matched against rs.role, param2 is the
            // game position, and param3 and param4 are passed to SetPlayerState.
            PBEHEnterGameRs rs = (PBEHEnterGameRs)obj.mData;
            foreach (PBFourLong gamePosInfo in rs.listPos)
            {
                // Every later call for this entry uses this seat, so the role and state lookups
                // stay aligned.
                long seat = GameSingle<DZPKGameController>.Instance.GamePosToSeat(gamePosInfo.param2);
                GameDebug.LogGame("玩家ID：" + gamePosInfo.param1.ToString() + ",玩家逻辑号：" + gamePosInfo.param2.ToString() + ",玩家座位号：" + seat.ToString());
                foreach (PlayerBase player in rs.role)
                {
                    if (player.roleId == gamePosInfo.param1)
                    {
                        PlayerItems[seat].SetPlayerInfo(player);
                        break;
                    }
                }
                // Between rounds the seat is shown with zero values, so no stale state carries
                // over from the previous hand.
                if (GameSingle<DZPKGameController>.Instance.GameState == DZPKGameState.WaitforNext)
                {
                    PlayerItems[seat].SetPlayerState(0, 0, false, false);

                }
                else
                {
                    PlayerItems[seat].SetPlayerState(gamePosInfo.param3, gamePosInfo.param4, false, true);
                }
                // Only when param4 is neither 0 nor 4 does the seat get cards. Seat 0 shows the
                // local hand face up if the server sent it. Other seats get two 0 values drawn
                // face down.
                if (gamePosInfo.param4 != 0 && gamePosInfo.param4 != 4)
                {
                    if (seat == 0)
                    {
                        if (rs.localplayercards != null)
                        {
                            PlayerItems[seat].SetCard(rs.localplayercards.toList(), true);
                        }
                    }
                    else
                    {
                        //牌置背
                        List<int> cardlist = new List<int>();
                        cardlist.Add(0);
                        cardlist.Add(0);
                        PlayerItems[seat].SetCard(cardlist, false);
                    }
                }


            }
            //轮到当前玩家时开始倒计时进度
            if (GameSingle<DZPKGameController>.Instance.GameState == DZPKGameState.WaitforNext)
            {
                return;
            }
            // Fraction of the turn still left: 6 seconds remaining of a TotalCountDown of 15 gives
            // 0.4. Multiplying by 1f makes the division floating point.
            float dleta = (rs.second) / (GameSingle<DZPKGameController>.Instance.TotalCountDown * 1f);
            long localPlayerPos = GameSingle<DZPKGameController>.Instance.GamePosToSeat(rs.current);
            // Recorded so GameResult can later stop this seat's timer.
            GameSingle<DZPKGameController>.Instance.NowPlayingSeat = localPlayerPos;
            GameDebug.LogGame("当前操作玩家：" + localPlayerPos.ToString());
            PlayerItems[localPlayerPos].SetTimeCountDown(rs.second, dleta);
        }
        /// <summary>
        /// 请求玩家操作
        /// </summary>
        private void NowOpeartion(EventX obj)
        {
            // A new turn always starts from the full countdown, with the fraction set to 1.
            PBSSynOperation rs = (PBSSynOperation)obj.mData;
            long localPlayerPos = GameSingle<DZPKGameController>.Instance.GamePosToSeat(rs.now);
            GameDebug.Log("玩家：" + localPlayerPos.ToString() + "开始操作");
            GameSingle<DZPKGameController>.Instance.NowPlayingSeat = localPlayerPos;
            PlayerItems[localPlayerPos].SetTimeCountDown(GameSingle<DZPKGameController>.Instance.TotalCountDown, 1f);
        }
        /// <summary>
        /// 玩家完成操作
        /// </summary>
        private void OperationCallBack(EventX obj)
        {
            SynOperation syn = (SynOperation)obj.mData;
            long seat = GameSingle<DZPKGameController>.Instance.GamePosToSeat(syn.pos);
            GameDebug.Log("玩家：" + seat.ToString() + "操作结束");
            // The acting seat's timer is closed before its bet value and new state are applied.
            PlayerItems[seat].CloseCountDownUi();
            PlayerItems[seat].SetPlayerState(syn.value, syn.player_state, true);
            
        }
        /// <summary>
        /// 游戏结算
        /// </summary>
        private void GameResult(EventX obj)
        {
            SyncaclResult data = (SyncaclResult)obj.mData;
            // Relies on NowPlayingSeat having been set by RoomInfo or NowOpeartion.
            PlayerItems[GameSingle<DZPKGameController>.Instance.NowPlayingSeat].CloseCountDownUi();
            List<WinResultItem> resultData = new List<WinResultItem>();
            // With more than one compared hand there is a showdown: every hand is turned face up,
            // and winners get their result cards highlighted and are added to resultData.
            // Otherwise the single entry is taken as the winner without revealing cards.
            if (data.comparecards.Length > 1)
            {
                long seat = -1;
                foreach (PBDZHandCard compare in data.comparecards)
                {
                    seat = GameSingle<DZPKGameController>.Instance.GamePosToSeat(compare.roleInfo.value);
                    PlayerItems[seat].SetCardOpen(compare.handCards.toList());
                    if (compare.winresult > 0)
                    {
                        PlayerItems[seat].SetCardMask(compare.resultCards.toList());
                        resultData.Add(new WinResultItem()
                        {
                            seat = seat,
                            gold = compare.winresult,
                            winpoolsgold = compare.pool
                        });
                    }
                }
                // The scale-to-one tween works as a one-second timer. Its onComplete shows each
                // winner's hand type after the cards have been turned.
                transform.DOScale(Vector3.one, 1f).onComplete = delegate () {
                    foreach (PBDZHandCard compare in data.comparecards)
                    {
                        if (compare.winresult > 0)
                        {
                            long wineat = GameSingle<DZPKGameController>.Instance.GamePosToSeat(compare.roleInfo.value);
                            // The numeric cardType from the message is converted to the CardType
                            // enum.
                            PlayerItems[wineat].ShowCardType((CardType)Enum.ToObject(typeof(CardType), compare.cardType));
                        }
                    }
                };
            }
            else
            {
                long winseat = -1;
                winseat = GameSingle<DZPKGameController>.Instance.GamePosToSeat(data.comparecards[0].roleInfo.value);
                resultData.Add(new WinResultItem()
                {
                    seat = winseat,
                    gold = data.comparecards[0].winresult,
                    winpoolsgold = data.comparecards[0].pool
                });
            }
            // The winners and the seat widgets are handed on through the WinPlayersDatas event for
            // another listener to show the payout.
            WinResultData tmpdata = new WinResultData();
            tmpdata.PlayerItems = PlayerItems;
            tmpdata.SeatAndGold = resultData;
            GameSingle<DZPKGameManager>.Instance.simpleDispatch("WinPlayersDatas", tmpdata);
            /*
              ====结算====
             */
            transform.DOScale(Vector3.one, 3f).onComplete = delegate() {
                foreach (DZPKPlayerItem item in PlayerItems)
                {
                    item.RestUiState(false);
                    foreach (PlayerBase player in data.role)
                    {
                        if (player.roleId == item.RoldId)
                        {
                            item.SetPlayerInfo(player, true);
                        }
                    }
                }
            };
        }

        private void PublicCard(EventX obj)
        {
            SynPublicCard data = (SynPublicCard)obj.mData;
            // The clearing coroutine starts before the fold check, so chips are gathered even when
            // the local player has dropped.
            StartCoroutine(DelayClearPlayersState());
            // A local player who has dropped gets no hand type.
            if (GameSingle<DZPKGameController>.Instance.LocalPlayerState == DZPKPlayerState.Drop)
            {
                return ;
            }
            CardType cardtype = (CardType)Enum.ToObject(typeof(CardType), data.cardtype);
            GameDebug.LogGame("玩家牌型：" + cardtype.ToString());
            PlayerItems[0].SetCardType(cardtype);

        }
        /// <summary>
        /// After half a second, every seat's chips move to the pool. The state marker is hidden
        /// except for Drop, NULL and Allin, which stay visible across streets.
        /// </summary>
        private IEnumerator DelayClearPlayersState()
        {
            yield return new WaitForSeconds(.5f);
            foreach (DZPKPlayerItem item in PlayerItems)
            {
                item.ChipToPool();
                if (item.PlayerState != DZPKPlayerState.Drop && item.PlayerState != DZPKPlayerState.NULL && item.PlayerState != DZPKPlayerState.Allin)
                {
                    item.MyGameState.enabled = false;
                }
            }
        }
        /// <summary>
        /// 发牌
        /// </summary>
        private void SendPlayerCard(EventX obj)
        {
            SyndealRoleCard data = (SyndealRoleCard)obj.mData;
            // The local state is reset first, so PublicCard later sees the new round's state
            // rather than a fold from the previous hand.
            GameSingle<DZPKGameController>.Instance.LocalPlayerState = DZPKPlayerState.FirstAdd;
            foreach (DZPKPlayerItem item in PlayerItems)
            {
                // Cards and UI are cleared on every seat before the dealing coroutine starts.
                item.MyCardList.ClearCaeds();
                item.RestUiState(true);
            }
            StartCoroutine(SendPublicCards(data));
        }

        private IEnumerator SendPublicCards(SyndealRoleCard data)
        {
            // Searches for the first active seat after the banker. Each pass adds 1, or subtracts
            // 5 when above 5, before the test. With bankpos 2, the first position tested is 4. The
            // loop exits at the first position whose seat object is active.
            long SendCardStartSeat = data.bankpos + 1;
            do
            {
                if (SendCardStartSeat > 5)
                {
                    SendCardStartSeat -= 5;
                }
                else
                {
                    SendCardStartSeat += 1;
                }
            }
            while (!PlayerItems[GameSingle<DZPKGameController>.Instance.GamePosToSeat(SendCardStartSeat)].gameObject.activeSelf);
            long dealCardpos = GameSingle<DZPKGameController>.Instance.GamePosToSeat(SendCardStartSeat);
            List<int> TempCards = data.handCards.toList();
            GameDebug.LogGame("发牌视图位置：" + dealCardpos.ToString() + ",自己的手牌：" + TempCards[0] + "," + TempCards[1]);
            // Makes one pass per seat, wrapping the index back to 0. Each pass waits 0.25 s,
            // inactive seats included. Seat 0 receives the local hand face up, and other active
            // seats receive the same list with the default flag.
            for (int i = 0; i < PlayerItems.Length; i++)
            {
                if (dealCardpos == 0)
                {
                    PlayerItems[dealCardpos].SendCard(TempCards, true);
                }
                else if (PlayerItems[dealCardpos].gameObject.activeSelf)
                {
                    PlayerItems[dealCardpos].SendCard(TempCards);
                }
                dealCardpos++;
                if (dealCardpos == PlayerItems.Length)
                {
                    dealCardpos = 0;
                }
                yield return new WaitForSeconds(.25f);
            }
            //盲注
            foreach (PBFourLong blind in data.listPos)
            {
                if (blind.param3 > 0)
                {
                    long pos = GameSingle<DZPKGameController>.Instance.GamePosToSeat(blind.param2);
                    PlayerItems[pos].SetPlayerState(blind.param3, 6 , true);
                    GameDebug.LogGame("玩家" + pos.ToString() + "盲注金额：" + blind.param3.ToString());
                }
                else
                {
                    long pos = GameSingle<DZPKGameController>.Instance.GamePosToSeat(blind.param2);
                    PlayerItems[pos].SetPlayerState(0, 6);
                }
            }
        }

        /// <summary>
        /// 玩家进入和离开
        /// </summary>
        private void UserEnter(EventX obj)
        {
            PBSynTBEnterGame rs = (PBSynTBEnterGame)obj.mData;
            // The game position in the message is mapped to a seat before that seat's info is
            // filled in.
            long seat = GameSingle<DZPKGameController>.Instance.GamePosToSeat(rs.pos);
            GameDebug.LogGame("玩家" + seat.ToString() + "进入游戏：");
            PlayerItems[seat].SetPlayerInfo(rs.role);
        }
        private void UserLeft(EventX obj)
        {
            PBSynPlayerLeave rs = (PBSynPlayerLeave)obj.mData;
            // The leaving player's game position is carried in roleLeave.two.
            long seat = GameSingle<DZPKGameController>.Instance.GamePosToSeat(rs.roleLeave.two);
            GameDebug.LogGame("玩家" + seat.ToString() + "退出游戏：");
            PlayerItems[seat].SetPlayerLeft();
        }
    }
}
