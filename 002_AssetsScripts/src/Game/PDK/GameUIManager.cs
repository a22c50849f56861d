/*
 * Turns server events for a three-seat card table into updates of the desk, player, card, timer
 * and settlement panels. Init sends the ready packet and subscribes each handler, and OnReset
 * removes the same set. SetDeskInfo must run first: it fixes myStation and the player list, which
 * every later handler uses to map server seats to screen positions. SendCard builds cardPanel for
 * a new round, Liang updates it after each play or pass, and GameEnd moves to the result screen.
 * The handlers share deskState, isLiang, IsTuoguan and the SelectCard component on cardPanel, and
 * GameInit clears the per-round parts of that state.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.Common.Card;
using Assets.Scripts.Game.Common.DDZPDK;
using Assets.Scripts.Game.DDZPDKCommon;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.PDK;
using Assets.Scripts.NetWork.SDModel;
using foundation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.PDK
{
    public class GameUIManager : GameSingle<GameUIManager>
    {
        /// <summary>
        /// Server id of the local user, replaced by CommonManager.UserId in Init; SetDeskInfo
        /// compares it with each role id to find our own seat.
        /// </summary>
        public long myId = 1L;

        /// <summary>
        /// Absolute server seat of the local user, overwritten by SetDeskInfo. Every seat
        /// conversion is relative to it, so handlers that run before room info arrives use the
        /// default 3.
        /// </summary>
        public int myStation = 3;

        /// <summary>
        /// Relative index of the player who acts first, with 0 as the local player; -1 until
        /// SendCard computes it and again after GameInit.
        /// </summary>
        public int firstStation = -1;

        /// <summary>
        /// Server desk state: SendCard, Liang and GameEnd do nothing while it is 0. SendCard and
        /// Liang set it to 2 and GameEnd sets it to 3; SetDeskInfo copies the server value.
        /// </summary>
        public int deskState;

        /// <summary>
        /// Set once our hand has been shown with ShowCard(..., true) and the card-count widgets
        /// enabled, so Liang does this only once per round; GameInit clears it.
        /// </summary>
        public bool isLiang;

        public bool isWatch;

        public CardPanel cardPanel;

        public PlayerPanel playerPanel;

        public DeskPanel deskPanel;

        public XiaZhuPanel xiaZhuPanel;

        public SettlementPanel settlementPanel;

        public LiangPanel liangPanel;

        private List<int> qiangPlayers;

        private int playerCount;

        private int xiaZhuTimer = 5;

        /// <summary>
        /// Local auto-play flag, kept by Tuoguan. SendCard reads it to show the auto-play badge
        /// again on the newly built panels.
        /// </summary>
        public bool IsTuoguan;

        /// <summary>
        /// Passed to PokerAudioManager by StopBgAudio for card types 4 and 40, and held false for
        /// the 15 seconds after such a play.
        /// </summary>
        public bool PlayOut = true;

        /// <summary>
        /// Sends the ready packet, starts the background loop, creates the desk and player panels
        /// and subscribes the network handlers. The panels must exist before any handler runs,
        /// because every handler touches deskPanel or playerPanel.
        /// </summary>
        protected override void Init()
        {
            ClientReadyToServer();
            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.PDKBG);
            myId = CommonManager.UserId;
            qiangPlayers = new List<int>();
            deskPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<DeskPanel>(typeof(DeskPanel), 0, 0, 0, default(DeskPanel));
            playerPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<PlayerPanel>(typeof(PlayerPanel), true);
            // Each listener added here is removed in OnReset. Add or remove handlers in pairs, or
            // a reset manager will still get events.
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBRQRoomInfo>(SetDeskInfo, 0);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynDealCard>(SendCard, 0);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynDiscard>(Liang, 0);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynResult>(GameEnd, 0);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynTBEnterGame>(UpdatePlayer, 0);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynPlayerLeave>(PlayerExit, 0);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBThreeLongInt>(Tuoguan, 0);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynBoomResult>(GameBoomEnd, 0);
            // On a reconnection event ReConectRoom resets the round and sends the ready packet
            // again, so the server can resend room state through SetDeskInfo.
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectRoom, 0);
        }

        /// <summary>
        /// Unsubscribes the same handlers that Init registered, using the same delegates, so they
        /// stop running once the manager is reset.
        /// </summary>
        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBRQRoomInfo>(SetDeskInfo);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynDealCard>(SendCard);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynDiscard>(Liang);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynResult>(GameEnd);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynTBEnterGame>(UpdatePlayer);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynPlayerLeave>(PlayerExit);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBThreeLongInt>(Tuoguan);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynBoomResult>(GameBoomEnd);
            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectRoom);
        }

        /// <summary>
        /// Builds a bare packet with command 1000 and hands it to NetWorkManager. It is called from
        /// Init and from GameInit when reconnecting.
        /// </summary>
        private void ClientReadyToServer()
        {
            CPacket cPacket = new CPacket();
            cPacket.cmd = 1000;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(cPacket, false);
        }

        /// <summary>
        /// Clears the per-round state before a deal or a reconnect: it resets the seat and reveal
        /// flags, removes the card, settlement and liang panels, and resets the desk card counts.
        /// The state argument is changed but not read further here.
        /// </summary>
        public void GameInit(int state = -1, bool isReConect = false)
        {
            if (playerCount == 1)
            {
                state = 1;
            }
            firstStation = -1;
            isLiang = false;
            isWatch = false;
            // Each panel is null-checked, because before the first deal cardPanel, settlementPanel
            // and liangPanel may never have been created.
            if (cardPanel != null)
            {
                cardPanel.RemoveStaticPanel(null, 0);
            }
            if (playerPanel != null)
            {
                playerPanel.GameStart();
            }
            if (settlementPanel != null)
            {
                settlementPanel.RemoveStaticPanel(null, 0);
            }
            if (liangPanel != null)
            {
                liangPanel.RemoveStaticPanel(null, 0);
            }
            deskPanel.InitCardCount();
            // Only the reconnect path resends the ready packet. A normal deal comes from the
            // server already and needs no new request.
            if (isReConect)
            {
                ClientReadyToServer();
            }
        }

        public void ReConectRoom(EventX obj)
        {
            GameInit(-1, true);
        }

        /// <summary>
        /// Unity focus message. Regaining focus reloads the active scene by name, which rebuilds
        /// all of its panels instead of patching their state. Losing focus only logs.
        /// </summary>
        private void OnApplicationFocus(bool isFocus)
        {
            if (isFocus)
            {
                Debug.Log("返回到游戏，重新刷新");
                var activeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(activeScene.name);
            }
            else
            {
                Debug.Log("离开游戏");
            }
        }

        /// <summary>
        /// Applies a full room snapshot. It matches roles to seats and auto-play flags, and when
        /// the desk state is 2 it rebuilds the running round: our hand, the last play on the table,
        /// and the timer buttons of whoever acts next.
        /// </summary>
        public void SetDeskInfo(EventX obj)
        {
            PBRQRoomInfo pBRQRoomInfo = (PBRQRoomInfo)obj.mData;
            // The number of players is the length of the role array. UpdatePlayer and PlayerExit
            // then change it by one.
            playerCount = pBRQRoomInfo.role.Length;
            if (playerCount == 1)
            {
                StartCoroutine(WaitOtherPlayer(0));
            }
            for (int i = 0; i < pBRQRoomInfo.role.Length; i++)
            {
                // Pairs each role with its seat entry by roleId == param1 and copies param2 as the
                // seat. A role with no matching entry keeps its earlier station value.
                for (int j = 0; j < pBRQRoomInfo.listPos.Length; j++)
                {
                    if (pBRQRoomInfo.role[i].roleId == pBRQRoomInfo.listPos[j].param1)
                    {
                        if (pBRQRoomInfo.role[i].roleId == myId)
                        {
                            myStation = (int)pBRQRoomInfo.listPos[j].param2;
                            if (pBRQRoomInfo.role[i].isWatch)
                            {
                                isWatch = true;
                            }
                        }
                        pBRQRoomInfo.role[i].station = (int)pBRQRoomInfo.listPos[j].param2;
                        break;
                    }
                }
                // The auto-play lookup compares against the station set just above for this role,
                // so it must stay after the seat-matching loop.
                if (pBRQRoomInfo.tuoguan != null)
                {
                    for (int k = 0; k < pBRQRoomInfo.tuoguan.Length; k++)
                    {
                        if (pBRQRoomInfo.role[i].station == pBRQRoomInfo.tuoguan[k].key)
                        {
                            pBRQRoomInfo.role[i].tuoGuan = pBRQRoomInfo.tuoguan[k].value;
                            break;
                        }
                    }
                }
            }
            Debug.Log("桌子状态为:" + pBRQRoomInfo.deskState);
            deskState = pBRQRoomInfo.deskState;
            if (deskState != 2)
            {
                playerPanel.ShowWaitFor(true);
            }
            if (pBRQRoomInfo.deskState == 2)
            {
                deskState = 2;
                TimerPanel timerPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TimerPanel>(typeof(TimerPanel), 0, 0, 0, default(TimerPanel));
                cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel), 0, 0, 0, default(CardPanel));
                bool flag = false;
                // flag becomes true when it is our turn, when our hand holds fewer than 16 cards,
                // or when the seat after ours reports param4 below 16. It chooses whether cards
                // are drawn with ShowCard(..., true) and whether isLiang and the card-count
                // widgets are turned on.
                if (pBRQRoomInfo.nextOpt == myStation || pBRQRoomInfo.handCards.Length < 16)
                {
                    flag = true;
                }
                else
                {
                    int num = 0;
                    // The next seat wraps from 3 back to 1: myStation 3 gives 1, and myStation 1
                    // gives 2.
                    num = ((myStation != 3) ? (myStation + 1) : 1);
                    for (int l = 0; l < pBRQRoomInfo.listPos.Length; l++)
                    {
                        if (pBRQRoomInfo.listPos[l].param2 == num)
                        {
                            if (pBRQRoomInfo.listPos[l].param4 < 16L)
                            {
                                flag = true;
                            }
                            break;
                        }
                    }
                }
                // Desk card counts are fed with both the cards already played and our own hand,
                // each through the low 8 bits of the card value.
                UpdateCardCount(pBRQRoomInfo.outCards);
                UpdateCardCount(pBRQRoomInfo.handCards);
                List<CardItemData> list = new List<CardItemData>();
                for (int m = 0; m < pBRQRoomInfo.handCards.Length; m++)
                {
                    Vector3 size = new Vector3(1.2f, 1.2f, 1.2f);
                    CardItemData item = new CardItemData
                    {
                        value = pBRQRoomInfo.handCards[m],
                        num = m,
                        player = 0,
                        isLiang = true,
                        isPlayAnim = false,
                        size = size,
                        isOperate = true
                    };
                    list.Add(item);
                }
                // Hand cards are sorted by rank before the prefabs are built, so list index n
                // lines up with ListData[n] in the two ShowCard loops below.
                list = SortHandPai(list, true);
                cardPanel.CardView[0].RefreshPrefabs(list, false);
                if (!flag)
                {
                    for (int n = 0; n < list.Count; n++)
                    {
                        cardPanel.CardView[0].ListData[n].GetComponent<CardItem>().ShowCard(list[n].value, false);
                    }
                }
                else
                {
                    isLiang = true;
                    for (int num2 = 0; num2 < list.Count; num2++)
                    {
                        cardPanel.CardView[0].ListData[num2].GetComponent<CardItem>().ShowCard(list[num2].value, true);
                    }
                    deskPanel.cardCount.SetActive(true);
                    deskPanel.cardCountBtn.SetActive(true);
                }
                // With a previous play, SelectCard gets those cards as the combination to beat,
                // and cardTypeIsMine is set only if we made that play. With no previous play,
                // cardTypeIsMine is true, so we may lead freely.
                if (pBRQRoomInfo.lastCards != null)
                {
                    int[] array = new int[pBRQRoomInfo.lastCards.handCards.Length];
                    for (int num3 = 0; num3 < pBRQRoomInfo.lastCards.handCards.Length; num3++)
                    {
                        array[num3] = pBRQRoomInfo.lastCards.handCards[num3];
                    }
                    cardPanel.gameObject.GetComponent<SelectCard>().SetCard(array, pBRQRoomInfo.lastCards.cardType, true);
                    if (pBRQRoomInfo.lastCards.roleInfo.value == myStation)
                    {
                        cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine = true;
                    }
                }
                else
                {
                    cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine = true;
                }
                if (pBRQRoomInfo.lastCards != null)
                {
                    // The last play is drawn in the view at its relative seat. Our own play goes
                    // to CardView[3] rather than 0, because CardView[0] holds our hand.
                    int num4 = ChairNOToNewCoordinate(pBRQRoomInfo.lastCards.roleInfo.value, myStation);
                    if (pBRQRoomInfo.lastCards.roleInfo.value == myStation)
                    {
                        num4 = 3;
                    }
                    Vector3 size2 = new Vector3(0.65f, 0.65f, 0.65f);
                    List<CardItemData> list2 = new List<CardItemData>();
                    for (int num5 = 0; num5 < pBRQRoomInfo.lastCards.handCards.Length; num5++)
                    {
                        CardItemData item2 = new CardItemData
                        {
                            value = pBRQRoomInfo.lastCards.handCards[num5],
                            num = num5,
                            player = 0,
                            isLiang = true,
                            isPlayAnim = false,
                            size = size2
                        };
                        list2.Add(item2);
                    }
                    cardPanel.CardView[num4].RefreshPrefabs(list2, false);
                    for (int num6 = 0; num6 < list2.Count; num6++)
                    {
                        cardPanel.CardView[num4].ListData[num6].GetComponent<CardItem>().ShowCard(list2[num6].value, true);
                    }
                }
                // Relative seat of the next actor; its played-cards view is cleared and its timer
                // view gets the buttons built below.
                int num7 = ChairNOToNewCoordinate(pBRQRoomInfo.nextOpt, myStation);
                List<TimerItemData> list3 = new List<TimerItemData>();
                if (pBRQRoomInfo.nextOpt == myStation)
                {
                    cardPanel.CardView[3].Init();
                    cardPanel.gameObject.GetComponent<SelectCard>().isMe = true;
                    // When it is our turn and we may lead, or the panel's IsNoMore check passes, a
                    // hint is prepared and the tip, clock and play buttons are shown. Otherwise
                    // the no-card image is shown with only the clock and the pass button.
                    if (cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine || cardPanel.IsNoMore())
                    {
                        cardPanel.CardTip(cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine);
                        TimerItemData item3 = new TimerItemData
                        {
                            state = BtnType.BT_TIP_BLUE,
                            timer = pBRQRoomInfo.countdown
                        };
                        list3.Add(item3);
                        TimerItemData item4 = new TimerItemData
                        {
                            state = BtnType.BT_CLOCK,
                            timer = pBRQRoomInfo.countdown
                        };
                        list3.Add(item4);
                        TimerItemData item5 = new TimerItemData
                        {
                            state = BtnType.BT_PLAY,
                            timer = pBRQRoomInfo.countdown
                        };
                        list3.Add(item5);
                    }
                    else
                    {
                        playerPanel.player[0].ShowEffectItem_.Show_img(ShowImgType.ShowNoCard_img, true);
                        TimerItemData item6 = new TimerItemData
                        {
                            state = BtnType.BT_CLOCK,
                            timer = pBRQRoomInfo.countdown
                        };
                        list3.Add(item6);
                        TimerItemData item7 = new TimerItemData
                        {
                            state = BtnType.BT_NOMORE,
                            timer = pBRQRoomInfo.countdown
                        };
                        list3.Add(item7);
                    }
                }
                else
                {
                    cardPanel.CardView[num7].Init();
                    TimerItemData item8 = new TimerItemData
                    {
                        state = BtnType.BT_CLOCK,
                        timer = pBRQRoomInfo.countdown
                    };
                    list3.Add(item8);
                }
                timerPanel.TimerView[num7].RefreshPrefabs(list3, false);
            }
            // Player entries must be refreshed before the card sums are set, because
            // GetIDOutPlayer finds each entry by the id that UpdateUser assigns.
            playerPanel.UpdateUser(pBRQRoomInfo.role, true);
            if (pBRQRoomInfo.deskState == 2)
            {
                for (int num8 = 0; num8 < pBRQRoomInfo.listPos.Length; num8++)
                {
                    // param4 of each seat entry is passed as that player's card total; an id with
                    // no seated player makes GetIDOutPlayer return null.
                    GetIDOutPlayer(pBRQRoomInfo.listPos[num8].param1).SetCardSum(pBRQRoomInfo.listPos[num8].param4);
                }
            }
        }

        /// <summary>
        /// Adds one joining player: the count goes up by one, the role takes the seat given in pos,
        /// and it is passed to UpdateUser with false rather than the true used for full room
        /// snapshots.
        /// </summary>
        public void UpdatePlayer(EventX obj)
        {
            PBSynTBEnterGame obj2 = (PBSynTBEnterGame)obj.mData;
            playerCount++;
            Debug.Log("玩家进入 剩余数量:" + playerCount + "   加入位置:" + obj2.pos);
            obj2.role.station = obj2.pos;
            PlayerBase[] objs = new PlayerBase[1]
            {
                obj2.role
            };
            playerPanel.UpdateUser(objs, false);
        }

        public void PlayerExit(EventX obj)
        {
            PBSynPlayerLeave pBSynPlayerLeave = (PBSynPlayerLeave)obj.mData;
            // The player count drops only when roleLeave.three is 1. PlayerLeave is called for the
            // seat in roleLeave.two whatever that value is.
            if (pBSynPlayerLeave.roleLeave.three == 1)
            {
                playerCount--;
                Debug.Log("玩家退出 剩余数量:" + playerCount + "   退出位置:" + pBSynPlayerLeave.roleLeave.two);
            }
            playerPanel.PlayerLeave(pBSynPlayerLeave.roleLeave.two, pBSynPlayerLeave.roleLeave.three);
            if (playerCount == 1)
            {
                StartCoroutine(WaitOtherPlayer(1));
            }
        }

        /// <summary>
        /// Yields once for the given number of seconds and has no further steps.
        /// </summary>
        public IEnumerator WaitOtherPlayer(int timer)
        {
            yield return new WaitForSeconds(timer);
        }

        /// <summary>
        /// Starts a round from a deal packet unless deskState is 0. It resets the table, builds a
        /// new card panel with our sorted hand, and shows the first actor's timer buttons.
        /// </summary>
        public void SendCard(EventX obj)
        {
            if (deskState != 0)
            {
                GameInit();
                PBSynDealCard pBSynDealCard = (PBSynDealCard)obj.mData;
                for (int i = 0; i < playerPanel.player.Length; i++)
                {
                    playerPanel.player[i].ShowEffectItem_.Initialization();
                }
                // Card sums are set to -1 while the deal runs and replaced by the real param4
                // counts at the end of this method.
                for (int j = 0; j < pBSynDealCard.listPos.Length; j++)
                {
                    GetIDOutPlayer(pBSynDealCard.listPos[j].param1).SetCardSum(-1L);
                }
                // A new CardPanel is requested because GameInit has just removed the old one;
                // Liang and the other handlers use this reference afterwards.
                cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel), 0, 0, 0, default(CardPanel));
                deskState = 2;
                if (IsTuoguan)
                {
                    playerPanel.player[0].ShowEffectItem_.Show_img(ShowImgType.Tuoguan, true);
                }
                playerPanel.ShowWaitFor(false);
                bool flag = false;
                if (pBSynDealCard.nextOpt == myStation)
                {
                    flag = true;
                }
                UpdateCardCount(pBSynDealCard.handCards);
                List<CardItemData> list = new List<CardItemData>();
                for (int k = 0; k < pBSynDealCard.handCards.Length; k++)
                {
                    Vector3 size = new Vector3(1.2f, 1.2f, 1.2f);
                    CardItemData item = new CardItemData
                    {
                        value = pBSynDealCard.handCards[k],
                        num = k,
                        player = 0,
                        isLiang = true,
                        isPlayAnim = false,
                        size = size,
                        isOperate = true
                    };
                    list.Add(item);
                }
                list = SortHandPai(list, true);
                cardPanel.CardView[0].RefreshPrefabs(list, false);
                // When another player acts first, the hand is revealed through the deal-animation
                // coroutine. When we act first the cards are shown at once and the count widgets
                // enabled.
                if (!flag)
                {
                    StartCoroutine(cardPanel.SendCardAnim(pBSynDealCard.handCards.Length, list, flag));
                }
                else
                {
                    for (int l = 0; l < list.Count; l++)
                    {
                        cardPanel.CardView[0].ListData[l].GetComponent<CardItem>().ShowCard(list[l].value, true);
                    }
                    deskPanel.cardCount.SetActive(true);
                    deskPanel.cardCountBtn.SetActive(true);
                }
                TimerPanel timerPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TimerPanel>(typeof(TimerPanel), 0, 0, 0, default(TimerPanel));
                // Example with myStation 2: nextOpt 2 gives (2+3-2)%3 = 0 (us), nextOpt 3 gives 1,
                // and nextOpt 1 gives 2. Each relative seat gets its own button order below.
                firstStation = ChairNOToNewCoordinate(pBSynDealCard.nextOpt, myStation);
                List<TimerItemData> list2 = new List<TimerItemData>();
                if (firstStation == 2)
                {
                    TimerItemData item2 = new TimerItemData
                    {
                        state = BtnType.BT_CLOCK,
                        timer = pBSynDealCard.countdowm
                    };
                    list2.Add(item2);
                    TimerItemData item3 = new TimerItemData
                    {
                        state = BtnType.BT_CARDFIRST,
                        timer = pBSynDealCard.countdowm
                    };
                    list2.Add(item3);
                }
                else if (firstStation == 1)
                {
                    TimerItemData item4 = new TimerItemData
                    {
                        state = BtnType.BT_CARDFIRST,
                        timer = pBSynDealCard.countdowm
                    };
                    list2.Add(item4);
                    TimerItemData item5 = new TimerItemData
                    {
                        state = BtnType.BT_CLOCK,
                        timer = pBSynDealCard.countdowm
                    };
                    list2.Add(item5);
                }
                else
                {
                    TimerItemData item6 = new TimerItemData
                    {
                        state = BtnType.BT_CARDFIRST,
                        timer = pBSynDealCard.countdowm
                    };
                    list2.Add(item6);
                    TimerItemData item7 = new TimerItemData
                    {
                        state = BtnType.BT_CLOCK,
                        timer = pBSynDealCard.countdowm
                    };
                    list2.Add(item7);
                    TimerItemData item8 = new TimerItemData
                    {
                        state = BtnType.BT_PLAY,
                        timer = pBSynDealCard.countdowm
                    };
                    list2.Add(item8);
                    // The first actor leads with nothing to beat, so SelectCard is marked as
                    // owning the current combination and as the active player.
                    cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine = true;
                    cardPanel.gameObject.GetComponent<SelectCard>().isMe = true;
                }
                timerPanel.TimerView[firstStation].RefreshPrefabs(list2, false);
                for (int m = 0; m < pBSynDealCard.listPos.Length; m++)
                {
                    GetIDOutPlayer(pBSynDealCard.listPos[m].param1).SetCardSum(pBSynDealCard.listPos[m].param4);
                }
            }
        }

        /// <summary>
        /// Applies one play or pass. It clears the actor's timer, removes our played cards or
        /// updates another player's count, shows the played cards, tells SelectCard what must be
        /// beaten, and sets up the next actor's buttons. A null handCards means a pass.
        /// </summary>
        public void Liang(EventX obj)
        {
            if (deskState != 0)
            {
                PBSynDiscard pBSynDiscard = (PBSynDiscard)obj.mData;
                deskState = 2;
                TimerPanel timerPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TimerPanel>(typeof(TimerPanel), 0, 0, 0, default(TimerPanel));
                int num = ChairNOToNewCoordinate(pBSynDiscard.current, myStation);
                timerPanel.TimerView[num].Init();
                int num2 = ChairNOToNewCoordinate(pBSynDiscard.nextOpt, myStation);
                // Every hand card loses its mark and has isOut set before the new state is
                // applied, so hints from the previous turn do not carry over.
                foreach (Assets.Scripts.Module.Common.Ui.BaseScrollView.ViewItem item in cardPanel.CardView[0].ListData)
                {
                    item.GetComponent<CardItem>().IsMarked = false;
                    item.GetComponent<CardItem>().isOut = true;
                }
                // For our own play the display seat becomes 3, so the cards land in our
                // played-cards view and not in the hand view at index 0.
                if (pBSynDiscard.current == myStation)
                {
                    num = 3;
                    if (pBSynDiscard.handCards != null)
                    {
                        cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine = true;
                        foreach (CardItem item2 in cardPanel.SelectCard())
                        {
                            item2.IsSelected = false;
                        }
                        // For each played value the first hand card with the same GetCardTex is
                        // destroyed and removed, and break stops after one. Duplicate values in
                        // the play therefore remove one card each.
                        for (int i = 0; i < pBSynDiscard.handCards.handCards.Length; i++)
                        {
                            for (int j = 0; j < cardPanel.CardView[0].ListData.Count; j++)
                            {
                                if (cardPanel.CardView[0].ListData[j].GetComponent<CardItem>().GetCardTex == pBSynDiscard.handCards.handCards[i])
                                {
                                    Object.Destroy(cardPanel.CardView[0].ListData[j].gameObject);
                                    cardPanel.CardView[0].ListData.Remove(cardPanel.CardView[0].ListData[j]);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        cardPanel.isNoMore = false;
                    }
                }
                int num3 = 0;
                num3 = ((myStation != 3) ? (myStation + 1) : 1);
                // When the seat after ours acts for the first time while our hand is still hidden,
                // every hand card is shown with ShowCard(0, true) and isLiang is set, so this
                // happens once per round.
                if (num3 == pBSynDiscard.current && !isLiang)
                {
                    isLiang = true;
                    for (int k = 0; k < cardPanel.CardView[0].ListData.Count; k++)
                    {
                        cardPanel.CardView[0].ListData[k].GetComponent<CardItem>().ShowCard(0, true);
                    }
                    deskPanel.cardCount.SetActive(true);
                    deskPanel.cardCountBtn.SetActive(true);
                }
                if (pBSynDiscard.handCards != null)
                {
                    if (pBSynDiscard.current != myStation)
                    {
                        UpdateCardCount(pBSynDiscard.handCards.handCards);
                        cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine = false;
                        PlayerItem iDOutPlayer = GetIDOutPlayer(pBSynDiscard.handCards.roleInfo.key);
                        // The new count is read back from the on-screen label: a label of 10 and a
                        // 3-card play gives 7. int.Parse throws if the label is not a whole
                        // number. A result of 2 or less shows the warning image.
                        int num4 = int.Parse(iDOutPlayer.CardSum.GetComponentInChildren<Text>().text) - pBSynDiscard.handCards.handCards.Length;
                        iDOutPlayer.SetCardSum(num4);
                        if (num4 <= 2)
                        {
                            iDOutPlayer.ShowEffectItem_.Show_img(ShowImgType.BaoJing, true);
                        }
                    }
                    Vector3 size = new Vector3(0.65f, 0.65f, 0.65f);
                    List<CardItemData> list = new List<CardItemData>();
                    for (int l = 0; l < pBSynDiscard.handCards.handCards.Length; l++)
                    {
                        CardItemData item3 = new CardItemData
                        {
                            value = pBSynDiscard.handCards.handCards[l],
                            num = l,
                            player = 0,
                            isLiang = true,
                            isPlayAnim = false,
                            size = size
                        };
                        list.Add(item3);
                    }
                    cardPanel.CardView[num].RefreshPrefabs(list, false);
                    for (int m = 0; m < list.Count; m++)
                    {
                        cardPanel.CardView[num].ListData[m].GetComponent<CardItem>().ShowCard(list[m].value, true);
                    }
                }
                // If we act next and a play was made, SetCard stores it as the combination we must
                // beat. After a pass we only become the active player, keeping the earlier
                // combination.
                if (pBSynDiscard.nextOpt == myStation)
                {
                    if (pBSynDiscard.handCards != null)
                    {
                        int[] array = new int[pBSynDiscard.handCards.handCards.Length];
                        for (int n = 0; n < pBSynDiscard.handCards.handCards.Length; n++)
                        {
                            array[n] = pBSynDiscard.handCards.handCards[n];
                        }
                        cardPanel.gameObject.GetComponent<SelectCard>().SetCard(array, pBSynDiscard.handCards.cardType, true);
                    }
                    else
                    {
                        cardPanel.gameObject.GetComponent<SelectCard>().isMe = true;
                    }
                }
                else if (pBSynDiscard.handCards == null)
                {
                    cardPanel.gameObject.GetComponent<SelectCard>().isMe = false;
                }
                else
                {
                    int[] array2 = new int[pBSynDiscard.handCards.handCards.Length];
                    for (int num5 = 0; num5 < pBSynDiscard.handCards.handCards.Length; num5++)
                    {
                        array2[num5] = pBSynDiscard.handCards.handCards[num5];
                    }
                    cardPanel.gameObject.GetComponent<SelectCard>().SetCard(array2, pBSynDiscard.handCards.cardType, false);
                }
                List<TimerItemData> list2 = new List<TimerItemData>();
                if (pBSynDiscard.nextOpt == myStation)
                {
                    playerPanel.player[0].ShowEffectItem_.Initialization();
                    // Tip, clock and play are offered when we own the combination or IsOutCard
                    // passes. Otherwise marks and selections are cleared and the check is made
                    // again through IsNoMore. That second branch is reached only when
                    // cardTypeIsMine is false, so it depends on IsNoMore alone.
                    if (cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine || cardPanel.IsOutCard())
                    {
                        TimerItemData item4 = new TimerItemData
                        {
                            state = BtnType.BT_TIP_BLUE,
                            timer = pBSynDiscard.countdowm
                        };
                        list2.Add(item4);
                        TimerItemData item5 = new TimerItemData
                        {
                            state = BtnType.BT_CLOCK,
                            timer = pBSynDiscard.countdowm
                        };
                        list2.Add(item5);
                        TimerItemData item6 = new TimerItemData
                        {
                            state = BtnType.BT_PLAY,
                            timer = pBSynDiscard.countdowm
                        };
                        list2.Add(item6);
                    }
                    else
                    {
                        foreach (Assets.Scripts.Module.Common.Ui.BaseScrollView.ViewItem item7 in cardPanel.CardView[0].ListData)
                        {
                            item7.GetComponent<CardItem>().IsMarked = false;
                            item7.GetComponent<CardItem>().IsSelected = false;
                        }
                        if (cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine || cardPanel.IsNoMore())
                        {
                            cardPanel.CardTip(cardPanel.gameObject.GetComponent<SelectCard>().cardTypeIsMine);
                            TimerItemData item8 = new TimerItemData
                            {
                                state = BtnType.BT_TIP_BLUE,
                                timer = pBSynDiscard.countdowm
                            };
                            list2.Add(item8);
                            TimerItemData item9 = new TimerItemData
                            {
                                state = BtnType.BT_CLOCK,
                                timer = pBSynDiscard.countdowm
                            };
                            list2.Add(item9);
                            TimerItemData item10 = new TimerItemData
                            {
                                state = BtnType.BT_PLAY,
                                timer = pBSynDiscard.countdowm
                            };
                            list2.Add(item10);
                        }
                        else
                        {
                            playerPanel.player[0].ShowEffectItem_.Show_img(ShowImgType.ShowNoCard_img, true);
                            TimerItemData item11 = new TimerItemData
                            {
                                state = BtnType.BT_CLOCK,
                                timer = pBSynDiscard.countdowm
                            };
                            list2.Add(item11);
                            TimerItemData item12 = new TimerItemData
                            {
                                state = BtnType.BT_NOMORE,
                                timer = pBSynDiscard.countdowm
                            };
                            list2.Add(item12);
                        }
                    }
                }
                else
                {
                    playerPanel.player[0].ShowEffectItem_.Initialization();
                    playerPanel.player[num2].ShowEffectItem_.Initialization();
                    TimerItemData item13 = new TimerItemData
                    {
                        state = BtnType.BT_CLOCK,
                        timer = pBSynDiscard.countdowm
                    };
                    list2.Add(item13);
                }
                // The next actor's played-cards view is cleared: CardView[3] for us, or the
                // relative seat for another player.
                if (pBSynDiscard.nextOpt == myStation)
                {
                    cardPanel.CardView[3].Init();
                }
                else
                {
                    cardPanel.CardView[num2].Init();
                }
                timerPanel.TimerView[num2].RefreshPrefabs(list2, false);
                if (pBSynDiscard.handCards == null)
                {
                    // Played-cards views use 3 for us, but player entries use 0, so the display
                    // seat is mapped back before the pass image is shown.
                    if (num == 3)
                    {
                        num = 0;
                    }
                    playerPanel.player[num].ShowEffectItem_.Show_img(ShowImgType.DoNot_img, true);
                    // GetPlayerBase takes (current + myStation) % 3 as an index into the player
                    // entries to pick the voice for the pass sound.
                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.pass_1, GetPlayerBase(pBSynDiscard.current).sex);
                }
                else
                {
                    StartCoroutine(StopBgAudio(pBSynDiscard));
                }
            }
        }

        /// <summary>
        /// Shows the card-type animation and plays the sound for the last card of the play. For
        /// card types 4 and 40 it pauses the background music for 15 seconds and then restarts the
        /// loop. Nothing happens if no seated player has the id.
        /// </summary>
        private IEnumerator StopBgAudio(PBSynDiscard packet)
        {
            PlayerItem iDOutPlayer = GetIDOutPlayer(packet.handCards.roleInfo.key);
            if (iDOutPlayer != null)
            {
                iDOutPlayer.ShowEffectItem_.ShowAmt(packet.handCards.cardType);
                if (packet.handCards.cardType == 4 || packet.handCards.cardType == 40)
                {
                    AlwaySingle<AudioManager>.Instance.PauseBgm();
                    GameSingle<PokerAudioManager>.Instance.PlayCardAudio(iDOutPlayer.sex, packet.handCards.cardType, packet.handCards.handCards[packet.handCards.handCards.Length - 1], PlayOut);
                    // PlayOut stays false for the wait, so another type 4 or 40 play within those
                    // 15 seconds passes false to PlayCardAudio.
                    PlayOut = false;
                    yield return new WaitForSeconds(15f);
                    PlayOut = true;
                    AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.PDKBG);
                }
                else
                {
                    GameSingle<PokerAudioManager>.Instance.PlayCardAudio(iDOutPlayer.sex, packet.handCards.cardType, packet.handCards.handCards[packet.handCards.handCards.Length - 1]);
                }
            }
        }

        /// <summary>
        /// Applies bomb payouts one entry per player: the id is in one and the amount in three.
        /// Unlike the other round handlers, it does not check deskState.
        /// </summary>
        public void GameBoomEnd(EventX obj)
        {
            PBSynBoomResult pBSynBoomResult = (PBSynBoomResult)obj.mData;
            GameDebug.Log("炸弹结算：");
            for (int i = 0; i < pBSynBoomResult.boomsResult.Length; i++)
            {
                PlayerItem iDOutPlayer = GetIDOutPlayer(pBSynBoomResult.boomsResult[i].one);
                // Boom payouts arrive scaled by 1000, so 2500 shows as 2.50. GetIDOutPlayer returns
                // null for an id that is not seated.
                GameSingle<ADDMoneyAmt>.Instance.PlayAmt(iDOutPlayer.headImg.transform, (float)(pBSynBoomResult.boomsResult[i].three / 1000F), 3f);
                iDOutPlayer.UpdataMoney(pBSynBoomResult.boomsResult[i].three / 1000F);
            }
        }

        /// <summary>
        /// Ends the round unless deskState is 0. It sets state 3, clears every timer view, shows
        /// the settlement panel with the result packet, and hides our auto-play badge.
        /// </summary>
        public void GameEnd(EventX obj)
        {
            if (deskState != 0)
            {
                PBSynResult pBSynResult = (PBSynResult)obj.mData;
                deskState = 3;
                GameDebug.Log("结算时间：" + pBSynResult.countdowm);
                TimerPanel timerPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<TimerPanel>(typeof(TimerPanel), 0, 0, 0, default(TimerPanel));
                for (int i = 0; i < timerPanel.TimerView.Length; i++)
                {
                    timerPanel.TimerView[i].Init();
                }
                settlementPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<SettlementPanel>(typeof(SettlementPanel), true);
                settlementPanel.ShowImg(pBSynResult);
                playerPanel.player[0].ShowEffectItem_.Show_img(ShowImgType.Tuoguan, false);
            }
        }

        /// <summary>
        /// Shows or hides auto-play for a seat: two is the absolute seat and three is 1 for on or 0
        /// for off; other values change nothing. For our own seat (relative 0) the IsTuoguan flag
        /// also changes, so SendCard can restore the badge.
        /// </summary>
        public void Tuoguan(EventX obj)
        {
            PBThreeLongInt pBThreeLongInt = (PBThreeLongInt)obj.mData;
            int num = ChairNOToNewCoordinate(pBThreeLongInt.two, myStation);
            GameDebug.Log("有人托管" + num);
            if (pBThreeLongInt.three == 1)
            {
                if (num == 0)
                {
                    IsTuoguan = true;
                    playerPanel.player[num].ShowEffectItem_.Show_img(ShowImgType.Tuoguan, true);
                }
                else
                {
                    playerPanel.player[num].ShowEffectItem_.Show_img(ShowImgType.OtherTuoguan, true);
                }
            }
            else if (pBThreeLongInt.three == 0)
            {
                if (num == 0)
                {
                    IsTuoguan = false;
                    playerPanel.player[num].ShowEffectItem_.Show_img(ShowImgType.Tuoguan, false);
                }
                else
                {
                    playerPanel.player[num].ShowEffectItem_.Show_img(ShowImgType.OtherTuoguan, false);
                }
            }
        }

        /// <summary>
        /// Passes each card's low 8 bits to the desk counter, so a value of 0x10E counts as 14. A
        /// null array is ignored.
        /// </summary>
        public void UpdateCardCount(int[] handCards)
        {
            if (handCards != null)
            {
                for (int i = 0; i < handCards.Length; i++)
                {
                    int cardCount = handCards[i] & 0xFF;
                    deskPanel.UpdateCardCount(cardCount);
                }
            }
        }

        /// <summary>
        /// Maps an absolute seat to a screen index where 0 is the local player. With MyChairNO 3:
        /// seat 3 gives 0, seat 1 gives 1, seat 2 gives 2. Adding 3 keeps the dividend non-negative
        /// for seats up to MyChairNO + 3.
        /// </summary>
        public int ChairNOToNewCoordinate(int station, int MyChairNO)
        {
            return (station + 3 - MyChairNO) % 3;
        }

        /// <summary>
        /// Computes (index + MyChairNO) % 3; for example index 2 with MyChairNO 3 gives 2.
        /// </summary>
        public int stationToChairNO(int index, int MyChairNO)
        {
            return (index + MyChairNO) % 3;
        }

        /// <summary>
        /// Linear search of the player entries by id. It returns null when no seat holds that id,
        /// so callers that dereference the result need the id to be seated.
        /// </summary>
        public PlayerItem GetIDOutPlayer(long id)
        {
            PlayerItem[] player = playerPanel.player;
            foreach (PlayerItem playerItem in player)
            {
                if (playerItem.id == id)
                {
                    return playerItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Indexes the player entries with the value from stationToChairNO; the result must be a
        /// valid index into playerPanel.player.
        /// </summary>
        public PlayerItem GetPlayerBase(int station)
        {
            station = stationToChairNO(station, myStation);
            return playerPanel.player[station];
        }

        /// <summary>
        /// Sorts the list in place and returns the same list, or null for null. The exchange sort
        /// compares the low 8 bits after remapping: ranks below 2 or above 13 gain 13, and rank 2
        /// gains 14. So 1 becomes 14, 2 becomes 16, 13 stays 13, and 3 stays 3. With big true the
        /// highest ranks come first, otherwise the lowest. Equal ranks may change order.
        /// </summary>
        public List<CardItemData> SortHandPai(List<CardItemData> cardList, bool big)
        {
            List<CardItemData> result;
            if (cardList == null)
            {
                result = null;
            }
            else
            {
                for (int i = 0; i < cardList.Count - 1; i++)
                {
                    for (int j = i + 1; j < cardList.Count; j++)
                    {
                        if (big)
                        {
                            int num = cardList[j].value & 0xFF;
                            int num2 = cardList[i].value & 0xFF;
                            // The remap runs in this order, so a rank of 2 skips the first test
                            // (neither below 2 nor above 13) and gets only the +14, ending above a
                            // remapped 1 (14).
                            if (num < 2 || num > 13)
                            {
                                num += 13;
                            }
                            if (num == 2)
                            {
                                num += 14;
                            }
                            if (num2 < 2 || num2 > 13)
                            {
                                num2 += 13;
                            }
                            if (num2 == 2)
                            {
                                num2 += 14;
                            }
                            if (num > num2)
                            {
                                CardItemData value = cardList[j];
                                cardList[j] = cardList[i];
                                cardList[i] = value;
                            }
                        }
                        else
                        {
                            int num3 = cardList[j].value & 0xFF;
                            int num4 = cardList[i].value & 0xFF;
                            if (num3 < 2 || num3 > 13)
                            {
                                num3 += 13;
                            }
                            if (num3 == 2)
                            {
                                num3 += 14;
                            }
                            if (num4 < 2 || num4 > 13)
                            {
                                num4 += 13;
                            }
                            if (num4 == 2)
                            {
                                num4 += 14;
                            }
                            if (num3 < num4)
                            {
                                CardItemData value2 = cardList[j];
                                cardList[j] = cardList[i];
                                cardList[i] = value2;
                            }
                        }
                    }
                }
                result = cardList;
            }
            return result;
        }
    }
}
