/*
 * A list-view item that shows one of four things depending on the state in its TimerItemData: a
 * countdown clock, the cardFirst marker, a yellow button or a blue button. RefreshChildData stores
 * that data, and both Update and OnBtnDown read it, so it must run first. Button clicks go through
 * OnBtnDown. That method either asks CardPanel for a tip or sends a packet with command 850, 851
 * or 852. For the clock state, two coroutines run side by side. show updates the label and starts
 * the warning animation, and Timer reinitialises the parent BaseScrollView when its count runs
 * out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.Common.Card;
using System.Collections.Generic;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.NetWork.Common;
using Assets.Loader.Scripts.UI;
using System.Collections;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Game.DDZPDKCommon
{
    public class TimerItem : ViewItem
    {
        /// <summary>
        /// RefreshChildData activates only one of these per state; ShowTime also activates clock.
        /// </summary>
        public GameObject yellowBtn,
        blueBtn, clock, cardFirst;

        public Transform obj_clock;
        public Transform left_ear;
        public Transform right_ear;
        public Transform firingPin;

        public Image guang_clock;
        public Text lbnum;
        public TimerItemData itemData;

        /// <summary>
        /// The clock is reparented before its localPosition is zeroed, so it ends up centred on the
        /// new parent rather than the old one.
        /// </summary>
        public void ShowTime(int timenumber, Transform prant = null)
        {
            lbnum.text = timenumber.ToString();
            clock.transform.setActive(true);
            if (prant != null) clock.transform.SetParent(prant); //设置父物体
            clock.transform.localPosition = Vector3.zero;
            StartCoroutine(show(timenumber));
        }
        /// <summary>
        /// Ticks once a second for as long as the clock stays active. Hiding the clock, here or
        /// through Hide, ends the loop at its next check.
        /// </summary>
        IEnumerator show(int timenumber)
        {
            // Keeps warning from restarting every tick, while the countdown sound still plays each
            // second.
            bool first = false;
            while (clock.gameObject.activeSelf)
            {
                if (timenumber <= 0)
                {
                    clock.gameObject.SetActive(false);
                    yield return 0;
                }
                // Post-decrement shows the current number, then lowers it. Starting at 6, the
                // label reads 6 and then 5; on the tick where the label reads 5, the count becomes
                // 4 and the warning begins.
                lbnum.text = timenumber--.ToString();
                if (timenumber < 5)
                {
                    if (!first) warning();
                    first = true;
                    GameSingle<PokerAudioManager>.Instance.PlayAudio(CardAudioType.s_countdown, 2);
                }
                yield return new WaitForSeconds(1);
            }
        }
        /// <summary>
        /// Starts endless looping tweens for the glow, a bob, the ears and the striker. Any earlier
        /// tweens on these targets are killed first, and autokill is off so the new ones stay alive.
        /// </summary>
        void warning()
        {
            guang_clock.transform.DOKill();
            guang_clock.DOKill();
            clock.transform.DOKill();
            left_ear.DOKill();
            right_ear.DOKill();
            firingPin.DOKill();
            Tweener scale = guang_clock.transform.DOScale(Vector3.one, 1).SetAutoKill(false)
                .SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Restart);
            Tweener alfade = guang_clock.DOFade(0.2f, 1).SetAutoKill(false)
                .SetEase(Ease.InQuint).SetLoops(-1, LoopType.Restart);
            // The bob target is measured from wherever the clock sits now, so the yoyo moves it 20
            // units up and back.
            float up_y = clock.transform.localPosition.y + 20;
            Tweener up = clock.transform.DOLocalMoveY(up_y, 0.5f).SetAutoKill(false)
                .SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            Tweener ear_left = left_ear.DOLocalMove(new Vector3(-40, 40, 0), 0.5f).SetAutoKill(false)
                .SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            Tweener ear_right = right_ear.DOLocalMove(new Vector3(40, 40, 0), 0.5f).SetAutoKill(false)
               .SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            // Setting -15 first makes the yoyo swing the striker between -15 and +15 degrees every
            // 0.05 seconds.
            firingPin.localRotation = Quaternion.Euler(0, 0, -15);
            Tweener rotate = firingPin.DOLocalRotate(new Vector3(0, 0, 15), 0.05f).SetAutoKill(false)
               .SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            scale.Play();
            up.Play();
            ear_left.Play();
            ear_right.Play();
            alfade.Play();
            rotate.Play();

        }
        /// <summary>
        /// Deactivating the clock also stops the show coroutine.
        /// </summary>
        public void Hide()
        {
            clock.gameObject.SetActive(false);
        }
        public override void OnReceived(bool isMine)
        {

        }

        /// <summary>
        /// Both buttons share one handler, which branches on itemData.state rather than on which
        /// button was pressed.
        /// </summary>
        protected override void OnInit()
        {
            UGUIEventTriggerListener.Get(yellowBtn).onClick += OnBtnDown;
            UGUIEventTriggerListener.Get(blueBtn).onClick += OnBtnDown;
        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {

        }
        /// <summary>
        /// Runs every frame while the item is in the play state. When cardTypeIsMine is false, it
        /// greys the yellow button and its icon whenever CardPanel.IsOutCard returns false.
        /// </summary>
        void Update()
        {
            if (itemData.state == BtnType.BT_PLAY)
            {
                CardPanel card = NuiManager.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel), 0, 0);
                if (!card.gameObject.GetComponent<SelectCard>().cardTypeIsMine)
                {
                    yellowBtn.GetComponent<Image>().SetGrey(!card.IsOutCard());
                    yellowBtn.transform.GetChild(0).GetComponent<Image>().SetGrey(!card.IsOutCard());
                }
                else
                {
                    foreach (ViewItem cardview in card.CardView[0].ListData)
                    {
                        if (cardview != null)
                        {
                            bool isselect = cardview.GetComponent<CardItem>().IsSelected;
                        }
                    }
                   
                }
            }
        }
        /// <summary>
        /// Sprites come from the PDK folder only when the active scene is named PDK; any other
        /// scene uses the DDZ folder.
        /// </summary>
        protected override void RefreshChildData(object data)
        {
            Scene scene = SceneManager.GetActiveScene();
            string url = string.Empty;
            if (scene.name == "PDK")
            {
                url = "Game/PDK/Image/";
            }
            else
            {
                url = "Game/DDZ/Image/";
            }
            itemData = (TimerItemData)data;

            // This state starts two countdowns from itemData.timer: Timer, which drives the reset,
            // and ShowTime, which drives the label and the warning.
            if (itemData.state == BtnType.BT_CLOCK)
            {
                StartCoroutine(Timer());
                /* 测试倒计时 */
                clock.transform.setActive(true);
                ShowTime(itemData.timer);
            }
            else if (itemData.state == BtnType.BT_CARDFIRST)
            {
                cardFirst.SetActive(true);
            }
            else if ((int)itemData.state <= 6)
            {
                yellowBtn.SetActive(true);
                yellowBtn.transform.GetChild(0).GetComponent<Image>().sprite = ResourceManager.LoadABSprite(url + itemData.state.ToString());
                yellowBtn.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
            }
            else
            {
                blueBtn.SetActive(true);
                blueBtn.transform.GetChild(0).GetComponent<Image>().sprite = ResourceManager.LoadABSprite(url + itemData.state.ToString());
                blueBtn.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
            }
            // Disabling and re-enabling the GridLayoutGroup marks the layout dirty, so the
            // siblings are placed again after this child changed its visibility or size.
            transform.parent.GetComponent<GridLayoutGroup>().enabled = false;
            transform.parent.GetComponent<GridLayoutGroup>().enabled = true;
        }
        /// <summary>
        /// Sorts each state into one action: tips for BT_NONE and BT_TIP_BLUE, 850 for pass or
        /// play, 851 for rating or no call, and 852 for doubling.
        /// </summary>
        void OnBtnDown(GameObject button)
        {
            if (itemData.state == BtnType.BT_NONE || itemData.state == BtnType.BT_TIP_BLUE)//提示
            {
                var card = NuiManager.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel), 0, 0);
                card.CardTip(card.gameObject.GetComponent<SelectCard>().cardTypeIsMine);
            }
            else if (itemData.state == BtnType.BT_NOMORE || itemData.state == BtnType.BT_PASS)
            {
                // Passing uses the same command as playing, with a null list in place of cards.
                NetWorkManager.Instance.SendPacket(new PBIntList() { cmd = 850, list = null });
            }
            else if (itemData.state == BtnType.BT_PLAY)
            {
                CardPanel card = NuiManager.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel), 0, 0);
                List<CardItem> cards = new List<CardItem>();
                // Collects the selected cards in the order they appear in CardView[0], skipping
                // empty slots.
                foreach (var item in card.CardView[0].ListData)
                {
                    if (item != null && item.GetComponent<CardItem>().IsSelected)
                        cards.Add(item.GetComponent<CardItem>());
                }
                string cardname = "";
                int[] curCards = new int[cards.Count];
                for (int i = 0; i < cards.Count; i++)
                {
                    // The packet carries each card's GetCardTex value, not GetValue.
                    curCards[i] = cards[i].GetCardTex;
                    cardname += " " + cards[i].GetValue;
                }
                NetWorkManager.Instance.SendPacket(new PBIntList() { cmd = 850, list = curCards });
            }

            else if (itemData.state == BtnType.BT_RATE1 || itemData.state == BtnType.BT_RATE2 ||
                     itemData.state == BtnType.BT_RATE3 || itemData.state == BtnType.BT_NOCALL)
            {
                // A state whose number is above 5 is sent as BT_TIP_YELLOW's number; the other
                // states are sent as their own number.
                NetWorkManager.Instance.SendPacket(new PBInt() { cmd = 851, value = (int)((int)itemData.state > 5 ? BtnType.BT_TIP_YELLOW : itemData.state) });
            }
            else if (itemData.state == BtnType.BT_DOUBLE)
            {
                // Doubling sends 2 and declining sends 1 under the same command.
                NetWorkManager.Instance.SendPacket(new PBInt() { cmd = 852, value = 2 });
            }
            else if (itemData.state == BtnType.BT_NO_DOUBLE)
            {
                NetWorkManager.Instance.SendPacket(new PBInt() { cmd = 852, value = 1 });
            }
        }
        /// <summary>
        /// Counts down in whole seconds and writes each value into the clock's first child Text. A
        /// timer of 3 shows 3, 2, 1 and then 0 over three seconds, then calls Init on the parent
        /// BaseScrollView. A timer of zero or less calls Init at once.
        /// </summary>
        IEnumerator Timer()
        {
            float time = itemData.timer;
            clock.GetComponentInChildren<Text>().text = time.ToString();
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                clock.GetComponentInChildren<Text>().text = (--time).ToString();
            }
            GetComponentInParent<BaseScrollView>().Init();
        }
    }
}
