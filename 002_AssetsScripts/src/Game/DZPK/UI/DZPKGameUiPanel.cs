/*
 * Runs the table screen of the DZPK card game. It turns events relayed by DZPKGameManager into
 * what is shown: dealer marker, pot totals and chip stacks, public cards, action bars and the
 * next-hand countdown. Button, toggle and slider input goes back to the same manager as betting
 * requests. Round state lives on the DZPKGameController singleton, and the handlers here both read
 * and write it: pot total, AddCoinMinGold, FollowGold, the local stack, the auto-action flags and
 * PublicCardList. Amounts are carried in thousandths and shown divided by 1000 with two decimals.
 * A hand runs through SyndealRoleCard (reset), NowOperation and SynOperation (turns),
 * SynPublicCard (board) and SyncaclResult (winner highlight and countdown).
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.DZPK.Manager;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.Zjh.Common;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.DZPk;
using DG.Tweening;
using foundation;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.DZPK.UI
{
    /// <summary>
    /// Besides what it reads from DZPKGameController, the panel keeps only the pending slider
    /// amount, the rule panel's open flag, the cached card layout and the running countdown.
    /// </summary>
    class DZPKGameUiPanel : NBasePanel
    {
        /// <summary>
        /// True while the rule panel is slid into view. Rule flips it on every press and uses it to
        /// choose which way the panel tweens.
        /// </summary>
        public bool IsOpenRule = false;
        public Text PoolGold;
        public Text RoomInfoText;
        public Image ImageBattery;
        public Button QuitGameButton;
        public Button RuleButton;
        Button CloseRuleButton;
        public Button SettingButton;
        public GameObject BankPosGameObject;
        /// <summary>
        /// Holds one instantiated chip-pool object per pot, in creation order. ChipToPlyaerEnd
        /// indexes into it with the number carried by its event. ClearChipPools destroys and
        /// empties it together with the controller's ChipPoolTransform list.
        /// </summary>
        public List<GameObject> ChipPoolsList;
        public Transform ChipPoolsTransform;
        GameObject RulePanelGameObject;
        public Button Charge;
        /// <summary>
        /// Slots are filled by position, so slot i shows entry i of the controller's
        /// PublicCardList. GameResult relies on this when it maps a card value to a slot with
        /// IndexOf.
        /// </summary>
        public ZjhCard[] CenterCardList;//中间牌的列表
        public GameObject CardsRootGameObject;
        /// <summary>
        /// Shared parent of the public card slots, cached in OnInit from the first slot. Its layout
        /// is forced to rebuild after slots are activated so card positions update in the same
        /// frame.
        /// </summary>
        RectTransform CardsLayoutGroup;

        public Button AddCoinButton;
        public Button FollowCoinButton;
        public Button RangCoinButton;
        public Button AllInButton;
        public Button DropButton;
        public Button MangCoin3Button;
        public Button MangCoin4Button;
        public Button PoolCoinButton;
        public GameObject DownButtonMyTurnGameObject;
        public GameObject DownButtonOhtersTurnGameObject;
        public Toggle AutoDropOrRangButton;
        public Toggle AutoRangButton;
        public Toggle AutoFollowButton;
        public Toggle AutoFloowAnyButton;
        /// <summary>
        /// Pending raise in thousandths. AddCoin sets it to the minimum raise, the slider changes
        /// it, and AddCoinSure sends it.
        /// </summary>
        public long SliderAddCoinNun;
        public GameObject DownAddPanelGameObject;
        public Button BackMyTurnButton;
        public Button[] AddCoinButtons;
        public Button AddSureButton;
        public Slider AddSlider;
        public Image AddsliderFillImage;
        public Image AllInIamge;
        public GameObject GameCountDownPanelGameObject;
        public GameObject GameWaitNextPanelGameObject;
        /// <summary>
        /// Kept so SendCard can stop a countdown still running from the previous result when the
        /// next hand is dealt.
        /// </summary>
        IEnumerator gameCountDownEnumerator;
        protected override void OnStart()
        {
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
        }
        protected override void OnInit()
        {
            // A room type outside these four cases leaves RoomInfoText unchanged.
            switch (GameSingle<DZPKGameController>.Instance.RoomType)
            {

                case RoomType.Room1:
                    RoomInfoText.text = "初级场 小/大盲注 ：0.2/0.4 不限注";
                    break;
                case RoomType.Room2:
                    RoomInfoText.text = "中级场 小/大盲注 ：1/2 不限注";
                    break;
                case RoomType.Room3:
                    RoomInfoText.text = "高级场 小/大盲注 ：3/6 不限注";
                    break;
                case RoomType.Room4:
                    RoomInfoText.text = "土豪场 小/大盲注 ：5/10 不限注";
                    break;
            }
            // Requires CenterCardList to have at least one slot. All slots share this parent.
            CardsLayoutGroup = CenterCardList[0].transform.parent.GetComponent<RectTransform>();
            QuitGameButton.onClick.AddListener(QuitGame);
            RuleButton.onClick.AddListener(Rule);
            SettingButton.onClick.AddListener(Setting);
            AddSureButton.onClick.AddListener(AddCoinSure);
            AddCoinButton.onClick.AddListener(AddCoin);
            FollowCoinButton.onClick.AddListener(FollowCoin);
            RangCoinButton.onClick.AddListener(RangCoin);
            DropButton.onClick.AddListener(DropCard);
            AllInButton.onClick.AddListener(AllIn);
            MangCoin3Button.onClick.AddListener(MangCoin3);
            MangCoin4Button.onClick.AddListener(MangCoin4);
            PoolCoinButton.onClick.AddListener(AddPoolCoin);
            BackMyTurnButton.onClick.AddListener(BackMyTurn);
            // The presets are bound by array position, so AddCoinButtons needs at least five
            // entries. AddCoin's enabling rules disable from index 4 downward, so they assume the
            // amounts rise with the index.
            AddCoinButtons[0].onClick.AddListener(ButtonsAdd20);
            AddCoinButtons[1].onClick.AddListener(ButtonsAdd40);
            AddCoinButtons[2].onClick.AddListener(ButtonsAdd100);
            AddCoinButtons[3].onClick.AddListener(ButtonsAdd200);
            AddCoinButtons[4].onClick.AddListener(ButtonsAdd400);
            // Each toggle only mirrors its state into a controller flag. NowOpeartion reads the
            // flags when the local turn arrives and clears both the flag and the toggle once it
            // acts.
            AutoDropOrRangButton.onValueChanged.AddListener((bool isOn) => {
                DropOrRang(AutoDropOrRangButton, isOn);
            });
            AutoRangButton.onValueChanged.AddListener((bool isOn) => {
                AutoRang(AutoRangButton, isOn);
            });
            AutoFollowButton.onValueChanged.AddListener((bool isOn) => {
                AutoFollow(AutoFollowButton, isOn);
            });
            Charge.onClick.AddListener(ChongZhi);
            AutoFloowAnyButton.onValueChanged.AddListener((bool isOn) => {
                AutoFloowAny(AutoFloowAnyButton, isOn);
            });
            // The slider is passed with its value; OnSliderValueChange treats the value as a 0 to
            // 100 percentage of the stack.
            AddSlider.onValueChanged.AddListener((float value) => {
                OnSliderValueChange(value, AddSlider);
            });
            // Each subscription here has a matching removal in OnRemove. Adding one without
            // removing it there leaves the handler registered on the manager after the panel is
            // removed.
            GameSingle<Module.PhoneState.PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
            GameSingle<DZPKGameManager>.Instance.addEventListener("RoomInfo", RoomInfo);
            GameSingle<DZPKGameManager>.Instance.addEventListener("SyncaclResult", GameResult);
            GameSingle<DZPKGameManager>.Instance.addEventListener("SynPublicCard", PublicCard);
            GameSingle<DZPKGameManager>.Instance.addEventListener("SyndealRoleCard", SendCard);
            GameSingle<DZPKGameManager>.Instance.addEventListener("SynOperation", PlayerOperation);
            GameSingle<DZPKGameManager>.Instance.addEventListener("NowOperation", NowOpeartion);
            GameSingle<DZPKGameManager>.Instance.addEventListener("ChipToPlyaerEnd", ChipToPlyaerEnd);
            GameSingle<DZPKGameManager>.Instance.addEventListener("QuieGameByServer", QuieGameByServer);

        }
        protected override void OnRemove()
        {
            GameSingle<DZPKGameManager>.Instance.removeEventListener("RoomInfo", RoomInfo);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("SyncaclResult", GameResult);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("SynPublicCard", PublicCard);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("SyndealRoleCard", SendCard);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("SynOperation", PlayerOperation);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("NowOperation", NowOpeartion);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("ChipToPlyaerEnd", ChipToPlyaerEnd);
            GameSingle<DZPKGameManager>.Instance.removeEventListener("QuieGameByServer", QuieGameByServer);
            GameSingle<Module.PhoneState.PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;
        }

        // 初次进入刷新房间数据
        private void RoomInfo(EventX obj)
        {
            // Handles the snapshot sent on entering a table and rebuilds dealer, pots, board and
            // the local action bar from it. Server positions go through GamePosToSeat. Seat 0 is
            // the local player, as the turn checks below assume.
            var info = (PBEHEnterGameRs)obj.mData;
            var bankPos = GameSingle<DZPKGameController>.Instance.GamePosToSeat(info.bankpos);
            GameSingle<DZPKGameController>.Instance.BankPos = bankPos;
            SetBankPos(bankPos);
            GameDebug.LogGame("庄家位置：" + bankPos);
            // While waiting for the next hand, only the dealer marker and the wait panel are set.
            // Pots, board and buttons are left for SendCard.
            if (GameSingle<DZPKGameController>.Instance.GameState == DZPKGameState.WaitforNext)
            {
                GameWaitNextPanelGameObject.SetActive(true);
                return;
            }
            PoolGold.text = (info.lottery / 1000f).ToString("#0.00");
            // More than one pool entry builds one chip pool per entry; otherwise a single pool is
            // built from lottery, even when that is zero. Example: pool [30000, 12000] builds two
            // stacks, while a null or one-entry pool builds one stack of lottery.
            if (info.pool != null && info.pool.Length > 1)
            {
                GameDebug.LogGame("总奖池数量:" + info.pool.Length);
                for (int i = 0; i < info.pool.Length; i++)
                {
                    CreateChipPool(info.pool[i]);
                }

            }
            else
            {
                CreateChipPool(info.lottery);
            }

            if (info.cards != null)
            {
                CardsRootGameObject.SetActive(true);
                // Recording the restored count lets PublicCard flip only later cards instead of
                // dealing the board again. The cards array must not be longer than CenterCardList.
                GameSingle<DZPKGameController>.Instance.NowPublicCardCounts = info.cards.Length;
                for (int i = 0; i < info.cards.Length; i++)
                {
                    GameDebug.LogGame("公共牌：" + info.cards[i]);
                    CenterCardList[i].gameObject.SetActive(true);
                    CenterCardList[i].SetCardTypeToCloseCard(info.cards[i]);
                    CenterCardList[i].SetCardState(ZjhCardStateEnum.CloseToOpen);
                    GameSingle<DZPKGameController>.Instance.PublicCardList.Add(info.cards[i]);
                }
            }
            // Rebuilds the row after slots were switched on, so positions are right immediately.
            LayoutRebuilder.ForceRebuildLayoutImmediate(CardsLayoutGroup);
            // Only the local player's entry is handled. The loop stops at the first entry whose
            // param1 equals CommonManager.UserId.
            foreach (var userId in info.listPos)
            {
                if (userId.param1 == CommonManager.UserId)
                {
                    // A local entry with param4 of 4 or 0 ends the search without showing any
                    // action bar. That player gets buttons only from a later NowOperation event.
                    if (userId.param4 == 4 || userId.param4 == 0)
                    {
                        break;
                    }
                    // On the local turn, FollowGold is stored and the bar shows either Rang or
                    // Follow. Otherwise the bar for other players' turns opens.
                    if (GameSingle<DZPKGameController>.Instance.GamePosToSeat(info.current) == 0)
                    {
                        GameSingle<DZPKGameController>.Instance.FollowGold = info.followgold;
                        var haveRang = false;
                        // Rang is possible only when the allowed operation codes include
                        // BetOperation.Up. Then Follow is hidden; otherwise Follow shows the
                        // amount, e.g. followgold 4000 as "4.00".
                        foreach (var oper in info.operation)
                        {
                            if (oper == (int)BetOperation.Up)
                            {
                                haveRang = true;
                            }
                        }
                        GameDebug.LogGame("是否可以让注:" + haveRang);
                        if (!haveRang)
                        {
                            FollowCoinButton.gameObject.SetActive(true);
                            RangCoinButton.gameObject.SetActive(false);
                            var followText = FollowCoinButton.GetComponentInChildren<Text>();
                            followText.text = (info.followgold / 1000f).ToString("#0.00");
                        }
                        else
                        {
                            FollowCoinButton.gameObject.SetActive(false);
                            RangCoinButton.gameObject.SetActive(true);
                        }
                        DownButtonMyTurnGameObject.SetActive(true);
                    }
                    else
                    {
                        DownButtonOhtersTurnGameObject.SetActive(true);
                    }


                    // In FirstAdd the two presets are labelled as BigMangCoin multiples, in other
                    // states as pot fractions. These match the amounts MangCoin3 and MangCoin4
                    // compute in the same states.
                    if(GameSingle<DZPKGameController>.Instance.GameState == DZPKGameState.FirstAdd)
                    {
                        MangCoin3Button.transform.GetComponentInChildren<Text>().text = "3X大盲";
                        MangCoin4Button.transform.GetComponentInChildren<Text>().text = "4X大盲";
                    }
                    else
                    {
                        MangCoin3Button.transform.GetComponentInChildren<Text>().text = "1/2底池";
                        MangCoin4Button.transform.GetComponentInChildren<Text>().text = "2/3底池";
                    }
                    break;
                }
            }

            // A snapshot without local cards also opens the wait panel, after the rest of the
            // table has been restored.
            if (info.localplayercards == null)
            {
                GameWaitNextPanelGameObject.SetActive(true);
            }
        }

        private void NowOpeartion(EventX obj)
        {
            // Called when the server announces whose turn it is. The minimum raise is stored
            // before any other check, even for a player who cannot act, so the raise panel always
            // starts from the latest value.
            var operation = (PBSSynOperation)obj.mData;
            GameSingle<DZPKGameController>.Instance.AddCoinMinGold = operation.addgold;
            GameDebug.LogGame("加注最小值：" + operation.addgold);
            // A local player in Drop, Allin or Null state gets every action bar and the raise
            // panel hidden. FollowGold is not updated in that case.
            if (GameSingle<DZPKGameController>.Instance.LocalPlayerState == DZPKPlayerState.Drop || GameSingle<DZPKGameController>.Instance.LocalPlayerState == DZPKPlayerState.Null || GameSingle<DZPKGameController>.Instance.LocalPlayerState == DZPKPlayerState.Allin)
            {
                DownButtonMyTurnGameObject.SetActive(false);
                DownButtonOhtersTurnGameObject.SetActive(false);
                DownAddPanelGameObject.SetActive(false);
                return;
            }
            GameSingle<DZPKGameController>.Instance.FollowGold = operation.followgold;
            GameDebug.LogGame("跟最小值：" + operation.followgold);
            // On the local turn, auto-actions are tried first, then the preset buttons are enabled
            // or disabled, then the visible button set is chosen.
            if (GameSingle<DZPKGameController>.Instance.GamePosToSeat(operation.now) == 0)
            {
                //我的回合声音
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/my_turn"));
                var haveRang = false;
                foreach (var oper in operation.operation)
                {
                    if (oper == (int)BetOperation.Up)
                    {
                        haveRang = true;
                    }
                }
                GameDebug.LogGame("是否可以让注:" + haveRang);// 可以让就不请求跟
                // The auto-actions are tried in this order: AutoRang (only if Rang is allowed),
                // AutoFollow, AutoFollowAny, then AutoRangOrDrop. The first that applies clears
                // its toggle and flag before sending, so it acts for this turn only. The method
                // then returns without opening the action bar.
                if (GameSingle<DZPKGameController>.Instance.AutoRang && haveRang)
                {
                    AutoRangButton.isOn = false;
                    GameSingle<DZPKGameController>.Instance.AutoRang = false;
                    GameSingle<DZPKGameManager>.Instance.RangCard();
                    return;
                }
                // AutoFollow and AutoFollowAny need a nonzero follow amount that the stack covers.
                // With a follow amount of zero both are skipped, and play falls through to
                // AutoRangOrDrop or manual input.
                if (GameSingle<DZPKGameController>.Instance.AutoFollow && GameSingle<DZPKGameController>.Instance.LocalPlayerGold >= operation.followgold && operation.followgold != 0)
                {
                    AutoFollowButton.isOn = false;
                    GameSingle<DZPKGameController>.Instance.AutoFollow = false;
                    GameSingle<DZPKGameManager>.Instance.FollowCoin();
                    return;
                }
                if (GameSingle<DZPKGameController>.Instance.AutoFollowAny && GameSingle<DZPKGameController>.Instance.LocalPlayerGold >= operation.followgold && operation.followgold != 0)
                {
                    AutoFloowAnyButton.isOn = false;
                    GameSingle<DZPKGameController>.Instance.AutoFollowAny = false;
                    GameSingle<DZPKGameManager>.Instance.FollowCoin();
                    return;
                }
                // AutoRangOrDrop always acts when set: it sends Rang if allowed, otherwise
                // DropCard.
                if (GameSingle<DZPKGameController>.Instance.AutoRangOrDrop)
                {
                    if (haveRang)
                    {
                        AutoDropOrRangButton.isOn = false;
                        GameSingle<DZPKGameController>.Instance.AutoRangOrDrop = false;
                        GameSingle<DZPKGameManager>.Instance.RangCard();
                        return;
                    }
                    else
                    {
                        AutoDropOrRangButton.isOn = false;
                        GameSingle<DZPKGameController>.Instance.AutoRangOrDrop = false;
                        GameSingle<DZPKGameManager>.Instance.DropCard();
                        return;
                    }
                }

                // Outside FirstAdd the presets are half the pot, two thirds of the pot and the
                // whole pot. Each is enabled only if it is at least the minimum raise and the
                // stack covers it. Example: pot 12000, minimum raise 5000, stack 7000 enables half
                // (6000) and disables two thirds (8000) and pot (12000).
                if (GameSingle<DZPKGameController>.Instance.GameState != DZPKGameState.FirstAdd)
                {
                    var onehalf = GameSingle<DZPKGameController>.Instance.NowPoolGold * 0.5f;
                    var twothrade = GameSingle<DZPKGameController>.Instance.NowPoolGold * 0.6666667f;
                    var pool = GameSingle<DZPKGameController>.Instance.NowPoolGold;
                    if (onehalf < operation.addgold || GameSingle<DZPKGameController>.Instance.LocalPlayerGold < onehalf)
                    {
                        MangCoin3Button.interactable = false;
                    }
                    else
                    {
                        MangCoin3Button.interactable = true;
                    }
                    if (twothrade < operation.addgold || GameSingle<DZPKGameController>.Instance.LocalPlayerGold < twothrade)
                    {
                        MangCoin4Button.interactable = false;
                    }
                    else
                    {
                        MangCoin4Button.interactable = true;
                    }
                    if (pool < operation.addgold || GameSingle<DZPKGameController>.Instance.LocalPlayerGold < pool)
                    {
                        PoolCoinButton.interactable = false;
                    }
                    else
                    {
                        PoolCoinButton.interactable = true;
                    }
                }
                else
                {
                    // In FirstAdd the presets are three and four times BigMangCoin plus the pot,
                    // tested the same way. Example: BigMangCoin 2000, minimum raise 4000, stack
                    // 7000 enables 3x (6000) but not 4x (8000).
                    var threetime = GameSingle<DZPKGameController>.Instance.BigMangCoin * 3;
                    var fourtime = GameSingle<DZPKGameController>.Instance.BigMangCoin * 4;
                    var pool = GameSingle<DZPKGameController>.Instance.NowPoolGold;

                    if (threetime < operation.addgold || GameSingle<DZPKGameController>.Instance.LocalPlayerGold < threetime)
                    {
                        MangCoin3Button.interactable = false;
                    }
                    else
                    {
                        MangCoin3Button.interactable = true;
                    }
                    if (fourtime < operation.addgold || GameSingle<DZPKGameController>.Instance.LocalPlayerGold < fourtime)
                    {
                        MangCoin4Button.interactable = false;
                    }
                    else
                    {
                        MangCoin4Button.interactable = true;
                    }
                    if (pool < operation.addgold || GameSingle<DZPKGameController>.Instance.LocalPlayerGold < pool)
                    {
                        PoolCoinButton.interactable = false;
                    }
                    else
                    {
                        PoolCoinButton.interactable = true;
                    }
                }

                // When the minimum raise exceeds the stack, AddCoin and Follow are hidden. AllIn
                // appears if any chips remain. AllIn moves to the AddCoin button's spot when Rang
                // is shown beside it, or to Follow's spot when Rang is hidden.
                if (operation.addgold > GameSingle<DZPKGameController>.Instance.LocalPlayerGold)
                {
                    FollowCoinButton.gameObject.SetActive(false);
                    AddCoinButton.gameObject.SetActive(false);
                    if (GameSingle<DZPKGameController>.Instance.LocalPlayerGold > 0)
                    {

                        AllInButton.gameObject.SetActive(true);
                    }else
                    {
                        AllInButton.gameObject.SetActive(false);
                    }
                    if (haveRang)
                    {
                        RangCoinButton.gameObject.SetActive(true);
                        AllInButton.transform.localPosition = AddCoinButton.transform.localPosition;


                    }
                    else
                    {
                        RangCoinButton.gameObject.SetActive(false);

                        AllInButton.transform.localPosition = FollowCoinButton.transform.localPosition;

                    }
                }
                else
                {
                    // Otherwise AddCoin is available and AllIn stays hidden. Rang or Follow is
                    // shown by the same rule RoomInfo uses.
                    AddCoinButton.gameObject.SetActive(true);
                    AllInButton.gameObject.SetActive(false);
                    if (haveRang)
                    {
                        FollowCoinButton.gameObject.SetActive(false);
                        RangCoinButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        FollowCoinButton.gameObject.SetActive(true);
                        RangCoinButton.gameObject.SetActive(false);
                        var followText = FollowCoinButton.GetComponentInChildren<Text>();
                        followText.text = (operation.followgold / 1000f).ToString("#0.00");
                    }
                }
                DownButtonMyTurnGameObject.SetActive(true);
                DownButtonOhtersTurnGameObject.SetActive(false);
            }
            else
            {
                //下个玩家声音
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/next"));

                // On another player's turn the raise panel and local action bar close, and the
                // pre-select toggles open.
                DownAddPanelGameObject.SetActive(false);
                DownButtonMyTurnGameObject.SetActive(false);
                DownButtonOhtersTurnGameObject.SetActive(true);
                // AutoFollow is offered, labelled with the amount, when the follow amount is
                // positive and the stack covers it. AutoRang is offered when the amount is zero.
                // If the stack cannot cover the amount, neither toggle's visibility changes.
                if (GameSingle<DZPKGameController>.Instance.LocalPlayerGold >= operation.followgold)
                {
                    if (operation.followgold > 0)
                    {
                        AutoFollowButton.gameObject.SetActive(true);
                        var followText = AutoFollowButton.GetComponentInChildren<Text>();
                        followText.text = "跟 " + (operation.followgold / 1000f).ToString("#0.00");
                        AutoRangButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        AutoFollowButton.gameObject.SetActive(false);
                        AutoRangButton.gameObject.SetActive(true);
                    }
                }
            }
        }




        private void PlayerOperation(EventX obj)
        {
            // Applies an action's result. The pot text and the controller's NowPoolGold are
            // updated, and the presets and AddPoolCoin read NowPoolGold.
            var syn = (SynOperation)obj.mData;
            PoolGold.text = (syn.lottery / 1000f).ToString("#0.00");
            GameSingle<DZPKGameController>.Instance.NowPoolGold = syn.lottery;
            // Chip pools are rebuilt from scratch only when there is more than one pot. With one
            // pot or none, the existing pools stay as they are.
            if (syn.pool != null && syn.pool.Length > 1)
            {
                ClearChipPools();
                if (GameSingle<DZPKGameController>.Instance.ChipPoolTransform.Count < syn.pool.Length)
                {
                    for (int i = 0; i < syn.pool.Length; i++)
                    {
                        CreateChipPool(syn.pool[i]);
                    }
                }
            }

            // When the acting seat is the local one, its action bar and raise panel close so the
            // buttons are not left open after the action.
            if (GameSingle<DZPKGameController>.Instance.GamePosToSeat(syn.pos) == 0)
            {
                DownAddPanelGameObject.SetActive(false);
                DownButtonMyTurnGameObject.SetActive(false);
            }
        }

        // 发牌
        private void SendCard(EventX obj)
        {
            // Starts a new hand: moves the dealer marker and resets every per-hand display.
            var card = (SyndealRoleCard)obj.mData;

            var bankPos = GameSingle<DZPKGameController>.Instance.GamePosToSeat(card.bankpos);
            GameSingle<DZPKGameController>.Instance.BankPos = bankPos;
            SetBankPos(bankPos);
            GameDebug.LogGame("庄家位置：" + bankPos);
            // The pot starts as the sum of the two blind amounts. Example: SmallMangCoin 2000 and
            // BigMangCoin 4000 show "6.00".
            var mangGold = GameSingle<DZPKGameController>.Instance.BigMangCoin + GameSingle<DZPKGameController>.Instance.SmallMangCoin;
            PoolGold.text = (mangGold / 1000f).ToString("#0.00");
            GameSingle<DZPKGameController>.Instance.NowPoolGold = mangGold;//总池
            GameSingle<DZPKGameController>.Instance.NowPublicCardCounts = 0; //公共牌数量
            GameSingle<DZPKGameController>.Instance.PublicCardList.Clear();//公共牌为0
            GameWaitNextPanelGameObject.SetActive(false);
            // Stops a countdown left from the previous result so it cannot hide or overwrite the
            // countdown panel during the new hand.
            if (gameCountDownEnumerator != null)
            {
                StopCoroutine(gameCountDownEnumerator);
            }
            GameCountDownPanelGameObject.SetActive(false);
            for (int i = 0; i < CenterCardList.Length; i++)
            {
                CenterCardList[i].gameObject.SetActive(false);
            }
            CardsRootGameObject.SetActive(false);
            // SetWhite removes the mask GameResult put on board cards, so the next board starts
            // unmasked.
            foreach (var cardWhite in CenterCardList)
            {
                cardWhite.SetWhite();
            }
            // Old pools are destroyed here. PublicCard creates the first pool of the hand when
            // board cards arrive.
            ClearChipPools();
            MangCoin3Button.transform.GetComponentInChildren<Text>().text = "3X大盲";
            MangCoin4Button.transform.GetComponentInChildren<Text>().text = "4X大盲";
        }

        private void GameResult(EventX obj)
        {
            var result = (SyncaclResult)obj.mData;
            // Winner highlighting runs only when more than one hand was compared. With a single
            // entry, only the pot reset and countdown below run.
            if (result.comparecards.Length > 1)
            {
                foreach (var item in result.comparecards)
                {
                    // For each winning entry, its card-type effect plays, every board card is
                    // masked, and the board cards in the winning combination are unmasked again.
                    // Each winner re-masks the board, so with several winners the highlight left
                    // on screen belongs to the last winner in the array.
                    if (item.winresult > 0)
                    {
                        CreateCardTypeEffect((CardType)Enum.ToObject(typeof(CardType), item.cardType));
                        var winningCardList = new List<int>();
                        foreach (var resultcards in item.resultCards)
                        {
                            winningCardList.Add(resultcards);
                        }
                        foreach (var losecards in GameSingle<DZPKGameController>.Instance.PublicCardList)
                        {
                            // IndexOf maps a board card value back to its slot. This works because
                            // PublicCardList and the slots are filled in the same order.
                            var index = GameSingle<DZPKGameController>.Instance.PublicCardList.IndexOf(losecards);
                            CenterCardList[index].SetMask();
                        }
                        foreach (var losecards in GameSingle<DZPKGameController>.Instance.PublicCardList)
                        {
                            foreach (var wincardIds in winningCardList)
                            {
                                if (losecards == wincardIds)
                                {
                                    var index = GameSingle<DZPKGameController>.Instance.PublicCardList.IndexOf(wincardIds);
                                    CenterCardList[index].SetWhite();
                                    break;
                                }
                            }
                        }

                    }
                }
            }
            // Only the pot text is zeroed. Chip pool objects stay until ChipToPlyaerEnd hides them
            // or SendCard destroys them.
            PoolGold.text = "0.00";
            GameWaitNextPanelGameObject.SetActive(false);

            // The enumerator is kept so SendCard can stop it early.
            gameCountDownEnumerator = GameStartCountDown(result.second);
            StartCoroutine(gameCountDownEnumerator);
            DownButtonMyTurnGameObject.SetActive(false);
            DownButtonOhtersTurnGameObject.SetActive(false);
        }

        /// <summary>
        /// Counts from seconds down to 0, one step per second, seconds + 1 steps in all. The text
        /// updates every step, but the panel is shown only once the remaining value is 3 or less.
        /// Example: 5 updates hidden text for 5 and 4, shows 3, 2, 1, 0, then hides after about six
        /// seconds. With 3 or less the panel shows at once.
        /// </summary>
        IEnumerator GameStartCountDown(int seconds)
        {
            var showTime = seconds;
            for (int i = 0; i <= showTime; i++)
            {
                if (seconds <= 3)
                {
                    if (!GameCountDownPanelGameObject.activeSelf)
                    {
                        GameCountDownPanelGameObject.SetActive(true);
                    }
                }
                // The countdown text must be the panel's second child. The value is written before
                // the decrement, so the first step shows the full count.
                GameCountDownPanelGameObject.transform.GetChild(1).GetComponent<Text>().text = (seconds--).ToString();
                yield return new WaitForSeconds(1);
            }
            GameCountDownPanelGameObject.SetActive(false);
        }

        private void PublicCard(EventX obj)
        {
            // A pot display must exist once board cards arrive. With no pools, one is created from
            // NowPoolGold; with exactly one, its label is refreshed. With side pots, nothing
            // changes here.
            if(GameSingle<DZPKGameController>.Instance.ChipPoolTransform.Count == 0)
            {
                CreateChipPool(GameSingle<DZPKGameController>.Instance.NowPoolGold);
            }else if(GameSingle<DZPKGameController>.Instance.ChipPoolTransform.Count == 1)
            {
                RefreshChipPool(GameSingle<DZPKGameController>.Instance.NowPoolGold, 0);
            }
            var pcard = (SynPublicCard)obj.mData;
            GameDebug.LogGame("公共牌有" + pcard.cards.Length);
            // The message carries the whole board so far, and only slots from the recorded count
            // onward are dealt. Example: after three cards the count is 3, so a four-card message
            // flips only slot 3. The board must not be longer than CenterCardList.
            var startCount = GameSingle<DZPKGameController>.Instance.NowPublicCardCounts;
            CardsRootGameObject.SetActive(true);
            for (long i = startCount; i < pcard.cards.Length; i++)
            {
                GameDebug.LogGame("公共牌：" + pcard.cards[i]);
                CenterCardList[i].gameObject.SetActive(true);
                CenterCardList[i].SetCardTypeToCloseCard(pcard.cards[i]);
                CenterCardList[i].SetCardState(ZjhCardStateEnum.CloseToOpen);
                GameSingle<DZPKGameController>.Instance.PublicCardList.Add(pcard.cards[i]);
            }
            GameSingle<DZPKGameController>.Instance.NowPublicCardCounts = pcard.cards.Length;
            LayoutRebuilder.ForceRebuildLayoutImmediate(CardsLayoutGroup);
            // Relabels the presets as pot fractions, the amounts MangCoin3 and MangCoin4 send
            // outside FirstAdd.
            MangCoin3Button.transform.GetComponentInChildren<Text>().text = "1/2底池";
            MangCoin4Button.transform.GetComponentInChildren<Text>().text = "2/3底池";

        }
        private void QuieGameByServer(EventX obj)
        {
            // Opens the notice panel for an exit decided by the server. The table panel itself is
            // not closed here.
            AlwaySingle<NuiManager>.Instance.AddMaxPanel<DZPKQuitGameByServer>(typeof(DZPKQuitGameByServer));
        }
        private void ChipToPlyaerEnd(EventX obj)
        {
            // The event data is a boxed int index into ChipPoolsList. The pool is only hidden, so
            // it stays in the list until ClearChipPools.
            var index = (int)obj.mData;
            ChipPoolsList[index].gameObject.SetActive(false);
        }

        #region 事件

        /// <summary>
        /// 设置
        /// </summary>
        void Setting()
        {
            // Reuses the settings panel from the LongHuDou UI namespace.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), true);
        }

        /// <summary>
        /// 规则
        /// </summary>
        void Rule()
        {
            // The rule panel is built on the first press only, under the scene object named
            // LastPanel, and slides from x -250 to 250 over 0.25 seconds. Later presses slide the
            // same instance back and forth instead of creating it again.
            if (RulePanelGameObject == null)
            {
                IsOpenRule = true;
                RulePanelGameObject = GameObject.Instantiate<GameObject>(ResourceManager.LoadABGameObject("Game/DZPK/Prefabs/RulePanel"));
                RulePanelGameObject.transform.SetParent(GameObject.Find("LastPanel").transform);
                RulePanelGameObject.transform.localScale = Vector3.one;
                RulePanelGameObject.transform.localPosition = Vector3.zero;

                RulePanelGameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-250, 0);
                DOTween.To(() =>
                {
                    return RulePanelGameObject.transform.GetComponent<RectTransform>().anchoredPosition;
                }, (x) =>
                {
                    RulePanelGameObject.transform.GetComponent<RectTransform>().anchoredPosition = x;
                }, new Vector2(250, 0), 0.25f);
                CloseRuleButton = RulePanelGameObject.transform.Find("Close").GetComponent<Button>();
                // The close button calls Rule too, so it toggles the panel. It is hidden while the
                // panel is slid out and shown again when it slides back in.
                CloseRuleButton.onClick.AddListener(Rule);
            }
            else
            {
                if (IsOpenRule)
                {
                    IsOpenRule = false;
                    DOTween.To(() =>
                    {
                        return RulePanelGameObject.transform.GetComponent<RectTransform>().anchoredPosition;
                    }, (x) =>
                    {
                        RulePanelGameObject.transform.GetComponent<RectTransform>().anchoredPosition = x;
                    }, new Vector2(-250, 0), 0.25f);
                    CloseRuleButton.gameObject.SetActive(false);
                }
                else
                {
                    IsOpenRule = true;
                    DOTween.To(() =>
                    {
                        return RulePanelGameObject.transform.GetComponent<RectTransform>().anchoredPosition;
                    }, (x) =>
                    {
                        RulePanelGameObject.transform.GetComponent<RectTransform>().anchoredPosition = x;
                    }, new Vector2(250, 0), 0.25f);
                    CloseRuleButton.gameObject.SetActive(true);
                }

            }
        }

        private void QuitGame()
        {
            // During a hand, leaving first asks for confirmation, and SendExitGame runs only on
            // confirm. In WaitforNext state or with a Null player state, the exit is sent at once.
            if (GameSingle<DZPKGameController>.Instance.GameState != DZPKGameState.WaitforNext && GameSingle<DZPKGameController>.Instance.LocalPlayerState != DZPKPlayerState.Null)
            {
                UGUITool.ShowDoubleMessage("您当前正在游戏中，退出后系统会自动帮您让牌或弃牌，确定退出么？", AlwaySingle<EldatoHallManager>.Instance.SendExitGame);
            }
            else
            {
                AlwaySingle<EldatoHallManager>.Instance.SendExitGame();

            }
        }

        private void AddCoin()
        {
            // Opens the raise panel with the slider at 0. The pending amount and confirm label
            // start at the minimum raise, e.g. 8000 shown as "8.00".
            var gold = GameSingle<DZPKGameController>.Instance.LocalPlayerGold;
            AddSlider.value = 0;
            SliderAddCoinNun = GameSingle<DZPKGameController>.Instance.AddCoinMinGold;
            var start2 = AddSureButton.transform.GetChild(0).GetComponent<Text>();
            start2.text = (GameSingle<DZPKGameController>.Instance.AddCoinMinGold / 1000f).ToString("#0.00");
            // Amounts are in thousandths of a displayed unit, so 400000 is the 400.00 preset. The
            // preset checks run only when the stack is below 400000 or the minimum raise is above
            // it. All presets are enabled first; each branch then disables the presets the stack
            // cannot cover, for example all but the first two when the stack is between 40000 and
            // 100000. The last branch disables them all.
            foreach (var item in AddCoinButtons)
            {
                item.interactable = true;
            }
            if (gold < 400000 || 400000 < SliderAddCoinNun)
            {
                if (gold >= 200000 && gold < 400000 && 200000 >= SliderAddCoinNun)
                {
                    AddCoinButtons[4].interactable = false;
                }
                else if (gold >= 100000 && gold < 200000 && 100000 >= SliderAddCoinNun)
                {
                    AddCoinButtons[4].interactable = false;
                    AddCoinButtons[3].interactable = false;
                }
                else if (gold >= 40000 && gold < 100000 && 40000 >= SliderAddCoinNun)
                {
                    AddCoinButtons[4].interactable = false;
                    AddCoinButtons[3].interactable = false;
                    AddCoinButtons[2].interactable = false;
                }
                else if (gold >= 20000 && gold < 40000 && 20000 >= SliderAddCoinNun)
                {
                    AddCoinButtons[4].interactable = false;
                    AddCoinButtons[3].interactable = false;
                    AddCoinButtons[2].interactable = false;
                    AddCoinButtons[1].interactable = false;
                }
                else
                {
                    foreach (var item in AddCoinButtons)
                    {
                        item.interactable = false;
                    }
                }
            }
            // The action bar is hidden while the raise panel is open; BackMyTurn swaps them back.
            DownButtonMyTurnGameObject.SetActive(false);
            DownAddPanelGameObject.SetActive(true);
        }

        private void AllIn()
        {
            GameSingle<DZPKGameManager>.Instance.AllIn();
        }

        private void AddCoinSure()
        {
            // Presets are re-enabled here because AddCoin may have disabled them for this turn's
            // stack.
            foreach (var item in AddCoinButtons)
            {
                item.interactable = true;
            }
            DownAddPanelGameObject.SetActive(false);
            // A pending amount equal to the whole stack is sent as AllIn instead of a raise. That
            // is what the slider's 100 position produces.
            if (SliderAddCoinNun == GameSingle<DZPKGameController>.Instance.LocalPlayerGold)
            {
                GameSingle<DZPKGameManager>.Instance.AllIn();
                return;
            }
            GameSingle<DZPKGameManager>.Instance.AddCoin(SliderAddCoinNun);
        }
        private void BackMyTurn()
        {
            DownButtonMyTurnGameObject.SetActive(true);
            DownAddPanelGameObject.SetActive(false);
        }
        /// <summary>
        /// 所有底池筹码
        /// </summary>
        private void AddPoolCoin()
        {
            // Raises by NowPoolGold, which SendCard and PlayerOperation keep current.
            GameSingle<DZPKGameManager>.Instance.AddCoin(GameSingle<DZPKGameController>.Instance.NowPoolGold);
        }
        /// <summary>
        /// 自定义筹码按钮
        /// </summary>
        private void ButtonsAdd20()
        {
            // Preset amounts are fixed in thousandths, so this sends 20.00 in every room. AddCoin
            // disables presets the stack cannot cover.
            GameSingle<DZPKGameManager>.Instance.AddCoin(20000);
        }
        private void ButtonsAdd40()
        {
            GameSingle<DZPKGameManager>.Instance.AddCoin(40000);
        }
        private void ButtonsAdd100()
        {
            GameSingle<DZPKGameManager>.Instance.AddCoin(100000);
        }
        private void ButtonsAdd200()
        {
            GameSingle<DZPKGameManager>.Instance.AddCoin(200000);
        }
        private void ButtonsAdd400()
        {
            GameSingle<DZPKGameManager>.Instance.AddCoin(400000);
        }
        private void MangCoin4()
        {
            var count = 0L;
            if (GameSingle<DZPKGameController>.Instance.GameState != DZPKGameState.FirstAdd)
            {
                // Multiplying before the integer division keeps precision: a pot of 10000 gives
                // 6666. In FirstAdd the amount is four times BigMangCoin instead.
                count = GameSingle<DZPKGameController>.Instance.NowPoolGold * 2 / 3;
            }else
            {
                count = GameSingle<DZPKGameController>.Instance.BigMangCoin * 4;
            }
            GameSingle<DZPKGameManager>.Instance.AddCoin(count);
        }
        private void MangCoin3()
        {
            var count = 0L;
            if(GameSingle<DZPKGameController>.Instance.GameState != DZPKGameState.FirstAdd)
            {
                // Integer division truncates, so a pot of 10001 gives 5000. In FirstAdd it is
                // three times BigMangCoin instead.
                count = GameSingle<DZPKGameController>.Instance.NowPoolGold / 2;
            }else
            {
                count = GameSingle<DZPKGameController>.Instance.BigMangCoin * 3;
            }
            GameSingle<DZPKGameManager>.Instance.AddCoin(count);
        }
        private void DropCard()
        {
            GameSingle<DZPKGameManager>.Instance.DropCard();
        }
        private void FollowCoin()
        {
            GameSingle<DZPKGameManager>.Instance.FollowCoin();
        }
        private void RangCoin()
        {
            GameSingle<DZPKGameManager>.Instance.RangCard();
        }
        void AutoFloowAny(Toggle autoRangButton, bool isOn)
        {
            if (isOn)
            {
                // Sets the flag NowOpeartion checks after AutoFollow and before AutoRangOrDrop.
                GameSingle<DZPKGameController>.Instance.AutoFollowAny = true;
            }
            else
            {
                GameSingle<DZPKGameController>.Instance.AutoFollowAny = false;
            }
        }
        void AutoRang(Toggle autoRangButton, bool isOn)
        {
            if (isOn)
            {
                // Sets the flag NowOpeartion checks first, and only when Rang is allowed.
                GameSingle<DZPKGameController>.Instance.AutoRang = true;
            }
            else
            {
                GameSingle<DZPKGameController>.Instance.AutoRang = false;
            }
        }

        void DropOrRang(Toggle dropOrRangButton, bool isOn)
        {
            if (isOn)
            {
                // Sets the flag that makes NowOpeartion send Rang when allowed and DropCard
                // otherwise.
                GameSingle<DZPKGameController>.Instance.AutoRangOrDrop = true;
            }
            else
            {
                GameSingle<DZPKGameController>.Instance.AutoRangOrDrop = false;
            }
        }
        void AutoFollow(Toggle autoFollowButton, bool isOn)
        {
            if (isOn)
            {
                // Sets the flag NowOpeartion checks second; it needs a nonzero follow amount the
                // stack covers.
                GameSingle<DZPKGameController>.Instance.AutoFollow = true;
            }
            else
            {
                GameSingle<DZPKGameController>.Instance.AutoFollow = false;
            }
        }

        #endregion
        /// <summary>
        /// 电池
        /// </summary>
        /// <param name="battery"></param>
        void UpdateBattery(string battery)
        {
            // The string is "level|flag", with level a percentage from 0 to 100. A flag of 1 shows
            // the first child icon and a green fill. Otherwise the fill is red below 20, green at
            // 99 or above, and white in between. Example: "45|0" gives a white bar filled to 0.45.
            // A string without "|" takes the non-flag path.
            var batteryS = battery.Split('|');
            var bv = float.Parse(batteryS[0]);
            if (batteryS.Length > 1 && float.Parse(batteryS[1]) == 1)
            {
                ImageBattery.transform.GetChild(0).gameObject.SetActive(true);
                ImageBattery.color = new Color(50f / 255, 215f / 255, 21f / 255);
            }
            else
            {
                ImageBattery.transform.GetChild(0).gameObject.SetActive(false);
                if (bv < 20)
                {
                    ImageBattery.color = new Color(215f / 255, 28f / 255, 21f / 255);
                }
                else if (bv >= 99)
                {
                    ImageBattery.color = new Color(50f / 255, 215f / 255, 21f / 255);
                }
                else
                {
                    ImageBattery.color = new Color(1, 1, 1);
                }
            }
            ImageBattery.fillAmount = bv / 100;
        }
        /// <summary>
        /// 押注界面滑动条
        /// </summary>
        /// <param name="value"></param>
        /// <param name="item"></param>
        void OnSliderValueChange(float value, object item)
        {
            // The int cast drops fractions of the slider value. Positions at or below the minimum
            // raise's share of the stack give the minimum raise. Position 100 gives the whole
            // stack and shows the AllIn image. Anything between gives that percentage of the
            // stack. Example: stack 50000 and minimum 8000 (16%): 10 gives 8000, 40 gives 20000,
            // 100 gives 50000.
            AddsliderFillImage.fillAmount = value / 100;
            var sliderValue = (int)value;
            var minGole = GameSingle<DZPKGameController>.Instance.AddCoinMinGold;
            var localGole = GameSingle<DZPKGameController>.Instance.LocalPlayerGold;
            AllInIamge.enabled = false;
            if (sliderValue / 100f <= minGole * 1f / localGole)
            {
                SliderAddCoinNun = minGole;
            }
            else if (sliderValue == 100)
            {
                AllInIamge.enabled = true;
                SliderAddCoinNun = GameSingle<DZPKGameController>.Instance.LocalPlayerGold;
            }
            else
            {
                SliderAddCoinNun = localGole * sliderValue / 100;
            }

            var start3 = AddSureButton.transform.GetChild(0).GetComponent<Text>();
            start3.text = (SliderAddCoinNun / 1000f).ToString("#0.00");
        }

        /// <summary>
        /// 设置庄家位置
        /// </summary>
        /// <param name="seat"></param>
        void SetBankPos(long seat)
        {
            var index = seat;
            // Six fixed local positions cover seats 0 to 5. Seats above 5 return early and
            // negative seats match no case, so the marker stays where it was.
            if (index > 5) return;
            switch (index)
            {
                case 0:
                    this.BankPosGameObject.transform.localPosition = new Vector3(-352.5f, -207.9f, 0);
                    break;
                case 1:
                    this.BankPosGameObject.transform.localPosition = new Vector3(-619.4f, -127.3f, 0);
                    break;
                case 2:
                    this.BankPosGameObject.transform.localPosition = new Vector3(-591, 82, 0);
                    break;
                case 3:
                    this.BankPosGameObject.transform.localPosition = new Vector3(575, 81, 0);
                    break;
                case 4:
                    this.BankPosGameObject.transform.localPosition = new Vector3(646, -128, 0);
                    break;
                case 5:
                    this.BankPosGameObject.transform.localPosition = new Vector3(357, -207, 0);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 奖池生成筹码
        /// </summary>
        /// <param name="gold"></param>
        /// <param name="transform"></param>
        void CreateChip(long gold, Transform transform)
        {
            // The chip count is the amount in BigMangCoin units, clamped to between 1 and 10. Each
            // chip's colour comes from the per-chip value. Example: BigMangCoin 2000 and gold
            // 13000 give 6 chips of 2166, which WitchChipByCoinGole draws blue.
            var chipCounts = (int)(gold / GameSingle<DZPKGameController>.Instance.BigMangCoin);
            if (chipCounts == 0)
            {
                chipCounts = 1;
            }
            if (chipCounts >= 10)
            {
                chipCounts = 10;
            }
            var evChipGole = gold / chipCounts;
            for (var i = 0; i < chipCounts; i++)
            {
                var objectChip = new GameObject { name = "chip" };
                objectChip.transform.SetParent(transform);
                var imageChip = objectChip.AddComponent<Image>();
                imageChip.sprite = ResourceManager.LoadABSprite(WitchChipByCoinGole(evChipGole));
                imageChip.SetNativeSize();
                objectChip.transform.localScale = Vector3.one;
                // Chips stack upward 5 units apart under the given container.
                objectChip.transform.localPosition = new Vector3(0, i * 5, 0);
            }
        }

        /// <summary>
        /// 按单个筹码金额（以大盲注为单位）选择筹码颜色
        /// </summary>
        /// <param name="gold"></param>
        /// <returns></returns>
        string WitchChipByCoinGole(long gold)
        {
            // Thresholds are 1, 5, 10 and 50 times BigMangCoin, each upper bound inclusive. Under
            // ten units CreateChip's per-chip value stays below two units, so only green or blue
            // appear. Yellow appears only for pools over 500 units.
            var greeddChip = GameSingle<DZPKGameController>.Instance.BigMangCoin;
            var blueChip = GameSingle<DZPKGameController>.Instance.BigMangCoin * 5;
            var purpleChip = GameSingle<DZPKGameController>.Instance.BigMangCoin * 10;
            var redChip = GameSingle<DZPKGameController>.Instance.BigMangCoin * 50;
            if (gold <= greeddChip)
            {
                return "Game/DZPK/Image/chip_g";
            }
            else if (gold > greeddChip && gold <= blueChip)
            {
                return "Game/DZPK/Image/chip_b";
            }
            else if (gold > blueChip && gold <= purpleChip)
            {
                return "Game/DZPK/Image/chip_p";
            }
            else if (gold > purpleChip && gold <= redChip)
            {
                return "Game/DZPK/Image/chip_r";
            }
            else
            {
                return "Game/DZPK/Image/chip_y";
            }

        }

        /// <summary>
        /// 新建奖池
        /// </summary>
        /// <param name="gold"></param>
        private void CreateChipPool(long gold)
        {
            // Each pool prefab goes under ChipPoolsTransform with its label set. Child index 1 is
            // the chip container: it is filled here and registered in the controller's
            // ChipPoolTransform, in step with ChipPoolsList.
            var objc = GameObject.Instantiate<GameObject>(ResourceManager.LoadABGameObject("Game/DZPK/Prefabs/ChipPool"));
            objc.transform.SetParent(ChipPoolsTransform);
            objc.transform.localScale = Vector3.one;
            objc.transform.localPosition = Vector3.zero;
            var startPoolText = objc.GetComponentInChildren<Text>();
            startPoolText.text = (gold / 1000f).ToString("#0.00");
            CreateChip(gold, objc.transform.GetChild(1));
            GameSingle<DZPKGameController>.Instance.ChipPoolTransform.Add(objc.transform.GetChild(1));
            ChipPoolsList.Add(objc);
        }

        private void RefreshChipPool(long gold, int index)
        {
            // Out-of-range indexes are logged and ignored. Only the label changes; chips drawn at
            // creation stay as they are.
            if (index < 0 || index >= ChipPoolsList.Count)
            {
                GameDebug.LogError("刷新奖池下标越界");
                return;
            }
            var startPoolText = ChipPoolsList[index].GetComponentInChildren<Text>();
            startPoolText.text = (gold / 1000f).ToString("#0.00");
        }
        private void ClearChipPools()
        {
            // Both lists are emptied together so ChipPoolsList and the controller's
            // ChipPoolTransform stay the same length.
            for (int i = 0; i < ChipPoolsList.Count; i++)
            {
                GameObject.Destroy(ChipPoolsList[i]);
            }
            ChipPoolsList.Clear();
            GameSingle<DZPKGameController>.Instance.ChipPoolTransform.Clear();
        }
        /// <summary>
        /// 牌型
        /// </summary>
        /// <param name="cardType"></param>
        private void CreateCardTypeEffect(CardType cardType)
        {
            // Types above Royal show nothing. Prefab and sound names end in the type's numeric
            // value, and the effect is parented to the game root and destroyed after 3 seconds.
            if (cardType > CardType.Royal) return;
            var obj = GameObject.Instantiate<GameObject>(ResourceManager.LoadABGameObject("Game/DZPK/Prefabs/CardTypeEffect_" + (int)cardType));
            obj.transform.SetParent(GameSingle<DZPKGameController>.Instance.GameRootTransform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            GameObject.Destroy(obj, 3);
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/cardtype_" + (int)cardType));
        }

        public void ChongZhi()
        {
            // Opens ChongZhiPanel, shrinks its parent to 90% and moves it under the scene object
            // named LastPanel, where the rule panel is placed too.
            var ui = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel), 0, 0, 0, null);
            ui.transform.parent.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            ui.transform.parent.SetParent(GameObject.Find("LastPanel").transform);
        }
    }
}
