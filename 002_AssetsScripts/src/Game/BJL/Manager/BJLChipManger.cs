/*
 * Moves pooled chip objects for bets and payouts in two views: the desk view, when DeskPanel_
 * exists, and the room list view, which works through RoomPanel_ and each room's Piliangitem.
 * BJLChipToAear turns one ChipData batch into Sum pooled chips of face value Amount and records
 * each chip. It hands every chip to MoveToArea, which parents it and flies it from the bettor's
 * seat to a randomly offset spot in the betting region, then nudges that seat. BJLChipToAear also
 * updates the region totals and, for the local user's own bets, the user's money. At round end,
 * OnCollectingChips flies winners' desk chips to their seats. It then schedules
 * OnCollectingChips_Other, which sweeps what is left to the Other spot and empties both lists.
 * m_ChipObjs only holds desk-view chips, so the collection touches no room-view chips.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BJL.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.Tools;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Game.BJL.Manager
{
    public class BJLChipManger : GameSingle<BJLChipManger>
    {
        #region 筹码收取和移动
        /// <summary>
        /// Desk-view chips placed this round, in placement order. Only BJLChipToAear adds to it,
        /// and only OnCollectingChips_Other clears it.
        /// </summary>
        public List<ChipItem> m_ChipObjs = new List<ChipItem>();
        /// <summary>
        /// Copy of m_ChipObjs taken in OnCollectingChips, minus the chips already flying to a
        /// winner's seat. The delayed sweep moves whatever is still in it.
        /// </summary>
        public List<ChipItem> New_ChipObjs = new List<ChipItem>();
        /// <summary>
        /// Duration in seconds of every collection flight, both to winners and to Other.
        /// </summary>
        float m_Shoutime = 1f;
        /// <summary>
        /// 收取筹码和移动下注区域的速率
        /// </summary>
        float m_BetsTime = 0.8F;

        /// <summary>
        /// Resting position of each seat object. A new nudge that starts while an earlier one is
        /// still tweening returns the seat to this stored spot rather than to a mid-tween position.
        /// </summary>
        private Dictionary<GameObject, Vector3> m_SeatHomePos = new Dictionary<GameObject, Vector3>();

        protected override void Init()
        {
        }

        protected override void OnReset()
        {

        }
        //玩家的筹码移动
        /// <param name="roomid">区域</param>
        public void BJLChipToAear(ChipData ChipData_, int roomid, bool InsideTheRoom)
        {
            // Each chip batch that is not a reconnect adds its chip count to IsDrag and locks
            // dragging. Each chip's completion callback in MoveToArea takes one off, and dragging
            // unlocks when IsDrag gets back to 0.
            if (GameUIManager.Instance.RoomPanel_ != null && ChipData_.IsReconnect == false)
            {
                GameUIManager.Instance.RoomPanel_.IsDrag += ChipData_.Sum;
                GameUIManager.Instance.RoomPanel_.Dragobj.enabled = false;
            }

            // One pooled object per chip: a batch with Sum 3 and Amount 5 places three chips that
            // are each worth 5.
            for (int j = 0; j < ChipData_.Sum; j++)
            {
                // The prefab path is built from the face value, so Amount 5 gives
                // "Common/Chip/Prefab/Chip__5".
                GameObject obj = GamePoolManager.Instance.GetPool("Common/Chip/Prefab/Chip__" + ChipData_.Amount, Vector3.zero);
                if (obj == null)
                {
                    // A null pooled object ends the whole batch. Chips already placed in earlier
                    // iterations stay as they are.
                    return;
                }
                ChipItem chipItem_ = obj.GetComponent<ChipItem>();
                chipItem_.ID = ChipData_.Userid;
                chipItem_.FaceValue = ChipData_.Amount;
                // The server region number is cast straight to BetsPos.
                chipItem_.BJLChiptype = (BetsPos)(ChipData_.Region);
                chipItem_.Roomid = roomid;
                // The flight starts before the chip is recorded in a list below.
                MoveToArea(obj, ChipData_.Userid, ChipData_.Region, roomid, ChipData_.IsReconnect, InsideTheRoom);

                if (GameUIManager.Instance.DeskPanel_ != null)
                {
                    // Desk chips go into the list that OnCollectingChips later collects. Room-view
                    // chips belong to that room's Piliangitem instead.
                    m_ChipObjs.Add(chipItem_);
                }
                else
                {
                    GameUIManager.Instance.RoomPanel_.GetRoomidOutRoom(roomid).GetComponent<Piliangitem>().m_Chips.Add(chipItem_);
                }
                if (GameUIManager.Instance.DeskPanel_ != null)
                {
                    // MoveXingXing is played on the region when the bettor is the player in slot
                    // 0.
                    if (ChipData_.Userid == GameUIManager.Instance.PlayerPanel_.player[0].id)
                    {
                        GameUIManager.Instance.PlayerPanel_.MoveXingXing(ChipData_.Region);
                    }
                    // SetText is called once per chip with that single chip's Amount, not once
                    // with the batch total.
                    GameUIManager.Instance.DeskPanel_.SetText(ChipData_.Region, ChipData_.Amount);
                    if (ChipData_.Userid == CommonManager.UserId)
                    {
                        GameUIManager.Instance.DeskPanel_.SetThisText(ChipData_.Region, ChipData_.Amount);
                    }
                }
                else
                {
                    // BesSum grows by Amount per chip, so a batch of 3 chips of 5 adds 15.
                    GameUIManager.Instance.BesSum += ChipData_.Amount;
                    GameUIManager.Instance.RoomPanel_.RoomBetsData(roomid, ChipData_.Region, ChipData_.Amount, ChipData_.IsReconnect, ChipData_.Userid == CommonManager.UserId);
                }
                if (ChipData_.Userid == CommonManager.UserId)
                {
                    GameUIManager.Instance.ThisInput = true;
                    // Reconnect batches replay chips already on the table and deduct no money.
                    if (ChipData_.IsReconnect == false)
                    {
                        BJLplayeritem _BJLplayeritem = GameUIManager.Instance.PlayerPanel_.GetPlayeritemId(ChipData_.Userid);
                        if (_BJLplayeritem != null)
                        {
                            _BJLplayeritem.UpdateGold(-ChipData_.Amount);
                        }
                        // ThisMoney is kept in thousandths. Each chip of face value 5 takes off
                        // 5000, so three such chips take off 15000.
                        GameUIManager.Instance.ThisMoney -= (ChipData_.Amount * 1000);
                        if (GameUIManager.Instance.ChipPanel_ != null)
                        {
                            GameUIManager.Instance.ChipPanel_.RefreshBtnIsOn_(GameUIManager.Instance.ThisMoney);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 筹码移动到下注的位置
        /// </summary>
        /// <param name="chip"></param>
        /// <param name="userindex"></param>
        /// <param name="areaindex"></param>
        public void MoveToArea(GameObject chip, int userindex, int areaindex, int roomid, bool IsReconnect, bool InsideTheRoom)
        {
            // Starts empty. The desk view replaces it with the DeskPanel's regions, and the room
            // view fills it from the room item's Buttons.
            List<GameObject> BetsRegion = new List<GameObject>();
            if (GameUIManager.Instance.DeskPanel_ != null)
            {
                BetsRegion = GameUIManager.Instance.DeskPanel_.BetsRegion;
                chip.transform.SetParent(GameUIManager.Instance.PlayerPanel_.ChipParent.transform);
            }
            else
            {

                GameObject obj = GameUIManager.Instance.RoomPanel_.GetRoomidOutRoom(roomid);
                if (obj != null)
                {
                    GameObject[] game = obj.GetComponent<Piliangitem>().Buttons;
                    for (int i = 0; i < game.Length; i++)
                    {
                        BetsRegion.Add(game[i]);
                    }
                    if (IsReconnect)
                    {
                        // areaindex is 1-based: region 1 maps to BetsRegion[0].
                        chip.transform.SetParent(BetsRegion[areaindex - 1].transform);
                    }
                    else
                    {
                        chip.transform.SetParent(GameUIManager.Instance.RoomPanel_.ChipParent.transform);
                    }
                }
            }

            GameObject player_position_game_object;
            // The local user's chips always start from seat slot 4. Other bettors' chips start
            // from the seat that GetPlayerById returns.
            if (userindex == CommonManager.UserId)
            {
                player_position_game_object = GameUIManager.Instance.PlayerPanel_.player[4].gameObject;
            }
            else
            {
                player_position_game_object = GameUIManager.Instance.PlayerPanel_.GetPlayerById(userindex);
            }
            chip.transform.localScale = new Vector3(.5f, .5f, .5f);
            // Random.Range on ints excludes the top value, so the tilt is 0 to 179 degrees.
            chip.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 180)));
            Vector3 os;

            // The scatter offset is in world units. In the room, regions 1 and 3 get a wider
            // spread than the others. The narrower out-of-room range suits the small buttons of a
            // room list entry.
            if (InsideTheRoom)
            {
                if (GameUIManager.Instance.Is_Horizontal)
                {
                    if (areaindex == 3 || areaindex == 1)
                    {
                        os = new Vector3(Random.Range(-8f, 10f), Random.Range(-18f, 18f), 0f);
                    }
                    else
                    {
                        os = new Vector3(Random.Range(0f, 4f), Random.Range(-12f, 12f), 0f);
                    }
                }
                else
                {
                    //竖屏 在房间
                    if (areaindex == 3 || areaindex == 1)
                    {
                        os = new Vector3(Random.Range(-8f, 8f), Random.Range(-4f, 4f), 0f);
                    }
                    else
                    {
                        os = new Vector3(Random.Range(-6f, 6f), Random.Range(-2f, 1f), 0f);
                    }
                }
            }
            else
            {
                //竖屏 不在房间
                os = new Vector3(Random.Range(-0.8f, 0.8f), Random.Range(-0.9f, 0.6f), 0f);
            }
            // Reconnect chips are placed at once with no tween. They also never touch IsDrag,
            // which matches BJLChipToAear not adding reconnect batches to it.
            if (IsReconnect)
            {
                chip.transform.position = BetsRegion[areaindex - 1].transform.position + os;
            }
            else
            {
                chip.transform.position = player_position_game_object.transform.position;
                chip.transform.DORotate(new Vector3(0, 0, Random.Range(20, 40)), .1f).SetLoops(7, LoopType.Incremental);
                // m_Tween keeps only the flight of the most recent chip, since each call
                // overwrites it.
                m_Tween = chip.transform.DOMove(BetsRegion[areaindex - 1].transform.position + os, m_BetsTime).OnComplete(() =>
                {
                    if (GameUIManager.Instance.DeskPanel_ == null)
                    {
                        // In the room view the chip is moved on landing under the first child of
                        // the region button.
                        chip.transform.SetParent(BetsRegion[areaindex - 1].transform.GetChild(0).transform);
                    }
                    if (GameUIManager.Instance.RoomPanel_ != null)
                    {
                        GameUIManager.Instance.RoomPanel_.IsDrag -= 1;
                        if (GameUIManager.Instance.RoomPanel_.IsDrag == 0)
                        {
                            GameUIManager.Instance.RoomPanel_.Dragobj.enabled = true;
                        }
                    }
                });
            }

            // A user id of 0 gets no seat nudge.
            if (userindex != 0)
            {
                PlayerSendChipAn(userindex);
            }
        }
        Tween m_Tween;
        /// <summary>
        /// Nudges another player's seat by 1 world unit and tweens it back 0.05 s later, as a bet
        /// cue. The local user's own seat never moves.
        /// </summary>
        private void PlayerSendChipAn(int usesrID)
        {
            if (usesrID != CommonManager.UserId)
            {
                GameObject playerpos = GameUIManager.Instance.PlayerPanel_.GetPlayerIdMove(usesrID);
                if (playerpos != null)
                {
                    Vector3 _home;
                    // A fresh home position is recorded when the seat is idle or has no entry yet.
                    // During a running nudge, the stored home is reused.
                    if (!DOTween.IsTweening(playerpos.transform) || !m_SeatHomePos.TryGetValue(playerpos, out _home))
                        m_SeatHomePos[playerpos] = _home = playerpos.transform.position;
                    if (GameUIManager.Instance.Is_Horizontal)
                    {
                        float _375posX = _home.x;
                        // In landscape, seats under a parent named "1" or "3" nudge right, and all
                        // other seats nudge left. Each nudge goes back to the stored home x.
                        if (playerpos.transform.parent.name == "1" || playerpos.transform.parent.name == "3")
                        {
                            playerpos.transform.DOMoveX(playerpos.transform.position.x + 1f, 0.1f);
                        }
                        else
                        {
                            playerpos.transform.DOMoveX(playerpos.transform.position.x - 1F, .1F);
                        }
                        playerpos.transform.DOMoveX(_375posX, .1f).SetDelay(.05F);
                    }
                    else
                    {
                       
                        float _667posY = _home.y;
                        // In portrait, every seat nudges up 1 unit and then returns to the stored
                        // home y.
                        playerpos.transform.DOMoveY(playerpos.transform.position.y + 1f, 0.1f);
                        playerpos.transform.DOMoveY(_667posY, .1f).SetDelay(.05F);
                    }
                  

                }
            }
        }

        #region 收取筹码移动
        /// <summary>
        /// 收取本次筹码
        /// </summary>
        /// <param name="PBPairLong_"></param>
        public void OnCollectingChips(PBPairLong[] PBPairLong_, int roomid, int result, long gold, bool IsReconnect = false)
        {
            if (m_ChipObjs == null)
            {
                return;
            }
            // win holds the entries with a positive value, and all holds every entry. If a key
            // appears twice, only its first value is kept in either map.
            Dictionary<long, long> win = new Dictionary<long, long>();
            Dictionary<long, long> all = new Dictionary<long, long>();
            for (int i = 0; i < PBPairLong_.Length; i++)
            {
                // Values are in thousandths, so 2500 logs as 2.5. Any value above 0 counts as a
                // win.
                if (PBPairLong_[i].value / 1000F > 0)
                {
                    GameDebug.LogYellow("|赢家|" + PBPairLong_[i].key + "||" + PBPairLong_[i].value / 1000F);
                    if (win.ContainsKey(PBPairLong_[i].key) == false)
                    {
                        win.Add(PBPairLong_[i].key, PBPairLong_[i].value);
                    }
                }
                //玩家所有参赛玩家
                if (all.ContainsKey(PBPairLong_[i].key) == false)
                {
                    all.Add(PBPairLong_[i].key, PBPairLong_[i].value);
                }
            }
            //筹码的移动
            New_ChipObjs = new List<ChipItem>(m_ChipObjs);
            //此处是筹码飞行到玩家  筹码收取
            for (int i = 0; i < m_ChipObjs.Count; i++)
            {
                foreach (KeyValuePair<long, long> item in win)
                {
                    if (m_ChipObjs[i].ID == item.Key)
                    {
                        GameObject _obj = m_ChipObjs[i].gameObject;
                        GameObject playerpos = GameUIManager.Instance.PlayerPanel_.GetPlayerById(item.Key);
                        // A winner whose seat object is named "Other" keeps its chips in
                        // New_ChipObjs, so the delayed sweep carries them to Other with the rest.
                        if (playerpos.gameObject.name != "Other")
                        {
                            New_ChipObjs.Remove(m_ChipObjs[i]);
                            m_ChipObjs[i].transform.DOMove(playerpos.transform.position, m_Shoutime).OnComplete(() =>
                            {
                                // _obj is captured per iteration, so each callback returns its own
                                // chip to the pool.
                                GamePoolManager.Instance.IntoPool(_obj);
                            });
                        }
                    }
                }
            }
            // The delay is a little longer than the 1 s collection flight. The sweep then moves
            // every chip not already heading to a winner towards
            // Other. It pools each of those chips when that move ends.
            Invoke("OnCollectingChips_Other", 1.05f);

            #region 显示赢钱效果

            //显示赢钱效果
            foreach (KeyValuePair<long, long> item in all)
            {
                // Every participant who has a seat item gets an amount popup, including losers and
                // zero values. For example, -5000 shows as -5.
                BJLplayeritem _BJLplayeritem = GameUIManager.Instance.PlayerPanel_.GetPlayeritemId(item.Key);
                if (_BJLplayeritem != null)
                {
                    if (item.Key == CommonManager.UserId && (item.Value / 1000F > 0))
                    {
                        // The win sound plays only for the local user, and only with a positive
                        // result.
                        GameUIManager.Instance.PlayAudio(BJLAudioType.win_game);
                    }
                    ADDMoneyAmt.Instance.PlayAmt(_BJLplayeritem.transform.transform, item.Value / 1000F, 3f);

                }
            }
            //如果收到断线重连，要刷新一下自己桌面的金额

            GameUIManager.Instance.PlayerPanel_.player[4].coin.text = (gold / 1000F).ToString("#0.00");
            // Server gold replaces the locally tracked money, in thousandths. For example, 123450
            // is shown above as "123.45".
            GameUIManager.Instance.ThisMoney = gold;
            GameDebug.LogRed("第二局给我的钱" + gold);
            if (GameUIManager.Instance.ChipPanel_ != null)
            {
                GameUIManager.Instance.ChipPanel_.RefreshBtnIsOn(gold);
            }
            #endregion
        }
        /// <summary>
        /// Invoked 1.05 s after OnCollectingChips, so it relies on New_ChipObjs still holding that
        /// call's copy.
        /// </summary>
        public void OnCollectingChips_Other()
        {
            #region 后面统一处理筹码
            for (int i = 0; i < New_ChipObjs.Count; i++)
            {
                // Skips entries whose ChipItem no longer exists.
                if (New_ChipObjs[i] != null)
                {
                    GameObject _obj = New_ChipObjs[i].gameObject;
                    New_ChipObjs[i].transform.DOMove(GameUIManager.Instance.PlayerPanel_.Other.transform.position, m_Shoutime).OnComplete(() =>
                    {
                        GamePoolManager.Instance.IntoPool(_obj);
                    });
                }
            }

            #endregion
            GameUIManager.Instance.PlayAudio(BJLAudioType.win_bet);
            // Both lists are emptied at once. Chips still in flight are pooled by their own
            // callbacks, and the next round starts from empty lists.
            m_ChipObjs.Clear();
            New_ChipObjs.Clear();
        }
        #endregion

        #endregion
    }
}
