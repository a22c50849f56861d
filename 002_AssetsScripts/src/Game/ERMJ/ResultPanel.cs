using Assets.Scripts.NetWork.ERMJ;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.ERMJ
{
    public class ResultPanel : Core.UI.NBasePanel
    {
        /// <summary>
        /// 胡牌特效
        /// </summary>
        public GameObject win_effect;
        /// <summary>
        /// 输牌特效
        /// </summary>
        public GameObject lose_effect;

        public GameObject win_title;

        public GameObject lose_title;
        /// <summary>
        /// 本方胡的友式显示
        /// </summary>
        public Text my_fan;
        public Text txt_my_fan;
        public Text txt_my_yuan;

        /// <summary>
        /// 对方胡的友式显示
        /// </summary>
        public Text other_fan;
        public Text txt_other_fan;
        public Text txt_other_yuan;

        public Transform win_pos_view;
        public Transform win_fan_view;
        public Transform lose_pose_view;

        public HeapCard win_item;
        public GameObject fan_item;
        public Image lose_item;

        public Button btn_leave;
        public Button btn_continue;
        public Text text_countDown;

        //默认为胡牌状态,这个是赢牌了
        private bool isWin = true;

        /// <summary>
        /// Seconds left before Ready is sent automatically; reset from ready_time on each Show.
        /// </summary>
        private int countTime = 8;

        private Assets.Scripts.NetWork.ERMJ.PBWin m_data;

        public Button btn_me;
        public Button btn_other;
        

        #region unity回调

        protected override void OnStart()
        {
            if (BaseNMaskCollider)
            {
                BaseNMaskCollider.IsCollider = true;
                BaseNMaskCollider.IsColor = true;
            }
            BaseNDoTween.StartScaleAnimaton(null, false);
        }

        protected override void OnInit()
        {
            btn_leave.onClick.AddListener(() => {
                GameManager.Instance.deskPanel.ExitGame();
            });
            btn_continue.onClick.AddListener(() => {
                GameManager.Instance.Ready();
            });

            // btn_me and btn_other work as a pair: exactly one is visible, and pressing it shows
            // the side it names and swaps the two.
            btn_me.onClick.AddListener(()=> {
                SwitchResultShow(true);
                btn_me.gameObject.SetActive(false);
                btn_other.gameObject.SetActive(true);
            });

            btn_other.onClick.AddListener(() => {
                SwitchResultShow(false);
                btn_me.gameObject.SetActive(true);
                btn_other.gameObject.SetActive(false);
            });
        }

        protected override void OnRemove()
        {
            // Stops the repeating countdown so Ready is not sent after the panel is removed.
            this.CancelInvoke("CountDown");
        }

        #endregion

        public void Show(PBWin data)
        {
            m_data = data;
            //判断是否自己是胡牌方
            isWin = data.pos == GameManager.mySeat;
            SetWinOrLose();
            btn_me.gameObject.SetActive(false);
            btn_other.gameObject.SetActive(true);

            countTime = data.ready_time;
            // The first tick comes after one second, then one every second. With ready_time 5 the
            // label shows 4, 3, 2, 1, 0, and Ready is sent on the fifth tick.
            this.InvokeRepeating("CountDown", 1f, 1f);
        }

        private void CountDown()
        {
            countTime--;
            text_countDown.text = countTime.ToString();
            if (countTime == 0)
            {
                this.CancelInvoke("CountDown");
                GameManager.Instance.Ready();
            }
        }

        private void SetWinOrLose()
        {
            win_effect.SetActive(isWin);
            lose_effect.SetActive(!isWin);
            win_title.SetActive(isWin);
            win_pos_view.gameObject.SetActive(isWin);
            win_fan_view.gameObject.SetActive(isWin);
            lose_title.SetActive(!isWin);
            lose_pose_view.gameObject.SetActive(!isWin);

            // Content is built for both sides at once. SwitchResultShow(true) then overrides the
            // visibility set above, so the panel opens on my side.
            SetTextValue();
            SetHuMelds();
            SetHuFan();
            if (isWin)
            {
                SetOtherLoseCards();
            }
            else
            {
                SetMineLoseCards();
            }

            SwitchResultShow(true);
        }

        /// <summary>
        /// 切换显示界面
        /// </summary>
        /// <param name="isMine"></param>
        private void SwitchResultShow(bool isMine)
        {
            my_fan.gameObject.SetActive(isMine);
            other_fan.gameObject.SetActive(!isMine);
            if (isWin)
            {
                win_pos_view.gameObject.SetActive(isMine);
                win_fan_view.gameObject.SetActive(isMine);
                lose_pose_view.gameObject.SetActive(!isMine);

            }
            else
            {
                win_pos_view.gameObject.SetActive(!isMine);
                win_fan_view.gameObject.SetActive(!isMine);
                lose_pose_view.gameObject.SetActive(isMine);
            }
        }

        private void SetTextValue()//本方某人胡，本家走，闲家赔
        {
            // calc.list is indexed by seat minus one, so this assumes seats 1 and 2. mySeat 1
            // gives mine 0 and other 1; mySeat 2 gives mine 1 and other 0.
            int mineIndex = GameManager.mySeat - 1;
            int otherIndex = Mathf.Abs(1 - mineIndex);

            my_fan.text = isWin ? "本家胡" : "本家输";
            // key goes into the fan text, and value, scaled by 0.001, into the yuan text; a value
            // of 2500 shows as 2.5.
            txt_my_fan.text = m_data.calc.list[mineIndex].key.ToString();
            txt_my_yuan.text = (m_data.calc.list[mineIndex].value * 0.001).ToString();
       
            txt_other_yuan.text = (m_data.calc.list[otherIndex].value * 0.001).ToString();

            other_fan.text = !isWin ? "对家胡" : "对家输";
            txt_other_fan.text = m_data.calc.list[otherIndex].key.ToString();
            txt_other_yuan.text = (m_data.calc.list[otherIndex].value * 0.001).ToString();
        }

        /// <summary>
        /// Appends value count times; a count of 0 or less adds nothing.
        /// </summary>
        private void ListAdd(List<int> list, int value, int count)
        {
            for (var i = 0; i < count; i++)
            {
                list.Add(value);
            }
        }

        /// <summary>
        /// 显示胡牌的牌组
        /// </summary>
        private void SetHuMelds()
        {
            foreach (var m in m_data.win_melds)
            {
                // Each meld gets its own copy of the win_item template, activated and reparented.
                // localScale is reset because SetParent keeps world scale by default.
                HeapCard go = Instantiate(win_item);
           
                go.gameObject.SetActive(true);
                go.transform.SetParent(win_pos_view);
                go.transform.localScale = Vector3.one;

                // Meld types 1 to 4 each pick one HeapCard result setter; any other type leaves
                // the copy looking like the template.
                if (m.meld_type == 1)
                {
                    go.SetPengSprites_Result(m.card);
                }
                else if (m.meld_type == 2)
                {
                    go.SetChiSprites_Result(m.card, m.sub_tye);
                }
                else if (m.meld_type == 3)
                {
                    go.SetGangSprites_Result(m.card);
                }
                else if (m.meld_type == 4)
                {
                    go.SetJiangSprites_Result(m.card);
                }
            }
        }

        /// <summary>
        /// 设置胡牌类型
        /// </summary>
        private void SetHuFan()
        {
            for (var i = 0; i < m_data.win_type_list.Length; i++)
            {
                
                var item = Instantiate(fan_item);
                item.transform.SetParent(win_fan_view);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.transform.setActive(true);
                // Each huType entry is split on '_'. The part before goes on the item's Text and
                // the part after on its first child's Text, so every entry used needs an
                // underscore.
                string[] item1 = MJConst.huType[m_data.win_type_list[i]].Split('_');
                item.GetComponent<Text>().text = item1[0];
                item.transform.GetChild(0).GetComponent<Text>().text = item1[1];
            }
        }

        /// <summary>
        /// 显示对面玩家没有奖起来的牌
        /// </summary>
        private void SetOtherLoseCards()
        {
            // Builds a flat tile list: hand tiles first, then each meld expanded into its tiles.
            // The list is sorted ascending so equal and adjacent values sit together.
            List<int> list = m_data.other_card.hand_card.toList<int>();
            if (m_data.other_card.meld != null)
            {
                foreach (var card in m_data.other_card.meld)
                {
                    if (card.meld_type == 1)
                    {
                        ListAdd(list, card.card, 3);
                    }
                    else if (card.meld_type == 2)
                    {
                        // A type 2 meld stores one card and sub_tye, which is that card's place in
                        // a run of three; card 15 with sub_tye 2 yields 14, 15 and 16.
                        list.Add(card.card - card.sub_tye + 1);
                        list.Add(card.card - card.sub_tye + 2);
                        list.Add(card.card - card.sub_tye + 3);
                    }
                    else if (card.meld_type == 3)
                    {
                        // Type 3 expands to four copies; type 4 and any other type add no tiles
                        // here.
                        ListAdd(list, card.card, 4);
                    }
                }
            }
            list.Sort();

            for (var i = 0; i < list.Count; i++)
            {
                // Each tile is a copy of lose_item, with its sprite taken from CardSpritePool by
                // tile value.
                Image item = Instantiate(lose_item);
                item.transform.SetParent(lose_pose_view);
                item.transform.localScale = Vector3.one;
                item.sprite = CardSpritePool.Instance.GetHandCard(list[i]);
                item.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Builds the losing hand shown when this side lost, using the same expansion as
        /// SetOtherLoseCards. other_card is the opponent's (here the winner's) hand, so my own
        /// tiles and melds are taken from my seat.
        /// </summary>
        private void SetMineLoseCards()
        {
            SeatMine seat = GameManager.Instance.gamePanel.seatMine;
            // The hand list is copied, so the meld tiles added below do not change seatMine's own
            // list.
            List<int> list = new List<int>(seat.handCardValueList);
            if (seat.heapCardList != null)
            {
                foreach (var card in seat.heapCardList)
                {
                    if (card.meld_type == 1)
                    {
                        ListAdd(list, card.card, 3);
                    }
                    else if (card.meld_type == 2)
                    {
                        list.Add(card.card - card.sub_tye + 1);
                        list.Add(card.card - card.sub_tye + 2);
                        list.Add(card.card - card.sub_tye + 3);
                    }
                    else if (card.meld_type == 3)
                    {
                        ListAdd(list, card.card, 4);
                    }
                }
            }
            list.Sort();
            

            for (var i = 0; i < list.Count; i++)
            {
                var item = Instantiate(lose_item);
                item.transform.SetParent(lose_pose_view);
                item.transform.localScale = Vector3.one;
                item.sprite = CardSpritePool.Instance.GetHandCard(list[i]);
                item.gameObject.SetActive(true);
            }
        }
    }
}
