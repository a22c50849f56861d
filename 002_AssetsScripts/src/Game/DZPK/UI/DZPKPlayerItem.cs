/*
 * Drives one player's seat at the card table: profile, gold, bet chips, hole cards, action badge,
 * hand-type and win effects, and the turn countdown. A controller calls the public methods as play
 * goes on. SetPlayerInfo fills the seat. SetPlayerState takes gold for a bet, stacks a chip
 * through AddCoin or CoinInfo, then hands off to its private overload to show the action.
 * ChipToPool sweeps the chips away and RestUiState clears the seat between rounds. Gold amounts
 * are kept in thousandths and shown divided by 1000 with two decimals. The local player's seat
 * copies its gold, bet and state into the shared DZPKGameController singleton, which also supplies
 * BigMangCoin and GameRootTransform.
 */
namespace Assets.Scripts.Game.DZPK.UI
{
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Common;
    using Assets.Scripts.Game.DZPK.Manager;
    using Assets.Scripts.Game.Zjh.Common;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.NetWork.SDModel;
    using DG.Tweening;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Start must run before RestUiState or SetCardType is used on the local seat, because it is
    /// the only place that sets LocalCardTypeGameObject and CardTypeText.
    /// </summary>
    public class DZPKPlayerItem : MonoBehaviour
    {
        /// <summary>
        /// Role id of the seated player, taken from SetPlayerInfo; SetPlayerLeft resets it to 0.
        /// </summary>
        public long RoldId;
        public long Seat;
        /// <summary>
        /// Gold in thousandths; 12500 shows as "12.50". SetPlayerState lowers it by each bet.
        /// </summary>
        public long Gold;
        /// <summary>
        /// Total bet shown beside the seat this round, also in thousandths; AddCoin adds to it,
        /// CoinInfo overwrites it, and ChipToPool and RestUiState zero it.
        /// </summary>
        public long Addcoin;
        /// <summary>
        /// Voice selector for action sounds: 1 picks the "_boy" clips and any other value the
        /// "_girl" clips.
        /// </summary>
        public int sex;
        public DZPKPlayerState PlayerState;
        public Text NameText;
        public Text GoldText;
        public Image IconImage;
        public Image IconKuangImage;
        public Image MyGameState;
        public GameObject PlayerInfoGameObject;
        public Button PlayerInfoButton;
        /// <summary>
        /// Guards the info popup so a second click while it is open does not schedule a second
        /// close.
        /// </summary>
        public bool IsShowPlayerInfo;
        public bool IsLocalPlayer;
        private GameObject LocalCardTypeGameObject;
        private Text CardTypeText;
        public Text NameInfoText;
        public Text GoldInfoText;
        public Text CityInfoText;
        public Image IconInfoImage;
        public Image IconKuangInfoImage;
        public Image VipInfoImage;
        public Image CountDownImage1;
        public Image CountDownImage2;
        /// <summary>
        /// Length of the closed path through MoveRoots, summed in Start; it adds to whatever value
        /// the field already holds.
        /// </summary>
        public float MoveTargetRout;
        public Transform MoveTarget;
        public Transform[] MoveRoots;
        /// <summary>
        /// Kept so CloseCountDownUi can stop the running countdown coroutine.
        /// </summary>
        private IEnumerator UiCountDownEnumerator;
        /// <summary>
        /// Colour already applied to the clock: 1 green, 2 yellow, 3 red, 0 after the fill reaches
        /// zero. Sprites only reload when this changes.
        /// </summary>
        private int colorcode;
        public ZjhCardList MyCardList;
        public Transform ShowCardListTransform;
        public GameObject AddCoinGameObject;
        public Transform ChipPosTransform;
        public Text AddCoinText;
        /// <summary>
        /// Chip images created for the current bet. They are stacked 5 units apart by order, and
        /// ChipToPool or RestUiState empties the list.
        /// </summary>
        private List<GameObject> ChipList = new List<GameObject>();
        public GameObject DropState;
        public Canvas Canvas;
        /// <summary>
        /// The fire effect for this seat; CreateAllInEffect creates at most one, and
        /// RestUiState(true) destroys it.
        /// </summary>
        private GameObject AillEffectGameObject;

