/*
 * Runs the client side of a blackjack table with three player seats and a banker. It registers one
 * handler per server message type, turns each message into updates on the desk, player, card and
 * button panels, and sends the local player's button presses back as command packets. Most
 * handlers return at once while deskState is 0, and it stays 0 until SetDeskInfo stores a nonzero
 * state from the server's snapshot; the handlers then move it between phases. Server seats are
 * rotated by ChairNOToNewCoordinate so the local player always lands in view slot 0, and card view
 * 3 holds the banker. Hand totals come from GetCardValue, counted once with aces as 1 and once
 * with aces as 11, and are shown as one number or as "low/high".
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;
using XLua;
using foundation;

namespace Assets.Scripts.Game.BlackJack
{
    /// <summary>
    /// 游戏系统管理
    /// </summary>
    /// 
    [Hotfix]
    public class BlackJackManager : GameSingle<BlackJackManager>
    {
        /// <summary>
        /// Id that SetDeskInfo compares with each roleId to find the local player's entry. The
        /// default of 1 only lasts until Init overwrites it with CommonManager.UserId.
        /// </summary>
        public long myId = 1;
        /// <summary>
        /// Server seat of the local player, filled by SetDeskInfo from the matching roleInfo.value.
        /// Every ChairNOToNewCoordinate call passes it as the second argument, so the seat equal to
        /// it maps to view slot 0. The turn handlers also compare it with next.key or current.key
        /// to decide whether this client gets action buttons.
        /// </summary>
        public int myStation = 3;
        /// <summary>
        /// Phase of the round as this client last saw it. It starts at 0, and GameStart, ChipInfo,
        /// SendCard and the later turn handlers return while it is 0. GameStart sets 1, SendCard
        /// sets 3 or 5, the turn handlers set 3, and GameEnd sets 4. UpdateBankerCard and GameEnd
        /// ignore messages once it is 4, so a repeated result message is only drawn once.
        /// </summary>
        public int deskState;
        /// <summary>
        /// True while the server lists the local role as watching. While set, SetBtn receives false
        /// as its last argument wherever !isWatch is passed, and the turn handlers start a desk
        /// countdown with a status text. GameStart clears it at the start of each round.
        /// </summary>
        public bool isWatch = false;

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            // The ready packet is sent first and the real user id is stored afterwards. myId is
            // only read when SetDeskInfo matches roles.
            ClientReadyToServer();
            myId = CommonManager.UserId;
            //开启牌桌
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackDeskPanel>(typeof(BlackJackDeskPanel), UIType.Normal, UICollider.None);

            //添加监听
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBJEnterGameRs>(SetDeskInfo);
            // Each server message type is routed to exactly one handler. OnReset removes these
            // same twelve type/handler pairs, so a handler added here needs a matching removal
            // there.
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBInt>(GameStart);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynChipInfo>(ChipInfo);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynDealCard>(SendCard);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynAddCard>(UpdateHandcard);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynsplitCard>(SplitCard);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynStopCard>(StopCard);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PbSynProtect>(Protect);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBJSynResult>(GameEnd);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynPlayerLeave>(PlayerExit);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynTBEnterGame>(UpdatePlayer);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBSynBankCard>(UpdateBankerCard);

            // Reconnection arrives as a named network event rather than a message type. Its
            // handler only re-sends the ready packet.
            AlwaySingle<NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectRoom);
        }

        /// <summary>
        /// Undoes every registration made in Init, pair for pair, including the named reconnection
        /// event. It leaves the panels and the fields myStation, deskState and isWatch as they are.
        /// </summary>
        protected override void OnReset()
        {
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBJEnterGameRs>(SetDeskInfo);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBInt>(GameStart);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynChipInfo>(ChipInfo);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynDealCard>(SendCard);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynAddCard>(UpdateHandcard);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynsplitCard>(SplitCard);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynStopCard>(StopCard);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PbSynProtect>(Protect);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBJSynResult>(GameEnd);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynPlayerLeave>(PlayerExit);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynTBEnterGame>(UpdatePlayer);
            AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBSynBankCard>(UpdateBankerCard);

            AlwaySingle<NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectRoom);
        }

        /// <summary>
        /// Sends a bare CPacket with cmd 1000 and no payload. It runs from Init and again from
        /// ReConectRoom. Every SendPacket call in this class passes false as the second argument in
        /// the same way.
        /// </summary>
        private void ClientReadyToServer()
        {
            CPacket packet = new CPacket();
            packet.cmd = 1000;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet, false);
        }

        /// <summary>
        /// Unity message raised when the application gains or loses focus. On gaining focus the
        /// active scene is reloaded asynchronously by its name, so the table is rebuilt by the
        /// scene rather than patched here. Losing focus only writes a log line.
        /// </summary>
        private void OnApplicationFocus(bool isFocus)
        {
            if (isFocus)
            {
                Debug.Log("返回到游戏，重新刷新");
                //刷新场景
                var sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName.name);
            }
            else
            {
                Debug.Log("离开游戏");

            }
        }
        //重连
        public void ReConectRoom(EventX obj)
        {
            // The event payload is not read. The same ready packet as at start-up is sent again.
            ClientReadyToServer();
        }


        /// <summary>
        /// Rebuilds the whole table from a full snapshot. First it attaches seats to roles and
        /// fixes myStation and isWatch, because every later seat mapping depends on them. Then it
        /// resets the player and button panels and, by gameRs.deskState, redraws chips, hands,
        /// timers, buttons and banker cards. Last, it starts the desk countdown if a status text
        /// was chosen.
        /// </summary>
        public void SetDeskInfo(EventX obj)
        {
            PBBJEnterGameRs gameRs = (PBBJEnterGameRs)obj.mData;
            Debug.Log("游戏阶段0:" + gameRs.deskState);
            //将map里面的数据与座位号结合起来
            for (int i = 0; i < gameRs.role.Length; i++)
            {
                // Joins each role to its seat entry by roleId == roleInfo.key, where
                // roleInfo.value is the seat. The break stops at the first match. A role with no
                // matching entry keeps whatever station it already had.
                for (int j = 0; j < gameRs.infos.Length; j++)
                {
                    if (gameRs.role[i].roleId == gameRs.infos[j].roleInfo.key)
                    {
                        // The local role also sets isWatch and myStation here, before any
                        // ChairNOToNewCoordinate call below reads myStation.
                        if (gameRs.role[i].roleId == this.myId)
                        {
                            this.isWatch = gameRs.role[i].isWatch;
                            this.myStation = gameRs.infos[j].roleInfo.value;
                        }
                        // The seat is written onto the role itself because UpdateUser draws roles
                        // from this array.
                        gameRs.role[i].station = gameRs.infos[j].roleInfo.value;
                        break;
                    }
                }
            }

            //添加玩家信息
            var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
            // GameInit resets the player panel before UpdateUser draws every role. The true flag
            // here differs from UpdatePlayer, which passes false for a single role.
            player.GameInit();
            player.UpdateUser(gameRs.role, true);

            // Stays empty unless a branch below picks a status text. Only a non-empty text starts
            // the desk countdown at the end of the method.
            string des = "";

            Debug.Log("游戏阶段:" + gameRs.deskState);
            // Stored before any branch runs, so the guarded handlers accept messages from this
            // point on.
            deskState = gameRs.deskState;

            BlackJackCardPanel cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), UIType.Normal, UICollider.None);
            var buttonPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackButtonPanel>(typeof(BlackJackButtonPanel), UIType.Normal, UICollider.None);
            buttonPanel.Init();
            // Buttons start disabled. The branches below give them handlers and a true flag only
            // in the states and seats that allow an action.
            buttonPanel.DisableBtn();
            // Bet limits are held in raw server units and divided by 1000 only for the labels. The
            // packets below send the raw values, so a minChip of 500 is labelled 0.5 but sent as
            // 500.
            float maxChip = buttonPanel.maxChip / 1000f;
            float minChip = buttonPanel.minChip / 1000f;

            // States 1 and 4 show the bet labels with four null actions and a false flag. The
            // waiting text is set for everyone here, not only for watchers.
            if (gameRs.deskState == 1 || gameRs.deskState == 4)
            {
                
                des = "等待开局：";
                string[] btnBet = { "最小注" + minChip.ToString(), "最大注" + maxChip.ToString(), "下注", "重复" };
                System.Action[] action = new System.Action[4];
                buttonPanel.SetBtn(btnBet, action, false);
            }
            else if (gameRs.deskState == 2)
            {
                // In state 2 the status text is set only for watchers; a seated player sees the
                // bet buttons instead.
                if (this.isWatch)
                {
                    des = "下注中：";
                }
                //显示下注界面
                for (int i = 0; i < gameRs.infos.Length; i++)
                {
                    // Only the local seat's entry decides the buttons. The loop still draws every
                    // seat's timer and chips below.
                    if (gameRs.infos[i].roleInfo.value == myStation)
                    {
                        // A local total of zero means no bet has been placed yet, so the four bet
                        // actions are built. Once chips are on the table, all four actions stay
                        // null and the flag is false.
                        if (gameRs.infos[i].totalChip == 0)
                        {
                            string[] btnBet = { "最小注" + minChip.ToString(), "最大注" + maxChip.ToString(), "下注", "重复" };
                            // The slots match btnBet: minimum, maximum, custom and repeat. Minimum
                            // and maximum send cmd 1301 with the raw limit and store it in
                            // buttonPanel.chip, the amount the repeat slot resends.
                            System.Action[] action =
                            {
                                () =>
                                {
                                    //最小注
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong{cmd=1301,value=buttonPanel.minChip}, false);
                                    buttonPanel.chip=buttonPanel.minChip;
                                },
                                () =>
                                {
                                    //最大注
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong{cmd=1301,value=buttonPanel.maxChip}, false);
                                    buttonPanel.chip=buttonPanel.maxChip;
                                },
                                () =>
                                {
                                    //下注
                                    if(!buttonPanel.chipSlider.gameObject.activeSelf)
                                    {
                                        //调出筹码界面
                                        buttonPanel.chipSlider.value=0.08f;
                                        // The custom button is a two-step toggle. The first press
                                        // shows the slider set to 0.08. The second press hides it
                                        // and sends whatever buttonPanel.chip holds at that
                                        // moment.
                                        buttonPanel.chipSlider.gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        //关闭筹码界面
                                        buttonPanel.chipSlider.gameObject.SetActive(false);
                                        //下手动选择的注
                                        AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong{cmd=1301,value=buttonPanel.chip}, false);
                                    }
                                },
                                null
                            };
                            // Repeat gets a handler only when a nonzero amount has been
                            // remembered. buttonPanel.chip is also written by ChipInfo when the
                            // local seat's bet is confirmed.
                            if(buttonPanel.chip!=0){
                                action[3] = () =>
                                {
                                    //重复上次的注  
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong{cmd=1301,value=buttonPanel.chip}, false);
                                }
                                ;
                            }
                            // player.player[0] is the local seat. Its money text is parsed as a
                            // float and compared with the scaled maximum, and the maximum slot is
                            // left without a handler when the money is smaller. float.Parse throws
                            // if the text is not a number in the current culture.
                            if(float.Parse(player.player[0].money.text)<maxChip){
                                  action[1] = null;
                            }
                            // The enable flag is !isWatch, so a watcher sees the labels but cannot
                            // act.
                            buttonPanel.SetBtn(btnBet, action, !this.isWatch);
                        } 
                        else
                        {
                            string[] btnBet = { "最小注" + minChip.ToString(), "最大注" + maxChip.ToString(), "下注", "重复" };
                            System.Action[] action = new System.Action[4];
                            buttonPanel.SetBtn(btnBet, action, false);
                        }
                    }
                    //设置计时器

                    Debug.Log("游戏阶段1:" + gameRs.deskState);
                    // Seat relative to the local player: the local seat is 0 and the other two
                    // seats are 1 and 2.
                    int newChairNo = ChairNOToNewCoordinate(gameRs.infos[i].roleInfo.value, myStation);

                    // A seat without chips gets a turn timer of gameRs.second. The local seat is
                    // skipped while watching, and every other seat always gets the timer.
                    if (gameRs.infos[i].totalChip == 0) //没想好买什么，轻点马上下注
                    {
                        if ((gameRs.infos[i].roleInfo.value == myStation && !this.isWatch) ||
                                gameRs.infos[i].roleInfo.value != myStation)
                        {
                            player.SetOutPosTimer(newChairNo, gameRs.second);
                                                }
                    }
                    else
                    {
                        // Converts the seat's total bet to display units, then breaks it greedily
                        // into chips of 500, 100, 50, 10, 1, 0.5, 0.2 and 0.1. For example,
                        // 1234500 gives 1234.5, which becomes two 500s, two 100s, three 10s, four
                        // 1s and one 0.5, twelve chips in all.
                        float chip = (float)gameRs.infos[i].totalChip / 1000;
                        
                        GameDebug.LogGreen($"fuck2 下注: {chip}");

                        List<float> chipList = new List<float>();

                        // A remainder below 0.1 matches no denomination, so the else branch breaks
                        // out. Without that break the loop would never end, because chip stays
                        // above 0 and nothing subtracts from it. Float rounding left by the
                        // fractional subtractions also ends up there.
                        while (chip > 0)
                        {
                            if (chip >= 500)
                            {
                                chipList.Add(500);
                                chip -= 500;
                            }
                            else if (chip >= 100)
                            {
                                chipList.Add(100);
                                chip -= 100;
                            }
                            else if (chip >= 50)
                            {
                                chipList.Add(50);
                                chip -= 50;
                            }
                            else if (chip >= 10)
                            {
                                chipList.Add(10);
                                chip -= 10;
                            }
                            else if (chip >= 1)
                            {
                                chipList.Add(1);
                                chip -= 1;
                            }
                            else if (chip >= (float)0.5)
                            {
                                chipList.Add(0.5f);
                                chip -= (float)0.5;
                            }
                            else if (chip >= (float)0.2)
                            {
                                chipList.Add(0.2f);
                                chip -= (float)0.2;
                            }
                            else if (chip >= (float)0.1)
                            {
                                chipList.Add(0.1f);
                                chip -= (float)0.1;
                            }
                            else
                            {
                                break;
                            }
                        }
                        // Chips are placed from the end of the list, so the smallest denominations
                        // go down first and the 500s last. This call passes false and true after
                        // the amount, while ChipInfo passes the amount alone.
                        for (int j = chipList.Count - 1; j >= 0; j--)
                        {
                            player.player[newChairNo].OnChip(chipList[j], false, true);
                        }
                        // One sound per seat: fewer than three chips plays add_score and three or
                        // more plays count_score. An empty list, as for a zero bet, plays nothing.
                        if (chipList.Count > 0)
                        {
                            if (chipList.Count < 3)
                            {
                                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/add_score");
                            }
                            else
                            {
                                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/count_score");
                            }
                        }


                    }

                }
            }
            else if (gameRs.deskState == 3)
            {
                 // Mid-turn snapshot. The turn timer goes to the seat in gameRs.current.key, every
                 // seat's chips and hands are redrawn, and the local player gets action buttons
                 // when current.key equals myStation.
                 if (this.isWatch)
                {
                    des = "加注中：";
                }
                // Filled while the local hands are drawn below, then used to give handlers to the
                // split and double slots of the action buttons.
                bool split = false;
                bool isDouble = false; //重新设计符合下注条件的情报
                player.SetOutPosTimer(ChairNOToNewCoordinate(gameRs.current.key, myStation), gameRs.second);
                for (int i = 0; i < gameRs.infos.Length; i++)
                {
                    int newChairNo = ChairNOToNewCoordinate(gameRs.infos[i].roleInfo.value, myStation);
                    // Same greedy chip breakdown as in state 2, here run for every seat. A seat
                    // with a zero total adds no chips and plays no sound.
                    float chip = (float)gameRs.infos[i].totalChip / 1000;
                    List<float> chipList = new List<float>();
                    while (chip > 0)
                    {
                        GameDebug.LogGreen("fuck1");
                        if (chip >= 500)
                        {
                            chipList.Add(500);
                            chip -= 500;
                        }
                        else if (chip >= 100)
                        {
                            chipList.Add(100);
                            chip -= 100;
                        }
                        else if (chip >= 50)
                        {
                            chipList.Add(50);
                            chip -= 50;
                        }
                        else if (chip >= 10)
                        {
                            chipList.Add(10);
                            chip -= 10;
                        }
                        else if (chip >= 1)
                        {
                            chipList.Add(1);
                            chip -= 1;
                        }
                        else if (chip >= (float)0.5)
                        {
                            chipList.Add(0.5f);
                            chip -= (float)0.5;
                        }
                        else if (chip >= (float)0.2)
                        {
                            chipList.Add(0.2f);
                            chip -= (float)0.2;
                        }
                        else if (chip >= (float)0.1)
                        {
                            chipList.Add(0.1f);
                            chip -= (float)0.1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    for (int j = chipList.Count - 1; j >= 0; j--)
                    {
                        player.player[newChairNo].OnChip(chipList[j], false, true);
                    }
                    if (chipList.Count > 0)
                    {
                        if (chipList.Count < 3)
                        {
                            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/add_score");
                        }
                        else
                        {
                            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/count_score");
                        }
                    }
                     // Card scale is 0.8 for the local seat and 0.6 for the other two. The banker
                     // uses 0.7 further down.
                     Vector3 poss = new Vector3(0.8f, 0.8f, 0.8f);
                        if (newChairNo != 0)
                        {
                            poss = new Vector3(0.6f, 0.6f, 0.6f);
                        }
                    // A seat can hold several hands after a split. j indexes them, and it is also
                    // compared with current.value to find the hand whose turn it is.
                    for (int j=0;j<gameRs.infos[i].handCards.Length;j++){
                       List<CardItemData> cardDatas = new List<CardItemData>();
                      
                        // Two totals per hand: myCarValue counts aces as 1 and myCarValue11 counts
                        // every ace as 11. An ace and a 6 give 7 and 17, shown as "7/17". With no
                        // ace both totals are equal and one number is shown.
                        int myCarValue=0;
                        int myCarValue11=0;
                        for (int k = 0; k < gameRs.infos[i].handCards[j].handCards.Length; k++)
                         {
                             cardDatas.Add(new CardItemData
                                {
                                    value = gameRs.infos[i].handCards[j].handCards[k],
                                    num = j,
                                    player = i,
                                    isLiang = false,
                                    isPlayAnim = false,
                                    size = poss

                                });
                            myCarValue+=GetCardValue(gameRs.infos[i].handCards[j].handCards[k]);
                            myCarValue11+=GetCardValue(gameRs.infos[i].handCards[j].handCards[k],false);
                         }
                         // An unsplit hand goes to the seat's card view. A split hand goes to
                         // SynsplitCardView[newChairNo*2+sort], two views per seat, so seat 2 with
                         // sort 1 uses view 5.
                         if(!gameRs.infos[i].handCards[j].split){
                                  cardPanel.CardView[newChairNo].RefreshPrefabs(cardDatas, false);
                                  for (int k = 0; k < cardDatas.Count; k++)
                                {
                                    
                                    // RefreshPrefabs builds the card objects for the whole hand,
                                    // and ShowCard then turns each one face up. The total is
                                    // attached to the hand's last card only.
                                    cardPanel.CardView[newChairNo].ListData[k].GetComponent<CardItem>().ShowCard(cardDatas[k].value, true);
                                }
                                 ShowCardNum(cardPanel.CardView[newChairNo].ListData[cardPanel.CardView[newChairNo].ListData.Count - 1].GetComponent<CardItem>(), myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString());
                                 // A busted hand gets card type 3, the same code UpdateBankerCard
                                 // shows for a banker total above 21 when both totals agree.
                                 if(gameRs.infos[i].handCards[j].boom){
                                     cardPanel.ShowCardType(newChairNo,3,false);
                                 }

                         }
                         else{
                             cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].RefreshPrefabs(cardDatas, false);
                                  for (int k = 0; k < cardDatas.Count; k++)
                                {
                                    
                                    cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].ListData[k].GetComponent<CardItem>().ShowCard(cardDatas[k].value, true);
                                }
                                 ShowCardNum(cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].ListData[cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].ListData.Count - 1].GetComponent<CardItem>(), myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString());
                                 if(gameRs.infos[i].handCards[j].boom){
                                     cardPanel.ShowCardType(newChairNo*2+gameRs.infos[i].handCards[j].sort,3,true);
                                     
                                 }
                                 // Outlines the split hand whose turn it is: not busted, owned by
                                 // the seat in current.key (compared as raw stations, not view
                                 // seats), and at index current.value. The index passed is that
                                 // hand's last card.
                                 if(!gameRs.infos[i].handCards[j].boom&&gameRs.current.key==gameRs.infos[i].handCards[j].pos&&gameRs.current.value==j)
                                 {
                                     cardPanel.ShowOutLine(newChairNo*2+gameRs.infos[i].handCards[j].sort,gameRs.infos[i].handCards[j].handCards.Length-1,true);
                                 }

                         }
                         // Split and double are only evaluated for the local seat during its own
                         // turn, and only when its money covers the hand's baseChip divided by
                         // 1000. Split needs the first two cards to have equal value with aces as
                         // 1, so a king and a queen qualify. Cards 0 and 1 are read, so the hand
                         // must hold at least two.
                         if(newChairNo==0){
                             if(gameRs.current.key==myStation){
                                  if(float.Parse(player.player[0].money.text)>=gameRs.infos[i].handCards[j].baseChip/1000f){
                                      if(GetCardValue( gameRs.infos[i].handCards[j].handCards[0])==GetCardValue( gameRs.infos[i].handCards[j].handCards[1])){
                                          split=true;
                                      }
                                      // Double is allowed when the hand in turn, the one at index
                                      // current.value, still holds exactly two cards.
                                      if(gameRs.infos[i].handCards[gameRs.current.value].handCards.Length==2){
                                          isDouble=true;
                                      }
                                  }
                             }
                         }
                    }
                    
                }
                // Only the seat in turn gets handlers. Every other client sees the bet labels with
                // null actions and a false flag.
                if(gameRs.current.key==myStation)
                {
                    // Slots are split (cmd 1304), stand (cmd 1305), hit (cmd 1302 with value 0)
                    // and double (cmd 1302 with value 1). Hit and double share one command and
                    // differ only in value. Split starts null and double is cleared below unless
                    // its checks passed.
                    string[] btnBet = { "分牌", "停牌", "加牌", "双倍下注" };
                        System.Action[] action =
                        {
                            null,
                                ()=>
                                {
                                    //停牌
                                 AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1305},false);
                                },
                                ()=>
                                {
                                    //加牌
                                  AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=0},false);
                                },
                                ()=>
                                {
                                    //双倍
                                  AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=1},false);
                                }
                        };
                        if(split){
                            action[0] =()=>
                            {
                                //分牌
                                  AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1304},false);
                            };
                        }
                        if(!isDouble){
                            action[3]=null;
                        }
                        buttonPanel.SetBtn(btnBet, action,!this.isWatch);
                }
                else
                {
                     string[] btnBet = { "最小注", "最大注", "下注", "重复" };
                     System.Action[] action = new System.Action[4];
                    buttonPanel.SetBtn(btnBet, action,false);
                }
                //庄家牌设置
                Vector3 poss1 = new Vector3(0.7f, 0.7f, 0.7f);
                // The banker hand goes to card view 3: the known cards, then one extra entry with
                // value -1. Here that entry is appended whatever the number of known cards, while
                // state 6 adds it only when a single banker card is known.
                List<CardItemData> zhuangDatas = new List<CardItemData>();
                for(int i=0;i<gameRs.bankCards.Length;i++)
                {
                    zhuangDatas.Add(new CardItemData{
                       value=gameRs.bankCards[i],num=i,player=3,isLiang=false,isPlayAnim=false,size=poss1
                    } );
                }
                 zhuangDatas.Add(new CardItemData{
                       value=-1,num=0,player=3,isLiang=false,isPlayAnim=false,size=poss1
                    } );
                cardPanel.CardView[3].RefreshPrefabs(zhuangDatas, false);
                for (int i = 0; i < zhuangDatas.Count; i++)
                {
                   // Each banker entry, including the extra one, is passed to ShowCard with its
                   // stored value.
                   cardPanel.CardView[3].ListData[i].GetComponent<CardItem>().ShowCard(zhuangDatas[i].value, true);
                }
            }
            else if (gameRs.deskState == 5)
            {
                // Snapshot taken during the state whose status text is 买保险中. As in state 3, the
                // turn timer follows current.key. Each seat gets two chip stacks, one for
                // totalChip and one for boxian, before its hands are drawn.
                if(this.isWatch)
                {
                    des = "买保险中：";
                }

                player.SetOutPosTimer(ChairNOToNewCoordinate(gameRs.current.key, myStation), gameRs.second);
                for (int i = 0; i < gameRs.infos.Length; i++)
                {
                    int newChairNo = ChairNOToNewCoordinate(gameRs.infos[i].roleInfo.value, myStation);
                    float chip = (float)gameRs.infos[i].totalChip / 1000;

                    List<float> chipList = new List<float>();
                    while (chip > 0)
                    {
                        if (chip >= 500)
                        {
                            chipList.Add(500);
                            chip -= 500;
                        }
                        else if (chip >= 100)
                        {
                            chipList.Add(100);
                            chip -= 100;
                        }
                        else if (chip >= 50)
                        {
                            chipList.Add(50);
                            chip -= 50;
                        }
                        else if (chip >= 10)
                        {
                            chipList.Add(10);
                            chip -= 10;
                        }
                        else if (chip >= 1)
                        {
                            chipList.Add(1);
                            chip -= 1;
                        }
                        else if (chip >= (float)0.5)
                        {
                            chipList.Add(0.5f);
                            chip -= (float)0.5;
                        }
                        else if (chip >= (float)0.2)
                        {
                            chipList.Add(0.2f);
                            chip -= (float)0.2;
                        }
                        else if (chip >= (float)0.1)
                        {
                            chipList.Add(0.1f);
                            chip -= (float)0.1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    for (int j = chipList.Count - 1; j >= 0; j--)
                    {
                        player.player[newChairNo].OnChip(chipList[j], false, true);
                    }
                    if (chipList.Count > 0)
                    {
                        if (chipList.Count < 3)
                        {
                            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/add_score");
                        }
                        else
                        {
                            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/count_score");
                        }
                    }

                    // boxian is broken down with the same denominations. Its chips are placed with
                    // true as the first flag, the same flag Protect passes for the coin amount it
                    // receives.
                    chip = (float)gameRs.infos[i].boxian / 1000;

                    // The list is reused for the second amount, so it has to be cleared before the
                    // breakdown or the main bet's chips would be placed again.
                    chipList.Clear();

                    while (chip > 0)
                    {
                        if (chip >= 500)
                        {
                            chipList.Add(500);
                            chip -= 500;
                        }
                        else if (chip >= 100)
                        {
                            chipList.Add(100);
                            chip -= 100;
                        }
                        else if (chip >= 50)
                        {
                            chipList.Add(50);
                            chip -= 50;
                        }
                        else if (chip >= 10)
                        {
                            chipList.Add(10);
                            chip -= 10;
                        }
                        else if (chip >= 1)
                        {
                            chipList.Add(1);
                            chip -= 1;
                        }
                        else if (chip >= 0.5f)
                        {
                            chipList.Add(0.5f);
                            chip -= 0.5f;
                        }
                        else if (chip >= 0.2f)
                        {
                            chipList.Add(0.2f);
                            chip -= 0.2f;
                        }
                        else if (chip >= 0.1f)
                        {
                            chipList.Add(0.1f);
                            chip -= 0.1f;
                        }
                        else
                        {
                            break;
                        }
                    }

                    for (int j = chipList.Count - 1; j >= 0; j--)
                    {
                        player.player[newChairNo].OnChip(chipList[j], true, true);
                    }

                    // Only the local seat can be offered the choice, and only while its boxian is
                    // still zero or less. Otherwise the same labels are shown with null actions
                    // and a false flag.
                    if (newChairNo == 0)//显示买保险界面
                    {
                        if (gameRs.infos[i].boxian <= 0)
                        {
                            buttonPanel.protect.SetActive(true);
                             // The first label shows buttonPanel.minChip without the /1000 scaling
                             // used by the bet labels. Slots 1 and 2 send cmd 1306 with value 0 or
                             // 1 and then hide the protect panel. Slots 0 and 3 stay null.
                             string[] btnBet = { "最小注"+buttonPanel.minChip.ToString(),  "否", "是", "重复" };
                            System.Action[] action =
                            {
                                null,
                                ()=>
                                {
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1306,value=0},false);
                                           buttonPanel.protect.SetActive(false);
                                },
                                ()=>
                                {
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1306,value=1},false);
                                    buttonPanel.protect.SetActive(false);
                                },
                                null
                            };
                            // The "是" slot loses its handler when money is below half of the
                            // seat's chip text. For a chip text of 20, at least 10 is needed. Both
                            // texts are read with float.Parse.
                            if(float.Parse(player.player[0].money.text)<float.Parse(player.player[0].chipText.text)/2){
                                action[2]=null;
                            }
                            buttonPanel.SetBtn(btnBet, action,!this.isWatch);
                        }
                        else
                        {
                            string[] btnBet = { "最小注"+buttonPanel.minChip.ToString(),  "否", "是", "重复" };
                            System.Action[] action = new System.Action[4];
                            buttonPanel.SetBtn(btnBet, action,false);
                        }
                    }

                    //发牌
                    Vector3 poss = new Vector3(0.8f, 0.8f, 0.8f);
                    if (newChairNo != 0)
                    {
                        poss = new Vector3(0.6f, 0.6f, 0.6f);
                    }

                   

                    // Hands are drawn exactly as in state 3, but split and double are not
                    // evaluated here, since this state builds only the 1306 choice buttons.
                    for (int j = 0; j < gameRs.infos[i].handCards.Length; j++)
                    {
                        List<CardItemData> cardDatas = new List<CardItemData>();
                      
                        int myCarValue=0;
                        int myCarValue11=0;
                        for (int k = 0; k < gameRs.infos[i].handCards[j].handCards.Length; k++)
                         {
                             cardDatas.Add(new CardItemData
                                {
                                    value = gameRs.infos[i].handCards[j].handCards[k],
                                    num = j,
                                    player = i,
                                    isLiang = false,
                                    isPlayAnim = false,
                                    size = poss

                                });
                            myCarValue+=GetCardValue(gameRs.infos[i].handCards[j].handCards[k]);
                            myCarValue11+=GetCardValue(gameRs.infos[i].handCards[j].handCards[k],false);
                         }
                         if(!gameRs.infos[i].handCards[j].split){
                                  cardPanel.CardView[newChairNo].RefreshPrefabs(cardDatas, false);
                                  for (int k = 0; k < cardDatas.Count; k++)
                                {
                                    
                                    cardPanel.CardView[newChairNo].ListData[k].GetComponent<CardItem>().ShowCard(cardDatas[k].value, true);
                                }
                                 ShowCardNum(cardPanel.CardView[newChairNo].ListData[cardPanel.CardView[newChairNo].ListData.Count - 1].GetComponent<CardItem>(), myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString());
                                 if(gameRs.infos[i].handCards[j].boom){
                                     cardPanel.ShowCardType(newChairNo,3,false);
                                 }

                         }
                         else{
                             cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].RefreshPrefabs(cardDatas, false);
                                  for (int k = 0; k < cardDatas.Count; k++)
                                {
                                    
                                    cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].ListData[k].GetComponent<CardItem>().ShowCard(cardDatas[k].value, true);
                                }
                                 ShowCardNum(cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].ListData[cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].ListData.Count - 1].GetComponent<CardItem>(), myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString());
                                 if(gameRs.infos[i].handCards[j].boom){
                                     cardPanel.ShowCardType(newChairNo*2+gameRs.infos[i].handCards[j].sort,3,true);
                             
                                 }
                                 if(!gameRs.infos[i].handCards[j].boom&&gameRs.current.key==gameRs.infos[i].handCards[j].pos&&gameRs.current.value==j)
                                 {
                                     cardPanel.ShowOutLine(newChairNo*2+gameRs.infos[i].handCards[j].sort,gameRs.infos[i].handCards[j].handCards.Length-1,true);
                                 }
                        }
                    }
                }

                //庄家牌设置
                Vector3 poss2 = new Vector3(0.7f, 0.7f, 0.7f);
                // Banker hand as in state 3: the known cards, then an extra entry with value -1
                // that is always appended in this state.
                List<CardItemData> zhuangDatas2 = new List<CardItemData>();
                for (int i = 0; i < gameRs.bankCards.Length; i++)
                {
                    zhuangDatas2.Add(new CardItemData
                    {
                        value = gameRs.bankCards[i],
                        num = i,
                        player = 3,
                        isLiang = false,
                        isPlayAnim = false,
                        size = poss2
                    });
                }
                zhuangDatas2.Add(new CardItemData
                {
                    value = -1,
                    num = 0,
                    player = 3,
                    isLiang = false,
                    isPlayAnim = false,
                    size = poss2
                });
                cardPanel.CardView[3].RefreshPrefabs(zhuangDatas2, false);
                for (int i = 0; i < zhuangDatas2.Count; i++)
                {
                    cardPanel.CardView[3].ListData[i].GetComponent<CardItem>().ShowCard(zhuangDatas2[i].value, true);
                }
            }
             else if (gameRs.deskState == 6)
            {
                 // Draws chips and hands the same way as state 3, but starts no turn timers and
                 // builds no buttons. Watchers get the 加注中 text.
                 if (this.isWatch)
                {
                    des = "加注中：";
                }

                    //发牌

                for (int i = 0; i < gameRs.infos.Length; i++)
                {
                    int newChairNo = ChairNOToNewCoordinate(gameRs.infos[i].roleInfo.value, myStation);
                    // Same greedy chip breakdown as the other states, run for every seat's
                    // totalChip.
                    float chip = (float)gameRs.infos[i].totalChip / 1000;

                    List<float> chipList = new List<float>();
                    while (chip > 0)
                    {
                        if (chip >= 500)
                        {
                            chipList.Add(500);
                            chip -= 500;
                        }
                        else if (chip >= 100)
                        {
                            chipList.Add(100);
                            chip -= 100;
                        }
                        else if (chip >= 50)
                        {
                            chipList.Add(50);
                            chip -= 50;
                        }
                        else if (chip >= 10)
                        {
                            chipList.Add(10);
                            chip -= 10;
                        }
                        else if (chip >= 1)
                        {
                            chipList.Add(1);
                            chip -= 1;
                        }
                        else if (chip >= (float)0.5)
                        {
                            chipList.Add(0.5f);
                            chip -= (float)0.5;
                        }
                        else if (chip >= (float)0.2)
                        {
                            chipList.Add(0.2f);
                            chip -= (float)0.2;
                        }
                        else if (chip >= (float)0.1)
                        {
                            chipList.Add(0.1f);
                            chip -= (float)0.1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    for (int j = chipList.Count - 1; j >= 0; j--)
                    {
                        player.player[newChairNo].OnChip(chipList[j], false, true);
                    }
                    if (chipList.Count > 0)
                    {
                        if (chipList.Count < 3)
                        {
                            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/add_score");
                        }
                        else
                        {
                            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/count_score");
                        }
                    }
                    Vector3 poss = new Vector3(0.8f, 0.8f, 0.8f);
                    if (newChairNo != 0)
                    {
                        poss = new Vector3(0.6f, 0.6f, 0.6f);
                    }

                   

                    for (int j = 0; j < gameRs.infos[i].handCards.Length; j++)
                    {
                        List<CardItemData> cardDatas = new List<CardItemData>();
                      
                        int myCarValue=0;
                        int myCarValue11=0;
                        for (int k = 0; k < gameRs.infos[i].handCards[j].handCards.Length; k++)
                         {
                             cardDatas.Add(new CardItemData
                                {
                                    value = gameRs.infos[i].handCards[j].handCards[k],
                                    num = j,
                                    player = i,
                                    isLiang = false,
                                    isPlayAnim = false,
                                    size = poss

                                });
                            myCarValue+=GetCardValue(gameRs.infos[i].handCards[j].handCards[k]);
                            myCarValue11+=GetCardValue(gameRs.infos[i].handCards[j].handCards[k],false);
                         }
                         if(!gameRs.infos[i].handCards[j].split){
                                  cardPanel.CardView[newChairNo].RefreshPrefabs(cardDatas, false);
                                  for (int k = 0; k < cardDatas.Count; k++)
                                {
                                    
                                    cardPanel.CardView[newChairNo].ListData[k].GetComponent<CardItem>().ShowCard(cardDatas[k].value, true);
                                }
                                 ShowCardNum(cardPanel.CardView[newChairNo].ListData[cardPanel.CardView[newChairNo].ListData.Count - 1].GetComponent<CardItem>(), myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString());
                                 if(gameRs.infos[i].handCards[j].boom){
                                     cardPanel.ShowCardType(newChairNo,3,false);
                                 }

                         }
                         else{
                             cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].RefreshPrefabs(cardDatas, false);
                                  for (int k = 0; k < cardDatas.Count; k++)
                                {
                                    
                                    cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].ListData[k].GetComponent<CardItem>().ShowCard(cardDatas[k].value, true);
                                }
                                 ShowCardNum(cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].ListData[cardPanel.SynsplitCardView[newChairNo*2+gameRs.infos[i].handCards[j].sort].ListData.Count - 1].GetComponent<CardItem>(), myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString());
                                 if(gameRs.infos[i].handCards[j].boom){
                                     cardPanel.ShowCardType(newChairNo*2+gameRs.infos[i].handCards[j].sort,3,true);
                             
                                 }
                                 if(!gameRs.infos[i].handCards[j].boom&&gameRs.current.key==gameRs.infos[i].handCards[j].pos&&gameRs.current.value==j)
                                 {
                                     cardPanel.ShowOutLine(newChairNo*2+gameRs.infos[i].handCards[j].sort,gameRs.infos[i].handCards[j].handCards.Length-1,true);
                                 }
                        }
                    }


                  

                  
                }

                //庄家牌设置
                Vector3 poss2 = new Vector3(0.7f, 0.7f, 0.7f);
                List<CardItemData> zhuangDatas2 = new List<CardItemData>();
                for (int i = 0; i < gameRs.bankCards.Length; i++)
                {
                    zhuangDatas2.Add(new CardItemData
                    {
                        value = gameRs.bankCards[i],
                        num = i,
                        player = 3,
                        isLiang = false,
                        isPlayAnim = false,
                        size = poss2
                    });
                }
                // The extra -1 entry is added only while the banker has exactly one known card.
                // With two or more known cards, only those cards are drawn.
                if (gameRs.bankCards.Length == 1)
                {
                    zhuangDatas2.Add(new CardItemData
                    {
                        value = -1,
                        num = 0,
                        player = 3,
                        isLiang = false,
                        isPlayAnim = false,
                        size = poss2
                    });
                }
                cardPanel.CardView[3].RefreshPrefabs(zhuangDatas2, false);
                for (int i = 0; i < zhuangDatas2.Count; i++)
                {
                    cardPanel.CardView[3].ListData[i].GetComponent<CardItem>().ShowCard(zhuangDatas2[i].value, true);
                }



            }

            // Reuses the desk panel opened in Init. SetTimer runs as a coroutine on this manager,
            // counting down gameRs.second under the chosen text.
            if (des != "")
            {
                var desPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackDeskPanel>(typeof(BlackJackDeskPanel), UIType.Normal, UICollider.None);
                Debug.Log("桌子状态倒计时:" + gameRs.second);
                StartCoroutine(desPanel.SetTimer(gameRs.second, des));
            }
            Debug.Log("游戏阶段3:" + gameRs.deskState);
        }
        /// <summary>
        /// A player entering mid-game. The seat comes from info.pos and is written onto the role
        /// before the panel draws it, and the panel updates just that one role. No deskState check
        /// is made.
        /// </summary>
        public void UpdatePlayer(EventX obj)
        {
            PBSynTBEnterGame info = (PBSynTBEnterGame)obj.mData;
            info.role.station = info.pos;
            PlayerBase[] list = { info.role };
            var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
            player.UpdateUser(list, false);
        }
        /// <summary>
        /// Passes the two values from roleLeave straight to the player panel. There is no deskState
        /// check, so this also runs before SetDeskInfo.
        /// </summary>
        public void PlayerExit(EventX obj)
        {
            GameDebug.LogRed("用戶退出遊戲");
            PBSynPlayerLeave info = (PBSynPlayerLeave)obj.mData;
            var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
            player.PlayerLeave(info.roleLeave.two, info.roleLeave.three);
        }
        public void GameStart(EventX obj)
        {
            // Ignored until SetDeskInfo has stored a state. A new round clears isWatch, so a
            // former watcher becomes a player whose bet buttons get handlers.
            if (deskState == 0) { return; }
            deskState = 1;
            this.isWatch=false;//开始则不是旁观
            PBInt resp = (PBInt)obj.mData;
            // 清除牌桌
            var card = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), UIType.Normal, UICollider.None);
            // Clears the card panel and resets the player panel before the start animation, then
            // gives all three view seats a timer of resp.value.
            card.CardInit();
            var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
            player.GameInit();
            player.GameStartAnim();
            for (int i = 0; i < 3; i++)
            {
                player.SetOutPosTimer(i, resp.value);
            }
            var buttonPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackButtonPanel>(typeof(BlackJackButtonPanel), UIType.Normal, UICollider.None);
            buttonPanel.DisableBtn();
            float maxChip = buttonPanel.maxChip / 1000f;
            float minChip = buttonPanel.minChip / 1000f;
           
                    // Same bet buttons and handlers as SetDeskInfo builds in state 2, but always
                    // enabled with a constant true, because isWatch was just cleared.
                    string[] btnBet = { "最小注" + minChip.ToString(), "最大注" + maxChip.ToString(), "下注", "重复" };
                    System.Action[] action =
                    {
                        () =>
                        {
                           //最小注
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong{cmd=1301,value=buttonPanel.minChip}, false);
                                    buttonPanel.chip=buttonPanel.minChip;
                        },
                        () =>
                        {
                            //最大注
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong{cmd=1301,value=buttonPanel.maxChip}, false);
                                    buttonPanel.chip=buttonPanel.maxChip;
                        },
                        () =>
                        {
                            //下注
                            if(!buttonPanel.chipSlider.gameObject.activeSelf)
                            {
                                //调出筹码界面
                                        buttonPanel.chipSlider.value=0.08f;
                                        buttonPanel.chipSlider.gameObject.SetActive(true);
                            }
                            else
                            {
                                //关闭筹码界面
                                        buttonPanel.chipSlider.gameObject.SetActive(false);
                                        //下手动选择的注
                                        AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong{cmd=1301,value=buttonPanel.chip}, false);
                            }
                             
                        },

                        null
                    };
            // Repeat gets a handler only if an amount was remembered, such as the local bet
            // ChipInfo stored in an earlier round.
            if(buttonPanel.chip!=0){
                action[3] = () =>
                {
                    //重复上次的注  
                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBLong{cmd=1301,value=buttonPanel.chip}, false);
                }
                ;
            }
                    // The maximum slot loses its handler when the local money text parses below
                    // the scaled maximum.
                    if(float.Parse(player.player[0].money.text)<maxChip){
                                  action[1]=null;
                    }
                    buttonPanel.SetBtn(btnBet, action, true);

        }

        /// <summary>
        /// Confirms one seat's bet of info.value raw units. For the local seat it disables the
        /// buttons. For any seat it removes that seat's timer and stacks the chips.
        /// </summary>
        public void ChipInfo(EventX obj)
        {
            if (deskState == 0) { return; }
            PBSynChipInfo info = (PBSynChipInfo)obj.mData;
            var buttonPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackButtonPanel>(typeof(BlackJackButtonPanel), UIType.Normal, UICollider.None);
            if(info.pos==this.myStation){
                      buttonPanel.DisableBtn();//关闭
            }
            int newpos = ChairNOToNewCoordinate(info.pos, myStation);
            var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
            player.RemoveLastPosTimer(newpos);
            // For example, a value of 10500 gives 10.5, drawn as one 10 and one 0.5. With only two
            // chips, add_score is played.
            float chip = (float)info.value / 1000;

            List<float> chipList = new List<float>();
            while (chip > 0)
            {
                if (chip >= 500)
                {
                    chipList.Add(500);
                    chip -= 500;
                }
                else if (chip >= 100)
                {
                    chipList.Add(100);
                    chip -= 100;
                }
                else if (chip >= 50)
                {
                    chipList.Add(50);
                    chip -= 50;
                }
                else if (chip >= 10)
                {
                    chipList.Add(10);
                    chip -= 10;
                }
                else if (chip >= 1)
                {
                    chipList.Add(1);
                    chip -= 1;
                }
                else if (chip >= (float)0.5)
                {
                    chipList.Add(0.5f);
                    chip -= (float)0.5;
                }
                else if (chip >= (float)0.2)
                {
                    chipList.Add(0.2f);
                    chip -= (float)0.2;
                }
                else if (chip >= (float)0.1)
                {
                    chipList.Add(0.1f);
                    chip -= (float)0.1;
                }
                else
                {
                    break;
                }
            }
            for (int i = chipList.Count - 1; i >= 0; i--)
            {
                // Only the amount is passed here, unlike the snapshot code in SetDeskInfo, which
                // also passes false and true.
                player.player[newpos].OnChip(chipList[i]);
            }
            if (chipList.Count > 0)
            {
                if (chipList.Count < 3)
                {
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/add_score");
                }
                else
                {
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/count_score");
                }
            }
            // The local seat's confirmed bet, in raw units, becomes the amount the repeat button
            // resends in the next round.
            if (newpos == 0){
                buttonPanel.chip=info.value;
            }

        }

        /// <summary>
        /// Handles the initial deal. Every seat's hand is drawn in one animation, and the banker
        /// gets its known cards plus a covered one. deskState then becomes 5 when card.protect is
        /// set, or 3 otherwise.
        /// </summary>
        public void SendCard(EventX obj)
        {
            if (deskState == 0) { return; }
            var buttonPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackButtonPanel>(typeof(BlackJackButtonPanel), UIType.Normal, UICollider.None);
            buttonPanel.DisableBtn();//关闭
            var desk = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackDeskPanel>(typeof(BlackJackDeskPanel), UIType.Normal, UICollider.None);
            // desk.t is zeroed here and at the start of each turn handler.
            desk.t=0;
            PBSynDealCard card = (PBSynDealCard)obj.mData;
            var cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), UIType.Normal, UICollider.None);
            var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
            Vector3 poss = new Vector3(0.8f, 0.8f, 0.8f);
            int point = 0;
            bool split = false;
            bool isDouble = false; //重新设计符合下注条件的情报
            // cardDatas collects every seat's cards in deal order for the single animation call,
            // while cardDatas2 holds only the current seat's cards for that seat's RefreshPrefabs.
            List<CardItemData> cardDatas = new List<CardItemData>();
            // chairList maps each hand's index in the message to its view seat, for SendCardAnim.
            int[] chairList = new int[card.handCards.Length];
            // numstring has four slots indexed by view seat. Only 0 to 2 are written here, so slot
            // 3 stays null.
            string[] numstring = new string[4];
            for (int i = 0; i < card.handCards.Length; i++)
            {
                int newpos = ChairNOToNewCoordinate(card.handCards[i].pos, myStation);
                chairList[i] = newpos;
                 Debug.Log("发牌位置:"+newpos);
                // The scale is reset on each pass, so every seat gets its own 0.8 or 0.6.
                if (newpos != 0)
                {
                    poss = new Vector3(0.6f, 0.6f, 0.6f);

                }
                else
                {
                    poss = new Vector3(0.8f, 0.8f, 0.8f);
                }
                List<CardItemData> cardDatas2 = new List<CardItemData>();
                int myCarValue=0;
                int myCarValue11=0;
                for (int j = 0; j < card.handCards[i].handCards.Length; j++)
                {
                    cardDatas.Add(new CardItemData
                    {
                        value = card.handCards[i].handCards[j],
                        num = j,
                        player = i,
                        isLiang = true,
                        isPlayAnim = false,
                        size = poss

                    });
                     cardDatas2.Add(new CardItemData
                    {
                        value = card.handCards[i].handCards[j],
                        num = j,
                        player = i,
                        isLiang = true,
                        isPlayAnim = false,
                        size =poss
                    });
                    myCarValue+=GetCardValue(card.handCards[i].handCards[j]);
                    myCarValue11+=GetCardValue(card.handCards[i].handCards[j],false);

                }
                cardPanel.CardView[newpos].RefreshPrefabs(cardDatas2, false);
                // Same one-number-or-"low/high" rule as in SetDeskInfo, stored per view seat so
                // the animation can label each hand.
                numstring[newpos]=myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString();
                    if (newpos == 0)
                    {
                        GameDebug.LogRed("輪到我了喔喔喔喔喔喔喔");
                        GameDebug.LogRed("我的牌為  "+myCarValue.ToString());
                        // point keeps the local hand's ace-as-1 total for the automatic stand
                        // check below.
                        point=myCarValue;
                        // Money must cover the hand's chip divided by 1000 for either option.
                        // After that, split also needs the first two cards to be equal in value,
                        // and double needs nothing more.
                        if(float.Parse(player.player[0].money.text)>=card.handCards[i].chip/1000f){
                            if(GetCardValue(card.handCards[i].handCards[0])==GetCardValue(card.handCards[i].handCards[1]))
                            {
                                split=true;
                            }
                            isDouble=true;
                        }
                    }
            }
            // The animation gets the seat for each hand, the number of hands and the card count of
            // the first hand only, so every hand is treated as holding that many cards.
            StartCoroutine(cardPanel.SendCardAnim(chairList, card.handCards.Length, card.handCards[0].handCards.Length,cardDatas,false,numstring,0));

            //设置庄家牌为明牌
            List<CardItemData> banker2Datas = new List<CardItemData>();
            Vector3 possbnaker = new Vector3(0.7f, 0.7f, 0.7f);
            for (int i = 0; i < card.bankCards.Length; i++)
            {
                banker2Datas.Add(new CardItemData
                {
                    value = card.bankCards[i],
                    num = i,
                    player = 3,
                    isLiang = true,
                    isPlayAnim = true,
                    size = possbnaker
                });
            }
            // A covered banker card with value 0 and isLiang false follows the known cards.
            // UpdateBankerCard turns it over in place while its back is still shown.
            banker2Datas.Add(new CardItemData
            {
                value = 0,
                num = 0,
                player = 3,
                isLiang = false,
                isPlayAnim = true,
                size = possbnaker
            });
            cardPanel.CardView[3].RefreshPrefabs(banker2Datas, false);
            // With protect set, watchers only get a countdown and the method returns. Players get
            // timers on all three seats and the 1306 choice buttons, and the method also returns
            // before any turn buttons are built.
            if (card.protect)
            {
                deskState = 5;
                //为保险，进入购买保险
                if(this.isWatch){
                    StartCoroutine( desk.SetTimer(card.second,"保险中："));
                    return;
                }
                for(int i=0;i<3;i++){
                    player.SetOutPosTimer(i,card.second);
                }
                    buttonPanel.protect.SetActive(true);
                     string[] btnBet = { "最小注"+buttonPanel.minChip.ToString(),  "否", "是", "重复" };
                    System.Action[] action =
                    {
                        null,
                        ()=>
                        {
                            AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1306,value=0},false);
                                   buttonPanel.protect.SetActive(false);
                        },
                        ()=>
                        {
                            AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1306,value=1},false);
                            buttonPanel.protect.SetActive(false);
                        },
                        null
                    };
                    // Same half-of-chip-text rule as in SetDeskInfo: "是" loses its handler when
                    // money is below half the chip text.
                    if(float.Parse(player.player[0].money.text)<float.Parse(player.player[0].chipText.text)/2){
                                  action[2]=null;
                    }
                    buttonPanel.SetBtn(btnBet, action,!this.isWatch);
                    return;
            }
            // Reached only without protect. The turn timer goes to the view seat mapped from
            // card.next.key.
            deskState = 3;
            //设置按钮状态
            int next = ChairNOToNewCoordinate(card.next.key, myStation);
            player.SetOutPosTimer(next, card.second);
            if (card.next.key == myStation)//自己轮到我喔~~
            {
                string[] btnBet = { "分牌", "停牌", "加牌", "双倍下注" };
                        System.Action[] action =
                        {
                            null,
                                ()=>
                                {
                                    //停牌
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1305},false);
                                },
                                ()=>
                                {
                                    //加牌
                                     AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=0},false);
                                },
                                ()=>
                                {
                                    //双倍
                                       AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=1},false);
                                }
                        };
                        if(!isDouble){
                            action[3]=null;
                        }
                        if(split)
                        {
                            action[0]=()=>
                            {
                                //分牌
                                AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1304},false);
                            };
                        }
                        // If the local ace-as-1 total is 21 and split is not available, the stand
                        // command is sent at once. The buttons are still set afterwards.
                        if(point==21&&!split)
                        {
                            AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1305},false);
                        }
                        buttonPanel.SetBtn(btnBet, action,!this.isWatch);
            }

            // Watchers get the 加注中 countdown, and players get buttons only on their own turn.
            if(this.isWatch)
            {
                 StartCoroutine( desk.SetTimer(card.second,"加注中："));
            }         
        }

        /// <summary>
        /// Handles one card added to a hand. info.state 0 plays the hit voice, and any other value
        /// plays the double voice and, when it is 1, adds the doubled chips. The hand is redrawn
        /// with only the new last card animated, then the next seat's buttons and timer are
        /// prepared.
        /// </summary>
        public void UpdateHandcard(EventX obj)
        {
            if (deskState == 0) { return; }
            deskState = 3;
            var desk = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackDeskPanel>(typeof(BlackJackDeskPanel), UIType.Normal, UICollider.None);
            desk.t=0;
            var buttonPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackButtonPanel>(typeof(BlackJackButtonPanel), UIType.Normal, UICollider.None);
            buttonPanel.DisableBtn();//关闭
             PBSynAddCard info = (PBSynAddCard)obj.mData;
              if( info.state==0){
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/get_card_girl");
                }else{
                  AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/double_girl");
                }
            bool split=false;
            bool isDouble = false; //重新设计符合下注条件的情报
            Vector3 poss = new Vector3(0.8f, 0.8f, 0.8f);
            List<CardItemData> cardDatas = new List<CardItemData>();
            // The hand's owner, mapped to a view seat. The animated card entry above carries this
            // view seat rather than a hand index.
            int newpos = ChairNOToNewCoordinate(info.handcard.pos, myStation);
            if (newpos != 0)
            {
                poss = new Vector3(0.6f, 0.6f, 0.6f);
            }
            // Only the new last card is animated; RefreshHand redraws the hand it joins.
            cardDatas.Add(new CardItemData
            {
                value = info.handcard.handCards[info.handcard.handCards.Length - 1],
                num = 0,
                player = newpos,
                isLiang = true,
                isPlayAnim = false,
                size = poss
            });

            int myCarValue=0;
            int myCarValue11=0;
                // Both totals cover the whole hand including the new card, so they are final
                // values for the label.
                for(int i=0;i<info.handcard.handCards.Length;i++){
                myCarValue+=GetCardValue(info.handcard.handCards[i]);
                myCarValue11+=GetCardValue(info.handcard.handCards[i],false);
                }
            var cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), UIType.Normal, UICollider.None);
            if(!info.handcard.split){
                
            RefreshHand(cardPanel.CardView[newpos], info.handcard.handCards, newpos, poss);
            // The total on the previous last card, now second to last, is cleared, because the new
            // total travels with the new card through SendCardAnim. The view must hold at least
            // two cards after the redraw.
            ShowCardNum(cardPanel.CardView[newpos].ListData[cardPanel.CardView[newpos].ListData.Count - 2].GetComponent<CardItem>(), null);
            if (info.handcard.boom)
            {
                cardPanel.ShowCardType(newpos, 3, false);
            }
           
                string[] numstring = {myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString()}; 
                StartCoroutine(cardPanel.SendCardAnim(new int[]{newpos},1, 1,cardDatas,false,numstring,0));
          }else{
            RefreshHand(cardPanel.SynsplitCardView[newpos*2+info.handcard.sort], info.handcard.handCards, newpos, poss);
                ShowCardNum(cardPanel.SynsplitCardView[newpos*2+info.handcard.sort].ListData[cardPanel.SynsplitCardView[newpos*2+info.handcard.sort].ListData.Count - 2].GetComponent<CardItem>(), null);
                // drag starts as the new card's index and is reset to 0 when the hand busts or
                // state is not 0. It is passed as the last argument of SendCardAnim.
                int drag=info.handcard.handCards.Length-1;
            if (info.handcard.boom)
            {
                cardPanel.ShowCardType(newpos*2+info.handcard.sort, 3, true);
              
            }
            // A live hit keeps the outline on this split hand. Otherwise, when sort is 0, the
            // outline also moves to the seat's second split view at its last card.
            if(!info.handcard.boom&&info.state==0){
                cardPanel.ShowOutLine(newpos*2+info.handcard.sort,0, true);
            }else{
                drag=0;
                cardPanel.ShowOutLine(newpos*2+info.handcard.sort,0, true);
                if(info.handcard.sort==0){
                    cardPanel.ShowOutLine(newpos*2+1,cardPanel.SynsplitCardView[newpos*2+1].ListData.Count-1, true); 
                }

            }
            string[] numstring = {myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString()}; 
            StartCoroutine(cardPanel.SendCardAnim(new int[]{newpos*2+info.handcard.sort},1, 1,cardDatas,true,numstring,drag));

          }
            
            var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
           
                // For a double (state 1), the hand's baseChip is stacked once more on that seat
                // with the same denomination breakdown.
                if(info.state==1){
                    //双倍下注
                     float chip = (float)info.handcard.baseChip / 1000;

                    List<float> chipList = new List<float>();
                    while (chip > 0)
                    {
                        if (chip >= 500)
                        {
                            chipList.Add(500);
                            chip -= 500;
                        }
                        else if (chip >= 100)
                        {
                            chipList.Add(100);
                            chip -= 100;
                        }
                        else if (chip >= 50)
                        {
                            chipList.Add(50);
                            chip -= 50;
                        }
                        else if (chip >= 10)
                        {
                            chipList.Add(10);
                            chip -= 10;
                        }
                        else if (chip >= 1)
                        {
                            chipList.Add(1);
                            chip -= 1;
                        }
                        else if (chip >= (float)0.5)
                        {
                            chipList.Add(0.5f);
                            chip -= (float)0.5;
                        }
                        else if (chip >= (float)0.2)
                        {
                            chipList.Add(0.2f);
                            chip -= (float)0.2;
                        }
                        else if (chip >= (float)0.1)
                        {
                            chipList.Add(0.1f);
                            chip -= (float)0.1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    for (int i = chipList.Count - 1; i >= 0; i--)
                    {
                        player.player[newpos].OnChip(chipList[i]);
                    }
                    if (chipList.Count > 0)
                    {
                        if (chipList.Count < 3)
                        {
                            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/add_score");
                        }
                        else
                        {
                            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/count_score");
                        }
                    }


                }
                // Buttons are built only when the next turn belongs to the local seat. The checks
                // read what is already drawn in the local views rather than the message.
                if (info.next.key == myStation)
                {
                    GameDebug.LogGreen("更新後我的點數為   "+myCarValue.ToString());
                    if(float.Parse(player.player[0].money.text)>=info.nextCoin/1000f){
                        // Split needs exactly two cards in the unsplit view with equal values,
                        // aces as 1. Double needs either two cards there, or an empty unsplit view
                        // and two cards in the split view picked by info.next.value. That index
                        // works because the local seat's split views are 0 and 1.
                        if(cardPanel.CardView[0].ListData.Count==2&&GetCardValue(cardPanel.CardView[0].ListData[0].GetComponent<CardItem>().GetCardTex)==GetCardValue(cardPanel.CardView[0].ListData[1].GetComponent<CardItem>().GetCardTex)){
                            split=true;
                        }
                        if(cardPanel.CardView[0].ListData.Count==2||(cardPanel.CardView[0].ListData.Count==0&&cardPanel.SynsplitCardView[info.next.value].ListData.Count==2))
                        {
                            isDouble=true;
                        }
                    }
                    //设置操作界面
                    string[] btnBet = { "分牌", "停牌", "加牌", "双倍下注" };
                        System.Action[] action =
                        {
                            null,
                                ()=>
                                {
                                     AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1305},false);
                                },
                                ()=>
                                {
                                      AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=0},false);
                                },
                                ()=>
                                {
                                     AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=1},false);
                                }
                        };
                        if(info.next.key == myStation)
                        {
                            if(split)
                            {
                                action[0]=()=>
                                {
                                     AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1304},false);
                                };
                            }
                        }
                        if(!isDouble){
                            action[3]=null;
                        }
                        // The automatic stand fires only when the new card went to the local seat,
                        // its ace-as-1 total is 21, and split is not available.
                        if(info.handcard.pos==myStation&&myCarValue==21&&!split)
                        {
                            AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1305},false);
                        }
                        buttonPanel.SetBtn(btnBet, action,!this.isWatch);
                }

                Debug.Log("倒计时座位号:" + info.next.key + " 我的座位号:" + myStation+" 是否爆牌："+info.handcard.boom+" 爆牌座位号:"+newpos+"  下的注:"+info.handcard.chip);
                // A busted or doubled hand is finished, so its seat's timer is removed before the
                // next one starts.
                if (info.handcard.boom || info.state == 1)
                {//点数为爆或者双倍下注说明已经结束了
                    player.RemoveLastPosTimer(newpos);
                }
                // A next.key of 0 starts no timer.
                if (info.next.key != 0)
                {
                    player.SetOutPosTimer(ChairNOToNewCoordinate(info.next.key, myStation), info.second);
                }
            
             if(this.isWatch)
            {
                 StartCoroutine( desk.SetTimer(info.second,"加注中："));
            }       
        }

        /// <summary>
        /// Handles a split. The seat's unsplit view is cleared, each resulting hand is drawn in its
        /// split view, the first hand's chip is stacked once more on the seat, and the next seat
        /// gets a timer and, if local, buttons.
        /// </summary>
        public void SplitCard(EventX obj)
        {
            if (deskState == 0) { return; }
            deskState = 3;
            var desk = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackDeskPanel>(typeof(BlackJackDeskPanel), UIType.Normal, UICollider.None);
            desk.t=0;
            var buttonPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackButtonPanel>(typeof(BlackJackButtonPanel), UIType.Normal, UICollider.None);
            buttonPanel.DisableBtn();//关闭
            PBSynsplitCard info = (PBSynsplitCard)obj.mData;
            var cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), UIType.Normal, UICollider.None);
            // Only the seat of the first hand has its unsplit view cleared, before the loop remaps
            // newpos for each hand.
            int newpos = ChairNOToNewCoordinate(info.handcards[0].pos, myStation);
            cardPanel.CardView[newpos].Init();
            Vector3 poss = new Vector3(0.8f, 0.8f, 0.8f);
            for (int i = 0; i < info.handcards.Length; i++)
            {
                 List<CardItemData> cardDatas = new List<CardItemData>();
                newpos = ChairNOToNewCoordinate(info.handcards[i].pos, myStation);
                if (newpos != 0)
                {
                    poss = new Vector3(0.6f, 0.6f, 0.6f);
                }
                int myCarValue=0;
                int myCarValue11=0;
                    for (int j = 0; j < info.handcards[i].handCards.Length; j++)
                    {
                        cardDatas.Add(new CardItemData
                        {
                            value = info.handcards[i].handCards[j],
                            num = j,
                            player = i,
                            isLiang = true,
                            isPlayAnim = true,
                            size = poss

                        });
                        myCarValue+=GetCardValue(info.handcards[i].handCards[j]);
                        myCarValue11+=GetCardValue(info.handcards[i].handCards[j],false);
                    }
                    // Each hand's cards go to SynsplitCardView[newpos*2+sort], with isPlayAnim set
                    // to true.
                    cardPanel.SynsplitCardView[newpos*2+info.handcards[i].sort].RefreshPrefabs(cardDatas,false);
                    // The total is removed from the second-to-last card and written on the last
                    // one, so each split hand needs at least two cards.
                    ShowCardNum(cardPanel.SynsplitCardView[newpos*2+info.handcards[i].sort].ListData[cardPanel.SynsplitCardView[newpos*2+info.handcards[i].sort].ListData.Count-2].GetComponent<CardItem>(),null);
                    ShowCardNum(cardPanel.SynsplitCardView[newpos*2+info.handcards[i].sort].ListData[cardPanel.SynsplitCardView[newpos*2+info.handcards[i].sort].ListData.Count-1].GetComponent<CardItem>(),  myCarValue == myCarValue11 ? myCarValue.ToString() : myCarValue.ToString() + "/" + myCarValue11.ToString());
                }
                // The first split view of the seat is outlined at index 1.
                cardPanel.ShowOutLine(newpos*2,1,true);
                var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
                // The extra stake for the split is the first hand's chip, broken into
                // denominations like every other amount.
                float chip = (float)info.handcards[0].chip / 1000;

                List<float> chipList = new List<float>();
                while (chip > 0)
                {
                    if (chip >= 500)
                    {
                        chipList.Add(500);
                        chip -= 500;
                    }
                    else if (chip >= 100)
                    {
                        chipList.Add(100);
                        chip -= 100;
                    }
                    else if (chip >= 50)
                    {
                        chipList.Add(50);
                        chip -= 50;
                    }
                    else if (chip >= 10)
                    {
                        chipList.Add(10);
                        chip -= 10;
                    }
                    else if (chip >= 1)
                    {
                        chipList.Add(1);
                        chip -= 1;
                    }
                    else if (chip >= (float)0.5)
                    {
                        chipList.Add(0.5f);
                        chip -= (float)0.5;
                    }
                    else if (chip >= (float)0.2)
                    {
                        chipList.Add(0.2f);
                        chip -= (float)0.2;
                    }
                    else if (chip >= (float)0.1)
                    {
                        chipList.Add(0.1f);
                        chip -= (float)0.1;
                    }
                    else
                    {
                        break;
                    }
                }
                for (int i = chipList.Count - 1; i >= 0; i--)
                {
                    player.player[newpos].OnChip(chipList[i]);
                }
                if (chipList.Count > 0)
                {
                    if (chipList.Count < 3)
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/add_score");
                    }
                    else
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/count_score");
                    }
                }
                // A player who has just split gets no split slot. Double loses its handler when
                // the first hand's chip divided by 1000 is more than the money text.
                if (info.next.key == myStation)
                {
                    string[] btnBet = { "分牌", "停牌", "加牌", "双倍下注" };
                        System.Action[] action =
                        {
                            null,
                                ()=>
                                {
                                     AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1305},false);
                                },
                                ()=>
                                {
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=0},false);
                                },
                                ()=>
                                {
                                     AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=1},false);
                                }
                        };
                        if(info.handcards[0].chip/1000f>float.Parse(player.player[0].money.text)){
                                
                                action[3]=null;
                        }
                          
                        buttonPanel.SetBtn(btnBet, action,!this.isWatch);
                }
                // The timer moves from the splitting seat to the seat in next.key.
                player.RemoveLastPosTimer(ChairNOToNewCoordinate(info.handcards[0].pos, myStation));
                player.SetOutPosTimer(ChairNOToNewCoordinate(info.next.key, myStation), info.second);
              if(this.isWatch)
            {
                 StartCoroutine( desk.SetTimer(info.second,"加注中："));
            } 
    }

        /// <summary>
        /// Handles a stand. It plays the stand voice, removes the standing seat's timer, builds
        /// buttons if the next turn is local, moves the split outlines and starts the next timer.
        /// </summary>
        public void StopCard(EventX obj)
        {
            if (deskState == 0) { return; }
            deskState = 3;
            var desk = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackDeskPanel>(typeof(BlackJackDeskPanel), UIType.Normal, UICollider.None);
            desk.t=0;
            PBSynStopCard info = (PBSynStopCard)obj.mData;
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/stop_card_girl");
            Debug.Log("停牌");
            bool split=false;
            bool isDouble = false; //重新设计符合下注条件的情报
            var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
            player.RemoveLastPosTimer(ChairNOToNewCoordinate(info.roleInfo.value, myStation));

            var buttonPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackButtonPanel>(typeof(BlackJackButtonPanel), UIType.Normal, UICollider.None);
            buttonPanel.DisableBtn();//关闭
             var cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), UIType.Normal, UICollider.None);
            if (info.next.key == myStation)
            {
                    // Same split and double checks as UpdateHandcard, read from the local views
                    // and gated on info.nextCoin divided by 1000.
                    if(float.Parse(player.player[0].money.text)>=info.nextCoin/1000f){
                        if(cardPanel.CardView[0].ListData.Count==2&&GetCardValue(cardPanel.CardView[0].ListData[0].GetComponent<CardItem>().GetCardTex)==GetCardValue(cardPanel.CardView[0].ListData[1].GetComponent<CardItem>().GetCardTex)){
                            split=true;
                        }
                        if(cardPanel.CardView[0].ListData.Count==2||(cardPanel.CardView[0].ListData.Count==0&&cardPanel.SynsplitCardView[info.next.value].ListData.Count==2))
                        {
                            isDouble=true;
                        }
                    }
                string[] btnBet = { "分牌", "停牌", "加牌", "双倍下注" };
                        // These handlers also play the matching voice locally when pressed, unlike
                        // the same buttons built in the other handlers.
                        System.Action[] action =
                        {
                            null,
                                ()=>
                                {
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1305},false);
                                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/stop_card_girl");
                                },
                                ()=>
                                {
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=0},false);
                                     AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/get_card_girl");
                                },
                                ()=>
                                {
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=1},false);
                                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/double_girl");
                                }
                        };
                        if(split)
                        {
                            action[0]=()=>
                            {
                                AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1304},false);
                            };
                      
                        }
                        if(!isDouble){
                            action[3]=null;
                        }
                        
                        buttonPanel.SetBtn(btnBet, action,!this.isWatch);
            }
            
            //停牌判断,结束
            int newpos = ChairNOToNewCoordinate(info.roleInfo.value, myStation);
            // These strings only build the log line below.
            string ss="停牌位置：";
            string sss=newpos.ToString();
            string ssss=" 下家位置:";
            int sssss=ChairNOToNewCoordinate(info.next.key, myStation);
            Debug.Log(ss+sss+ssss+sssss);
            // When the standing seat is also the next one, its first split view is outlined at 0
            // and its second at its last card. Otherwise only the second split view is outlined at
            // 0.
            if(info.roleInfo.value==info.next.key){
            cardPanel.ShowOutLine(newpos*2,0,true);
            cardPanel.ShowOutLine(newpos*2+1,cardPanel.SynsplitCardView[newpos*2+1].ListData.Count-1,true);
            }else{
                cardPanel.ShowOutLine(newpos*2+1,0,true);
            }
            if (info.next.key != 0)
            {
                player.SetOutPosTimer(ChairNOToNewCoordinate(info.next.key, myStation), info.second);
            }
            if(this.isWatch)
            {
                 StartCoroutine( desk.SetTimer(info.second,"加注中："));
            } 
        }

        /// <summary>
        /// Handles one seat's answer to the 1306 choice. It removes that seat's timer and, when
        /// info.coin is nonzero, stacks it as chips with the first flag true. Once allOperate is
        /// set, the protect panel is hidden and the turn for next.key begins.
        /// </summary>
        public void Protect(EventX obj)
        {
            if (deskState == 0) { return; }
            // Set to 3 first and changed to 5 below when allOperate is set.
            deskState = 3;
            var desk = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackDeskPanel>(typeof(BlackJackDeskPanel), UIType.Normal, UICollider.None);
            desk.t=0;
            PbSynProtect info = (PbSynProtect)obj.mData;
            var buttonPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackButtonPanel>(typeof(BlackJackButtonPanel), UIType.Normal, UICollider.None);
            var player = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None);
            if(info.roleInfo.value==myStation)
            {
                    buttonPanel.DisableBtn();//关闭
            }
            int newpos = ChairNOToNewCoordinate(info.roleInfo.value, myStation);
            player.RemoveLastPosTimer(newpos);
            // A coin of 0 draws no chips and plays no sound.
            if (info.coin != 0)
            {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/insure_girl");
                float chip = (float)info.coin / 1000;

                List<float> chipList = new List<float>();
                while (chip > 0)
                {
                    if (chip >= 500)
                    {
                        chipList.Add(500);
                        chip -= 500;
                    }
                    else if (chip >= 100)
                    {
                        chipList.Add(100);
                        chip -= 100;
                    }
                    else if (chip >= 50)
                    {
                        chipList.Add(50);
                        chip -= 50;
                    }
                    else if (chip >= 10)
                    {
                        chipList.Add(10);
                        chip -= 10;
                    }
                    else if (chip >= 1)
                    {
                        chipList.Add(1);
                        chip -= 1;
                    }
                    else if (chip >= (float)0.5)
                    {
                        chipList.Add(0.5f);
                        chip -= (float)0.5;
                    }
                    else if (chip >= (float)0.2)
                    {
                        chipList.Add(0.2f);
                        chip -= (float)0.2;
                    }
                    else if (chip >= (float)0.1)
                    {
                        chipList.Add(0.1f);
                        chip -= (float)0.1;
                    }
                    else
                    {
                        break;
                    }
                }
                for (int i = chipList.Count - 1; i >= 0; i--)
                {
                    player.player[newpos].OnChip(chipList[i], true);
                }
                if (chipList.Count > 0)
                {
                    if (chipList.Count < 3)
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/add_score");
                    }
                    else
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/count_score");
                    }
                }
            }
            if (info.allOperate)
            {
                deskState = 5;
                // RemoveProtect runs as a coroutine on this manager, so it can finish over several
                // frames.
                StartCoroutine(player.RemoveProtect());
                bool split=false;
                bool isDouble = false; 
                buttonPanel.protect.SetActive(false);
                if (info.next.key != 0)
                {
                    player.SetOutPosTimer(ChairNOToNewCoordinate(info.next.key, myStation), info.second);
                }
                if (info.next.key == myStation)
                {
                     var cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), UIType.Normal, UICollider.None);
                    //设置操作界面
                    if(float.Parse(player.player[0].money.text)>=info.nextCoin/1000f){
                        if(cardPanel.CardView[0].ListData.Count==2&&GetCardValue(cardPanel.CardView[0].ListData[0].GetComponent<CardItem>().GetCardTex)==GetCardValue(cardPanel.CardView[0].ListData[1].GetComponent<CardItem>().GetCardTex)){
                            split=true;
                        }
                        if(cardPanel.CardView[0].ListData.Count==2||(cardPanel.CardView[0].ListData.Count==0&&cardPanel.SynsplitCardView[info.next.value].ListData.Count==2))
                        {
                            isDouble=true;
                        }
                    }
                    string[] btnBet = { "分牌", "停牌", "加牌", "双倍下注" };
                        System.Action[] action =
                        {
                            null,
                                ()=>
                                {
                                   AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1305},false);
                                },
                                ()=>
                                {
                                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=0},false);
                                },
                                ()=>
                                {
                                  AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1302,value=1},false);
                                }
                        };
                        if(split)
                        {
                            action[0]=()=>
                            {
                                 AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt{cmd=1304},false);
                            };
                      
                        }
                        if(!isDouble){
                            action[3]=null;
                        }
                      
                        buttonPanel.SetBtn(btnBet, action,!this.isWatch);
                }
                 if(this.isWatch)
                    {
                        StartCoroutine( desk.SetTimer(info.second,"加注中："));
                    } 
            }
        }

        /// <summary>
        /// Reveals or adds one banker card, info.bankercards, in view 3 and recomputes the banker
        /// total. States 0 and 4 are ignored, as the 结算 comment notes for 4.
        /// </summary>
        public void UpdateBankerCard(EventX obj)
        {
            if (deskState == 0) { return; }
            if (deskState == 4) { return; }
            //结算阶段不执行同步
            PBSynBankCard info = (PBSynBankCard)obj.mData;
            var cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), UIType.Normal, UICollider.None);
            int value = 0;
            int value2 = 0;
            // The old total is cleared from the current last banker card before a new label is
            // written.
            ShowCardNum(cardPanel.CardView[3].ListData[cardPanel.CardView[3].ListData.Count - 1].GetComponent<CardItem>(), null);
            // If the second banker card's back is hidden, that card is already face up, so the new
            // card is appended by redrawing the whole hand. Otherwise the covered card is turned
            // over in place. Both paths read index 1, so the view must already hold two cards.
            if (!cardPanel.CardView[3].ListData[1].GetComponent<CardItem>().back.gameObject.activeSelf)
            {
                List<CardItemData> bankerDatas = new List<CardItemData>();
                Vector3 poss = new Vector3(0.7f, 0.7f, 0.7f);
                bankerDatas.Add(new CardItemData
                {
                    value = info.bankercards,
                    num = 0,
                    player = 3,
                    isLiang = true,
                    isPlayAnim = false,
                    size = poss
                });
                // The current card codes are read back from the view objects through GetCardTex
                // and the new card is appended, so the redraw keeps the earlier cards in order.
                RefreshHand(cardPanel.CardView[3], cardPanel.CardView[3].ListData.Select(c => c.GetComponent<CardItem>().GetCardTex).Concat(new[] { info.bankercards }).ToArray(), 3, poss);
                // The totals are read from the redrawn view, so they include the new card.
                for (int i = 0; i < cardPanel.CardView[3].ListData.Count; i++)
                {
                    value += GetCardValue(cardPanel.CardView[3].ListData[i].GetComponent<CardItem>().GetCardTex);
                    value2 += GetCardValue(cardPanel.CardView[3].ListData[i].GetComponent<CardItem>().GetCardTex,false);
                }
                 string[] numstring = {value == value2 ? value.ToString() : value.ToString() + "/" + value2.ToString()}; 
                StartCoroutine(cardPanel.SendCardAnim(new int[] { 3 }, 1, 1, bankerDatas, false,numstring,0));
                 // A total above 21 with both totals equal shows type 3, and a 21 under either
                 // counting shows type 21. For example, 10, 6 and 9 give 25 both ways, so type 3
                 // is shown.
                 if(value==value2&&value>21)
                   cardPanel.ShowCardType(3,3,false);
                else if(value==21||value2==21)
                    cardPanel.ShowCardType(3,21,false);
            }
            else
            {
                // The covered card takes the real value in place, and the total label is rewritten
                // on the last card.
                cardPanel.CardView[3].ListData[1].GetComponent<CardItem>().ShowCard(info.bankercards, true);
                for (int i = 0; i < cardPanel.CardView[3].ListData.Count; i++)
                {
                    value += GetCardValue(cardPanel.CardView[3].ListData[i].GetComponent<CardItem>().GetCardTex);
                    value2 += GetCardValue(cardPanel.CardView[3].ListData[i].GetComponent<CardItem>().GetCardTex,false);
                }
                ShowCardNum(cardPanel.CardView[3].ListData[cardPanel.CardView[3].ListData.Count - 1].GetComponent<CardItem>(),  value == value2 ? value.ToString() : value.ToString() + "/" + value2.ToString());
            }
            
        }
        /// <summary>
        /// Shows the final result once per round: the state 4 guard drops repeats, and the state is
        /// set before any drawing.
        /// </summary>
        public void GameEnd(EventX obj)
        {
            if (deskState == 0) { return; }
            if (deskState == 4) { return; }
            deskState = 4;
            var desk = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackDeskPanel>(typeof(BlackJackDeskPanel), UIType.Normal, UICollider.None);
            desk.t=0;
            PBBJSynResult info = (PBBJSynResult)obj.mData;
            int newpos = 3;
            var cardPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), UIType.Normal, UICollider.None);
            for (int i = 0; i < info.playercards.Length; i++)
            {
                 newpos = ChairNOToNewCoordinate(info.playercards[i].pos, myStation);
                int value=0;
                int value2=0;
                 for(int j=0;j<info.playercards[i].handCards.Length;j++){
                    value+=GetCardValue(info.playercards[i].handCards[j]);
                     value2+=GetCardValue(info.playercards[i].handCards[j],false);
                 }
                // Busted hands get no marker here. Other hands show type 21 when either total is
                // 21, else the server's result code, in the unsplit view or in split view
                // newpos*2+sort.
                if(!info.playercards[i].boom){
                    if(!info.playercards[i].split){
                        if(value==21||value2==21){
                            cardPanel.ShowCardType(newpos,21,false);
                        }else{
                            cardPanel.ShowCardType(newpos,info.playercards[i].result,false);
                        }

                    }else{
                        if(value==21||value2==21){
                            cardPanel.ShowCardType(newpos*2+info.playercards[i].sort,21,true);
                        }else{
                             cardPanel.ShowCardType(newpos*2+info.playercards[i].sort,info.playercards[i].result,true);
                        }
                        
                    }
                   
                }
            }
             // The whole result value is handed to the player panel's particle effect.
             AlwaySingle<NuiManager>.Instance.AddStaticPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), UIType.Normal, UICollider.None).SetParticle(info.result);
            if(this.isWatch)
            {
                 // Watchers get the 等待开局 countdown for the pause before the next round.
                 StartCoroutine( desk.SetTimer(info.second,"等待开局："));
            } 
        }

        /// <summary>
        /// 将椅子号转换为新坐标
        /// </summary>
        /// <param name="station"></param>
        /// <param name="MyChairNO"></param>
        /// <returns></returns>
        public int ChairNOToNewCoordinate(int station, int MyChairNO)
        {
            // Rotates server seats so that MyChairNO becomes 0. With MyChairNO 2: station 2 gives
            // 0, station 0 gives 1 and station 1 gives 2. For non-negative stations and MyChairNO
            // of at most 3, the sum stays non-negative and the result is 0, 1 or 2, so banker slot
            // 3 is never produced.
            int newpos = (station + 3 - MyChairNO) % 3;
            return newpos;
        }
        /// <summary>
        /// 将座位号转换为椅子序号
        /// </summary>
        /// <param name="index"></param>
        /// <param name="MyChairNO"></param>
        /// <returns></returns>
        public int stationToChairNO(int index, int MyChairNO)
        {
            // Reverse of the rotation: view index 1 with MyChairNO 2 gives 0, matching station 0
            // mapping to 1 above. The result is reduced modulo 3, so a station numbered 3 comes
            // back as 0.
            return (index + MyChairNO) % 3;
        }

        /// <summary>
        /// Redraws a hand from all its cards (RefreshPrefabs rebuilds the rows), face up but the
        /// new last card, which SendCardAnim turns over when it lands.
        /// </summary>
        private void RefreshHand(Assets.Scripts.Module.Common.Ui.BaseScrollView.BaseScrollView view, int[] cards, int player, Vector3 size)
        {
            // One entry per card in the given order, so the rebuilt view holds every card, old and
            // new.
            List<CardItemData> datas = new List<CardItemData>();
            foreach (int card in cards)
                datas.Add(new CardItemData { value = card, num = datas.Count, player = player, isLiang = true, size = size });
            view.RefreshPrefabs(datas, false);
            // The bound is Count - 1, so an empty array turns nothing over and a one-card hand
            // leaves its only card untouched.
            for (int i = 0; i < datas.Count - 1; i++)
                view.ListData[i].GetComponent<CardItem>().ShowCard(datas[i].value, true);
        }

        /// <summary>
        /// 显示牌的点数
        /// </summary>
        public void ShowCardNum(CardItem card, string num)
        {
            // A null num clears the label. The handlers do this on the old last card before the
            // new total is written.
            card.SetCardNum = num;
        }
        private int GetCardValue(int card,bool isA=true)
        {
            // The low byte of the card code is its rank, and the higher bits are ignored. Ranks
            // above 10 count as 10, so 11, 12 and 13 all give 10.
            int temp = card & 0xFF;
            // With isA false only rank 1 changes, to 11. Every other rank takes the else path and
            // is capped at 10 in the same way.
            if (temp == 1 && !isA)
            {
                temp = 11;
            }
            else
            {
                temp = (temp > 10) ? 10 : temp;
            }

            return temp;
        }
    }
}
