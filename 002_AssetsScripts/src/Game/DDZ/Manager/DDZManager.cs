/*
 * Runs the client side of a three-seat Dou Dizhu table, turning server pushes into panel updates
 * and sending the player's own choices back. Init opens the desk and player panels, subscribes one
 * handler per pushed message type and sends the ready request, and OnReset removes the same
 * subscriptions. The entry handler rebuilds the whole table from a snapshot, fills PlayerDatas and
 * myStation, and sets IsLoadComplete last; most other handlers return early until that flag is
 * set. Server seats become view indices relative to the local player through
 * ChairNOToNewCoordinate. GameType, Difen, Boomsum and LandlordID are shared state that several
 * handlers read and write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.foundation;
using foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.DDZ;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.DDZ.UI;
using Assets.Scripts.Game.DDZPDKCommon;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.Common.Card;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Game.Common.DDZPDK;
using UnityEngine.SceneManagement;
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Game.DDZ.Manager
{
    /// <summary>
    /// Table state for one scene. myStation is the local player's server seat and stays 3 until the
    /// entry snapshot sets it, while firstStation holds a view index, not a seat. LandlordID holds
    /// the landlord's role id cast to int, with 0 meaning none yet. Difen is the multiplier base,
    /// raised by doubling and replaced by the lord bid, and Boomsum counts bombs; ClealData resets
    /// both. GameType stores the phase number each handler writes: 1 from the ready and drawn-round
    /// handlers, 2 on deal, 3 while calling, 4 while doubling, 5 while playing, 10 on settlement,
    /// or the snapshot's deskState on entry.
    /// </summary>
    public class DDZManager : GameSingle<DDZManager>
    {
        #region//来自手机端32位
        /// <summary>
        ///手机端斗地主比赛场进入游戏
        /// </summary>
        public PBDDZEnterGameRs PBDDZEnterGameRs_;
        #endregion
        #region 界面层
        /// <summary>
        /// 手机端斗地主玩家主界面
        /// </summary>
        public PlayerPanel playerPanel_;
        /// <summary>
        /// 扑克牌UI父类
        /// </summary>
        public CardPanel cardPanel_;
        /// <summary>
        /// 桌子面板
        /// </summary>
        public DeskPanel DeskPanel_;
        /// <summary>
        /// 结算面板
        /// </summary>
        public SettlementPanel SettlementPanel_;
        /// <summary>
        /// 按钮计时器
        /// </summary>
        public TimerPanel TimerPanel_;
        #endregion
        #region//逻辑层
        /// <summary>
        /// 第几局游戏
        /// </summary>
        public int GameType = 1;
        /// <summary>
        /// 底分
        /// </summary>
        public int Difen = 1;
        /// <summary>
        /// 地主ID
        /// </summary>
        public int LandlordID = 0;
        /// <summary>
        /// 服务器返回解析后的牌
        /// </summary>
        public int[] ConversionOutCardlist = null;
        /// <summary>
        /// 我的坐次
        /// </summary>
        public int myStation = 3;
        /// <summary>
        /// 开始第一个出牌的玩家座位
        /// </summary>
        public int firstStation = -1;
        /// <summary>
        ///玩家发牌
        /// </summary>
        PBDDZDealCard PBDDZDealCard_;
        /// <summary>
        /// 炸弹
        /// </summary>
        public int Boomsum = 0;
        /// <summary>
        /// 玩家是否托管
        /// </summary>
        public bool IsTuoguan = false;
        /// <summary>
        /// 玩家信息是否加载完成
        /// </summary>
        public bool IsLoadComplete = false;
        /// <summary>
        /// Passed to the card sound call for bombs. StopBgAudio sets it to false for its 15-second
        /// music pause and back to true afterwards, so a bomb played inside that window is sounded
        /// with false. Non-bomb plays pass a literal true instead of this field.
        /// </summary>
        public bool PlayOut = true;

        /// <summary>
        /// 玩家信息
        /// </summary>
       public List<PlayerBase> PlayerDatas;
        #endregion
        /// <summary>
        /// Restarts the looping table music and the poker sound manager. No table field is touched
        /// here.
        /// </summary>
        public override void Restart()
        {
            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.DDZBG);
            GameSingle<PokerAudioManager>.Instance.Restart();
        }

        /// <summary>
        /// The default panels are opened before anything else because most handlers dereference
        /// playerPanel_ and DeskPanel_ without null checks. Each listener added here has a matching
        /// removal in OnReset, so add or drop them in pairs, or a handler will either stay
        /// subscribed after reset or never be attached. PlayerDatas is created only here. The entry
        /// snapshot handler appends to it and ClealPlayerDatas empties it, but neither one replaces
        /// the list.
        /// </summary>
        protected override void Init()
        {
            OpenPanel(DDZPanelType.DefaultPanel);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBDDZEnterGameRs>(RefreshPBDDZEnterGameRs);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPairLongInt>(RefreshGetReady);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBFourLong>(RefreshCallScore);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBDDZDealCard>(RefreshPBDDZDealCard);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBDDZSynResult>(RefreshPBDDZSynResult);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBThreeLongInt>(RefreshPBInt);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBDDZSynDiscard>(RefreshPBDDZSynDiscard);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBInt>(RefreshLiuJu);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynDutyChange>(RefreshUserIdentity);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynTBEnterGame>(PlayerGetIn);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynPlayerLeave>(PlayerGetOut);
            // Reconnection arrives as a NetWorkManager string event, not a typed message, and
            // OnReset removes it by the same name.
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectRoom);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBPairInt>(RefreshDouble);
            // The same bare ready packet is sent again by ClealPlayerDatas after it has torn the
            // panels down.
            ClientReadyToServer();
            PlayerDatas = new List<PlayerBase>();
        }

        #region//事件刷新
        /// <summary>
        /// 移除事件监听
        /// </summary>
        protected override void OnReset()
        {
            // Mirrors the subscriptions in Init, one removal per listener using the same handler
            // delegate. A handler left out here would keep receiving pushes after reset.
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBDDZEnterGameRs>(RefreshPBDDZEnterGameRs);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPairLongInt>(RefreshGetReady);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBFourLong>(RefreshCallScore);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBDDZDealCard>(RefreshPBDDZDealCard);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBDDZSynResult>(RefreshPBDDZSynResult);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBThreeLongInt>(RefreshPBInt);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBDDZSynDiscard>(RefreshPBDDZSynDiscard);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBInt>(RefreshLiuJu);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynDutyChange>(RefreshUserIdentity);//刷新身份
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynTBEnterGame>(PlayerGetIn);//进入
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynPlayerLeave>(PlayerGetOut);//离开
            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectRoom);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBPairInt>(RefreshDouble);
        }
        #endregion
        #region//界面
        #region 打开面板
        /// <summary>
        /// 打开面板
        /// </summary>
        /// <param name="_type"></param>
        public void OpenPanel(DDZPanelType _type)
        {
            // Each case stores the panel it creates in a field so the handlers can reach it later.
            // Setting is opened without keeping a reference, and Rules or any other value does
            // nothing. DefaultPanel and Timer turn off both the collider flag and the colour flag
            // of the new panel's mask.
            switch (_type)
            {
                case DDZPanelType.DefaultPanel:
                   DeskPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<DeskPanel>(typeof(DeskPanel));
                    playerPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<PlayerPanel>(typeof(PlayerPanel), true);
                    playerPanel_.BaseNMaskCollider.IsCollider = false;
                    playerPanel_.BaseNMaskCollider.IsColor = false;
                    break;
                case DDZPanelType.Setting:
                    AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel));
                    break;
                case DDZPanelType.Settlement:
                    SettlementPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<SettlementPanel>(typeof(SettlementPanel), true);
                    break;
                case DDZPanelType.Timer:
                    TimerPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TimerPanel>(typeof(TimerPanel));
                    TimerPanel_.BaseNMaskCollider.IsCollider = false;
                    TimerPanel_.BaseNMaskCollider.IsColor = false;
                    break;
                case DDZPanelType.Rules:
                    break;
                default:
                    break;
            }
        }
        #endregion
        #endregion

        #region 逻辑层

        #region 对数据清理
        /// <summary>
        /// 清楚数据
        /// </summary>
        public void ClealPlayerDatas()
        {
            // Empties PlayerDatas and removes every table panel that was opened, skipping any that
            // were never created. It then re-sends the ready request so the server can push room
            // data again. setgamesenes(false) calls it right after ClealData.
            PlayerDatas.Clear();
            if (cardPanel_ != null)
            {
                cardPanel_.RemoveStaticPanel();
            }
            if (playerPanel_ != null)
            {
                playerPanel_.RemoveStaticPanel();
            }
            if (DeskPanel_ != null)
            {
                DeskPanel_.RemoveStaticPanel();
            }
            if (SettlementPanel_ != null)
            {
                SettlementPanel_.RemoveStaticPanel();
            }
            if (TimerPanel_ != null)
            {
                TimerPanel_.RemoveStaticPanel();
            }
            ClientReadyToServer();
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void ClealData()
        {
            // Resets only the per-round numbers: the desk card counter, the landlord, the phase,
            // the bomb count, and Difen back to 1. Seats, PlayerDatas and panels are kept. The
            // deal handler calls this first, so every new hand starts from a base of 1 with no
            // bombs. GameType becomes 0 here, whereas its initial value is 1.
            if (DeskPanel_ != null)
            {
                DeskPanel_.InitCardCount();
            }
            LandlordID = 0;
            GameType = 0;
            Boomsum = 0;
            Difen = 1;
        }
        /// <summary>
        /// id转换为坐次
        /// </summary>
        /// <param name="playerid"></param>
        /// <returns></returns>
        public int PlayerIdToSeatId(long playerid)
        {
            // Linear search over PlayerDatas by role id. It returns that entry's station, which
            // the entry snapshot fills with the server seat, or -1 when nothing matches, including
            // when the list is empty.
            foreach (var item in PlayerDatas)
            {
                if (item.roleId == playerid)
                {
                    return item.station;
                }
            }
            return -1;
        }
        #endregion
        #region 设置发牌
        /// <summary>
        /// 设置发牌
        /// </summary>
        /// <param name="packet"></param>
        void SetCardData(int[] packet)
        {
            // Builds the local hand from the dealt values. Every card is face-up, operable and at
            // 1.2 scale, and num holds its index in the packet before sorting. After the
            // descending sort the list fills hand view 0, and SendCardAnim animates packet.Length
            // cards. That coroutine runs on this manager, so it stops if this object is destroyed.
            cardPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel));
            List<CardItemData> itemData = new List<CardItemData>();
            for (int i = 0; i < packet.Length; i++)
            {
                Vector3 size = new Vector3(1.2f, 1.2f, 1.2f);
                itemData.Add(new CardItemData { value = packet[i], num = i, player = 0, isLiang = true, isPlayAnim = false, size = size, isOperate = true });
            }
            itemData = SortHandPai(itemData, true);//排序
            cardPanel_.CardView[0].RefreshPrefabs(itemData);
            StartCoroutine(cardPanel_.SendCardAnim(packet.Length, itemData, true));
        }
        #endregion

        #region 排序
        /// <summary>
        /// In-place exchange sort by rank. For every pair i&lt;j, each value's low byte is mapped
        /// to a key and the pair is swapped when out of order: big=true leaves the highest key
        /// first and big=false the lowest. The mapping adds 13 to low bytes below 2 or above 13,
        /// and adds 14 to 2. So 1 becomes 14 and 2 becomes 16, both above 13, while 3 to 13 keep
        /// their value. A null list returns null; otherwise the same list instance comes back, with
        /// no guaranteed order among equal keys.
        /// </summary>
        public List<CardItemData> SortHandPai(List<CardItemData> cardList, bool big)
        {
            if (cardList == null)
            {
                return null;
            }
            for (int i = 0; i < cardList.Count - 1; i++)
            {
                for (int j = i + 1; j < cardList.Count; j++)
                {
                    if (big)
                    {
                        // Only the low eight bits take part in the ordering, so cards that differ
                        // only in higher bits compare as equal.
                        int key = cardList[j].value & 0xFF;
                        int val = cardList[i].value & 0xFF;
                        if (key < 2 || key > 13)
                        {
                            key = key + 13;
                        }
                        if (key == 2)
                        {
                            key += 14;
                        }
                        if (val < 2 || val > 13)
                        {
                            val = val + 13;
                        }
                        if (val == 2)
                        {
                            val += 14;
                        }
                        // With big=true, a later card with a greater key moves forward, so after
                        // pass i, position i holds the largest remaining key. Example with keys
                        // 5,16,14: at i=0, 16 is swapped to the front and 14 does not beat it. At
                        // i=1, 14 beats 5 and they swap, giving 16,14,5.
                        if (key > val)
                        {
                            var tempCard = cardList[j];
                            cardList[j] = cardList[i];
                            cardList[i] = tempCard;
                        }
                    }
                    else
                    {
                        int key = cardList[j].value & 0xFF;
                        int val = cardList[i].value & 0xFF;
                        if (key < 2 || key > 13)
                        {
                            key = key + 13;
                        }
                        if (key == 2)
                        {
                            key += 14;
                        }
                        if (val < 2 || val > 13)
                        {
                            val = val + 13;
                        }
                        if (val == 2)
                        {
                            val += 14;
                        }
                        // big=false flips only this test, so the smallest key ends up first. The
                        // key mapping is identical in both branches.
                        if (key < val)
                        {
                            CardItemData tempCard = cardList[j];
                            cardList[j] = cardList[i];
                            cardList[i] = tempCard;
                        }
                    }
                }
            }
            return cardList;
        }
        #endregion

        #region//解析密文
        /// <summary>
        /// 得到服务端返回解析后的扑克牌
        /// </summary>
        /// <param name="handcard">手上的牌</param>
        /// <param name="surplusCard">剩余的牌</param>
        /// <returns></returns>
        int[] Getcardlist(int[] handcard, int[] surplusCard)
        {
            // Joins the hand and the leftover cards into one fixed 20-slot array, hand first.
            // Slots past the combined length stay 0, and more than 20 cards in total throws
            // IndexOutOfRangeException. As a side effect it rewrites ConversionOutCardlist with
            // the low bytes of the leftover cards, so there must be at most three of them.
            List<int> cardlist = new List<int>();//密文解析
            int[] Sendcard = new int[20];//出牌er
            ConversionOutCardlist = new int[3];//出牌er
            for (int i = 0; i < handcard.Length; i++)
            {
                cardlist.Add(handcard[i]);
            }
            for (int h = 0; h < surplusCard.Length; h++)
            {
                cardlist.Add(surplusCard[h]);
                ConversionOutCardlist[h] = GetCardValue(surplusCard[h]);
            }
            for (int i = 0; i < cardlist.Count; i++)
            {
                Sendcard[i] = cardlist[i];
            }
            return Sendcard;
        }
        /// <summary>
        /// 得到服务端返回解析后的扑克牌
        /// </summary>
        /// <param name="surplusCard">剩余的牌</param>
        /// <returns></returns>
        int[] GetOutsurplusCard(int[] surplusCard)
        {
            // Replaces ConversionOutCardlist with a new three-slot array holding each leftover
            // card's low byte, and returns that same array. Fewer than three cards leave trailing
            // zeros; more than three throw. RefreshUserIdentity calls it for the local landlord
            // and ignores the returned value, relying only on the field update.
            ConversionOutCardlist = new int[3];//出牌er
            for (int h = 0; h < surplusCard.Length; h++)
            {
                ConversionOutCardlist[h] = GetCardValue(surplusCard[h]);
            }
            return ConversionOutCardlist;
        }
        /// <summary>
        /// 系统牌具体逻辑值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        int GetCardValue(int value)
        {
            // Masks to the low eight bits, e.g. 0x0305 gives 5. SortHandPai and UpdateCardCount
            // use the same mask, so every caller agrees on which part of a card value counts.
            int val = (value & 0xFF);//只取最后八位值
            return val;
        }
        //衍生算法
        /// <summary>
        /// 以主角为轴，把后台逆时针给的三个位置转换为新座位
        /// </summary>
        /// <param name="station">后台位置</param>
        /// <param name="MyChairNO">MY的序列</param>
        /// <returns></returns>
        public int ChairNOToNewCoordinate(int station, int MyChairNO)
        {
            // Turns a server seat into a view index relative to the local seat. Adding 3 keeps the
            // sum non-negative for seats 0 to 2 before the modulo. Examples: seat 2 with myStation
            // 0 gives 2, seat 0 with myStation 2 gives 1, and a player's own seat always gives 0.
            // The card views also use index 3 for cards the local player has just played, a value
            // this method never returns.
            int count = (station + 3 - MyChairNO) % 3;
            return count;
        }
        /// <summary>
        /// 座次逆时针方向递增 转换为id
        /// </summary>
        /// <param name="index"></param>
        /// <param name="MyChairNO"></param>
        /// <returns></returns>
        public int stationToChairNO(int index, int MyChairNO)
        {
            // Inverse of ChairNOToNewCoordinate. View index 1 with myStation 2 gives (1+2)%3 = 0,
            // and ChairNOToNewCoordinate(0, 2) maps seat 0 back to view 1.
            int count = ((index + MyChairNO) % 3);
            return count;
        }
        /// <summary>
        /// 通过ID获取玩家脚本
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PlayerItem GetIdOutPlayer(long id)
        {
            // Searches the player panel's seat items by role id and returns null when none
            // matches; most callers check for that null. playerPanel_ must already exist, or the
            // loop throws.
            foreach (var item in playerPanel_.player)
            {
                if (item.id == id)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 获得玩家脚本
        /// </summary>
        /// <param name="station"></param>
        /// <returns></returns>
        public PlayerItem GetPlayerBase(int station)
        {
            // The argument goes through stationToChairNO with myStation, and the result indexes
            // player[] directly; e.g. 1 with myStation 2 selects player[0]. The discard handler
            // passes the acting server seat here to pick the voice for a pass.
            station = stationToChairNO(station, myStation);
            return playerPanel_.player[station];
        }
        #endregion
        #region//其他
        /// <summary>
        /// 刷新扑克UI
        /// </summary>
        /// <param name="handCards">剩余牌</param>
        public void UpdateCardCount(int[] handCards)
        {

            // Sends the desk panel one low-byte value per card, and a null array throws. The
            // callers pass every card that becomes known locally: the dealt hand, other players'
            // plays, the leftover cards the local landlord takes, and on reconnect both the played
            // cards and the held cards. ClealData resets the desk side before each deal.
            for (int i = 0; i < handCards.Length; i++)
            {
                int val = handCards[i] & 0xFF;
                DeskPanel_.UpdateCardCount(val);
            }
        }
        /// <summary>
        /// 炸弹时停止背景音乐15秒
        /// </summary>
        /// <param name="PBDDZSynDiscard_"></param>
        /// <returns></returns>
        IEnumerator StopBgAudio(PBDDZSynDiscard PBDDZSynDiscard_)
        {
            // Runs as a coroutine so the 15-second music pause does not hold up the discard
            // handler. It finds the player by the role id inside the played cards and shows the
            // card-type effect. For types 40 or 4 it also raises the bomb count and the shown
            // multiplier before pausing the music. With no matching player, nothing is shown,
            // sounded or counted. The last element of handCards goes to the sound call, so that
            // array must not be empty.
            var GetPlayerBase_ = GetIdOutPlayer(PBDDZSynDiscard_.handCards.roleInfo.key);
            if (GetPlayerBase_ != null)
            {
                GetPlayerBase_.ShowEffectItem_.ShowAmt(PBDDZSynDiscard_.handCards.cardType);
                if (PBDDZSynDiscard_.handCards.cardType == 40 || PBDDZSynDiscard_.handCards.cardType == 4)
                {
                    Boomsum += 1;
                    // The shown multiplier after a bomb is Difen * Boomsum * 2: with Difen 3, the
                    // first bomb shows 6 and the second shows 12. On reconnect Boomsum is restored
                    // as common.two - 1, so the count continues from the snapshot.
                    playerPanel_.player[0].UpdateBeishu(Difen * Boomsum * 2);
                    GameDebug.LogGreen("出牌阶段" + Difen.ToString() + "/" + Boomsum.ToString());
                    AlwaySingle<AudioManager>.Instance.PauseBgm();
                    GameSingle<PokerAudioManager>.Instance.PlayCardAudio(GetPlayerBase_.sex,
                    PBDDZSynDiscard_.handCards.cardType, PBDDZSynDiscard_.handCards.handCards[PBDDZSynDiscard_.handCards.handCards.Length - 1], PlayOut);
                    PlayOut = false;
                    // Each bomb starts its own wait. With two bombs inside 15 seconds, the earlier
                    // coroutine restores PlayOut and restarts the music first.
                    yield return new WaitForSeconds(15);
                    PlayOut = true;
                    AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.DDZBG);                    
                }
                else
                    GameSingle<PokerAudioManager>.Instance.PlayCardAudio(GetPlayerBase_.sex, PBDDZSynDiscard_.handCards.cardType, PBDDZSynDiscard_.handCards.handCards[PBDDZSynDiscard_.handCards.handCards.Length - 1], true);
            }
        }

        #endregion


        #region //发送
        /// <summary>
        /// 通知服务端 可以开始发送房间信息了
        /// </summary>
        void ClientReadyToServer()
        {
            // Sent from Init and from ClealPlayerDatas. It carries only a command number and no
            // payload.
            CPacket CClientReady = new CPacket()
            {
                cmd = 1000
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(CClientReady);
            UnityEngine.Debug.Log("通知服务端 开始发送房间信息");
        }
        /// <summary>
        /// 发送请求出牌
        /// </summary>
        /// <param name="list_"></param>
        public void SendOutCard(int[] list_)
        {
            // Sends the chosen card values unchanged and removes nothing from the hand. The hand
            // is trimmed only when the discard push comes back with current equal to myStation, by
            // matching these values in RefreshPBDDZSynDiscard.
            PBIntList CSendSelect = new PBIntList()
            {
                cmd = 850,
                list = list_
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(CSendSelect);
            GameDebug.Log("发出请求出牌");
        }
        /// <summary>
        /// 发送准备
        /// </summary>
        public void SendReady()
        {
            // Changes no local state. The waiting display is switched only by the ready,
            // drawn-round and entry handlers.
            CPacket cpack_ = new CPacket()
            {
                cmd = 321
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(cpack_);
        }
        /// <summary>
        /// 发送叫分
        /// </summary>
        /// <param name="value_"></param>
        public void SendCallScore(int value_)
        {
            // Sends the chosen bid value without changing Difen locally. Difen is set from
            // lordcoin when the identity push arrives.
            PBInt CSendCoin_ = new PBInt()
            {
                cmd = 851,
                value = value_
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(CSendCoin_);
            GameDebug.Log("请求叫分：" + value_.ToString());
        }
        /// <summary>
        /// 发送加倍
        /// </summary>
        /// <param name="value_"></param>
        public void SendJiaBei(int value_)
        {
            // Sends the doubling choice. Difen is multiplied only when a 31853 push naming the
            // local role reaches RefreshCallScore.
            PBInt CSendJiaBei_ = new PBInt()
            {
                cmd = 852,
                value = value_
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(CSendJiaBei_);

        }
        /// <summary>
        /// 发送托管
        /// </summary>
        /// <param name="value_"></param>
        public void SendTuoguan(int value_)
        {
            // Sends the auto-play choice. IsTuoguan and its icon change only when a 31861 push
            // reaches RefreshPBInt.
            PBInt CSendTuoguan_ = new PBInt()
            {
                cmd = 853,
                value = value_
            };
            AlwaySingle<NetWorkManager>.Instance.SendPacket(CSendTuoguan_);
        }
        #endregion


        #region//断线重连

        /// <summary>
        /// Unity calls this when the application gains or loses focus. Regaining focus rebuilds the
        /// table by reloading the scene through setgamesenes(true), which discards everything held
        /// here; losing focus only logs.
        /// </summary>
        void OnApplicationFocus(bool isFocus)
        {
            if (isFocus)
            {
                Debug.Log("返回到游戏，重新刷新");
                setgamesenes(true);
            }
            else
            {
                Debug.Log("离开游戏");
            }

        }
        /// <summary>
        /// 回到游戏
        /// </summary>
        /// <param name="x"></param>
        void ReConectRoom(EventX x)
        {
            // Performs the same full reload as regaining focus, triggered by the network manager's
            // ReconnectionGame event.
            Debug.Log("断线重连");
            setgamesenes(true);
        }
        /// <summary>
        /// 是否自动加载场景
        /// </summary>
        /// <param name="isload"></param>
        public void setgamesenes(bool isload)
        {
            // With true, it stops the music, destroys this manager's GameObject at once (which
            // also stops every coroutine started on it), and reloads the active scene by name.
            // With false, it keeps the scene, resets the round numbers through ClealData, then
            // removes the panels and re-sends the ready request through ClealPlayerDatas.
            if (isload)
            {
                AlwaySingle<AudioManager>.Instance.StopBgm();
                // DestroyImmediate is used rather than Destroy, so the object is already gone when
                // LoadScene is called in the same frame.
                DestroyImmediate(GameSingle<DDZManager>.Instance.transform.gameObject);
                Scene _scene = SceneManager.GetActiveScene();
                SceneManager.LoadScene(_scene.name);
            }
            else
            {
                ClealData();//清除临时数据
                ClealPlayerDatas();//使用断线重连
            }
        }
        #endregion
        /// <summary>
        /// 玩家入座返回信息
        /// </summary>
        /// <param name="x"></param>
        void RefreshPBDDZEnterGameRs(EventX x)
        {
            // Rebuilds the table from the entry snapshot, both on first entry and after a reload.
            // GameType takes deskState directly, and the branches below use the same phase numbers
            // the live handlers write: 3 to restore bid buttons, 4 for doubling buttons, 5 for the
            // play state, and 1 or 10 to show the waiting state.
            PBDDZEnterGameRs_ = x.mData as PBDDZEnterGameRs;
            GameType = PBDDZEnterGameRs_.deskState;
            OpenPanel(DDZPanelType.DefaultPanel);
            // The card panel exists before any hand or played cards are restored. The timer panel
            // is opened only if none is open yet.
            cardPanel_=AlwaySingle<NuiManager>.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel));
            GameDebug.LogGreen("桌子状态" + GameType.ToString());
            if (TimerPanel_ == null)
            {
                OpenPanel(DDZPanelType.Timer);
            }
            if (playerPanel_ != null)
            {
                if (playerPanel_.player[0] != null)
                {
                     // The local seat's first multiplier is the room's bottomNote divided by 1000
                     // using integer division, so 5000 gives 5 and 999 gives 0. A missing player
                     // panel or seat item triggers a full scene reload instead.
                     playerPanel_.player[0].UpdateBeishu(AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote / 1000);
                }
                else
                {
                    UnityEngine.Debug.Log("|为空*************|");
                    setgamesenes(true);
                }
            }
            else
            {
                UnityEngine.Debug.Log("|为空*************|");
                setgamesenes(true);
            }
            // Seats each snapshot role by matching its role id against listPos param1 and taking
            // param2, the server seat, as its station; for the local role this also sets
            // myStation. Auto-play state is then matched by station against the tuoguan pairs, so
            // it depends on the station just assigned. Every role is appended to PlayerDatas, and
            // clearing that list is left to ClealPlayerDatas.
            for (int i = 0; i < PBDDZEnterGameRs_.role.Length; i++)
            {
                for (int l = 0; l < PBDDZEnterGameRs_.listPos.Length; l++)
                {
                    if (PBDDZEnterGameRs_.role[i].roleId == PBDDZEnterGameRs_.listPos[l].param1)
                    {
                        if (PBDDZEnterGameRs_.role[i].roleId == CommonManager.UserId)
                        {
                            myStation = (int)PBDDZEnterGameRs_.listPos[l].param2;
                            PBDDZEnterGameRs_.role[i].station = myStation;
                            break;
                        }
                        PBDDZEnterGameRs_.role[i].station = (int)PBDDZEnterGameRs_.listPos[l].param2;
                        break;
                    }
                }
                if (PBDDZEnterGameRs_.tuoguan != null)
                {
                    for (int k = 0; k < PBDDZEnterGameRs_.tuoguan.Length; k++)
                    {
                        if (PBDDZEnterGameRs_.role[i].station == PBDDZEnterGameRs_.tuoguan[k].key)
                        {
                            PBDDZEnterGameRs_.role[i].tuoGuan = PBDDZEnterGameRs_.tuoguan[k].value;
                        }
                    }
                }
                PlayerDatas.Add(PBDDZEnterGameRs_.role[i]);
            }
            // Reconnect in the doubling phase. The local player gets the no-double, clock and
            // double buttons only if their robBanker entry has param3 0 and a param4 other than 1.
            // param4 == 1 is the same test that marks the landlord further down.
            if (PBDDZEnterGameRs_.deskState == 4)
            {
                for (int i = 0; i < PBDDZEnterGameRs_.robBanker.Length; i++)
                {
                    if ((int)PBDDZEnterGameRs_.robBanker[i].param1 == CommonManager.UserId && PBDDZEnterGameRs_.robBanker[i].param3 == 0 && PBDDZEnterGameRs_.robBanker[i].param4 != 1)
                    {
                        List<TimerItemData> TimerItem_ = new List<TimerItemData>();
                        TimerItem_.Add(new TimerItemData { state = BtnType.BT_NO_DOUBLE, timer = PBDDZEnterGameRs_.countdown });//不加倍
                        TimerItem_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZEnterGameRs_.countdown });
                        TimerItem_.Add(new TimerItemData { state = BtnType.BT_DOUBLE, timer = PBDDZEnterGameRs_.countdown });//加倍
                        TimerPanel_.TimerView[0].RefreshPrefabs(TimerItem_);
                    }

                }
            }
            GameDebug.Log("该谁操作" + PBDDZEnterGameRs_.nextOpt.ToString() + "||" + myStation.ToString());
            // Reconnect in the calling phase on the local seat's turn: the bid buttons go on timer
            // view 0 with the snapshot countdown.
            if (PBDDZEnterGameRs_.nextOpt == myStation && PBDDZEnterGameRs_.deskState == 3)
            {
                List<TimerItemData> TimerItem_ = new List<TimerItemData>();
                TimerItem_.Add(new TimerItemData { state = BtnType.BT_NOCALL, timer = PBDDZEnterGameRs_.countdown });//不叫
                TimerItem_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZEnterGameRs_.countdown });
                TimerItem_.Add(new TimerItemData { state = BtnType.BT_RATE1, timer = PBDDZEnterGameRs_.countdown });//一份
                TimerItem_.Add(new TimerItemData { state = BtnType.BT_RATE2, timer = PBDDZEnterGameRs_.countdown });//二份
                TimerItem_.Add(new TimerItemData { state = BtnType.BT_RATE3, timer = PBDDZEnterGameRs_.countdown });//三份
                TimerPanel_.TimerView[0].RefreshPrefabs(TimerItem_);
            }
            // RefreshPlayer is dispatched once PlayerDatas holds every seated role with its server
            // seat.
            simpleDispatch("RefreshPlayer", PlayerDatas);
            // LandlordID must be set here, before the hand and the last play are drawn, because
            // both read it to decide where the landlord mark goes.
            if (PBDDZEnterGameRs_.robBanker != null)
            {
                for (int i = 0; i < PBDDZEnterGameRs_.robBanker.Length; i++)
                {
                    if (PBDDZEnterGameRs_.robBanker[i].param4 == 1)
                    {
                        LandlordID = (int)PBDDZEnterGameRs_.robBanker[i].param1;//地主ID
                    }
                }
            }
            // Restores the local hand. The item setup matches SetCardData but skips the deal
            // animation and turns every card face-up at once. Because the sort is descending, the
            // landlord mark lands on the last, lowest-ranked card.
            if(PBDDZEnterGameRs_.handCards!=null)
            {
                cardPanel_ = AlwaySingle<NuiManager>.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel));
                List<CardItemData> itemData = new List<CardItemData>();
                for (int i = 0; i < PBDDZEnterGameRs_.handCards.Length; i++)
                {
                    Vector3 size = new Vector3(1.2f, 1.2f, 1.2f);
                    itemData.Add(new CardItemData { value = PBDDZEnterGameRs_.handCards[i], num = i, player = 0, isLiang = true, isPlayAnim = false, size = size, isOperate = true });
                }
                itemData = SortHandPai(itemData, true);//排序
                cardPanel_.CardView[0].RefreshPrefabs(itemData);
                for (int l = 0; l < itemData.Count; l++)
                {
                    cardPanel_.CardView[0].ListData[l].GetComponent<CardItem>().ShowCard(itemData[l].value, true);
                }
                if (LandlordID == CommonManager.UserId && cardPanel_.CardView[0].ListData.Count > 0)
                {
                    ShowSign(cardPanel_.CardView[0].ListData[cardPanel_.CardView[0].ListData.Count - 1].GetComponent<CardItem>());
                }
            }
            // RefreshRoomData is dispatched after the hand is in place and before the
            // playing-phase state below is restored.
            simpleDispatch("RefreshRoomData", PBDDZEnterGameRs_);
            //特殊处理
            if (PBDDZEnterGameRs_.deskState == 5)
            {
                // Playing-phase reconnect. SelectCard receives the last played cards and their
                // type. cardTypeIsMine is set when those cards were the local player's own, or
                // when there is no last play at all; either way the local turn then gets the
                // button set without a pass button.
                if (PBDDZEnterGameRs_.lastCards != null)
                {
                    int[] scardlist = new int[PBDDZEnterGameRs_.lastCards.handCards.Length];
                    for (int i = 0; i < PBDDZEnterGameRs_.lastCards.handCards.Length; i++)
                    {
                        scardlist[i] = PBDDZEnterGameRs_.lastCards.handCards[i];
                    }
                    cardPanel_.gameObject.GetComponent<SelectCard>().SetCard(scardlist, PBDDZEnterGameRs_.lastCards.cardType, true);
                    if (PBDDZEnterGameRs_.lastCards.roleInfo.value == myStation)
                    {
                        cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine = true;
                    }
                }
                else
                {
                    cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine = true;
                }
                DeskPanel_.cardCount.SetActive(true);
                DeskPanel_.BtncardCount.SetActive(true);
                ////显示出牌次序
                if (PBDDZEnterGameRs_.lastCards != null)
                {
                    //出牌的坐位
                    int sEat = ChairNOToNewCoordinate(PBDDZEnterGameRs_.lastCards.roleInfo.value, myStation);
                    // The last play is drawn in card view 3 when it was the local player's own,
                    // otherwise in that seat's view index. The landlord check maps view 3 back to
                    // player[0], and the mark goes on the last card of that view, so the view
                    // needs at least one card.
                    if (PBDDZEnterGameRs_.lastCards.roleInfo.value == myStation)
                    {
                        sEat = 3;
                    }
                    Vector3 size = new Vector3(0.65f, 0.65f, 0.65f);
                    List<CardItemData> itemData = new List<CardItemData>();
                    for (int i = 0; i < PBDDZEnterGameRs_.lastCards.handCards.Length; i++)
                    {
                        itemData.Add(new CardItemData { value = PBDDZEnterGameRs_.lastCards.handCards[i], num = i, player = 0, isLiang = true, isPlayAnim = false, size = size });
                    }
                    cardPanel_.CardView[sEat].RefreshPrefabs(itemData);
                    for (int l = 0; l < itemData.Count; l++)
                    {
                        cardPanel_.CardView[sEat].ListData[l].GetComponent<CardItem>().ShowCard(itemData[l].value, true);
                    }
                    if (playerPanel_.player[sEat == 3 ? 0 : sEat].id == LandlordID)
                    {
                        ShowSign(cardPanel_.CardView[sEat].ListData[cardPanel_.CardView[sEat].ListData.Count - 1].GetComponent<CardItem>());
                    }
                }

                //显示oprateBtn，根据计时timer（重连）
                int nextStation = ChairNOToNewCoordinate(PBDDZEnterGameRs_.nextOpt, myStation);
                // Builds the buttons for whoever acts next, on that seat's timer view. For the
                // local seat: cardTypeIsMine gives tip-blue, clock and play. Otherwise, if
                // IsNoMore is true, it gives pass, clock, tip-yellow and play. If neither holds,
                // it shows the no-card image plus clock and no-more. Any other seat only gets a
                // clock, and its played-cards view is cleared.
                List<TimerItemData> TimerItem1_ = new List<TimerItemData>();
                if (PBDDZEnterGameRs_.nextOpt == myStation)
                {
                    cardPanel_.CardView[3].Init();
                    cardPanel_.gameObject.GetComponent<SelectCard>().isMe = true; ;
                    //显示出牌按钮
                    if (cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine || cardPanel_.IsNoMore())
                    {
                        foreach (var item in cardPanel_.CardView[0].ListData)
                        {
                            item.GetComponent<CardItem>().IsMarked = false;
                            item.GetComponent<CardItem>().IsSelected = false;
                        }
                        //能出牌
                        if (!cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine)
                        {
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_PASS, timer = PBDDZEnterGameRs_.countdown });
                        }
                        else
                        {
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_TIP_BLUE, timer = PBDDZEnterGameRs_.countdown });
                        }
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZEnterGameRs_.countdown });
                        if (!cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine)
                        {
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_TIP_YELLOW, timer = PBDDZEnterGameRs_.countdown });
                        }
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_PLAY, timer = PBDDZEnterGameRs_.countdown });
                    }
                    else//不出牌
                    {
                        playerPanel_.player[0].ShowEffectItem_.Show_img(ShowImgType.ShowNoCard_img, true);
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZEnterGameRs_.countdown });
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_NOMORE, timer = PBDDZEnterGameRs_.countdown });
                    }
                }
                else
                {
                    cardPanel_.CardView[nextStation].Init();
                    TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZEnterGameRs_.countdown });
                    //此时显示timer
                }
                TimerPanel_.TimerView[nextStation].RefreshPrefabs(TimerItem1_);
            }
            //其他人手牌
            if (PBDDZEnterGameRs_.deskState == 3 || PBDDZEnterGameRs_.deskState == 4 || PBDDZEnterGameRs_.deskState == 5)
            {
                // In states 3 to 5, the other players' remaining counts come from listPos param4,
                // and the desk counter is fed both the played cards and the local hand. In any
                // other state, seats 1 and 2 are set to -1; the loop starts at 1 to skip the local
                // seat.
                if (PBDDZEnterGameRs_.listPos != null)
                {
                    foreach (var item in PBDDZEnterGameRs_.listPos)
                    {
                        if (item.param1 != CommonManager.UserId)
                        {
                            var GetPlayerBase_ = GetIdOutPlayer(item.param1);
                            if (GetPlayerBase_ != null)
                            {
                                GetPlayerBase_.SetCardSum(item.param4);
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("没有此玩家DDZManager 886");
                            }
                        }
                    }
                }
                if (PBDDZEnterGameRs_.outCards != null)//显示剩余牌
                {
                    UpdateCardCount(PBDDZEnterGameRs_.outCards);
                }
                if (PBDDZEnterGameRs_.handCards != null)
                {

                    UpdateCardCount(PBDDZEnterGameRs_.handCards);
                }
            }
            else
            {
                //刷新剩余张数
                for (int i = 1; i < playerPanel_.player.Length; i++)
                {
                    playerPanel_.player[i].SetCardSum(-1);
                }
            }
            //倍数细节
            if (PBDDZEnterGameRs_.common != null)
            {
                // Rebuilds the shown multiplier as a product of four factors, each 1 unless the
                // snapshot sets it. common.one is the base and is also stored in Difen. common.two
                // - 1 is the bomb count, with factor (two - 1) * 2. common.three is a further
                // factor. The local robBanker param3 counts when the local role is not the
                // landlord. Example: one=2, two=3, three=0, param3=2 gives 2 * 4 * 1 * 2 = 16,
                // with Difen 2 and Boomsum 2.
                int _common = 1, _Double = 1, _spring = 1, _enroll = 1;
                if (PBDDZEnterGameRs_.common.one != 0)
                {
                    Difen = PBDDZEnterGameRs_.common.one;
                    _common = PBDDZEnterGameRs_.common.one;
                }
                if (PBDDZEnterGameRs_.common.two != 0)
                {
                    Boomsum = PBDDZEnterGameRs_.common.two - 1;
                    _Double = (PBDDZEnterGameRs_.common.two - 1) * 2;
                }
                // When two is 1, the test above produces factor 0 and Boomsum 0; this test puts
                // the factor back to 1.
                if (PBDDZEnterGameRs_.common.two <= 1)
                {
                    _Double = 1;
                    Boomsum = 0;
                }
                if (PBDDZEnterGameRs_.common.three != 0)
                {
                    _spring = PBDDZEnterGameRs_.common.three;
                }
                if (PBDDZEnterGameRs_.robBanker != null)
                foreach (var item in PBDDZEnterGameRs_.robBanker)
                {
                    if (item.param1 == CommonManager.UserId && item.param4 != 1 && item.param3 != 0)
                        _enroll = (int)item.param3;
                }
                // The product is computed in int arithmetic and widened to long only on
                // assignment.
                long total_ = 0;
                total_ = _common * _Double * _spring * _enroll;
                playerPanel_.player[0].UpdateBeishu((total_));
            }
            if (PBDDZEnterGameRs_.deskState == 10 || PBDDZEnterGameRs_.deskState == 1)
            {
                playerPanel_.ShowWaitFor(true);
            }
            // Set last, after every panel and field above is in place. Until then most other
            // handlers return without acting, and nothing in this class sets it back to false.
            IsLoadComplete = true;
        }
        /// <summary>
        /// 下局开始或是比赛场准备
        /// </summary>
        /// <param name="x"></param>
        void RefreshGetReady(EventX x)
        {
            // Next-round or match ready push, acted on only after the entry snapshot. It resets
            // GameType to 1, dispatches the same RefreshLiuju notice as a drawn round, and shows
            // the waiting state. The payload is read but not used.
            PBPairLongInt PBPairLongInt_ = x.mData as PBPairLongInt;//准备
            if (!IsLoadComplete)
            {
                return;
            }
            GameType = 1;
            simpleDispatch("RefreshLiuju", null);
            playerPanel_.ShowWaitFor(true);
            GameDebug.LogGreen("接收下一局准备");
        }
        /// <summary>
        /// 推送叫分
        /// </summary>
        /// <param name="x"></param>
        void RefreshCallScore(EventX x)
        {
            // Two push commands share this payload type and are told apart by head.cmd: 31852 and
            // 31853. Both set GameType to 3, set firstStation to param2's view index, and open the
            // timer panel if it is missing. The GetIdOutPlayer result at the top is discarded.
            PBFourLong PBFourLong_ = x.mData as PBFourLong;//叫分
            if (!IsLoadComplete)
            {
                return;
            }
            GetIdOutPlayer(PBFourLong_.param1);
            GameType = 3;
            firstStation = ChairNOToNewCoordinate((int)PBFourLong_.param2, myStation);
            List<TimerItemData> TimerItem1_ = new List<TimerItemData>();
            if (GameSingle<DDZManager>.Instance.TimerPanel_ == null)
            {
                OpenPanel(DDZPanelType.Timer);
            }
            if (PBFourLong_.head.cmd == 31852)//叫分
            {
                GameDebug.LogGreen("接收叫分····");
                // val is the seat after param2, with 3 wrapping to 1, and its timer view is
                // cleared. Example: param2 2 with myStation 0 gives val 3, and (3 + 3 - 0) % 3 =
                // 0, the same view as seat 0.
                int val = 0;
                if (PBFourLong_.param2==3)
                {
                    val = 1;
                }
                else
                {
                    val = (int)PBFourLong_.param2 + 1;
                }
                int nextStation = ChairNOToNewCoordinate(val, myStation);
                TimerPanel_.TimerView[nextStation].Init();
                simpleDispatch("Refreshjiaofen", PBFourLong_);
                // When param3 is not 3, param2's view (firstStation) gets buttons with param4 as
                // the countdown: bid buttons if param2 is the local seat, otherwise only a clock.
                // When param3 is 3, no buttons are shown.
                if (PBFourLong_.param3 != 3)//没有人叫地主
                {
                    if (PBFourLong_.param2 == myStation)
                    {
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_NOCALL, timer = (int)PBFourLong_.param4 });//不叫
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = (int)PBFourLong_.param4 });
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_RATE1, timer = (int)PBFourLong_.param4 });//一份
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_RATE2, timer = (int)PBFourLong_.param4 });//二份
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_RATE3, timer = (int)PBFourLong_.param4 });//三份
                    }
                    else
                    {
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = (int)PBFourLong_.param4 });
                    }
                    TimerPanel_.TimerView[firstStation].RefreshPrefabs(TimerItem1_);
                }
            }
            else if (PBFourLong_.head.cmd == 31853)//加倍
            {
                GameDebug.LogGreen("接收加倍位置:" + PBFourLong_.param2.ToString() + "  我的位置:" + myStation.ToString());
                var Btn_position = ChairNOToNewCoordinate((int)PBFourLong_.param2, myStation);
                TimerPanel_.TimerView[Btn_position].Init();
                // Only the local role's doubling changes Difen. The shown value uses the old Difen
                // times param3, then Difen is multiplied: Difen 3 with param3 2 shows 6 and leaves
                // Difen at 6. Another player's doubling only clears their timer and is passed on
                // through RefreshJiabei.
                if (PBFourLong_.param1 == CommonManager.UserId)
                {
                    GameDebug.LogGreen("加倍时" + Difen.ToString() + "/" + PBFourLong_.param3.ToString());
                    playerPanel_.player[0].UpdateBeishu(Difen * PBFourLong_.param3);
                    Difen = Difen * (int)PBFourLong_.param3;
                }
                simpleDispatch("RefreshJiabei", PBFourLong_);
                Debug.Log("推送农民加倍信息");
            }
        }


        /// <summary>
        /// 发牌
        /// </summary>
        /// <param name="x"></param>
        void RefreshPBDDZDealCard(EventX x)
        {
            // Starts a new hand. The message is stored in PBDDZDealCard_ even when the gate below
            // ignores it. Once loaded, ClealData resets the round numbers, so the multiplier shown
            // further down is always the base of 1 that ClealData sets.
            PBDDZDealCard_ = x.mData as PBDDZDealCard;
            if (!IsLoadComplete)
            {
                return;
            }
            ClealData();
            GameDebug.LogGreen("接收发牌");
            if (cardPanel_ != null)
            {
                // cardTypeIsMine is cleared so the previous hand's lead state does not carry over.
                // Then every card view, including view 3 for the local player's played cards, is
                // emptied.
                cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine = false;
            }
            //清除面板
            CardPanel clearPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel));
            for (int i = 0; i < clearPanel.CardView.Length; i++)
            {
                clearPanel.CardView[i].Init();
            }
            //玩家头像显示的发牌数量
            for (int i = 0; i < PBDDZDealCard_.listPos.Length; i++)
            {
                // Each listed player's avatar count is reset to -1; an unknown id is logged and
                // skipped.
                var GetPlayerBase_ = GetIdOutPlayer(PBDDZDealCard_.listPos[i].param1);
                if (GetPlayerBase_ != null)
                {
                    GetPlayerBase_.SetCardSum(-1);
                }
                else
                {
                    UnityEngine.Debug.LogError("没有此玩家DDZManager 1096");
                }
            }
            GameType = 2;
            playerPanel_.player[0].UpdateBeishu(Difen);
            if (IsTuoguan)
            {
                playerPanel_.player[0].ShowEffectItem_.Show_img(ShowImgType.Tuoguan, true);
            }
            // The local hand goes through SetCardData (sorted and animated), and its values are
            // fed to the desk counter. A null handCards leaves the hand empty.
            if (PBDDZDealCard_.handCards != null)
            {
                SetCardData(PBDDZDealCard_.handCards);
                GameDebug.LogGreen("发牌长度" + PBDDZDealCard_.handCards.Length);
                UpdateCardCount(PBDDZDealCard_.handCards);//刷新剩余牌张数
            }
            playerPanel_.ShowWaitFor(false);
            simpleDispatch("RefreshHairCard", PBDDZDealCard_);
            OpenPanel(DDZPanelType.Timer);
            // The first bidder is the seat that nextOpt names. The local seat gets the bid buttons
            // and any other seat a clock, on that seat's timer view.
            firstStation = ChairNOToNewCoordinate(PBDDZDealCard_.nextOpt, myStation);

            List<TimerItemData> TimerItem1_ = new List<TimerItemData>();
            if (PBDDZDealCard_.nextOpt == myStation)
            {
                TimerItem1_.Add(new TimerItemData { state = BtnType.BT_NOCALL, timer = PBDDZDealCard_.countdown });//不叫
                TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZDealCard_.countdown });
                TimerItem1_.Add(new TimerItemData { state = BtnType.BT_RATE1, timer = PBDDZDealCard_.countdown });//一份
                TimerItem1_.Add(new TimerItemData { state = BtnType.BT_RATE2, timer = PBDDZDealCard_.countdown });//二份
                TimerItem1_.Add(new TimerItemData { state = BtnType.BT_RATE3, timer = PBDDZDealCard_.countdown });//三份
            }
            else
            {
                TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZDealCard_.countdown });
            }
            TimerPanel_.TimerView[firstStation].RefreshPrefabs(TimerItem1_);
        }
        /// <summary>
        /// 推送出牌信息
        /// </summary>
        /// <param name="x"></param>
        void RefreshPBDDZSynDiscard(EventX x)
        {
            // Applies one play or pass to the table. A null handCards means a pass; otherwise
            // handCards.handCards holds the played values and roleInfo.key the role id. current is
            // the server seat that acted and nextOpt the seat that acts next; both are converted
            // to view indices. Own cards are removed and the play is drawn before the next
            // player's SelectCard state and buttons are set up.
            PBDDZSynDiscard PBDDZSynDiscard_ = x.mData as PBDDZSynDiscard;
            if (!IsLoadComplete)
            {
                return;
            }
            if (PBDDZSynDiscard_.current == myStation)
            {
                GameDebug.LogGreen("接收玩家出牌");
                GameDebug.LogGreen("玩家出的牌" + PBDDZSynDiscard_.handCards);
            }
            else
            {
                GameDebug.LogGreen("接收出牌");
            }
            GameType = 5;
            // The timer panel is fetched through AddStaticPanel rather than TimerPanel_, and the
            // acting seat's timer view is cleared.
            var Show_Card = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TimerPanel>(typeof(TimerPanel));
            int Position = ChairNOToNewCoordinate((int)PBDDZSynDiscard_.current, myStation);
            Show_Card.TimerView[Position].Init();
            //判断是否有牌
            if (PBDDZSynDiscard_.handCards == null)
            {
                //不出
                playerPanel_.player[Position].ShowEffectItem_.Show_img(ShowImgType.DoNot_img, true);
                // A pass plays the pass sound with the sex of the player that GetPlayerBase
                // resolves for the acting seat. A real play goes to StopBgAudio, which handles the
                // effect, the sound and the bomb count.
                GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.pass_1, GetPlayerBase((int)PBDDZSynDiscard_.current).sex);
            }
            else
            {
                StartCoroutine(StopBgAudio(PBDDZSynDiscard_));
            }
            //遍历自己牌，将已出的牌去掉
            foreach (var item in cardPanel_.CardView[0].ListData)
            {
                // On every play by anyone, each card left in the local hand has its mark cleared
                // and isOut set.
                item.GetComponent<CardItem>().IsMarked = false;
                item.GetComponent<CardItem>().isOut = true;
            }
            //下个玩家座位
            int nextStation = ChairNOToNewCoordinate((int)PBDDZSynDiscard_.nextOpt, myStation);
            //当前出牌坐位
            if (PBDDZSynDiscard_.current == myStation)
            {
                // The local player's own play is drawn in view 3, cardTypeIsMine becomes true, and
                // any selection is dropped. Each played value removes the first hand card whose
                // GetCardTex equals it, so two equal values remove two cards. The inner break both
                // limits removal to one card and stops the index walking a list that has just
                // shrunk. A local pass resets cardPanel_.isNoMore instead.
                Position = 3;
                cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine = true;
                foreach (var item in cardPanel_.SelectCard())
                {
                    item.IsSelected = false;
                }
                if (PBDDZSynDiscard_.handCards != null)
                {
                    if (PBDDZSynDiscard_.handCards.handCards != null)
                    {
                        for (int i = 0; i < PBDDZSynDiscard_.handCards.handCards.Length; i++)
                        {
                            for (int j = 0; j < cardPanel_.CardView[0].ListData.Count; j++)
                            {
                                if (cardPanel_.CardView[0].ListData[j].GetComponent<CardItem>().GetCardTex == PBDDZSynDiscard_.handCards.handCards[i])
                                {
                                    UnityEngine.GameObject.Destroy(cardPanel_.CardView[0].ListData[j].gameObject);
                                    cardPanel_.CardView[0].ListData.Remove(cardPanel_.CardView[0].ListData[j]);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("数据异常DDZManager--1219");
                    }
                }
                else
                {
                    //不出

                    cardPanel_.isNoMore = false;
                }
            }

            if (PBDDZSynDiscard_ != null)
            {
                if (PBDDZSynDiscard_.handCards != null)
                {
                    // For another player's play, the desk counter gets the played values, and
                    // cardTypeIsMine becomes false so the local player must follow. The avatar
                    // count becomes the number in CardText minus the cards played; e.g. 5 shown
                    // and 3 played gives 2, which shows the warning image. int.Parse throws
                    // FormatException if that text is not an integer.
                    if (PBDDZSynDiscard_.current != myStation)
                    {
                        if (PBDDZSynDiscard_.handCards.handCards != null)
                        {
                            //刷新剩余牌张数
                            GameDebug.LogGreen("出牌长度" + PBDDZSynDiscard_.handCards.handCards.Length);
                            UpdateCardCount(PBDDZSynDiscard_.handCards.handCards);
                            cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine = false;
                            //显示剩余张数
                            var GetPlayerBase_ = GetIdOutPlayer(PBDDZSynDiscard_.handCards.roleInfo.key);
                            if (GetPlayerBase_ != null)
                            {
                                var _int = int.Parse(GetPlayerBase_.CardText.text) - PBDDZSynDiscard_.handCards.handCards.Length;
                                GetPlayerBase_.SetCardSum(_int);
                                if (_int <= 2)
                                {
                                    GetPlayerBase_.ShowEffectItem_.Show_img(ShowImgType.BaoJing, true);
                                }
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("没有此玩家DDZManager 1272");
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("数据异常DDZManager--1262");
                        }

                    }
                    else
                    {
                        // After a local play, the landlord mark is put back on the last remaining
                        // hand card, since the marked card may just have been removed.
                        if (LandlordID == CommonManager.UserId)
                        {
                            if (cardPanel_.CardView[0].ListData.Count > 0)
                                ShowSign(cardPanel_.CardView[0].ListData[cardPanel_.CardView[0].ListData.Count - 1].GetComponent<CardItem>());
                        }
                    }
                    // The played cards are drawn face-up at 0.65 scale in view Position (3 for the
                    // local player). The last one gets the landlord mark when the acting player is
                    // the landlord, with view 3 mapped back to player[0] for that check.
                    Vector3 size = new Vector3(0.65f, 0.65f, 0.65f);
                    List<CardItemData> itemData = new List<CardItemData>();
                    if (PBDDZSynDiscard_.handCards.handCards != null)
                    {
                        for (int i = 0; i < PBDDZSynDiscard_.handCards.handCards.Length; i++)
                        {
                            itemData.Add(new CardItemData { value = PBDDZSynDiscard_.handCards.handCards[i], num = i, player = 0, isLiang = true, isPlayAnim = false, size = size });
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("数据异常DDZManager--1292");
                    }
                    cardPanel_.CardView[Position].RefreshPrefabs(itemData);
                    for (int i = 0; i < itemData.Count; i++)
                    {
                        cardPanel_.CardView[Position].ListData[i].GetComponent<CardItem>().ShowCard(itemData[i].value, true);
                    }
                    if (playerPanel_.player[Position == 3 ? 0 : Position].id == LandlordID)
                    {
                        ShowSign(cardPanel_.CardView[Position].ListData[cardPanel_.CardView[Position].ListData.Count - 1].GetComponent<CardItem>());
                    }
                }
                //是否是我要出牌
                if (PBDDZSynDiscard_.nextOpt == myStation)
                {
                    // SelectCard is told what the next player must beat: this play's values and
                    // type, flagged true when the local player is next and false otherwise. After
                    // a pass only isMe is set, so SelectCard keeps the last real play it was
                    // given.
                    if (PBDDZSynDiscard_.handCards != null)
                    {
                        if (PBDDZSynDiscard_.handCards.handCards != null)
                        {
                            int[] cardlist = new int[PBDDZSynDiscard_.handCards.handCards.Length];
                            for (int i = 0; i < PBDDZSynDiscard_.handCards.handCards.Length; i++)
                            {
                                cardlist[i] = PBDDZSynDiscard_.handCards.handCards[i];
                            }
                            cardPanel_.gameObject.GetComponent<SelectCard>().SetCard(cardlist, PBDDZSynDiscard_.handCards.cardType, true);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("数据异常DDZManager--1322");
                        }
                    }
                    else
                    {
                        cardPanel_.gameObject.GetComponent<SelectCard>().isMe = true; ;
                    }
                }
                else
                {
                    if (PBDDZSynDiscard_.handCards == null)
                    {
                        cardPanel_.gameObject.GetComponent<SelectCard>().isMe = false;
                        //不出，跳过
                    }
                    else
                    {
                        if (PBDDZSynDiscard_.handCards.handCards != null)
                        {
                            int[] cardlist = new int[PBDDZSynDiscard_.handCards.handCards.Length];
                            for (int i = 0; i < PBDDZSynDiscard_.handCards.handCards.Length; i++)
                            {
                                cardlist[i] = PBDDZSynDiscard_.handCards.handCards[i];
                            }
                            cardPanel_.gameObject.GetComponent<SelectCard>().SetCard(cardlist, PBDDZSynDiscard_.handCards.cardType, false);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("数据异常DDZManager--1345");
                        }
                    }
                }

                List<TimerItemData> TimerItem1_ = new List<TimerItemData>();
                //显示oprateBtn
                if (PBDDZSynDiscard_.nextOpt == myStation)
                {
                    // cardTypeIsMine stays true while no other player has played cards since the
                    // local player's last play, because passes never reset it. When that flag is
                    // true or IsOutCard allows a play, the same button sets as on reconnect are
                    // built. Otherwise marks are cleared and IsNoMore decides between those sets
                    // and the no-card image with clock and no-more.
                    playerPanel_.player[0].ShowEffectItem_.Initialization();
                    //显示出牌按钮
                    if (cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine || cardPanel_.IsOutCard())
                    {
                        //能出牌
                        if (!cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine)
                        {
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_PASS, timer = PBDDZSynDiscard_.countdown });
                        }
                        else
                        {
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_TIP_BLUE, timer = PBDDZSynDiscard_.countdown });
                        }
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZSynDiscard_.countdown });
                        if (!cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine)
                        {
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_TIP_YELLOW, timer = PBDDZSynDiscard_.countdown });
                        }
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_PLAY, timer = PBDDZSynDiscard_.countdown });
                    }
                    else
                    {
                        //不能出
                        foreach (var item in cardPanel_.CardView[0].ListData)
                        {
                            item.GetComponent<CardItem>().IsMarked = false;
                            item.GetComponent<CardItem>().IsSelected = false;
                        }
                        if (cardPanel_.IsNoMore())
                        {
                            foreach (var item in cardPanel_.CardView[0].ListData)
                            {
                                item.GetComponent<CardItem>().IsMarked = false;
                                item.GetComponent<CardItem>().IsSelected = false;
                            }
                            if (!cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine)
                            {
                                TimerItem1_.Add(new TimerItemData { state = BtnType.BT_PASS, timer = PBDDZSynDiscard_.countdown });
                            }
                            else
                            {
                                TimerItem1_.Add(new TimerItemData { state = BtnType.BT_TIP_BLUE, timer = PBDDZSynDiscard_.countdown });
                            }
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZSynDiscard_.countdown });
                            if (!cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine)
                            {
                                TimerItem1_.Add(new TimerItemData { state = BtnType.BT_TIP_YELLOW, timer = PBDDZSynDiscard_.countdown });
                            }
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_PLAY, timer = PBDDZSynDiscard_.countdown });
                        }
                        else
                        {
                            playerPanel_.player[0].ShowEffectItem_.Show_img(ShowImgType.ShowNoCard_img, true);
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZSynDiscard_.countdown });
                            TimerItem1_.Add(new TimerItemData { state = BtnType.BT_NOMORE, timer = PBDDZSynDiscard_.countdown });
                        }

                    }
                }
                else
                {
                    // Not the local turn: the local seat's and the next seat's effects are reset,
                    // and only a clock is shown.
                    playerPanel_.player[0].ShowEffectItem_.Initialization();
                    playerPanel_.player[nextStation].ShowEffectItem_.Initialization();
                    //此时显示timer
                    TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBDDZSynDiscard_.countdown });
                }
                // The next actor's played-cards view (3 for the local player) is cleared before
                // their turn. The buttons go to timer view nextStation, which is 0 for the local
                // player.
                if (PBDDZSynDiscard_.nextOpt == myStation)
                {
                    cardPanel_.CardView[3].Init();
                }
                else
                {
                    cardPanel_.CardView[nextStation].Init();
                }

                Show_Card.TimerView[nextStation].RefreshPrefabs(TimerItem1_);
            }
        }
        /// <summary>
        /// 服务器推送结算
        /// </summary>
        /// <param name="x"></param>
        void RefreshPBDDZSynResult(EventX x)
        {
            // Settlement is handled even before IsLoadComplete is set. The settlement panel opens
            // in a coroutine, then every timer view, effect and landlord flag is cleared and
            // auto-play is switched off locally. GameType becomes 10, the same number for which a
            // later entry snapshot shows the waiting state.
            PBDDZSynResult PBDDZSynResult_ = x.mData as PBDDZSynResult;//结算
            GameDebug.LogGreen("接收结算");
            StartCoroutine(settlementtime(PBDDZSynResult_));
            GameType = 10;
            var timer = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TimerPanel>(typeof(TimerPanel));
            for (int i = 0; i < timer.TimerView.Length; i++)
            {
                timer.TimerView[i].Init();
            }
            for (int i = 0; i < playerPanel_.player.Length; i++)
            {
                playerPanel_.player[i].ShowEffectItem_.Initialization();
                playerPanel_.player[i].Landlord.SetActive(false);
            }
            IsTuoguan = false;
            playerPanel_.player[0].ShowEffectItem_.Show_img(ShowImgType.Tuoguan, false);
        }
        /// <summary>
        /// 打开结算界面并刷新结算信息
        /// </summary>
        /// <param name="PBDDZSynResult_"></param>
        /// <returns></returns>
        IEnumerator settlementtime(PBDDZSynResult PBDDZSynResult_)
        {
            // WaitForSeconds(0) still suspends the coroutine until a later frame, so
            // RefreshDDZResult is dispatched only after the settlement panel opened here has
            // existed for at least one frame.
            OpenPanel(DDZPanelType.Settlement);
            yield return new WaitForSeconds(0f);
            simpleDispatch("RefreshDDZResult", PBDDZSynResult_);
            Debug.Log("接收到结算消息+剩余时间" + PBDDZSynResult_.countdown);
        }
        /// <summary>
        /// 推送叫分结束的最终结果
        /// </summary>
        /// <param name="x"></param>
        void RefreshPBInt(EventX x)
        {
            // Two commands share this payload. 31857 gives the leading seat in two and its
            // countdown in three; 31861 gives a seat in two and its auto-play flag in three. The
            // seat test logs before the IsLoadComplete gate, and GameType becomes 5 for both
            // commands.
            PBThreeLongInt PBThreeLongInt_ = x.mData as PBThreeLongInt;//叫分结束的最终结果
            if (PBThreeLongInt_.two == myStation)
            {
                GameDebug.LogGreen("接收通知地主可以出牌了 --- 玩家");
            }
            else
            {
                GameDebug.LogGreen("接收通知地主可以出牌了");
            }

            if (!IsLoadComplete)
            {
                return;
            }

            GameType = 5;
            if (PBThreeLongInt_.head.cmd == 31857)//地主信息推送
            {
                List<TimerItemData> TimerItem1_ = new List<TimerItemData>();
                // When the local seat leads, cardTypeIsMine and isMe are set so the button set has
                // no pass button. IsNoMore then chooses between tip, clock and play, or the clock
                // and no-more pair.
                if (PBThreeLongInt_.two == myStation)
                {
                    cardPanel_.gameObject.GetComponent<SelectCard>().cardTypeIsMine = true;
                    cardPanel_.gameObject.GetComponent<SelectCard>().isMe = true;
                    if (cardPanel_.IsNoMore())
                    {
                        foreach (var item in cardPanel_.CardView[0].ListData)
                        {
                            item.GetComponent<CardItem>().IsMarked = false;
                            item.GetComponent<CardItem>().IsSelected = false;
                        }
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_TIP_BLUE, timer = PBThreeLongInt_.three });
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBThreeLongInt_.three });
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_PLAY, timer = PBThreeLongInt_.three });
                    }
                    else
                    {
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBThreeLongInt_.three });
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_NOMORE, timer = PBThreeLongInt_.three });
                    }
                }
                else
                {
                    TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBThreeLongInt_.three });
                }
                TimerPanel_.TimerView[ChairNOToNewCoordinate(PBThreeLongInt_.two, myStation)].RefreshPrefabs(TimerItem1_);
                for (int i = 0; i < playerPanel_.player.Length; i++)
                {
                    playerPanel_.player[i].ShowEffectItem_.Initialization();
                }
            }
            else if (PBThreeLongInt_.head.cmd == 31861)//通知托管
            {
                GameDebug.LogRed("測試託管喔喔喔喔喔喔喔喔喔喔");
                var PacketTypeBtn = ChairNOToNewCoordinate(PBThreeLongInt_.two, myStation);
                // Only the values 1 and 0 change anything. View 0 also updates IsTuoguan, which
                // the deal handler reads to keep the auto-play icon on the next hand.
                if (PBThreeLongInt_.three == 1)
                {
                    if (PacketTypeBtn == 0)
                    {
                        IsTuoguan = true;
                        playerPanel_.player[PacketTypeBtn].ShowEffectItem_.Show_img(ShowImgType.Tuoguan, true);
                    }
                    else
                    {
                        playerPanel_.player[PacketTypeBtn].ShowEffectItem_.Show_img(ShowImgType.OtherTuoguan, true);
                    }
                }
                else if (PBThreeLongInt_.three == 0)
                {
                    if (PacketTypeBtn == 0)
                    {
                        IsTuoguan = false;
                        playerPanel_.player[PacketTypeBtn].ShowEffectItem_.Show_img(ShowImgType.Tuoguan,false);
                    }
                    else
                    {
                        playerPanel_.player[PacketTypeBtn].ShowEffectItem_.Show_img(ShowImgType.OtherTuoguan,false);
                    }
                }
            }
            // The card counter and its button are shown after either command, and after any other
            // command as well.
            DeskPanel_.cardCount.SetActive(true);
            DeskPanel_.BtncardCount.SetActive(true);
        }
        /// <summary>
        /// 推送流局
        /// </summary>
        /// <param name="x"></param>
        void RefreshLiuJu(EventX x)
        {
            // Only command 31858 is acted on, and without the IsLoadComplete gate. GameType
            // returns to 1, the three timer views are cleared if the timer panel exists, the
            // waiting state is shown, and RefreshLiuju is dispatched. playerPanel_ must already
            // exist.
            PBInt PBInt_ = x.mData as PBInt;//流局
            if (PBInt_.head.cmd == 31858)
            {
                GameType = 1;
                GameDebug.LogGreen("流局");
                if (TimerPanel_ != null)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        TimerPanel_.TimerView[i].Init();
                    }
                }
                playerPanel_.ShowWaitFor(true);
                simpleDispatch("RefreshLiuju", null);
            }
        }
        /// <summary>
        /// 通知加倍
        /// </summary>
        /// <param name="x"></param>
        void RefreshDouble(EventX x)
        {
            PBPairInt PBPairInt_ = x.mData as PBPairInt;//加倍
            if (!IsLoadComplete)
            {
                return;
            }
            // Doubling countdown: value is the countdown and key a server seat. Each of the three
            // timer views gets its own button set, and this one list is cleared and refilled on
            // every pass of the loop.
            List<TimerItemData> TimerItem1_ = new List<TimerItemData>();
            GameDebug.LogGreen("接收加倍倒计时:" + PBPairInt_.value.ToString());
            GameType = 4;
            //下标 0当前玩家 1下家玩家 2上家玩家 

            for (int i = 0; i < 3; i++)
            {

                TimerItem1_.Clear();
                if (i == 0)//自己
                {

                    // View 0 gets the double choice only when the local role is not LandlordID;
                    // otherwise view 0 receives an empty list. Every other view gets a clock
                    // unless it is key's view: with myStation 0 and key 2, view 1 shows a clock
                    // and view 2 an empty list.
                    if (LandlordID != CommonManager.UserId)
                    {
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_NO_DOUBLE, timer = PBPairInt_.value });//不加倍
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBPairInt_.value });
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_DOUBLE, timer = PBPairInt_.value });//加倍
                    }
                }
                else
                {
                    if (i != ChairNOToNewCoordinate(PBPairInt_.key, myStation))
                    {
                        TimerItem1_.Add(new TimerItemData { state = BtnType.BT_CLOCK, timer = PBPairInt_.value });
                    }

                    if (playerPanel_ != null)
                    {
                        Debug.Log("玩家座位:" + playerPanel_.player[i].Mystation + " 视角号:" + i.ToString() + "  地主座位:" + PBPairInt_.key.ToString() + "  地主视角号:" + ChairNOToNewCoordinate(PBPairInt_.key, myStation));
                    }
                }

                TimerPanel_.TimerView[i].RefreshPrefabs(TimerItem1_);
            }

            Debug.Log("通知农民加倍 可以提示是否加倍了");
        }
        /// <summary>
        /// 显示标记
        /// </summary>
        /// <param name="card"></param>
        public void ShowSign(CardItem card)
        {
            // Does nothing until the entry snapshot has finished. Otherwise it sets the card's
            // sign sprite path and turns the sign on.
            if (!IsLoadComplete)
                return;
            card.SetSingUrl = "Game/DDZ/Image/card_lordland";
            card.GetComponent<CardItem>().IsSign = true;
        }

        /// <summary>
        /// 进入游戏
        /// </summary>
        /// <param name="obj"></param>
        void PlayerGetIn(EventX obj)
        {
            // The newcomer's station is set to a view index from pos, unlike the snapshot roles,
            // whose station is the server seat. The role is only dispatched and never added to
            // PlayerDatas, so PlayerIdToSeatId will not find it.
            if (!IsLoadComplete)
                return;
            GameDebug.LogGreen("玩家进入");
            PBSynTBEnterGame PBSynTBEnterGame_ = obj.mData as PBSynTBEnterGame;
            if (PBSynTBEnterGame_.role != null)
            {
                PBSynTBEnterGame_.role.station = ChairNOToNewCoordinate(PBSynTBEnterGame_.pos, myStation);
                simpleDispatch("PlayerGetIn", PBSynTBEnterGame_.role);
            }

        }
        /// <summary>
        /// 离开游戏
        /// </summary>
        /// <param name="obj"></param>
        void PlayerGetOut(EventX obj)
        {
            // roleLeave.one is the role id, two the server seat and three a state. Only state 1
            // clears that seat's panel, effects and card count. For seats 0 to 2 the view index is
            // always below 3.
            PBSynPlayerLeave PBSynPlayerLeave_ = obj.mData as PBSynPlayerLeave;
            if (!IsLoadComplete)
                return;
            if (PBSynPlayerLeave_.roleLeave.three == 1)
            {
                GameDebug.LogGreen("玩家退出 :   退出位置:" + PBSynPlayerLeave_.roleLeave.two.ToString() + "状态" + PBSynPlayerLeave_.roleLeave.three.ToString());
                playerPanel_.PlayerLeave(PBSynPlayerLeave_.roleLeave.two, PBSynPlayerLeave_.roleLeave.three);
                int leav_ = ChairNOToNewCoordinate(PBSynPlayerLeave_.roleLeave.two, myStation);
                if (leav_ < 3)
                {
                    playerPanel_.player[leav_].ShowEffectItem_.Initialization();
                    playerPanel_.player[leav_].SetCardSum(-1);
                }
            }
            // The PlayerDatas entry with that role id is removed for any state, and a missing id
            // is logged and ignored. The removal runs after the foreach ends, because changing the
            // list inside it would break the enumeration.
            int num = -1;
            foreach (var item in PlayerDatas)
            {
                if (item.roleId == PBSynPlayerLeave_.roleLeave.one)
                {
                    num = PlayerDatas.IndexOf(item);
                    break;
                }
            }
            if (num < 0)
            {
                GameDebug.Log("没有此玩家" + PBSynPlayerLeave_.roleLeave.one.ToString());
                return;
            }
            PlayerDatas.RemoveAt(num);
        }
        /// <summary>
        /// 刷新身份
        /// </summary>
        /// <param name="x"></param>
        void RefreshUserIdentity(EventX x)
        {
            // Landlord announcement: each pbList entry with value 1 names a role id, and the
            // matching PlayerDatas entry sets LandlordID. Whoever the landlord is, lordcoin then
            // becomes both the shown multiplier and Difen, and the bottom cards go to the desk
            // panel.
            PBSynDutyChange PBSynDutyChange_ = x.mData as PBSynDutyChange;//身份
            if (!IsLoadComplete)
            {
                return;
            }
            GameDebug.LogGreen("返回身份变更信息");
            for (int i = 0; i < PBSynDutyChange_.dutys.pbList.Length; i++)
            {
                if (PBSynDutyChange_.dutys.pbList[i].value == 1)
                {
                    foreach (var item in PlayerDatas)
                    {
                        if (item.roleId == PBSynDutyChange_.dutys.pbList[i].key)
                        {
                            // Stops at the first matching role. LandlordID keeps the role id
                            // truncated to int, the same form the other handlers compare against
                            // CommonManager.UserId.
                            LandlordID = (int)item.roleId;
                            if (LandlordID == CommonManager.UserId)
                            {
                                // For the local landlord, ConversionOutCardlist is filled from the
                                // leftover cards, the full new hand from selfCards is sorted, and
                                // the leftover cards are fed to the desk counter straight away.
                                // isLock is set back to false right away, not when the tween below
                                // completes. The DOScale tween to scale 1 over 1.5 seconds acts as
                                // a delay, and the hand is replaced only in its OnComplete.
                                cardPanel_.isLock = true;
                                //显示剩余
                                GetOutsurplusCard(PBSynDutyChange_.surplusCard);
                                List<CardItemData> itemData = new List<CardItemData>();
                                for (int h = 0; h < PBSynDutyChange_.selfCards.Length; h++)
                                {
                                    Vector3 size = new Vector3(1.2f, 1.2f, 1.2f);
                                    itemData.Add(new CardItemData { value = PBSynDutyChange_.selfCards[h], num = h, player = 0, isLiang = true, isPlayAnim = false, size = size,isOperate=true });
                                }

                                itemData = SortHandPai(itemData, true);
                                //添加到手牌
                                cardPanel_.transform.DOScale(Vector3.one, 1.5f).OnComplete(() =>
                                   {
                                       // Runs 1.5 seconds later from the tween's OnComplete, using
                                       // the captured itemData and message. selfCards replaces the
                                       // whole hand view, every card is turned face-up, the lowest
                                       // card gets the landlord mark, and InsertCardAnim starts
                                       // with the leftover cards.
                                       cardPanel_.CardView[0].RefreshPrefabs(itemData);
                                       for (int l = 0; l < itemData.Count; l++)
                                       {
                                           cardPanel_.CardView[0].ListData[l].GetComponent<CardItem>().ShowCard(itemData[l].value, true);
                                       }
                                       //播放动画
                                       ShowSign(cardPanel_.CardView[0].ListData[cardPanel_.CardView[0].ListData.Count - 1].GetComponent<CardItem>());
                                       StartCoroutine(cardPanel_.InsertCardAnim(PBSynDutyChange_.surplusCard));
                                   });

                                //显示剩余牌
                                UpdateCardCount(PBSynDutyChange_.surplusCard);
                                cardPanel_.isLock = false;
                            }
                            break;
                        }
                    }
                }
            }
            // lordcoin replaces Difen rather than multiplying it, so later doubling in
            // RefreshCallScore and bombs in StopBgAudio build on this value.
            playerPanel_.player[0].UpdateBeishu(PBSynDutyChange_.lordcoin);
            Difen = PBSynDutyChange_.lordcoin;
            simpleDispatch("IdentityChange", PBSynDutyChange_);
            DeskPanel_.ShowDipai(PBSynDutyChange_.surplusCard);
        }
        #endregion

    }
}