        private void Start()
        {
            // The closing i == Length - 1 step joins the last root back to the first. With five
            // roots at the corners and edges of a frame, the sum is the full perimeter that
            // MoveTargetByPercent walks along.
            this.PlayerInfoButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.PlayerInfo));
            for (int i = 0; i < this.MoveRoots.Length; i++)
            {
                if (i == (this.MoveRoots.Length - 1))
                {
                    this.MoveTargetRout += Vector3.Distance(this.MoveRoots[i].localPosition, this.MoveRoots[0].localPosition);
                }
                else
                {
                    this.MoveTargetRout += Vector3.Distance(this.MoveRoots[i].localPosition, this.MoveRoots[i + 1].localPosition);
                }
            }
            if (this.IsLocalPlayer)
            {
                // Relies on the prefab layout: the third child of a child named "Dowm" holds the
                // local hand-type label. Other seats never set this field.
                this.LocalCardTypeGameObject = base.transform.Find("Dowm").GetChild(2).gameObject;
                this.CardTypeText = this.LocalCardTypeGameObject.GetComponentInChildren<Text>();
            }
        }

        private void Update()
        {
        }
        /// <summary>
        /// Clears per-round visuals. resetcardpos also puts the shown-cards holder back to its
        /// folded scale 0.45 and a side-dependent x, where seats 3 and up use -300 and the rest
        /// -71, and removes the fire effect. Chips are destroyed outright here, not tweened away as
        /// in ChipToPool.
        /// </summary>
        public void RestUiState(bool resetcardpos)
        {
            this.Addcoin = 0L;
            this.AddCoinText.text = "";
            this.MyGameState.enabled = false;
            this.DropState.SetActive(false);
            // ShowCardType raises the order to 2 so the hand badge draws above other seats; this
            // returns it to 1.
            this.Canvas.sortingOrder = 1;
            if (resetcardpos)
            {
                this.ShowCardListTransform.transform.localScale = new Vector3(0.45f, 0.45f, 1f);
                if (this.Seat >= 3L)
                {
                    this.ShowCardListTransform.transform.localPosition = new Vector3(-300f, 0f, 0f);
                }
                else
                {
                    this.ShowCardListTransform.transform.localPosition = new Vector3(-71f, 0f, 0f);
                }
                if (this.AillEffectGameObject != null)
                {
                    UnityEngine.Object.Destroy(this.AillEffectGameObject);
                }
            }
            this.AddCoinGameObject.SetActive(false);
            for (int i = 0; i < this.ChipList.Count; i++)
            {
                UnityEngine.Object.Destroy(this.ChipList[i]);
            }
            this.ChipList.Clear();
            // Only the local seat has the hand-type label, and it also owns the shared
            // LocalPlayerCoin value.
            if (this.IsLocalPlayer)
            {
                GameSingle<DZPKGameController>.Instance.LocalPlayerCoin = 0L;
                this.LocalCardTypeGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// With isrefreshgold true only the gold fields and the controller copy are updated; the
        /// early return leaves name, icons and visibility as they were.
        /// </summary>
        public void SetPlayerInfo(PlayerBase playerbase, bool isrefreshgold = false)
        {
            this.Gold = playerbase.gold;
            this.GoldText.text = (playerbase.gold / 1000f).ToString("#0.00");
            this.GoldInfoText.text = (playerbase.gold / 1000f).ToString("#0.00");
            if (this.IsLocalPlayer)
            {
                GameSingle<DZPKGameController>.Instance.LocalPlayerGold = this.Gold;
            }
            if (isrefreshgold)
            {
                return;
            }
            base.gameObject.SetActive(true);
            this.RoldId = playerbase.roleId;
            this.sex = playerbase.sex;
            this.NameText.text = playerbase.nick_name;
            this.NameInfoText.text = playerbase.nick_name;
            // Icon, frame and VIP sprites come from asset-bundle paths built by appending the
            // profile numbers, so a missing value loads a path with no asset behind it.
            string path = "Common/Lobby/Image/Person/icon_" + playerbase.head_icon;
            this.IconImage.sprite = ResourceManager.LoadABSprite(path);
            this.IconInfoImage.sprite = this.IconImage.sprite;
            string url = "Common/Lobby/Image/Person/frame_" + playerbase.head_frame;
            this.IconKuangImage.sprite = ResourceManager.LoadABSprite(url);
            this.IconKuangInfoImage.sprite = this.IconKuangImage.sprite;
            string vipPath = "Common/Lobby/Image/Person/num_vip_" + playerbase.vip_level;
            this.VipInfoImage.sprite = ResourceManager.LoadABSprite(vipPath);
            this.CityInfoText.text = playerbase.city;
            // The drop overlay repeats the avatar and frame in its first two children so a folded
            // seat still shows who it is.
            this.DropState.transform.GetChild(0).GetComponent<Image>().sprite = this.IconImage.sprite;
            this.DropState.transform.GetChild(1).GetComponent<Image>().sprite = this.IconKuangImage.sprite;
        }
        /// <summary>
        /// Hides and empties the seat's data but leaves chips, cards and texts in place;
        /// RestUiState handles those.
        /// </summary>
        public void SetPlayerLeft()
        {
            base.gameObject.SetActive(false);
            this.RoldId = 0L;
            this.Addcoin = 0L;
            this.Gold = 0L;
            this.PlayerState = DZPKPlayerState.NullState;
        }

        /// <summary>
        /// A positive money amount is a new bet. isanimation picks the flying-chip path (AddCoin,
        /// which adds) over the placed-chip path (CoinInfo, which replaces). isroominfo skips
        /// taking money from Gold, so a bet restored from a room snapshot is not charged twice.
        /// money of 0 or less only changes the state.
        /// </summary>
        public void SetPlayerState(long money, long state, bool isanimation = false, bool isroominfo = false)
        {
            if (money > 0)
            {
                if (isanimation)
                {
                    this.AddCoin(money);
                }
                else
                {
                    this.CoinInfo(money);
                }
                if (!isroominfo)
                {
                    Debug.Log("玩家之前有：" + this.Gold);
                    this.Gold -= money;
                    this.GoldText.text = (this.Gold / 1000f).ToString("#0.00");
                    this.GoldInfoText.text = (this.Gold / 1000f).ToString("#0.00");
                    if (this.IsLocalPlayer)
                    {
                        GameSingle<DZPKGameController>.Instance.LocalPlayerGold -= money;
                    }
                }
            }
            // The long state is cast straight to the enum, so its numbers must match
            // DZPKPlayerState's values.
            this.PlayerState = (DZPKPlayerState)((int)state);
            if (this.IsLocalPlayer)
            {
                GameSingle<DZPKGameController>.Instance.LocalPlayerState = this.PlayerState;
            }
            Debug.Log("玩家" + this.Seat + "状态：" + this.PlayerState + ",下注金额：" + money);
            // PlayerState has the enum type, so this call binds to the private
            // SetPlayerState(DZPKPlayerState) overload and does not recurse into this method.
            this.SetPlayerState(this.PlayerState);
        }
        /// <summary>
        /// Button handler. Other players' info panels open for 3 seconds; the local seat never
        /// opens one.
        /// </summary>
        private void PlayerInfo()
        {
            if (this.IsShowPlayerInfo || this.IsLocalPlayer)
            {
                return;
            }
            this.IsShowPlayerInfo = true;
            this.PlayerInfoGameObject.SetActive(true);
            // Invoke looks the method up by name, so renaming ClosePlayerInfo would silently leave
            // the panel open.
            base.Invoke("ClosePlayerInfo", 3f);
        }
        private void ClosePlayerInfo()
        {
            this.IsShowPlayerInfo = false;
            this.PlayerInfoGameObject.SetActive(false);
        }
        /// <summary>
        /// Animated bet: the new chip starts at the parent's origin and slides to ChipPosTransform
        /// raised by 5 units per chip already stacked, so the 3rd chip lands 10 units up. The bet
        /// text updates only when the 0.25 s tween ends.
        /// </summary>
        private void AddCoin(long addcoin)
        {
            this.Addcoin += addcoin;
            if (this.IsLocalPlayer)
            {
                GameSingle<DZPKGameController>.Instance.LocalPlayerCoin = this.Addcoin;
            }
            this.AddCoinGameObject.SetActive(true);
            // Each chip is its own GameObject under AddCoinGameObject's parent, not under
            // AddCoinGameObject itself, so hiding that object in ChipToPool does not hide chips
            // that are mid-flight.
            GameObject item = new GameObject();
            this.ChipList.Add(item);
            item.name = "chip";
            item.transform.SetParent(this.AddCoinGameObject.transform.parent);
            Image image = item.AddComponent<Image>();
            image.sprite = ResourceManager.LoadABSprite(this.WitchChipByCoinGole(addcoin));
            image.SetNativeSize();
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.transform.DOLocalMove(this.ChipPosTransform.localPosition + new Vector3(0f, (this.ChipList.Count - 1) * 5, 0f), 0.25f, false).onComplete = () => this.AddCoinText.text = (this.Addcoin / 1000f).ToString("#0.00");
        }
        /// <summary>
        /// Non-animated bet, as when a seat is restored. It sets Addcoin to the given total rather
        /// than adding, puts one chip directly at ChipPosTransform, updates the text at once and
        /// plays the chip sound.
        /// </summary>
        private void CoinInfo(long addcoin)
        {
            this.Addcoin = addcoin;
            if (this.IsLocalPlayer)
            {
                GameSingle<DZPKGameController>.Instance.LocalPlayerCoin = this.Addcoin;
            }
            this.AddCoinGameObject.SetActive(true);
            GameObject item = new GameObject();
            this.ChipList.Add(item);
            item.name = "chip";
            item.transform.SetParent(this.AddCoinGameObject.transform.parent);
            Image image = item.AddComponent<Image>();
            image.sprite = ResourceManager.LoadABSprite(this.WitchChipByCoinGole(addcoin));
            image.SetNativeSize();
            item.transform.localPosition = this.ChipPosTransform.localPosition;
            item.transform.localScale = Vector3.one;
            this.AddCoinText.text = (this.Addcoin / 1000f).ToString("#0.00");
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/chip"));
        }
        /// <summary>
        /// Picks the chip colour from the bet size as a multiple of the big blind value. With
        /// BigMangCoin 100: 100 gives chip_g, 300 chip_b, 800 chip_p, 2000 chip_r and 6000 chip_y.
        /// Zero or negative amounts fall in the first band.
        /// </summary>
        private string WitchChipByCoinGole(long gold)
        {
            long bigmangcoin = GameSingle<DZPKGameController>.Instance.BigMangCoin;
            long fiveTimes = GameSingle<DZPKGameController>.Instance.BigMangCoin * 5L;
            long tenTimes = GameSingle<DZPKGameController>.Instance.BigMangCoin * 10L;
            long fiftyTimes = GameSingle<DZPKGameController>.Instance.BigMangCoin * 50L;
            if (gold <= bigmangcoin)
            {
                return "Game/DZPK/Image/chip_g";
            }
            if ((gold > bigmangcoin) && (gold <= fiveTimes))
            {
                return "Game/DZPK/Image/chip_b";
            }
            if ((gold > fiveTimes) && (gold <= tenTimes))
            {
                return "Game/DZPK/Image/chip_p";
            }
            if ((gold > tenTimes) && (gold <= fiftyTimes))
            {
                return "Game/DZPK/Image/chip_r";
            }
            return "Game/DZPK/Image/chip_y";
        }
        /// <summary>
        /// Sends this round's chips away. Each chip is moved under GameRootTransform, flies to (0,
        /// 195, 0) in that space over 0.25 s and is destroyed when it lands. The list is cleared at
        /// once because the tweens keep their own references.
        /// </summary>
        public void ChipToPool()
        {
            this.Addcoin = 0L;
            if (this.IsLocalPlayer)
            {
                GameSingle<DZPKGameController>.Instance.LocalPlayerCoin = this.Addcoin;
            }
            this.AddCoinText.text = "";
            this.AddCoinGameObject.SetActive(false);
            for (int i = 0; i < this.ChipList.Count; i++)
            {
                GameObject chip = this.ChipList[i];
                chip.transform.SetParent(GameSingle<DZPKGameController>.Instance.GameRootTransform);
                // chip is declared inside the loop, so each callback captures and destroys its own
                // chip, not the last one.
                chip.transform.DOLocalMove(new Vector3(0f, 195f, 0f), 0.25f, false).onComplete = () => UnityEngine.Object.Destroy(chip);
            }
            this.ChipList.Clear();
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/collect_chip"));
        }
        /// <summary>
        /// Deal path: the cards are added and tweened in, and only the owner's cards flip face-up,
        /// through the CloseToOpen state.
        /// </summary>
        public void SendCard(List<int> cards, bool isMine = false)
        {
            this.MyCardList.SetAddCardList(cards);
            this.MyCardList.SetTweenList();
            if (isMine)
            {
                this.MyCardList.SetCardState(ZjhCardStateEnum.CloseToOpen);
            }
        }
        /// <summary>
        /// Same as SendCard without the deal tween, for placing cards directly; the owner's cards
        /// are set Open with no flip.
        /// </summary>
        public void SetCard(List<int> cards, bool isMine = false)
        {
            this.MyCardList.SetAddCardList(cards);
            if (isMine)
            {
                this.MyCardList.SetCardState(ZjhCardStateEnum.Open);
            }
        }

        /// <summary>
        /// Fold animation for other seats. Reparenting a card removes it from MyCardList, so
        /// childCount drops each pass and the loop ends. Every card flies to the game root's origin
        /// over 0.5 s and is destroyed on arrival, and each arrival also calls ClearCaeds.
        /// </summary>
        private void LoseCard()
        {
            this.DropState.gameObject.SetActive(true);
            while (this.MyCardList.transform.childCount > 0)
            {
                GameObject item = this.MyCardList.transform.GetChild(0).gameObject;
                item.transform.SetParent(GameSingle<DZPKGameController>.Instance.GameRootTransform);
                item.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.5f, false).onComplete = delegate
                {
                    this.MyCardList.ClearCaeds();
                    UnityEngine.Object.Destroy(item);
                };
            }
        }
        /// <summary>
        /// Showdown reveal for other seats only. It sets the card values, grows and moves the
        /// holder to (-188, 23), then moves each card into that holder and flips it.
        /// RestUiState(true) puts the holder back.
        /// </summary>
        public void SetCardOpen(List<int> cards)
        {
            if (this.IsLocalPlayer)
            {
                return;
            }
            this.MyCardList.SetCardValue(cards);
            this.ShowCardListTransform.DOLocalMove(new Vector3(-188f, 23f, 0f), 0.25f, false);
            this.ShowCardListTransform.DOScale(new Vector3(0.5f, 0.65f, 1f), 0.25f);
            while (this.MyCardList.transform.childCount > 0)
            {
                Transform transform = this.MyCardList.transform.GetChild(0);
                transform.SetParent(this.ShowCardListTransform);
                transform.GetComponent<ZjhCard>().SetCardState(ZjhCardStateEnum.CloseToOpen);
            }
        }

        /// <summary>
        /// Darkens every card, then lightens any card whose value appears in wincard. A value
        /// listed twice just lightens the card twice.
        /// </summary>
        public void SetCardMask(List<int> wincard)
        {
            foreach (ZjhCard card in this.MyCardList.MyListCard)
            {
                card.SetMask();
            }
            foreach (ZjhCard card2 in this.MyCardList.MyListCard)
            {
                foreach (int num in wincard)
                {
                    if (card2.MyGetCardTex == num)
                    {
                        card2.SetWhite();
                    }
                }
            }
        }
        /// <summary>
        /// Shows a temporary hand-type badge on this seat. The five highest types (Type1 to Type5)
        /// also light the fire effect. A type outside the switch leaves the badge with no sprite.
        /// </summary>
        public void ShowCardType(CardType cardType)
        {
            GameObject CardTypeGameObject = new GameObject();
            CardTypeGameObject.name = "CardTypeImage";
            Image image = CardTypeGameObject.AddComponent<Image>();
            this.Canvas.sortingOrder = 2;
            CardTypeGameObject.transform.SetParent(base.transform);
            CardTypeGameObject.transform.localScale = Vector3.one;
            if (this.IsLocalPlayer)
            {
                CardTypeGameObject.transform.localPosition = new Vector3(183f, -98.7f, 0f);
            }
            else
            {
                CardTypeGameObject.transform.localPosition = new Vector3(0f, -40f, 0f);
            }
            switch (cardType)
            {
                case Manager.CardType.Type1:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_royal");
                    this.CreateAllInEffect();
                    break;
                case Manager.CardType.Type2:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_tonghuashun");
                    this.CreateAllInEffect();
                    break;
                case Manager.CardType.Type3:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_jinggang");
                    this.CreateAllInEffect();
                    break;
                case Manager.CardType.Type4:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_hulu");
                    this.CreateAllInEffect();
                    break;
                case Manager.CardType.Type5:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_tonghua");
                    this.CreateAllInEffect();
                    break;
                case Manager.CardType.Type6:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_shunzi");
                    break;
                case Manager.CardType.Type7:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_santiao");
                    break;
                case Manager.CardType.Type8:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_liangdui");
                    break;
                case Manager.CardType.Type9:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_duizi");
                    break;
                case Manager.CardType.Type10:
                    image.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/win_gaopai");
                    break;
            }
            image.SetNativeSize();
            // Scales to 1.2 over 0.35 s and, with two loops of DOTween's default restart type,
            // plays that pop twice. It then eases back to 1 over 2.5 s and destroys the badge.
            Tweener t = CardTypeGameObject.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.35f);
            t.SetLoops(2);
            t.onComplete = delegate
            {
                CardTypeGameObject.transform.DOScale(Vector3.one, 2.5f).onComplete = delegate
                {
                    UnityEngine.Object.Destroy(CardTypeGameObject);
                };
            };
        }

        /// <summary>
        /// Seat 0 gets the large win effect: it grows from 0 to 1.25 with an OutBack ease over 0.5
        /// s and is destroyed after 3 s. Every winner gets the collect sound and an amount popup
        /// with gold converted to display units.
        /// </summary>
        public void WinResult(long gold)
        {
            if (this.Seat == 0L)
            {
                GameObject winEffect = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.LoadABGameObject("Game/DZPK/Prefabs/LocalWinEffect"));
                winEffect.transform.SetParent(base.transform);
                winEffect.transform.localScale = Vector3.zero;
                winEffect.transform.localPosition = new Vector3(224f, -52f, 0f);
                winEffect.transform.DOScale(Vector3.one * 1.25f, 0.5f).SetEase(Ease.OutBack);
                UnityEngine.Object.Destroy(winEffect, 3f);
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/win"));
            }
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/collect_chip"));
            GameSingle<ADDMoneyAmt>.Instance.PlayAmt(base.transform, gold / 1000f, 3f, null, null);
        }
        /// <summary>
        /// Sets the hand-type label on the local seat only. On other seats LocalCardTypeGameObject
        /// is never assigned. An unknown value activates the label and then throws
        /// ArgumentOutOfRangeException before changing its text.
        /// </summary>
        public void SetCardType(CardType cardtype)
        {
            if (!this.LocalCardTypeGameObject.activeSelf)
            {
                this.LocalCardTypeGameObject.SetActive(true);
            }
            switch (cardtype)
            {
                case Manager.CardType.Type1:
                    this.CardTypeText.text = "皇家同花顺";
                    break;
                case Manager.CardType.Type2:
                    this.CardTypeText.text = "同花顺";
                    break;
                case Manager.CardType.Type3:
                    this.CardTypeText.text = "金刚";
                    break;
                case Manager.CardType.Type4:
                    this.CardTypeText.text = "葫芦";
                    break;
                case Manager.CardType.Type5:
                    this.CardTypeText.text = "同花";
                    break;
                case Manager.CardType.Type6:
                    this.CardTypeText.text = "顺子";
                    break;
                case Manager.CardType.Type7:
                    this.CardTypeText.text = "三条";
                    break;
                case Manager.CardType.Type8:
                    this.CardTypeText.text = "两对";
                    break;
                case Manager.CardType.Type9:
                    this.CardTypeText.text = "对子";
                    break;
                case Manager.CardType.Type10:
                    this.CardTypeText.text = "高牌";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("cardtype");
            }
        }
        /// <summary>
        /// Shows the action badge and voice for a state. NullState marks the seat as out with the
        /// drop overlay. Drop also sweeps away the bet chips and, for other seats, flies their
        /// cards away. Rang and FirstAdd share one badge, and states not listed change nothing.
        /// </summary>
        private void SetPlayerState(DZPKPlayerState playerstate)
        {
            switch (playerstate)
            {
                case DZPKPlayerState.NullState:
                    this.DropState.SetActive(true);
                    this.MyGameState.enabled = false;
                    break;

                case DZPKPlayerState.AddCoin:
                    this.MyGameState.enabled = true;
                    this.MyGameState.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/opt_raise");
                    if (this.sex == 1)
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/raise_boy"));
                    }
                    else
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/raise_girl"));
                    }
                    break;

                case DZPKPlayerState.Allin:
                    this.MyGameState.enabled = true;
                    this.MyGameState.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/opt_allin");
                    this.CreateAllInEffect();
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/allin"));
                    if (this.sex == 1)
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/allin_boy"));
                    }
                    else
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/allin_girl"));
                    }
                    break;

                case DZPKPlayerState.Drop:
                    this.MyGameState.enabled = true;
                    this.ChipToPool();
                    if (!this.IsLocalPlayer)
                    {
                        this.LoseCard();
                    }
                    this.DropState.SetActive(true);
                    this.MyGameState.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/opt_drop");
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/dropcard"));
                    if (this.sex == 1)
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/fold_boy"));
                    }
                    else
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/fold_girl"));
                    }
                    break;

                case DZPKPlayerState.Follow:
                    this.MyGameState.enabled = true;
                    this.MyGameState.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/opt_follow");
                    if (this.sex == 1)
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/call_boy"));
                    }
                    else
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/call_girl"));
                    }
                    break;

                case DZPKPlayerState.Rang:
                case DZPKPlayerState.FirstAdd:
                    this.MyGameState.enabled = true;
                    this.MyGameState.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/opt_next");
                    break;
            }
        }
        /// <summary>
        /// Starts the turn clock. percent is the share of time left, so resuming at 0.4 with time
        /// 20 runs about 8 s. The enumerator is kept so CloseCountDownUi can stop it.
        /// </summary>
        public void SetTimeCountDown(float time, float percent = 1f)
        {
            this.UiCountDownEnumerator = this.UICountDown(time, percent);
            base.StartCoroutine(this.UiCountDownEnumerator);
        }
        /// <summary>
        /// Each step takes 0.005 off the fill and waits time/200 s, so a full clock takes 200 steps
        /// and about time seconds. Colours change at one half and one quarter left, with a
        /// half-time sound on entering yellow. When the fill falls below zero it is set to 0 and
        /// the loop ends.
        /// </summary>
        private IEnumerator UICountDown(float time, float _percent)
        {
            this.MoveTarget.gameObject.SetActive(true);
            float percent = _percent;
            while (percent > 0f)
            {
                percent -= 0.005f;
                if ((percent > 0.5f) && (this.colorcode != 1))
                {
                    this.colorcode = 1;
                    this.CountDownImage1.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/clock_green_bg");
                    this.CountDownImage2.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/clock_green");
                }
                else if ((percent < 0.5f) && ((percent > 0.25) && (this.colorcode != 2)))
                {
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/half_time"));
                    this.colorcode = 2;
                    this.CountDownImage1.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/clock_yellow_bg");
                    this.CountDownImage2.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/clock_yellow");
                }
                else if ((percent < 0.25) && ((percent > 0f) && (this.colorcode != 3)))
                {
                    this.colorcode = 3;
                    this.CountDownImage1.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/clock_red_bg");
                    this.CountDownImage2.sprite = ResourceManager.LoadABSprite("Game/DZPK/Image/clock_red");
                }
                else if (percent < 0f)
                {
                    this.colorcode = 0;
                    percent = 0f;
                }
                this.CountDownImage1.fillAmount = percent;
                this.CountDownImage2.fillAmount = percent;
                this.MoveTargetByPercent(percent);
                yield return new WaitForSeconds(time / 200f);
            }
            this.MoveTarget.gameObject.SetActive(false);
        }

        /// <summary>
        /// Places the marker along the frame path for the given fill. Segment 0→1 and segment 4→0
        /// each cover one eighth of the time, and segments 1→2, 2→3 and 3→4 cover a quarter each.
        /// This relies on there being at least five roots and on MoveTargetRout equalling eight
        /// times the 0→1 length. Example: at 0.75 left, (0.25·8L − L)/(2L) gives 0.5, the midpoint
        /// of root1→root2.
        /// </summary>
        private void MoveTargetByPercent(float percent)
        {
            float segmentPercent = 0f;
            float segmentLength = Vector3.Distance(this.MoveRoots[0].transform.localPosition, this.MoveRoots[1].transform.localPosition);
            if (percent >= 0.875f)
            {
                segmentPercent = (((1f - percent) * this.MoveTargetRout) - (segmentLength * 0f)) / segmentLength;
                this.MoveTarget.transform.localPosition = this.SetTwoGameObjectPosByPercent(this.MoveRoots[0].transform.localPosition, this.MoveRoots[1].transform.localPosition, segmentPercent);
            }
            else if (percent >= 0.625f)
            {
                segmentPercent = (((1f - percent) * this.MoveTargetRout) - (segmentLength * 1f)) / (segmentLength * 2f);
                this.MoveTarget.transform.localPosition = this.SetTwoGameObjectPosByPercent(this.MoveRoots[1].transform.localPosition, this.MoveRoots[2].transform.localPosition, segmentPercent);
            }
            else if (percent >= 0.375f)
            {
                segmentPercent = (((1f - percent) * this.MoveTargetRout) - (segmentLength * 3f)) / (segmentLength * 2f);
                this.MoveTarget.transform.localPosition = this.SetTwoGameObjectPosByPercent(this.MoveRoots[2].transform.localPosition, this.MoveRoots[3].transform.localPosition, segmentPercent);
            }
            else if (percent >= 0.125f)
            {
                segmentPercent = ((1f - percent) * this.MoveTargetRout - segmentLength * 5f) / (segmentLength * 2f);
                this.MoveTarget.transform.localPosition = this.SetTwoGameObjectPosByPercent(this.MoveRoots[3].transform.localPosition, this.MoveRoots[4].transform.localPosition, segmentPercent);
            }
            else
            {
                segmentPercent = (((1f - percent) * this.MoveTargetRout) - (segmentLength * 7f)) / segmentLength;
                this.MoveTarget.transform.localPosition = this.SetTwoGameObjectPosByPercent(this.MoveRoots[4].transform.localPosition, this.MoveRoots[0].transform.localPosition, segmentPercent);
            }
        }
        /// <summary>
        /// Stops the clock early, for example when the player acts, by emptying both fills and
        /// hiding the marker. The null check covers a seat whose clock was never started.
        /// </summary>
        public void CloseCountDownUi()
        {
            this.CountDownImage1.fillAmount = 0f;
            this.CountDownImage2.fillAmount = 0f;
            this.MoveTarget.gameObject.SetActive(false);
            if (this.UiCountDownEnumerator != null)
            {
                base.StopCoroutine(this.UiCountDownEnumerator);
            }
        }
        /// <summary>
        /// Linear interpolation from one to two: direction times full distance times percent equals
        /// one + (two − one)·percent. Percent 0 gives one and 1 gives two. The z of the result is
        /// 0.
        /// </summary>
        public Vector3 SetTwoGameObjectPosByPercent(Vector2 one, Vector2 two, float percent)
        {
            return (one + ((two - one).normalized * Vector3.Distance(one, two) * percent));
        }
        /// <summary>
        /// Creates the fire effect once per seat and does nothing while one exists. Sibling index 0
        /// makes the seat's other UI draw over it.
        /// </summary>
        public void CreateAllInEffect()
        {
            if (this.AillEffectGameObject != null)
            {
                return;
            }
            this.AillEffectGameObject = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.LoadABGameObject("Game/DZPK/Prefabs/fire_anima"));
            this.AillEffectGameObject.transform.SetParent(base.transform);
            this.AillEffectGameObject.transform.localPosition = new Vector3(0f, 30f, 0f);
            this.AillEffectGameObject.transform.localScale = Vector3.one;
            this.AillEffectGameObject.GetComponent<RectTransform>().SetSiblingIndex(0);
        }
    }
}
