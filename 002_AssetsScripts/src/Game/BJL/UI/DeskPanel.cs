/*
 * Drives the table panel of the BJL game by wiring the back, rule, settings and rebet buttons plus
 * five bet-area buttons, each of which sends a chip to GameUIManager for the current room with a
 * fixed area code from 1 to 5. The same area codes are used by SetText, SetThisText and
 * SetShowColor, which update the table total, this player's own total and a flash highlight for
 * that area. A battery handler, subscribed in OnInit and removed in OnRemove, recolors a slider
 * from a "level|charging" string. SetTimer is a coroutine that counts down a visible timer, and
 * Init clears all ten bet labels when Awake runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Loader.Scripts;
using Assets.Loader.Scripts.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BJL.UI
{
    public class DeskPanel : Assets.Scripts.Core.UI.NBasePanel
    {
        public Button BtnBack;
        public Button BtnRule;
        public Button BtnSet;
        public Button RebetBtn;
        public bool IsSavedBet = false;
        public bool IsNormalBet = false;
        public Roomitem_ roomitem_;
        /// <summary>
        /// The five bet-area objects map to area codes as their click handlers show: Btnzhuang 1,
        /// Btnhe 2, Btnxian 3, Btnxiandui 4, Btnzhuangdui 5.
        /// </summary>
        public GameObject Btnxiandui;
        public GameObject Btnxian;
        public GameObject Btnhe;
        public GameObject Btnzhuangdui;
        public GameObject Btnzhuang;
        public GameObject Waitfor;
        /// <summary>
        /// Labels starting with T hold the running table total per area and are written by SetText;
        /// the This_ labels hold this player's own total and are written by SetThisText.
        /// </summary>
        public Text Txiandui;
        public Text Txian;
        public Text The;
        public Text Tzhuangdui;
        public Text Tzhuang;
        public Text This_xiandui;
        public Text This_xian;
        public Text This_he;
        public Text This_zhuangdui;
        public Text This_zhuang;
        public GameObject RoomObject;
        public Settlementitem Settlementitem_;
        public Image ClosePlayerInformation;
        public Image state;
        public Text timer;
        public Slider GoldSliderBattery;
        public List<GameObject> BetsRegion = new List<GameObject>();

        protected override void OnInit()
        {
            // The event lives on a singleton that outlives the panel, so this subscription must
            // stay paired with the removal in OnRemove, or UpdateBattery would keep being called
            // on a removed panel.
            Core.UI.GameSingle<Module.PhoneState.PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
        }

        protected override void OnRemove()
        {
            Core.UI.GameSingle<Module.PhoneState.PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;
        }

        void Awake()
        {
            // Clears the bet labels as soon as the component wakes, so totals left in the scene
            // never get added to by SetText or SetThisText.
            Init();
        }

        protected override void OnStart()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;

            BtnBack.onClick.AddListener(OnBack);
            BtnRule.onClick.AddListener(OnRule);
            BtnSet.onClick.AddListener(OnSet);
            RebetBtn.onClick.AddListener(ReBet);

            //下注按钮初始化
            UGUIEventTriggerListener.Get(Btnxiandui).onClick += OnXiandui;
            UGUIEventTriggerListener.Get(Btnxian).onClick += OnXian;
            UGUIEventTriggerListener.Get(Btnhe).onClick += OnHe;
            UGUIEventTriggerListener.Get(Btnzhuangdui).onClick += OnZhuangdui;
            UGUIEventTriggerListener.Get(Btnzhuang).onClick += OnZhuang;
            // The close overlay and the Waitfor object share one handler, so a click on either
            // dismisses open player info.
            UGUIEventTriggerListener.Get(ClosePlayerInformation.gameObject).onClick += ClosePlayerInformation_OnClick;
            UGUIEventTriggerListener.Get(Waitfor).onClick += ClosePlayerInformation_OnClick;

            // Scales the room item so its height matches the canvas height.
            Setsize(roomitem_.gameObject);

            // In horizontal layout on an IphoneX-class resolution, the back button, the rule
            // button's parent and the panel's second child move right by 50, 30 and 50 units.
            if (Core.UI.GameSingle<Game.BJL.Manager.GameUIManager>.Instance.Is_Horizontal&& Core.Common.DiveceReslutionAdpter.CheckReslution() == Core.Common.DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                BtnBack.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnBack.transform.GetComponent<RectTransform>().anchoredPosition.x + 50 , BtnBack.transform.GetComponent<RectTransform>().anchoredPosition.y);
                BtnRule.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(BtnRule.transform.parent.GetComponent<RectTransform>().anchoredPosition.x + 30 , BtnRule.transform.parent.GetComponent<RectTransform>().anchoredPosition.y);
                transform.GetChild(1).transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(transform.GetChild(1).transform.GetComponent<RectTransform>().anchoredPosition.x + 50 , transform.GetChild(1).transform.GetComponent<RectTransform>().anchoredPosition.y);
            }
            
        }
        /// <summary>
        /// Uses the height of the object named "Canvas" in the scene as the target. For example, a
        /// canvas 1080 high and an item 720 high give s = 1.5, so a local scale of 1 becomes 1.5 on
        /// x and y, while z is forced to 1.
        /// </summary>
        private void Setsize(GameObject go)
        {
            var w = GameObject.Find("Canvas").GetComponent<RectTransform>().rect;

            var hcanvas = w.height;

            var itemsize = go.GetComponent<RectTransform>().rect;

            var s = hcanvas / itemsize.height;

            go.transform.localScale = new Vector3(s * go.transform.localScale.x, s * go.transform.localScale.y, 1);
        }

        public void Init()
        {
            // The labels are checked through Txiandui alone; if it is not assigned, none of the
            // ten labels are cleared.
            if (Txiandui == null)
            {
                return;
            }
            Txiandui.text = "";
            Txian.text = "";
            The.text = "";
            Tzhuangdui.text = "";
            Tzhuang.text = "";
            This_xiandui.text = "";
            This_xian.text = "";
            This_he.text = "";
            This_zhuangdui.text = "";
            This_zhuang.text = "";
        }
        void OnBack()
        {
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.SendBackTable();
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.PlayAudio(Manager.BJLAudioType.click, -1);
        }
        void OnRule()
        {
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.OpenPanel(Manager.BJLPanelType.RulePanel);
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.PlayAudio(Manager.BJLAudioType.click, -1);
        }
        void OnSet()
        {
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.OpenPanel(Manager.BJLPanelType.SetPanel);
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.PlayAudio(Manager.BJLAudioType.click, -1);
        }

        void ReBet()
        {
            // Replays each saved area total by breaking it into chips, walking the chip config
            // from its last index down to 0. If the entries met in that order are worth 10, 5 and
            // 1, a saved 17 sends one 10, one 5 and two 1 chips. Any amount that the listed chips
            // cannot make up is not sent.
            int Gold;
            foreach (KeyValuePair<int, int> BetSave in Core.UI.GameSingle<Manager.GameUIManager>.Instance.SavedBetInfo)
            {
                Gold = BetSave.Value;

                for (int j = Core.UI.GameSingle<Manager.GameUIManager>.Instance._ConfigJson.GetUpperBound(0); j >= 0; j--)
                {
                    // The chip's worth is its config amount divided by 1000 in integer arithmetic,
                    // and Gold is compared against that same scale.
                    var chipGold = Core.UI.GameSingle<Manager.GameUIManager>.Instance._ConfigJson[j].amount / 1000;
                    GameDebug.LogRed("測試看看籌碼面值  " + chipGold.ToString());
                    int chipCount = Gold / chipGold;
                    for (int i = 0; i < chipCount; i++)
                    {
                        Gold -= chipGold;
                        Core.UI.GameSingle<Manager.GameUIManager>.Instance.SendChip(roomitem_.Roomid, BetSave.Key, Core.UI.GameSingle<Manager.GameUIManager>.Instance._ConfigJson[j].chip_id);
                    }
                }
                GameDebug.LogYellow("測試續押按鈕 ->  下注區域 : " + BetSave.Key.ToString() + "  下注金額 : " + BetSave.Value.ToString());
            }
            // After replaying, the rebet button is dimmed to half alpha and disabled, so one press
            // sends the saved bets only once.
            UnityEngine.Object.FindObjectOfType<DeskPanel>().RebetBtn.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            UnityEngine.Object.FindObjectOfType<DeskPanel>().RebetBtn.enabled = false;
        }
        void OnHe(GameObject go)
        {
            // Each bet handler sends one chip of the currently selected chip id (Btnid) to its own
            // area code in this room.
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.SendChip(roomitem_.Roomid, 2, Core.UI.GameSingle<Manager.GameUIManager>.Instance.Btnid);
        }


        void OnXiandui(GameObject go)
        {
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.SendChip(roomitem_.Roomid, 4, Core.UI.GameSingle<Manager.GameUIManager>.Instance.Btnid);
        }

        void OnXian(GameObject go)
        {
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.SendChip(roomitem_.Roomid, 3, Core.UI.GameSingle<Manager.GameUIManager>.Instance.Btnid);
        }

        void OnZhuangdui(GameObject go)
        {
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.SendChip(roomitem_.Roomid, 5, Core.UI.GameSingle<Manager.GameUIManager>.Instance.Btnid);
        }

        void OnZhuang(GameObject go)
        {
            Core.UI.GameSingle<Manager.GameUIManager>.Instance.SendChip(roomitem_.Roomid, 1, Core.UI.GameSingle<Manager.GameUIManager>.Instance.Btnid);
        }
        /// <summary>
        /// 更新裝置訊息
        /// </summary>
        /// <param name="battery"> float 目前電池電量刻度 / 是否在充電中( 1=充電中 充電中會有插電動畫 ) </param>
        void UpdateBattery(string battery)
        {
            string[] seg = battery.Split('|');
            float Battery = float.Parse(seg[0]);

            // 有在充電中
            if (seg.Length > 1 && float.Parse(seg[1]) == 1)
            {
                // Child 2 of the slider is the charging indicator that is shown only while
                // charging.
                GoldSliderBattery.transform.GetChild(2).gameObject.SetActive(true);
                //電池充電中 顯示綠色
                GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(0.19607843f, 0.84313726f, 0.08235294f, 1);
            }
            else
            {
                GoldSliderBattery.transform.GetChild(2).gameObject.SetActive(false);

                //非充電模式時
                if (Battery < 20)
                {
                    GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(0.84313726f, 0.10980392f, 0.08235294f, 1);
                }
                else if (Battery >= 99)
                {
                    //電池滿電 顯示綠色
                    GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(0.19607843f, 0.84313726f, 0.08235294f, 1);
                }
                else
                {
                    //非低電量的顯示 
                    GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(1, 1, 1);
                }
            }
            // The value is assigned whatever the charging state, after the color has been picked.
            GoldSliderBattery.value = Battery;
        }

        /// <summary>
        /// Adds gold to the table total of one area. An empty label counts as zero, so the first
        /// call writes the amount and returns at once. For example, "300" with gold 200 becomes
        /// "500". Codes outside 1 to 5 change nothing.
        /// </summary>
        public void SetText(int pos, int gold)
        {
            if (pos == 2)
            {
                if(The.text == "")
                {
                    The.text = gold.ToString();
                    return;
                }

                The.text = (int.Parse(The.text) + gold).ToString();
            }
            if (pos == 4)
            {
                if (Txiandui.text == "")
                {
                    Txiandui.text = gold.ToString();
                    return;
                }

                Txiandui.text = (int.Parse(Txiandui.text) + gold).ToString();
            }
            if (pos == 3)
            {
                if (Txian.text == "")
                {
                    Txian.text = gold.ToString();
                    return;
                }

                Txian.text = (int.Parse(Txian.text) + gold).ToString();
            }
            if (pos == 5)
            {
                if (Tzhuangdui.text == "")
                {
                    Tzhuangdui.text = gold.ToString();
                    return;
                }

                Tzhuangdui.text = (int.Parse(Tzhuangdui.text) + gold).ToString();
            }
            if (pos == 1)
            {
                if (Tzhuang.text == "")
                {
                    Tzhuang.text = gold.ToString();
                    return;
                }

                Tzhuang.text = (int.Parse(Tzhuang.text) + gold).ToString();
            }
        }

        /// <summary>
        /// Adds gold to this player's total for one area. The label carries a two-character prefix
        /// that Remove(0, 2) strips before parsing and that is then added back. For example,
        /// "下注300" with gold 100 becomes "下注400".
        /// </summary>
        public void SetThisText(int pos, int gold)
        {
            if (pos == 2)
            {
                if (This_he.text == "")
                {
                    This_he.text = "下注" + gold.ToString();
                    return;
                }

                This_he.text = "下注" + (int.Parse(This_he.text.Remove(0, 2)) + gold).ToString();
            }
            if (pos == 4)
            {
                if (This_xiandui.text == "")
                {
                    This_xiandui.text = "下注" + gold.ToString();
                    return;
                }

                This_xiandui.text = "下注" + (int.Parse(This_xiandui.text.Remove(0, 2)) + gold).ToString();
            }
            if (pos == 3)
            {
                if (This_xian.text == "")
                {
                    This_xian.text = "下注" + gold.ToString();
                    return;
                }

                This_xian.text = "下注" + (int.Parse(This_xian.text.Remove(0, 2)) + gold).ToString();
            }
            if (pos == 5)
            {
                if (This_zhuangdui.text == "")
                {
                    This_zhuangdui.text = "下注" + gold.ToString();
                    return;
                }

                This_zhuangdui.text = "下注" + (int.Parse(This_zhuangdui.text.Remove(0, 2)) + gold).ToString();
            }
            if (pos == 1)
            {
                if (This_zhuang.text == "")
                {
                    This_zhuang.text = "下注" + gold.ToString();
                    return;
                }

                This_zhuang.text = "下注" + (int.Parse(This_zhuang.text.Remove(0, 2)) + gold).ToString();
            }
        }

        /// <summary>
        /// Flashes the highlight image on child 0 of the area button for the given code.
        /// </summary>
        public void SetShowColor(int pos)
        {
            GameObject btn = null;
            // Btnhe being unassigned is taken to mean the panel's buttons are not set up, so
            // nothing is flashed.
            if (Btnhe == null)
            {
                return;
            }
            if (pos == 2)
            {
                btn = Btnhe.transform.GetChild(0).gameObject;
            }
            if (pos == 4)
            {
                btn = Btnxiandui.transform.GetChild(0).gameObject;
            }
            if (pos == 3)
            {
                btn = Btnxian.transform.GetChild(0).gameObject;
            }
            if (pos == 5)
            {
                btn = Btnzhuangdui.transform.GetChild(0).gameObject;
            }
            if (pos == 1)
            {
                btn = Btnzhuang.transform.GetChild(0).gameObject;
            }
            // Tweens the image to opaque white over 0.5 seconds, run three times through SetLoops,
            // and then clears it to fully transparent so the highlight is hidden once the flash
            // ends.
            btn.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.5f).SetLoops(3).OnComplete(() =>
            {
                btn.GetComponent<Image>().color = Color.clear;
            });

        }

        /// <summary>
        /// Has to be run with StartCoroutine. The parameter shadows the timer field, so this.timer
        /// is the Text label. A value of 3 shows 3, 2 and 1 for one second each and then hides
        /// state. A value of 0 or less shows state and hides it again in the same frame.
        /// </summary>
        public IEnumerator SetTimer(int timer)
        {
            state.gameObject.SetActive(true);
            while (timer > 0)
            {
                this.timer.text = timer.ToString();
                yield return new WaitForSeconds(1);
                timer = timer - 1;
            }
            state.gameObject.SetActive(false);
            yield break;
        }

        /// <summary>
        /// Closes the player info list only when at least one entry is open; otherwise the click
        /// does nothing.
        /// </summary>
        private void ClosePlayerInformation_OnClick(GameObject obj)
        {
            if (Core.UI.GameSingle<Manager.GameUIManager>.Instance.PlayerPanel_.m_PlayerInfoObj.Count >= 1)
            {
                Core.UI.GameSingle<Manager.GameUIManager>.Instance.PlayerPanel_.RemovePlayerInfoList();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// The close overlay catches raycasts only while player info is open, so with nothing open,
        /// clicks pass through it to the table beneath.
        /// </summary>
        public void OnPlayerInformation()
        {
            ClosePlayerInformation.raycastTarget = Core.UI.GameSingle<Manager.GameUIManager>.Instance.PlayerPanel_.m_PlayerInfoObj.Count != 0;
        }
    }
}
