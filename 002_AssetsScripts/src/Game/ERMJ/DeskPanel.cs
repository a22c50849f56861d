/*
 * Runs the heads-up display of a mahjong desk: the bouncing "waiting" dots while matching, the
 * dice and deal sequence at game start, the turn indicator, the remaining-card counter, the
 * countdown text, the battery gauge and the exit, help, settings and recharge buttons.
 * GameMatching starts a repeating GameWaiting animation, and either GameStart or SetDesk with a
 * state above 1 cancels it. The field card_num is set by GameStart or SetDesk and then lowered by
 * SwitchRound on each draw. GameManager.isMyTurn is written both at the end of the deal and by
 * SwitchRound. OnInit subscribes to battery updates and OnRemove unsubscribes.
 */
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Module.Setting;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.ERMJ;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.ERMJ
{
    public class DeskPanel : NBasePanel
    {
        public Slider battery;
        public Button back;
        public Button help;
        public Button set;
        public Button Charge;
        public Transform waiting;
        public GameObject start;
        public GameObject center_down;
        public GameObject center_up;
        bool isMyRound = true;
        public Text score_text;
        public Text remain_text;
        public Text countDown;
        /// <summary>
        /// Remaining-card count behind remain_text; each SwitchRound with isDraw lowers it by one.
        /// </summary>
        private int card_num;
        float diceTime = 0.7f;

        protected override void OnStart()
        {
            back.onClick.AddListener(ExitGame);
            help.onClick.AddListener(OnHelp);
            set.onClick.AddListener(OnSet);
            Charge.onClick.AddListener(ChongZhi);
            countDown.text = "0";
        }

        protected override void OnInit()
        {
            if (BaseNMaskCollider != null)
            {
                BaseNMaskCollider.IsCollider = false;
                BaseNMaskCollider.IsColor = false;
            }
            // Register runs before the handler is attached, so the manager is set up before any
            // battery event reaches UpdateBattery.
            GameSingle<PhoneStateManager>.Instance.Register();
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
        }

        protected override void OnRemove()
        {
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;
        }

        public void GameMatching()
        {
            // The room's bottomNote is shown divided by 1000, so 5000 displays as "5".
            score_text.text = (AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote * 0.001).ToString();

            waiting.setActive(true);
            // Fires GameWaiting at once, then every 2 seconds, until GameStart or SetDesk cancels
            // it by name.
            InvokeRepeating("GameWaiting", 0.0f, 2);
        }

        void GameWaiting()
        {
            for (int i = 0; i < waiting.childCount; i++)
            {
                RectTransform rect = waiting.GetChild(i).GetComponent<RectTransform>();
                // Each dot rises to y 30 and drops back to 0 in 0.3 s steps; with the per-index
                // delay, dot 2 starts at 0.2 s, giving a wave.
                Tweener tweener = rect.DOAnchorPosY(30, 0.3f);
                tweener.OnComplete(() =>
                {
                    rect.DOAnchorPosY(0, 0.3f);
                });
                tweener.SetDelay(0.1f * i);
            }
        }

        public void GameStart(PBMJStart data)
        {
            GameDebug.LogRed("游戏开始");
            CancelInvoke("GameWaiting");
            waiting.setActive(false);
            GameObject dice = UnityEngine.GameObject.Instantiate(AnimPool.Instance.GetAnimByType(OperateType.dice));
            dice.transform.SetParent(start.transform);
            dice.transform.localPosition = Vector2.zero;
            dice.transform.localScale = Vector2.one;
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.dice));

            // The dice object is destroyed at 0.8 s, while dealing starts at 0.7 s, so the deal
            // begins just before the dice disappear.
            vp_Timer.In(0.8f, () =>
            {
                GameObjectUtils.DestroySelf(dice,true);

            });

            vp_Timer.In(0.7f, () =>
            {
                card_num = data.card_num;
                remain_text.text = data.card_num.ToString();
                GameSingle<GameManager>.Instance.gamePanel.DealCards(data.hand_card, () =>
                 {
                     // Holding 14 cards marks this player as the one to act first; otherwise the
                     // turn goes to 3 - mySeat, e.g. seat 1 gives 2.
                     GameManager.isMyTurn = (data.hand_card.Length == 14);
                     int pos = GameManager.isMyTurn ? GameManager.mySeat : 3 - GameManager.mySeat;
                     GameSingle<GameManager>.Instance.playerPanel.CountDown(pos);
                     // isDraw is false so the opening deal does not lower the remaining-card
                     // count.
                     SwitchRound(pos, false);
                 });
                // Available operations are shown right away, not after the deal callback finishes.
                if (data.operation_list != null && data.operation_list.Length > 0)
                    GameSingle<GameManager>.Instance.gamePanel.ShowOptration(data.operation_list, data.discard_to_ready_hand);
            });
        }

        public void CountDown(int count)
        {
            // The tick sound plays only on the player's own turn for counts below 3, i.e. 2, 1, 0.
            if (count < 3 && GameManager.isMyTurn)
            {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetCommonAudio(AudioCommon.countdown));

            }
            countDown.text = count.ToString();
        }

        public void SetDesk(int card_num, int curState)
        {
            this.card_num = card_num;
            remain_text.text = card_num.ToString();
            // Any state above 1 means play is under way, so a desk restored mid-game drops the
            // waiting animation.
            if (curState > 1)
            {
                CancelInvoke("GameWaiting");
                waiting.setActive(false);
            }
        }

        public void DoubleScore(int n)
        {
            // Unlike GameMatching, n is shown as is, without the division by 1000.
            score_text.text = n.ToString();
        }

        public void SwitchRound(int pos, bool isDraw = true)
        {
            if (pos == GameManager.mySeat)
            {
                GameManager.isMyTurn = true;
                center_down.SetActive(true);
                center_up.SetActive(false);
            }
            else
            {
                GameManager.isMyTurn = false;
                center_down.SetActive(false);
                center_up.SetActive(true);
            }

            if (isDraw)
            {
                card_num--;
                // card_num can keep falling below zero, but the label stops at the last
                // non-negative value.
                if (card_num >= 0)
                    remain_text.text = card_num.ToString();
            }
        }

        public void ExitGame()
        {
            // The exit request is sent only if the player confirms; the log line below runs either
            // way.
            UGUITool.ShowDoubleMessage("如果游戏已经开始，系统会自动帮你托管，确定退出游戏吗？",()=>
            {
                AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            });
            Debug.Log("返回大厅");
        }

        public void OnHelp()
        {
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type="+ AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id, true);
        }

        public void OnSet()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel>(typeof(Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel), true);
        }  
        

        private void UpdateBattery(string battery)
        {
            // Expects "level|flag": the first field is the charge, and a second field equal to 1
            // means charging. float.Parse throws if either field is not numeric.
            string[] arry = battery.Split('|');

            var charge = float.Parse(arry[0]);

            if (arry.Length > 1 && float.Parse(arry[1]) == 1)
            {
                // Child index 2 of the slider is the charging marker, shown only while charging.
                this.battery.transform.GetChild(2).gameObject.SetActive(true);
                this.battery.fillRect.GetComponent<Image>().color = new Color(50 / 255f, 215 / 255f, 21 / 255f);
            }
            else
            {
               

                this.battery.transform.GetChild(2).gameObject.SetActive(false);

                // Not charging: red below 20, green at 99 or above, white in between; "15|0" gives
                // red and a value of 15.
                if (charge < 20)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(215/255f, 28/255f, 21/255f);
                }
                else if (charge >= 99)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(50/255f, 215/255f, 21/255f);
                }
                else
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(1, 1, 1);
                }
            }
            this.battery.value = charge;
        }

        public void ChongZhi()
        {
            var ui = AlwaySingle<NuiManager>.Instance.AddStaticPanel<Assets.Scripts.Module.EldatoChongZhi.Ui.ChongZhiPanel>(typeof(Assets.Scripts.Module.EldatoChongZhi.Ui.ChongZhiPanel));
            // The panel's parent is scaled to 0.9 and moved under the scene object named
            // "LastPanel".
            ui.transform.parent.localScale = new Vector3(0.9f,0.9f,0.9f);
            ui.transform.parent.SetParent(GameObject.Find("LastPanel").transform);
        }
    }
}
