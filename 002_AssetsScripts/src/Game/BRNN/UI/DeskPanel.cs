/*
 * Drives the betting desk screen: it wires the desk's buttons to handlers and keeps the per-region
 * bet totals, a round countdown, the battery gauge and the state of the ShangZhuang button up to
 * date. OnStart hooks the click handlers and caches one label per bet region. OnInit subscribes to
 * named GameUIManager events and the phone battery event, and OnRemove drops exactly those
 * subscriptions. Region totals are kept only as label text: each incoming ChipData amount is added
 * to the number the label already shows, and a null ChipData clears every label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Manager;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.EldatoHall.Mananger;
using foundation;
using Assets.Scripts.Game;
using Assets.Scripts.Manager.Audio;

namespace Assets.Scripts.Game.BRNN.Ui
{

    public class DeskPanel : NBasePanel
    {
        /// <summary>
        /// Each region object's name must parse as an int, because Bets sends that number as the
        /// bet request; list order also fixes which label RefreshBetsSum updates, with index 0 for
        /// region 1 up to index 3 for region 4.
        /// </summary>
        public List<GameObject> BetsRegion = new List<GameObject>();
        /// <summary>
        /// Filled in OnStart in the same order as BetsRegion; RefreshBetsSum indexes it directly,
        /// so it needs at least four entries once region 4 data arrives.
        /// </summary>
        private List<Text> BetsRegion_Text = new List<Text>();

        public GameObject back;
        public GameObject help;
        public GameObject Win_Lose;
        public Button ShangZhuang;
        public GameObject Setting;
        public GameObject Chongzhi;
        /// <summary>
        /// Child index 2 of this slider is shown while the device is charging, and the slider value
        /// is the raw battery level, so the slider range must match that scale.
        /// </summary>
        public Slider GoldSliderBattery;            //电池电量
        public Text timer;
        public Image state;
        /// <summary>
        /// Markers for this player's own bets: index 0 for region 1 through index 3 for region 4,
        /// each with a Text child holding the running amount.
        /// </summary>
        public GameObject[] Thisimg_1;
        /// <summary>
        /// Only catches clicks while player info entries exist (see OnPlayerInformation), so taps
        /// pass through when nothing is open.
        /// </summary>
        public Image ClosePlayerInformation;

        protected override void OnStart()
        {
            GameSingle<PhoneStateManager>.Instance.Register();
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
            // Clearing each label here lets RefreshBetsSum treat an empty label as zero on the
            // first amount it receives.
            for (int i = 0; i < BetsRegion.Count; i++)
            {
                UGUIEventTriggerListener.Get(BetsRegion[i]).onClick += Bets;
                BetsRegion_Text.Add(BetsRegion[i].GetComponentInChildren<Text>());
                BetsRegion_Text[i].text = "";
            }
            UGUIEventTriggerListener.Get(back).onClick += ExitGame;
            UGUIEventTriggerListener.Get(help).onClick += OnHelp;
            UGUIEventTriggerListener.Get(Win_Lose).onClick += OnWin_lose;
            ShangZhuang.onClick.AddListener(OnShangZhuang);
            UGUIEventTriggerListener.Get(Setting).onClick += OnSetting;
            UGUIEventTriggerListener.Get(Chongzhi).onClick += OnChongzhi;
            UGUIEventTriggerListener.Get(ClosePlayerInformation.gameObject).onClick += ClosePlayerInformation_OnClick;
            // On the IphoneX layout, the Setting button's parent moves to x = -200 and keeps its
            // current y.
            if (DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                Setting.transform.parent.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200, Setting.transform.parent.transform.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }

        protected override void OnInit()
        {

            // The event names must match the ones dispatched elsewhere; OnShangZhuang itself
            // dispatches "RefreshSetZhuang", which reaches SetZhuangButton through this listener.
            GameSingle<GameUIManager>.Instance.addEventListener("RefreshBetsSum", RefreshBetsSum);
            GameSingle<GameUIManager>.Instance.addEventListener("RefreshThisSum", RefreshThisSum);
            GameSingle<GameUIManager>.Instance.addEventListener("RefreshSetZhuang", SetZhuangButton);
            GameSingle<GameUIManager>.Instance.addEventListener("PlayerInformation", OnPlayerInformation);
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
        }

        protected override void OnRemove()
        {
            // Mirrors OnInit one for one, so no event calls back into this panel after it is
            // removed.
            GameSingle<GameUIManager>.Instance.removeEventListener("RefreshBetsSum", RefreshBetsSum);
            GameSingle<GameUIManager>.Instance.removeEventListener("RefreshThisSum", RefreshThisSum);
            GameSingle<GameUIManager>.Instance.removeEventListener("RefreshSetZhuang", SetZhuangButton);
            GameSingle<GameUIManager>.Instance.removeEventListener("PlayerInformation", OnPlayerInformation);
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;
        }

        void OnChongzhi(GameObject go)
        {
            GameSingle<GameUIManager>.Instance.OpenPanel(BRNNPanelType.Chongzhi);
        }
        void ClosePlayerInformation_OnClick(GameObject obj)
        {
            GameSingle<GameUIManager>.Instance.playerPanel.RemovePlayerInfoList();
        }
        public void Bets(GameObject obj)
        {
            // The clicked object's name is the bet request argument, e.g. an object named "3"
            // requests 3; a name that is not an integer makes int.Parse throw before any request
            // is sent.
            string numbers = obj.name;
            GameSingle<GameUIManager>.Instance.RequestBets(int.Parse(numbers));
        }

        /// <summary>
        /// Coroutine that shows the state image with the sprite loaded from path and counts down
        /// once per second. With timer 3 it shows 3, 2, 1 over about three seconds and then hides
        /// the image; with timer 0 or less it hides the image at once.
        /// </summary>
        public IEnumerator SetTimer(int timer, string path)
        {
            state.gameObject.SetActive(true);
            state.sprite = ResourceManager.LoadABSprite(path);
            while (timer > 0)
            {
                this.timer.text = timer.ToString();
                // The countdown sound plays only for the bet text sprite and only in the last five
                // seconds, so a start of 10 plays it at 5, 4, 3, 2 and 1.
                if (timer <= 5 && path == "Game/BRNN/Images/bet_text")
                {
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<GameUIManager>.Instance.AudioPath + BRNNAudioType.countdown.ToString());
                }
                yield return new WaitForSeconds(1);
                timer--;
            }
            state.gameObject.SetActive(false);
        }


        /// <summary>
        /// 退出方法
        /// </summary>
        /// <param name="go"></param>
        public void ExitGame(GameObject go)
        {
            // The ThisISZhuang check comes first, so a player who has ThisISZhuang set and has
            // also bet sees only the first prompt; SendExitGame is sent right away only when
            // neither flag is set.
            if (GameSingle<GameUIManager>.Instance.ThisISZhuang)
            {
                UGUITool.ShowDoubleMessage("您目前是庄家，退出后将失去庄家，是否继续？",
                () =>
                {
                    AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
                });
            }
            else
            {
                if (GameSingle<GameUIManager>.Instance.ThisInput)
                {
                    UGUITool.ShowDoubleMessage("您当前已投注，退出游戏系统会自动帮你托管，不影响金币结算，确定退出游戏吗？", () =>
                    {
                        AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
                    });
                }
                else { AlwaySingle<EldatoHallManager>.Instance.SendExitGame(); }
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="go"></param>
        public void OnSetting(GameObject go)
        {
            Debug.Log("设置");
            GameSingle<GameUIManager>.Instance.OpenPanel(BRNNPanelType.Shezhi);
        }
        /// <summary>
        /// 帮助
        /// </summary>
        /// <param name="go"></param>
        public void OnHelp(GameObject go)
        {
            // m_value is set to 2, the same value passed as the type query to the rules page that
            // opens next.
            GameSingle<GameUIManager>.Instance.m_value = 2;
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=2", true);
        }
        /// <summary>
        ///胜负列表
        /// </summary>
        /// <param name="go"></param>
        public void OnWin_lose(GameObject go)
        {
            Debug.Log("胜负走势");
            GameSingle<GameUIManager>.Instance.OpenPanel(BRNNPanelType.Shengfu);
        }
        /// <summary>
        /// 更新电池电量
        /// </summary>
        /// <param name="battery"></param>
        private void UpdateBattery(string battery)
        {
            // Expects "level|charging", e.g. "80|1" is level 80 and charging; a string with no '|'
            // is treated as not charging. A non-numeric level makes float.Parse throw before the
            // gauge changes.
            string[] batterys = battery.Split('|');
            float batteryvalue = float.Parse(batterys[0]);
            // Charging shows the indicator child and a green fill whatever the level.
            if (batterys.Length > 1 && float.Parse(batterys[1]) == 1)
            {
                //充电状态
                GoldSliderBattery.transform.GetChild(2).gameObject.SetActive(true);
                GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(50f / 255f, 215f / 255f, 21f / 255f,1);
            }
            else
            {
                GoldSliderBattery.transform.GetChild(2).gameObject.SetActive(false);
                // When not charging: below 20 the fill is red, at 99 or above it is green, and
                // anything in between is white, e.g. "15|0" gives red and "50" gives white.
                if (batteryvalue < 20)
                {
                    GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(215f / 255f, 28f / 255f, 21f / 255f, 1);
                }
                else if (batteryvalue >= 99)
                {
                    GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(50f / 255f, 215f / 255f, 21f / 255f, 1);
                }
                else
                {
                    GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1);
                }
            }
            // Set after every colour branch, so the level is always shown.
            GoldSliderBattery.value = batteryvalue;
        }

        /// <summary>
        /// 上庄
        /// </summary>
        public void OnShangZhuang()
        {
            // The 50000 threshold is checked against ThisMoney locally; below it only a message is
            // shown and no request is sent.
            if (GameSingle<GameUIManager>.Instance.ThisMoney < 50000)
            {
                UGUITool.ShowMessageLog("需要" + 50000 + "金币才能上庄", false);
            }
            else
            {
                GameSingle<GameUIManager>.Instance.SendShangZhuang();
                // Dispatching false right after the request runs SetZhuangButton, which disables
                // the button until some later dispatch passes true.
                GameSingle<GameUIManager>.Instance.simpleDispatch("RefreshSetZhuang", false);
            }
        }


        /// <summary>
        ///设置上庄按钮状态
        /// </summary>
        /// <param name="x"></param>
        public void SetZhuangButton(EventX x)
        {
            // mData must be a bool; false hides the button image, disables its Button and shows
            // child 0's image instead, and true reverses all three.
            bool Active = (bool)x.mData;

            ShangZhuang.GetComponent<Image>().enabled = Active;
            ShangZhuang.GetComponent<Button>().enabled = Active;
            ShangZhuang.transform.GetChild(0).GetComponent<Image>().gameObject.SetActive(!Active);
        }
        /// <summary>
        /// 玩家信息面板关闭按钮显示
        /// </summary>
        /// <param name="x"></param>
        void OnPlayerInformation(EventX x)
        {
            print("==OnPlayerInformation== " + GameSingle<GameUIManager>.Instance.playerPanel.m_PlayerInfoObj.Count);
            // raycastTarget is true only while playerPanel holds at least one player info object.
            ClosePlayerInformation.raycastTarget = GameSingle<GameUIManager>.Instance.playerPanel.m_PlayerInfoObj.Count == 0 ? false : true;
        }
        /// <summary>
        /// 刷新注池
        /// </summary>
        /// <param name="x"></param>
        public void RefreshBetsSum(EventX x)
        {
            // A null payload resets every region label to empty, and regions outside 1 to 4 are
            // ignored.
            ChipData data = (ChipData)x.mData;
            if (data == null)
            {
                for (int i = 0; i < BetsRegion_Text.Count; i++)
                {
                    BetsRegion_Text[i].text = "";
                }
                return;
            }
            switch (data.Region)
            {
                case 1:
                    // Amounts accumulate through the label text, e.g. a label showing "200" plus
                    // Amount 50 becomes "250"; an empty label takes the amount as it is.
                    if (BetsRegion_Text[0].text == "")
                        BetsRegion_Text[0].text = data.Amount.ToString();
                    else
                        BetsRegion_Text[0].text = (int.Parse(BetsRegion_Text[0].text) + data.Amount).ToString();
                    break;
                case 2:
                    if (BetsRegion_Text[1].text == "")
                        BetsRegion_Text[1].text = data.Amount.ToString();
                    else
                        BetsRegion_Text[1].text = (int.Parse(BetsRegion_Text[1].text) + data.Amount).ToString();
                    break;
                case 3:
                    if (BetsRegion_Text[2].text == "")
                        BetsRegion_Text[2].text = data.Amount.ToString();
                    else
                        BetsRegion_Text[2].text = (int.Parse(BetsRegion_Text[2].text) + data.Amount).ToString();
                    break;
                case 4:
                    if (BetsRegion_Text[3].text == "")
                        BetsRegion_Text[3].text = data.Amount.ToString();
                    else
                        BetsRegion_Text[3].text = (int.Parse(BetsRegion_Text[3].text) + data.Amount).ToString();
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// 刷新自己下注
        /// </summary>
        /// <param name="x"></param>
        public void RefreshThisSum(EventX x)
        {
            // Same accumulation as RefreshBetsSum but for this player's own bets; a null payload
            // also hides every marker.
            ChipData data = (ChipData)x.mData;
            if (data == null)
            {
                for (int i = 0; i < Thisimg_1.Length; i++)
                {
                    Thisimg_1[i].GetComponentInChildren<Text>().text = "";
                    Thisimg_1[i].gameObject.SetActive(false);
                }
                return;
            }
            switch (data.Region)
            {
                case 1:
                    Thisimg_1[0].SetActive(true);
                    // On each update the marker is moved under playerPanel's transform, so after
                    // the first bet it lives outside this panel's hierarchy while still being
                    // reached through Thisimg_1.
                    Thisimg_1[0].transform.SetParent(GameSingle<GameUIManager>.Instance.playerPanel.transform);
                    if (Thisimg_1[0].GetComponentInChildren<Text>().text == "")
                        Thisimg_1[0].GetComponentInChildren<Text>().text = data.Amount.ToString();
                    else
                        Thisimg_1[0].GetComponentInChildren<Text>().text = (int.Parse(Thisimg_1[0].GetComponentInChildren<Text>().text) + data.Amount).ToString();
                    break;
                case 2:
                    Thisimg_1[1].SetActive(true);
                    Thisimg_1[1].transform.SetParent(GameSingle<GameUIManager>.Instance.playerPanel.transform);
                    if (Thisimg_1[1].GetComponentInChildren<Text>().text == "")
                        Thisimg_1[1].GetComponentInChildren<Text>().text = data.Amount.ToString();
                    else
                        Thisimg_1[1].GetComponentInChildren<Text>().text = (int.Parse(Thisimg_1[1].GetComponentInChildren<Text>().text) + data.Amount).ToString();
                    break;
                case 3:
                    Thisimg_1[2].SetActive(true);
                    Thisimg_1[2].transform.SetParent(GameSingle<GameUIManager>.Instance.playerPanel.transform);
                    if (Thisimg_1[2].GetComponentInChildren<Text>().text == "")
                        Thisimg_1[2].GetComponentInChildren<Text>().text = data.Amount.ToString();
                    else
                        Thisimg_1[2].GetComponentInChildren<Text>().text = (int.Parse(Thisimg_1[2].GetComponentInChildren<Text>().text) + data.Amount).ToString();
                    break;
                case 4:
                    Thisimg_1[3].SetActive(true);
                    Thisimg_1[3].transform.SetParent(GameSingle<GameUIManager>.Instance.playerPanel.transform);
                    if (Thisimg_1[3].GetComponentInChildren<Text>().text == "")
                        Thisimg_1[3].GetComponentInChildren<Text>().text = data.Amount.ToString();
                    else
                        Thisimg_1[3].GetComponentInChildren<Text>().text = (int.Parse(Thisimg_1[3].GetComponentInChildren<Text>().text) + data.Amount).ToString();
                    break;
                default:
                    break;
            }

        }

    }

}
