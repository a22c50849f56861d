/*
 * Runs the desk HUD for this game: buttons for leaving, rules, settings and recharge, plus the
 * base-bet text, a battery gauge, a state image and a countdown. OnInit subscribes UpdateBattery
 * to the phone-state manager and OnRemove unsubscribes it, so the two must stay paired. OnStart
 * wires the buttons and fills in the bet text. GameStartAnim and SetTimer are coroutines that do
 * nothing unless run with StartCoroutine. SetState is a plain call. SetTimer keeps its remaining
 * time in the public field t.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Module.Tool;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using System;

namespace Assets.Scripts.Game.MPQZ
{
    public class DeskPanel : NBasePanel
    {
        public GameObject start;
        public GameObject back;
        public GameObject help;
        public Image state;
        public Text bitScore;
        public GameObject set;
        public Slider battery;
        public Text timer;
        public Text stateText;
        public GameObject Recharge;

        public GameObject MaskCollider;
        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            // Registration happens on every init. The handler added here is removed in OnRemove;
            // without that removal, a removed panel would keep receiving battery updates.
            GameSingle<PhoneStateManager>.Instance.Register();
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
        }

        protected override void OnRemove()
        {
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;
        }

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(back).onClick += ExitGame;
            UGUIEventTriggerListener.Get(help).onClick += OnHelp;
            UGUIEventTriggerListener.Get(set).onClick += OnSet;
            UGUIEventTriggerListener.Get(Recharge).onClick += ChongZhi;

            // The base bet is stored scaled by 1000 and shown with two decimals, e.g. a bottomNote
            // of 1500 displays as "1.50".
            bitScore.text = (AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote / 1000.0f).ToString("0.00");
        }

        /// <summary>
        /// Remaining countdown seconds. SetTimer sets this and then takes 0.05 off it on every tick
        /// while it runs.
        /// </summary>
        public float t = 5;

        public System.Collections.IEnumerator GameStartAnim()
        {
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/NN/Audio/game_start");
            // Slides the start banner in from x = -1500 to the centre over one second, holds it
            // for one more second, then slides it out to x = 1500, keeping y at 24. The last tween
            // is not awaited, so the coroutine ends as soon as that slide starts.
            start.transform.localPosition = new Vector3(-1500, 24, 0);
            start.transform.DOLocalMove(new Vector3(0, 24, 0), 1);
            yield return new WaitForSeconds(1.0f);
            start.transform.DOLocalMove(new Vector3(1500, 24, 0), 1);
        }

        //退出房间
        public void ExitGame(GameObject go)
        {
            // A desk state of 2 asks for confirmation first, and the exit request is sent only if
            // the player confirms. Any other state sends it at once.
            if (GameSingle<GameUIManager>.Instance.deskState == 2)
            {
                UGUITool.ShowDoubleMessage("您当前已开始游戏，退出游戏系统会自动帮您托管，不影响金币结算，确定退出游戏?", () =>
                {
                    AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
                });
            }
            else
            {
                AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            }
        }

        public void OnHelp(GameObject go)
        {
            // Opens the rules page for the selected game, passing the game's id as the type query
            // parameter.
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=" + AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id, true);
        }

        public void OnSet(GameObject go)
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), true);
        }

        public void SetState(int state)
        {
            // -1 hides the state image. Any other value loads the sprite named wait_ plus that
            // value and shows it, e.g. 2 loads Common/NN/Image/MPQZ/wait_2.
            if (state == -1)
            {
                this.state.gameObject.SetActive(false);
                return;
            }
            var path = "Common/NN/Image/MPQZ/";
            this.state.sprite = ResourceManager.LoadABSprite(path + "wait_" + state.ToString());
            this.state.gameObject.SetActive(true);
        }

        private void UpdateBattery(string battery)
        {
            // Input is "level|flag" or just "level", and the level also becomes the slider value.
            // With flag 1, the slider's third child is shown and the fill turns green. Otherwise
            // that child is hidden and the fill is red below 20, green at 99 or more, and white in
            // between, e.g. "15" gives red and "15|1" gives green.
            var arr = battery.Split('|');
            var light = float.Parse(arr[0]);
            if (arr.Length > 1 && float.Parse(arr[1]) == 1)
            {
                this.battery.transform.GetChild(2).gameObject.SetActive(true);
                this.battery.fillRect.GetComponent<Image>().color = new Color(50 / 255.0f, 215 / 255.0f, 21 / 255.0f);
            }
            else
            {
                this.battery.transform.GetChild(2).gameObject.SetActive(false);
                if (light < 20)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(215 / 255.0f, 28 / 255.0f, 21 / 255.0f);
                }
                else if (light >= 99)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(50 / 255.0f, 215 / 255.0f, 21 / 255.0f);
                }
                else
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(1, 1, 1);
                }
            }

            this.battery.value = light;
        }

        public System.Collections.IEnumerator SetTimer(int time, string state)
        {
            // Waits 0.1 s first, then sets t and shows the state text and count. The count is the
            // integer part of t, so it steps down once per second.
            yield return new WaitForSeconds(0.1f);
            this.t = time;
            this.stateText.text = state;
            this.timer.text = t.ToString();
            this.stateText.transform.parent.setActive(true);
            // Each 0.05 s tick takes 0.05 off t, and the loop stops once t drops below 1. A start
            // of 3 therefore shows 3, 2, 1, and the box is hidden as soon as the count reaches 0.
            while ((int)t > 0)
            {
                yield return new WaitForSeconds(0.05f);
                this.t -= 0.05f;
                this.timer.text = ((int)t).ToString();
            }

            this.stateText.transform.parent.setActive(false);
        }

        //******************************充值***************************
        public void ChongZhi(GameObject go)
        {
            // Opens the recharge panel, shrinks its parent to 90% and moves it under the scene
            // object named LastPanel.
            var panel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel), 0, 0, 0, null);
            panel.transform.parent.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            panel.transform.parent.SetParent(GameObject.Find("LastPanel").transform);
        }
    }
}
