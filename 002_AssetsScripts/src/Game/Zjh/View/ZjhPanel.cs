/*
 * Drives the in-game table HUD. OnStart wires each button to a handler that either sends an
 * operation request through GameMananger or opens another panel; a request is a PBPairInt whose
 * key selects the action and whose value carries an amount or flag. SetSelectBtn decides which
 * action buttons are visible by hiding them all and then showing only the states passed in.
 * OnAwake calls it with null, so the panel starts with every action button hidden.
 * GameLogicMananger events keep the running bet total in BitScore, and PhoneStateManager battery
 * updates recolor the Battery slider. OnRemove undoes the manager and battery subscriptions made
 * in OnStart and OnInit.
 */
using System;
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.Zjh.Mananger;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using DG.Tweening;
using foundation;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Game.Zjh.View
{
    public class ZjhPanel : NBasePanel
    {
        public GameObject Back;
        public GameObject Help;
        public ZjhBgState State;
        public Text BitScore;
        public GameObject Set;
        public Slider Battery;
        public GameObject QuanYa;
        public GameObject GenDaoDi;
        public GameObject BiPai;
        public GameObject CanelGenZu;
        public GameObject QiPai;
        public GameObject GenZhu;
        public GameObject KanPai;
        public GameObject Charge;
        public GameObject JiaZu1;
        public GameObject JiaZu2;
        public GameObject JiaZu5;
        public GameObject JiaZu10;
        public GameObject JiaZu20;
        public GameObject JiaZu50;
        public GameObject JiaZu100;
        public GameObject JiaZu200;


        protected override void OnAwake()
        {
            base.OnAwake();
            // Passing null hides every action button and returns before the loop, so no action is
            // offered until game logic supplies a state list.
            SetSelectBtn(null);
        }

        protected override void OnStart()
        {
            // -1 is Unity's SleepTimeout.NeverSleep value, so the device screen does not dim or
            // lock while this panel is running.
            Screen.sleepTimeout =-1;
            // OnRemove detaches only the manager and battery subscriptions, not these click
            // handlers.
            UGUIEventTriggerListener.Get(Back).onClick += ExitGame;
            UGUIEventTriggerListener.Get(Help).onClick += OnHelp;
            UGUIEventTriggerListener.Get(Set).onClick += OnSet;
            UGUIEventTriggerListener.Get(QuanYa).onClick += OnQuanYa;
            UGUIEventTriggerListener.Get(GenDaoDi).onClick += OnGenDaoDi;
            UGUIEventTriggerListener.Get(BiPai).onClick += OnBiPai;
            UGUIEventTriggerListener.Get(CanelGenZu).onClick += OnCanelGenZu;
            UGUIEventTriggerListener.Get(QiPai).onClick += OnQiPai;
            UGUIEventTriggerListener.Get(GenZhu).onClick += OnGenZhu;
            UGUIEventTriggerListener.Get(KanPai).onClick += OnKanPai;
            UGUIEventTriggerListener.Get(JiaZu1).onClick += OnJiaZu1;
            UGUIEventTriggerListener.Get(JiaZu2).onClick += OnJiaZu2;
            UGUIEventTriggerListener.Get(JiaZu5).onClick += OnJiaZu5;
            UGUIEventTriggerListener.Get(JiaZu10).onClick += OnJiaZu10;
            UGUIEventTriggerListener.Get(JiaZu20).onClick += OnJiaZu20;
            UGUIEventTriggerListener.Get(JiaZu50).onClick += OnJiaZu50;
            UGUIEventTriggerListener.Get(JiaZu100).onClick += OnJiaZu100;
            UGUIEventTriggerListener.Get(JiaZu200).onClick += OnJiaZu200;
            UGUIEventTriggerListener.Get(Charge).onClick += ChongZhi;
            // Event names are plain strings and must match both the names GameLogicMananger
            // dispatches and the names passed to removeEventListener in OnRemove.
            GameSingle<GameLogicMananger>.Instance.addEventListener("SetMoneyOutPos", BackSetMoneyOutPos);
            GameSingle<GameLogicMananger>.Instance.addEventListener("SetClearAllMoney", BackSetClearAllMoney);
        }

        /// <summary>
        /// Running bet total in thousandths of the displayed unit; only the two handlers below
        /// change it, and SetClearAllMoney resets it to 0.
        /// </summary>
        private int _moneyScore;
        void BackSetMoneyOutPos(EventX obj)
        {
            // The payload must be a PlayerSetMoneyData or the cast throws InvalidCastException;
            // its Type member, cast to int, is the amount added.
            var data = (PlayerSetMoneyData)obj.mData;
            _moneyScore += (int)data.Type;
            // Display divides by 1000 as a float, so adding 1000, 2000 and 5000 gives 8000, shown
            // as "8.00", and a total of 1500 shows "1.50".
            BitScore.text = (_moneyScore / 1000f).ToString("0.00");
        }

        void BackSetClearAllMoney(EventX obj)
        {
            _moneyScore = 0;
            // Formatted the same way as BackSetMoneyOutPos, so the cleared total reads "0.00"
            // rather than leaving the old text.
            BitScore.text = (_moneyScore/1000f).ToString("0.00");
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            // Register is called here and UpdateBatteryEvent is subscribed; OnRemove removes the
            // subscription but does not call anything matching Register.
            GameSingle<PhoneStateManager>.Instance.Register();
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
        }

        protected override void OnRemove()
        {
            // Each removal mirrors an addition in OnInit or OnStart, and removeEventListener needs
            // the same name and method that addEventListener was given.
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;
            GameSingle<GameLogicMananger>.Instance.removeEventListener("SetMoneyOutPos", BackSetMoneyOutPos);
            GameSingle<GameLogicMananger>.Instance.removeEventListener("SetClearAllMoney", BackSetClearAllMoney);
        }

        /// <summary>
        /// 设置状态按钮
        /// </summary>
        /// <param name="state"></param>
        public void SetSelectBtn(List<SelectState> state)
        {
            // Every action button is hidden first, so any state missing from the list ends up
            // hidden; Back, Help, Set and Charge are never touched here.
            BiPai.SetActive(false);
            CanelGenZu.SetActive(false);
            GenDaoDi.SetActive(false);
            GenZhu.SetActive(false);
            KanPai.SetActive(false);
            QiPai.SetActive(false);
            QuanYa.SetActive(false);
            JiaZu1.SetActive(false);
            JiaZu2.SetActive(false);
            JiaZu5.SetActive(false);
            JiaZu10.SetActive(false);
            JiaZu20.SetActive(false);
            JiaZu50.SetActive(false);
            JiaZu100.SetActive(false);
            JiaZu200.SetActive(false);
            if (state == null)
                return;
            // Each entry turns on one button. Duplicates just set the same button active again,
            // values with no case fall to default and are ignored, and an empty list leaves all
            // buttons hidden.
            for (int i = 0; i < state.Count; i++)
            {
                switch (state[i])
                {
                    case SelectState.BiPai:
                        BiPai.SetActive(true);
                        break;
                    case SelectState.CanelGenZu:
                        CanelGenZu.SetActive(true);
                        break;
                    case SelectState.GenDaoDi:
                        GenDaoDi.SetActive(true);
                        break;
                    case SelectState.GenZhu:
                        GenZhu.SetActive(true);
                        break;
                    case SelectState.KanPai:
                        KanPai.SetActive(true);
                        break;
                    case SelectState.QiPai:
                        QiPai.SetActive(true);
                        break;
                    case SelectState.QuanYa:
                        QuanYa.SetActive(true);
                        break;
                    // Dz states map to JiaZu buttons by the number in their names, for example Dz1
                    // to JiaZu1 and Dz200 to JiaZu200.
                    case SelectState.Dz1:
                        JiaZu1.SetActive(true);
                        break;
                    case SelectState.Dz2:
                        JiaZu2.SetActive(true);
                        break;
                    case SelectState.Dz5:
                        JiaZu5.SetActive(true);
                        break;
                    case SelectState.Dz10:
                        JiaZu10.SetActive(true);
                        break;
                    case SelectState.Dz20:
                        JiaZu20.SetActive(true);
                        break;
                    case SelectState.Dz50:
                        JiaZu50.SetActive(true);
                        break;
                    case SelectState.Dz100:
                        JiaZu100.SetActive(true);
                        break;
                    case SelectState.Dz200:
                        JiaZu200.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        /// <param name="go"></param>
        public void ExitGame(GameObject go)
        {
            // MyExit is set first, so the flag is already true by the time SendExitGame runs and
            // anything reacts to its reply.
            GameSingle<GameMananger>.Instance.MyExit = true;
            GameSingle<GameMananger>.Instance.SendExitGame();
        }

        /// <summary>
        /// 帮助
        /// </summary>
        /// <param name="go"></param>
        public void OnHelp(GameObject go)
        {
            // The web panel URL is the configured base with the id of the last game chosen in the
            // hall appended as the type query value, so the rules shown follow that selection
            // rather than anything stored on this panel.
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=" +
            AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id.ToString(), true);

        }

        /// <summary>
        /// 点击设置
        /// </summary>
        /// <param name="go"></param>
        public void OnSet(GameObject go)
        {
            // Reuses the settings panel type from the LongHuDou namespace rather than a
            // table-specific one.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), true);
        }

        /// <summary>
        /// 更新电池电量
        /// </summary>
        /// <param name="battery"></param>
        private void UpdateBattery(string battery)
        {
            // Input is a '|'-separated string: part 0 is the charge level, and part 1, if present,
            // is a charging flag compared with 1. float.Parse throws on text that is not a number.
            var temp = battery.Split('|');
            var tempBattery = float.Parse(temp[0]);
            // Charging overrides the level checks, so "40|1" shows child 2 of the slider and the
            // green fill even at level 40.
            if (temp.Length > 1 && float.Parse(temp[1]) == 1)
            {
                // Requires the slider to have at least three children, since GetChild(2) throws
                // otherwise.
                Battery.transform.GetChild(2).gameObject.SetActive(true);
                Battery.fillRect.GetComponent<Image>().color = new Color((float)50 / 255, (float)215 / 255, (float)21 / 255, 1);
            }
            else
            {
                Battery.transform.GetChild(2).gameObject.SetActive(false);
                // When not charging, the fill is red below 20, green at 99 or more, and white in
                // between. For example, "15" (no flag part) gives red and "85|0" gives white.
                if (tempBattery < 20f)
                {
                    Battery.fillRect.GetComponent<Image>().color = new Color((float)215 / 255, (float)28 / 255, (float)21 / 255, 1);
                }
                else if (tempBattery >= 99f)
                {
                    Battery.fillRect.GetComponent<Image>().color = new Color((float)50 / 255, (float)215 / 255, (float)21 / 255, 1);
                }
                else
                {
                    Battery.fillRect.GetComponent<Image>().color = new Color(1, 1, 1);
                }
            }
            // Set in every branch to the parsed level, so the slider's range must use the same
            // scale as the 20 and 99 thresholds.
            Battery.value = tempBattery;
        }

        /// <summary>
        /// 取消跟注
        /// </summary>
        /// <param name="obj"></param>
        private void OnCanelGenZu(GameObject obj)
        {
            // Key 7 with value 0 is the counterpart of OnGenDaoDi's value 1. The local flag and
            // the two buttons are switched at once without waiting for a reply, swapping which of
            // GenDaoDi and CanelGenZu is visible.
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 7, value = 0 });
            GameSingle<GameMananger>.Instance.IsGenDaoDiState = false;
            GenDaoDi.SetActive(true);
            CanelGenZu.SetActive(false);
        }


        /// <summary>
        /// 锅子倍数加注1000
        /// </summary>
        /// <param name="obj"></param>
        private void OnJiaZu1(GameObject obj)
        {
            // Raise amounts are 1000 times the number in the button's name, matching the
            // divide-by-1000 in the BitScore display: JiaZu1 sends 1000 and JiaZu200 sends 200000.
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 6, value = 1000 });
        }

        /// <summary>
        /// 锅子倍数加注200
        /// </summary>
        /// <param name="obj"></param>
        private void OnJiaZu200(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 6, value = 200000 });
        }

        /// <summary>
        /// 锅子倍数加注100
        /// </summary>
        /// <param name="obj"></param>
        private void OnJiaZu100(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 6, value = 100000 });
        }
        /// <summary>
        /// 锅子倍数加注50
        /// </summary>
        /// <param name="obj"></param>
        private void OnJiaZu50(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 6, value = 50000 });
        }
        /// <summary>
        /// 锅子倍数加注20
        /// </summary>
        /// <param name="obj"></param>
        private void OnJiaZu20(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 6, value = 20000 });
        }
        /// <summary>
        /// 锅子倍数加注10
        /// </summary>
        /// <param name="obj"></param>
        private void OnJiaZu10(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 6, value = 10000 });
        }
        /// <summary>
        /// 锅子倍数加注5
        /// </summary>
        /// <param name="obj"></param>
        private void OnJiaZu5(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 6, value = 5000 });
        }
        /// <summary>
        /// 锅子倍数加注2
        /// </summary>
        /// <param name="obj"></param>
        private void OnJiaZu2(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 6, value = 2000 });
        }

        /// <summary>
        /// 全压
        /// </summary>
        /// <param name="obj"></param>
        private void OnQuanYa(GameObject obj)
        {
            // Only the key is set, so value keeps the default of its type; the same holds for
            // OnQiPai, OnGenZhu and OnKanPai.
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 4 });
        }

        /// <summary>
        /// 跟到底
        /// </summary>
        /// <param name="obj"></param>
        private void OnGenDaoDi(GameObject obj)
        {
            // Sends the request, sets IsGenDaoDiState and swaps the two buttons locally;
            // OnCanelGenZu reverses all three steps.
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 7, value = 1 });
            GameSingle<GameMananger>.Instance.IsGenDaoDiState = true;
            GenDaoDi.SetActive(false);
            CanelGenZu.SetActive(true);
        }

        /// <summary>
        ///比牌 
        /// </summary>
        /// <param name="obj"></param>
        private void OnBiPai(GameObject obj)
        {
            // No request is sent here. Compare mode is toggled by passing the inverse of
            // GameMananger.IsBiPaiState to GameLogicMananger, so a second click turns it off only
            // if that flag was updated after the first.
            GameSingle<GameLogicMananger>.Instance.SetBiPaiState(!GameSingle<GameMananger>.Instance.IsBiPaiState);
        }

        /// <summary>
        /// 弃牌
        /// </summary>
        /// <param name="obj"></param>
        private void OnQiPai(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 1 });
        }

        /// <summary>
        /// 跟注 
        /// </summary>
        /// <param name="obj"></param>
        private void OnGenZhu(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 5 });
        }

        /// <summary>
        /// 看牌
        /// </summary>
        /// <param name="obj"></param>
        private void OnKanPai(GameObject obj)
        {
            GameSingle<GameMananger>.Instance.SendOptRq(new PBPairInt { key = 2 });
        }

        /// <summary>
        /// 打开充值界面
        /// </summary>
        /// <param name="go"></param>
        public void ChongZhi(GameObject go)
        {
            // AddStaticPanel returns the panel; its parent is then scaled to 0.9 and moved under
            // the scene object named LastPanel. That object must exist, because GameObject.Find
            // returns null otherwise and reading .transform would throw.
            var panel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel));
            panel.transform.parent.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            panel.transform.parent.SetParent(GameObject.Find("LastPanel").transform);
        }
    }
}
