/*
 * Hosts the Blackjack table's top-bar controls and a countdown display. OnInit subscribes
 * UpdateBattery to the phone-state manager's battery event, and OnRemove unsubscribes it again.
 * OnStart wires the back, help, settings and recharge buttons to their handlers. SetTimer is a
 * coroutine that callers start to show a state label with a whole-second countdown.
 */
using System.Collections;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.Manager;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;

namespace Assets.Scripts.Game.BlackJack
{
    public class BlackJackDeskPanel : NBasePanel
    {
        /// <summary>
        /// 返回按钮
        /// </summary>
        public GameObject back;

        /// <summary>
        /// 帮助按钮
        /// </summary>
        public GameObject help;

        /// <summary>
        /// 设置按钮
        /// </summary>
        public GameObject @set;

        /// <summary>
        /// 电池电量
        /// </summary>
        public Slider battery;

        /// <summary>
        /// 倒计时
        /// </summary>
        public Text timer;

        /// <summary>
        /// Button that opens the recharge panel through ChongZhi.
        /// </summary>
        public GameObject Charge;

        /// <summary>
        /// Label for the current phase; SetTimer shows and hides its parent object.
        /// </summary>
        public Text stateText;

        /// <summary>
        /// Remaining countdown seconds, reset and decremented by SetTimer.
        /// </summary>
        public float t = 5;

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            // The manager is registered before the handler is added, so battery updates can reach
            // UpdateBattery.
            GameSingle<PhoneStateManager>.Instance.Register();
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
            GameDebug.LogGreen("OnInit 1");
        }

        protected override void OnRemove()
        {
            // Removes the handler added in OnInit so the manager keeps no reference to the removed
            // panel.
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;
        }

        protected override void OnStart()
        {
            // Click handlers are attached here rather than in OnInit.
            UGUIEventTriggerListener.Get(back).onClick += ExitGame;
            UGUIEventTriggerListener.Get(help).onClick += OnHelp;
            UGUIEventTriggerListener.Get(set).onClick += OnSet;
            UGUIEventTriggerListener.Get(Charge).onClick += ChongZhi;
            GameDebug.LogGreen("OnStart 1");
        }

        public void ExitGame(GameObject go)
        {
            // Desk states other than 0, 1 and 4 ask the player to confirm before the exit request
            // is sent; those three states exit at once.
            if (GameSingle<BlackJackManager>.Instance.deskState != 0 &&
                GameSingle<BlackJackManager>.Instance.deskState != 1 &&
                GameSingle<BlackJackManager>.Instance.deskState != 4)
            {
                UGUITool.ShowDoubleMessage("您当前已开始游戏，退出游戏系统会自动帮您托管，不影响金币结算，确定退出游戏?",
                    () => { AlwaySingle<EldatoHallManager>.Instance.SendExitGame(); });
            }
            else
            {
                AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            }
        }

        public void OnHelp(GameObject go)
        {
            // The rule page is chosen by the last selected game's id, appended as the type query
            // parameter.
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=" +
                                 AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id, true);
        }


        public void OnSet(GameObject go)
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), true);
        }


        private void UpdateBattery(string batter)
        {
            // The input is "level" or "level|flag"; a flag of exactly 1 takes the first branch,
            // whatever the level.
            string[] bt = batter.Split('|');
            float battery = float.Parse(bt[0]);
            // The second part is parsed only when present, so a bare level such as "45" goes to
            // the else branch.
            if (bt.Length > 1 && float.Parse(bt[1]) == 1)
            {
                // The battery's third child is shown only in this branch and is hidden in every
                // other case.
                this.battery.transform.GetChild(2).gameObject.SetActive(true);
                this.battery.fillRect.GetComponent<Image>().color = new Color(50 / 255f, 215 / 255f, 21 / 255f);
            }
            else
            {
                this.battery.transform.GetChild(2).gameObject.SetActive(false);
                // For example "15|0" gives red, "99" gives green, and "50" gives white; the slider
                // value is set to the level in all cases.
                if (battery < 20)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(215 / 255f, 28 / 255f, 21 / 255f);
                }
                else if (battery >= 99)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(50 / 255f, 215 / 255f, 21 / 255f);
                }
                else
                {
                    this.battery.fillRect.GetComponent<Image>().color = Color.white;
                }
            }
            this.battery.value = battery;
        }


        public IEnumerator SetTimer(int time, string state)
        {
            // The short delay lets the label and timer references be used after the caller starts
            // the coroutine.
            yield return new WaitForSeconds(0.1f);
            GameDebug.LogGreen("SetTimer 1");
            t = time;
            stateText.text = state;
            timer.text = t.ToString();
            stateText.transform.parent.setActive(true);
            // The label shows t truncated: from 5 it reads "4" after the first 0.05 s step. The
            // loop ends once t drops below 1, and then the panel is hidden.
            while ((int) t > 0)
            {
                yield return new WaitForSeconds(0.05f);
                t -= 0.05f;
                timer.text = ((int) t).ToString();
            }

            stateText.transform.parent.setActive(false);
        }

        public void ChongZhi(GameObject go)
        {
            ChongZhiPanel dationPanel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel), 0, 0, 0, null);
            dationPanel.transform.parent.localScale=new Vector3(0.9f,0.9f,0.9f);
            // The recharge panel's parent is scaled to 0.9 and moved under the scene object named
            // "LastPanel".
            dationPanel.transform.parent.SetParent(GameObject.Find("LastPanel").transform);
        }
    }
}
