/*
 * Runs the betting table for two game variants, chosen by LHDManger.SonGameType_: LHD uses the
 * Long, He and Hu regions, and HH reuses the same chip types for black, red and the lucky region.
 * OnStart wires the region, chip, rebet, sound, rule and leave controls, and OnInit subscribes
 * handlers to string-named LHDManger events. Most state is shared through the LHDManger singleton:
 * chip buttons and configs, per-region totals (MoneySum), saved bets for rebetting, and the
 * IsHong/IsHei flags. During a round, RefreshdesktopData starts the countdown and re-dispatches
 * RefreshChip, which sets which chips can be chosen. RefreshCardAmt plays the result animations,
 * and one second later StopShow stops them, pushes the totals, clears the player's own labels and
 * dispatches the result events. SetBetsItem must build the chips before the first RefreshChip
 * arrives, because RefreshChipBtn reads both chip lists by index.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Game.LongHuDou.UI.LHDPlayer;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG
{
    public class LongHuDouBGPanel : NBasePanel
    {
        #region 注册组件

        //籌碼
        private List<BetItem> m_BetItemData = new List<BetItem>();

        public BetItem m_BetItem;
        public GameObject Content;
        /// <summary>
        /// These markers show the player's own bet per region. LHD uses LongThis, HeThis and
        /// HuThis; HH uses HeiThis, HongThis and XingYunThis. ThisRegion maps ChipType Long to Hei,
        /// Hu to Hong and He to XingYun in HH. Each marker needs a child Text that holds the
        /// running "下注N" label.
        /// </summary>
        public UnityEngine.UI.Image LongThis;
        public UnityEngine.UI.Image HeThis;
        public UnityEngine.UI.Image HuThis;
        public UnityEngine.UI.Image HeiThis;
        public UnityEngine.UI.Image HongThis;
        public UnityEngine.UI.Image XingYunThis;
        public UnityEngine.UI.Image ShowRemain_time_BG;
        public UnityEngine.UI.Text ShowRemain_time;
        public UnityEngine.UI.Button Sound;
        public GameObject Return;
        public UnityEngine.UI.Button ElectricQuantity;
        public UnityEngine.UI.Slider GoldSliderBattery;
        public UnityEngine.UI.Image WaitForAmt;
        /// <summary>
        /// Show indexes this list directly by the round result, so in LHD index 1 is Long, 2 is He
        /// and 3 is Hu. OnStart binds clicks only from index 1 upward, so index 0 gets no handler
        /// and no transparent tint.
        /// </summary>
        public List<GameObject> BetsRegion = new List<GameObject>();
        /// <summary>
        /// Per-region total labels, filled by RefreshChipMoney from MoneySum by position.
        /// CalculationScore uses slot 0 for Long, 1 for Hu and 2 for He. The list needs at least as
        /// many labels as MoneySum has slots.
        /// </summary>
        public List<UnityEngine.UI.Text> ChipMoneyText = new List<UnityEngine.UI.Text>();
        public List<UnityEngine.UI.Text> H_ChipMoneyText = new List<UnityEngine.UI.Text>();
        public GameObject Longpos;
        public GameObject Hupos;
        public GameObject Hepos;
        /// <summary>
        /// Set in OnStart and cleared by the first RefreshChipBtn that finds an affordable chip.
        /// This makes the initial chip selection happen only once.
        /// </summary>
        private bool IsFirstBet = false;
        public GameObject ReBetBtn;
        /// <summary>
        /// Read by RefreshChipBtn to decide whether the rebet button's listener is enabled and
        /// drawn at full alpha.
        /// </summary>
        public bool OpenReBetBtn;
        public bool IsReBet;
        /// <summary>
        /// ReBet splits each saved amount greedily over these coin sizes, so they must stay in
        /// descending order. SetBetsItem replaces them with the table's own chip amounts, so every
        /// coin sent has a chip id.
        /// </summary>
        private int[] BetCoins = new int[5] { 500, 100, 50, 10, 1 };
        public GameObject MaskCollider;
        public UnityEngine.UI.Button ChangeView;
        public GameObject NormalBG;
        public GameObject VideoBG;

        public UnityEngine.UI.Button SeekTo;

        public UnityEngine.UI.Image ClosePlayerInformation;

        #endregion 注册组件

        protected override void OnStart()
        {
            // Makes the next RefreshChipBtn preselect a chip automatically.
            IsFirstBet = true;
           
            // Replaces any inspector value with the sibling named "MaskCollider" under this
            // panel's parent. If no such sibling exists, Find returns null and the .gameObject
            // access throws.
            MaskCollider = this.transform.parent.Find("MaskCollider").gameObject;
            MaskCollider.SetActive(false);
            //初始化電量
            GameSingle<PhoneStateManager>.Instance.Register();
            //綁定按鈕 投注區域
            for (int i = 1; i < BetsRegion.Count; i++)
            {
                // Bets decides the region from the clicked object's name. Each region object must
                // therefore be named "Long", "Hu" or "He".
                UGUIEventTriggerListener.Get(BetsRegion[i]).onClick += Bets;
                // Regions start fully transparent. Show's animation makes the winning one visible,
                // and StopShow sets alpha back to 0.
                BetsRegion[i].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }

            Sound.onClick.AddListener(Setting);

            UGUIEventTriggerListener.Get(Return).onClick += OnRule;
            UGUIEventTriggerListener.Get(ClosePlayerInformation.gameObject).onClick += ClosePlayerInformation_OnClick;

            //绑定重复下注的按钮
            ReBetBtn = GameObject.FindObjectOfType<LHDPlayerPanel>().ReBetBtn;
            UGUIEventTriggerListener.Get(ReBetBtn).onClick += ReBet;

            // The button field named ElectricQuantity is used as the leave-room control.
            ElectricQuantity.onClick.AddListener(OnLeaveRoom);

            //根據IphoneX 設定CD_Sound位置
            SetBtnPos();

            //初始化下注倒數時間
            ShowRemain_time_BG.gameObject.SetActive(false);
            // Starts the countdown hidden and empty. ShowText fills it once the first
            // RefreshdesktopData event arrives.
            ShowRemain_time.text = "";
            // Moves the total labels and own-bet markers of the current variant under the player
            // panel, so SonGameType_ must already be set at this point.
            SetSumPrent();
        }

        private void SetBtnPos()
        {
            // Only the IphoneX resolution type moves the sound button. Its x is forced to -100 and
            // its y is kept.
            if (DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                //根據IphoneX 設定CD_Sound位置
                Sound.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100,
                                                                        Sound.transform.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }

        /// <summary>
        /// Events are matched by exact string name. StopShow and RefreshRemain_time dispatch some
        /// of these same names, so renaming one side breaks the chain.
        /// </summary>
        protected override void OnInit()
        {
            //刷新時間
            GameSingle<LHDManger>.Instance.addEventListener("RefreshdesktopData", RefreshRemain_time);
            //刷新按鈕列的按鈕狀態
            GameSingle<LHDManger>.Instance.addEventListener("RefreshChip", RefreshChipBtn);
            //刷新撲克牌區域
            GameSingle<LHDManger>.Instance.addEventListener("RefreshCardAmt", Show);
            //刷新下注區域
            GameSingle<LHDManger>.Instance.addEventListener("RefreshThisRegion", ThisRegion);
            //刷新區域總下注
            GameSingle<LHDManger>.Instance.addEventListener("RefreshChipMoney", RefreshChipMoney);
            //是否正在查看玩家訊息
            GameSingle<LHDManger>.Instance.addEventListener("PlayerInformation", OnPlayerInformation);
            //刷新按鈕狀態 (灰色系)
            GameSingle<LHDManger>.Instance.addEventListener("RefreshBtnAsh", RefreshChipBtnAsh);

            // Battery updates arrive as strings; OnRemove detaches this same handler.
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
        }

        protected override void OnRemove()
        {
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;
        }

        public void SetSumPrent()
        {
            // Reparents the parent object of each total label, plus the three own-bet markers,
            // under playerpanel.SumPrent. SetParent with a single argument keeps world position,
            // so they stay where they appear on screen. The other variant's objects are left in
            // place.
            if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                for (int i = 0; i < ChipMoneyText.Count; i++)
                {
                    ChipMoneyText[i].transform.parent.transform.SetParent(GameSingle<LHDManger>.Instance.playerpanel.SumPrent.transform);
                }
                LongThis.transform.SetParent(GameSingle<LHDManger>.Instance.playerpanel.SumPrent.transform);
                HeThis.transform.SetParent(GameSingle<LHDManger>.Instance.playerpanel.SumPrent.transform);
                HuThis.transform.SetParent(GameSingle<LHDManger>.Instance.playerpanel.SumPrent.transform);
            }
            else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
            {
                for (int i = 0; i < H_ChipMoneyText.Count; i++)
                {
                    H_ChipMoneyText[i].transform.parent.transform.SetParent(GameSingle<LHDManger>.Instance.playerpanel.SumPrent.transform);
                }
                HongThis.transform.SetParent(GameSingle<LHDManger>.Instance.playerpanel.SumPrent.transform);
                HeiThis.transform.SetParent(GameSingle<LHDManger>.Instance.playerpanel.SumPrent.transform);
                XingYunThis.transform.SetParent(GameSingle<LHDManger>.Instance.playerpanel.SumPrent.transform);
            }
        }

        public void OnLeaveRoom()
        {
            Debug.Log("OnLeaveRoom");
            // When ThisInput is true, a confirmation dialog is shown first and SendExitGame runs
            // only in its confirm callback. The return stops the direct exit below from also
            // firing.
            if (GameSingle<LHDManger>.Instance.ThisInput)
            {
                Debug.Log("OnLeaveRoom1");
                UGUITool.ShowDoubleMessage("您当前已投注，退出游戏系统会自动帮你托管，不影响金币结算，确定退出游戏吗？",
                       () =>
                       {
                           AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
                       });
                return;
            }
            Debug.Log("OnLeaveRoom1");
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
        }

        public void SetView()
        {
            // Decides from NormalBG alone and always sets the two backgrounds to opposite states,
            // so after any call exactly one of them is active.
            if (NormalBG.activeSelf)
            {
                NormalBG.SetActive(false);
                VideoBG.SetActive(true);
            }
            else
            {
                NormalBG.SetActive(true);
                VideoBG.SetActive(false);
            }
        }

        //音效設定
        public void Setting()
        {
            GameSingle<LHDManger>.Instance.OpenPanel(LHDType.Setting);
        }

        public void OnRule(GameObject obj)
        {
            // Builds the rule page address from AppConfig.WebUrl, using the id of the hall's last
            // selected game as the type parameter.
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=" + AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id.ToString(), true);
        }

        private void UpdateBattery(string battery)
        {
            // Expects "level" or "level|charging". For example, "85|1" counts as charging: child 2
            // of the slider is shown and the fill turns green. "15" has no second part, so it is
            // treated as not charging, and since 15 < 20 the fill is red.
            string[] batterys = battery.Split('|');
            var _value = float.Parse(batterys[0]);
            // Only a second field equal to exactly 1 counts as charging. Any other value, or a
            // missing field, falls through to the level-based colours.
            if (batterys.Length > 1 && float.Parse(batterys[1]) == 1) //在充电ing
            {
                GoldSliderBattery.transform.GetChild(2).gameObject.SetActive(true);
                GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(50 / 255f, 215 / 255f, 21 / 255f);
            }
            else
            {
                GoldSliderBattery.transform.GetChild(2).gameObject.SetActive(false);

                if (_value < 20)
                {
                    GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(215 / 255f, 28 / 255f, 21 / 255f);
                }
                else
                {
                    // When not charging, levels of 99 or more are green, 20 to 98 are white, and
                    // below 20 are red.
                    if (_value >= 99)
                    {
                        GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(50 / 255f, 215 / 255f, 21 / 255f);
                    }
                    else
                    {
                        GoldSliderBattery.fillRect.GetComponent<Image>().color = new Color(1, 1, 1);
                    }
                }
            }
            // The parsed level is written to the slider unchanged, whatever colour branch ran.
            GoldSliderBattery.value = _value;
        }

        /// <summary> 計算區域總下注 </summary>
        /// <param name="chiptype"></param>
        /// <param name="value"></param>
        public void CalculationScore(ChipType chiptype, int value)
        {
            // Adds value to the MoneySum slot for the region. For example, Long with 50 raises
            // MoneySum[0] by 50. Both RecordWhoBetsType branches update the same slot, and None or
            // unknown types change nothing.
            switch (chiptype)
            {
                case ChipType.None:
                    break;

                case ChipType.Long:
                    if (GameSingle<LHDManger>.Instance.RecordWhoBetsType == WhoBetsType.This_)
                    {
                        GameSingle<LHDManger>.Instance.MoneySum[0] += value;
                    }
                    else
                    {
                        GameSingle<LHDManger>.Instance.MoneySum[0] += value;
                    }
                    break;

                case ChipType.Hu:
                    if (GameSingle<LHDManger>.Instance.RecordWhoBetsType == WhoBetsType.This_)
                    {
                        GameSingle<LHDManger>.Instance.MoneySum[1] += value;
                    }
                    else
                    {
                        GameSingle<LHDManger>.Instance.MoneySum[1] += value;
                    }
                    break;

                case ChipType.He:
                    if (GameSingle<LHDManger>.Instance.RecordWhoBetsType == WhoBetsType.This_)
                    {
                        GameSingle<LHDManger>.Instance.MoneySum[2] += value;
                    }
                    else
                    {
                        GameSingle<LHDManger>.Instance.MoneySum[2] += value;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>生成按鍵</summary>
        public void SetBetsItem(ConfigJson[] ConfigJson_)
        {
            // Counts only the configs that were accepted, so chips fill slots 0, 1, 2 and so on in
            // the order the matching entries appear.
            int _index = 0;
            // Resets the manager's config table to five empty slots. A sixth matching entry would
            // index past it and throw.
            GameSingle<LHDManger>.Instance._ConfigJson = new ConfigJson[5];
            for (int i = 0; i < ConfigJson_.Length; i++)
            {
                // Only entries whose game_type matches the running variant (13 for LHD, 15 for HH)
                // become chips.
                if (ConfigJson_[i].game_type == 13 && GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
                {
                    SetBtnBets(ConfigJson_[i], _index);
                    _index++;
                }
                else if (ConfigJson_[i].game_type == 15 && GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                {
                    SetBtnBets(ConfigJson_[i], _index);
                    _index++;
                }
            }
            // Rebuilds the rebet denominations from the accepted configs, largest first. For
            // example, amounts 1000, 10000 and 100000 give {100, 10, 1}. If no entry matched, the
            // array is empty and ReBet sends nothing.
            BetCoins = GameSingle<LHDManger>.Instance._ConfigJson.Where(c => c != null).Select(c => c.amount / 1000).OrderByDescending(a => a).ToArray();
        }

        private void SetBtnBets(ConfigJson ConfigJson_, int _index)
        {
            // Each chip gets an empty holder with a RectTransform under Content, so the chip
            // prefab is laid out inside its own cell.
            GameObject child = new GameObject();
            child.gameObject.AddComponent<RectTransform>();
            child.transform.SetParent(Content.transform);
            child.transform.localScale = Vector3.one;
            child.transform.localPosition = Vector3.zero;

            string path = "Common/Chip/Prefab/Chip_";
            // The prefab is chosen by amount / 1000. For example, an amount of 50000 loads
            // "Common/Chip/Prefab/Chip_50". A config whose scaled amount has no matching prefab
            // makes the load fail.
            var go = GameObject.Instantiate(ResourceManager.LoadABGameObject(path + (ConfigJson_.amount / 1000).ToString()));
            // Turns raycasting on so the chip image can receive clicks.
            go.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(123, 123);//500筹码的大碼為100+23

            // The chip object is named with its scaled amount, e.g. "50".
            go.gameObject.name = (ConfigJson_.amount / 1000).ToString();
            BetItem goBg = go.GetComponent<BetItem>();
            // Prefabs that already carry a BetItem keep it; otherwise one is added so every chip
            // has the component.
            if (goBg == null)
                goBg = go.AddComponent<BetItem>();

            m_BetItemData.Add(goBg);

            go.transform.SetParent(child.transform);

            go.transform.localScale = Vector3.one;

            goBg.transform.localPosition = new Vector3(goBg.transform.position.x, goBg.transform.position.y, 0);

            // Passes the config, the manager's current IsBets flag and the chip id, which gives
            // each chip its own id.
            goBg.SetBetItemDate(ConfigJson_, GameSingle<LHDManger>.Instance.IsBets,
                ConfigJson_.chip_id);
            // Stores the chip and its config at the same slot, so later code can pair
            // m_BetItemlist[i] with _ConfigJson[i].
            GameSingle<LHDManger>.Instance.m_BetItemlist[_index] = goBg;
            GameSingle<LHDManger>.Instance._ConfigJson[_index] = ConfigJson_;
            _index += 1;
        }

        /// <summary>刷新賠付欄位的按鈕</summary>
        public void RefreshChipBtn(foundation.EventX obj)
        {
            GameDebug.LogGreen("測試按鈕更新速度");
            // The payload is the player's gold divided by 1000, sent as a float by
            // RefreshRemain_time. Each chip's BetsValue is compared against it.
            float _RefreshChipBtn = (float)obj.mData;
            // Ends as the highest index of an affordable chip, or stays 0 if none is affordable.
            // For example, with gold 120 and chips 1, 10, 50, 100, 500, chips 0 to 3 are enabled
            // and this ends at 3.
            var Check123 = 0;
            for (var i = 0; i < GameSingle<LHDManger>.Instance.m_BetItemlist.Length; i++)
            {
                // Affordable chips get their Toggle enabled and full alpha. The others are
                // disabled, switched off and drawn at half alpha.
                if (GameSingle<LHDManger>.Instance.m_BetItemlist[i].BetsValue <= _RefreshChipBtn)
                {
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].gameObject.GetComponent<Toggle>().enabled = true;
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].GetComponentInChildren<Image>().color = new Color(1, 1, 1, 1);
                    Check123 = i;
                }
                else
                {
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].gameObject.GetComponent<Toggle>().enabled = false;
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].gameObject.GetComponent<Toggle>().isOn = false;
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].GetComponentInChildren<Image>().color = new Color(1, 1, 1, 0.5f);
                }

                // Below 50, every chip is disabled and switched off and My_NowBets is reset,
                // whatever the chip values are.
                if (_RefreshChipBtn < 50)
                {
                    GameSingle<LHDManger>.Instance.My_NowBets = 0;
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].gameObject.GetComponent<Toggle>().enabled = false;
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].gameObject.GetComponent<Toggle>().isOn = false;
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].GetComponentInChildren<Image>().color = new Color(1, 1, 1, 0.5f);
                }
            }

            // On the first refresh, every affordable chip is selected in turn, and each pass
            // deselects all chips before it. Because the loop does not stop, the last affordable
            // chip in list order ends selected. If none is affordable, IsFirstBet stays true and
            // this is retried on the next refresh.
            if (IsFirstBet)
            {
                for (var i = 0; i < GameSingle<LHDManger>.Instance.m_BetItemlist.Length; i++)
                {
                    if (GameSingle<LHDManger>.Instance.m_BetItemlist[i].BetsValue <= _RefreshChipBtn)
                    {
                        for (int j = 0; j < i; j++)
                        {
                            m_BetItemData[j].gameObject.GetComponent<BetItem>().OnToggleClick(false);
                        }
                        m_BetItemData[i].gameObject.GetComponent<BetItem>().OnToggleClick(true);
                        IsFirstBet = false;
                    }
                }
            }

            GameDebug.LogGreen("測試按鈕開關!!!!" + OpenReBetBtn.ToString() +
                "  存取資料長度 " + GameSingle<LHDManger>.Instance.SavedMyBetInfo.Count);

            // The rebet button's click listener and alpha follow OpenReBetBtn on every refresh.
            if (!OpenReBetBtn)
            {
                UGUIEventTriggerListener.Get(ReBetBtn).enabled = false;
                ReBetBtn.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0.5f);
            }
            else
            {
                UGUIEventTriggerListener.Get(ReBetBtn).enabled = true;
                ReBetBtn.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
            }

            // A balance of exactly zero also clears the current bet amount.
            if (_RefreshChipBtn == 0)
            {
                GameSingle<LHDManger>.Instance.My_NowBets = 0;
            }

            // With under 50, or with no affordable chip (Check123 then points at chip 0, which
            // costs more), the chip at Check123 is turned off and nothing is reselected.
            if (_RefreshChipBtn < 50 || GameSingle<LHDManger>.Instance.m_BetItemlist[Check123].BetsValue > _RefreshChipBtn)
            {
                GameSingle<LHDManger>.Instance.m_BetItemlist[Check123].SetBetsState(false);
                GameSingle<LHDManger>.Instance.m_BetItemlist[Check123].gameObject.GetComponent<Toggle>().isOn = false;
                return;
            }
            // BtnID is compared as a 1-based position. If the stored choice is at or past the
            // highest affordable chip, that chip is reselected and its data is sent. For example,
            // Check123 = 3 with BtnID = 4 selects chip 3, while BtnID = 2 leaves the selection
            // untouched.
            if (Check123 + 1 <= GameSingle<LHDManger>.Instance.BtnID)
            {
                GameSingle<LHDManger>.Instance.m_BetItemlist[Check123].SetBetsState(true);
                GameSingle<LHDManger>.Instance.m_BetItemlist[Check123].gameObject.GetComponent<Toggle>().isOn = true;
                GameSingle<LHDManger>.Instance.m_BetItemlist[Check123].ActiveSendData();
            }
        }

        /// <summary>刷新賠付欄位的按鈕(控制灰色系) </summary>
        public void RefreshChipBtnAsh(foundation.EventX obj)
        {
            // A value of -1 means no change. Any other value is a 1-based chip position.
            int _Ash = (int)obj.mData;
            if (_Ash == -1)
                return;

            for (var i = 0; i < GameSingle<LHDManger>.Instance.m_BetItemlist.Length; i++)
            {
                // Only the chip at position _Ash - 1 is re-enabled and switched on, and only if
                // gold / 1000 is strictly greater than its value. For example, _Ash 2 with gold
                // 30000 gives 30 > 10, so chip 1 turns on, while a balance exactly equal to the
                // chip value does not qualify.
                if (_Ash - 1 == i && (GameSingle<LHDManger>.Instance.PBBankerRoomInfo_.self_info.gold / 1000f) > GameSingle<LHDManger>.Instance.m_BetItemlist[i].BetsValue)
                {
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].gameObject.GetComponent<Toggle>().enabled = true;
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].GetComponentInChildren<Image>().color = new Color(1, 1, 1, 1);
                    GameSingle<LHDManger>.Instance.m_BetItemlist[i].gameObject.GetComponent<Toggle>().isOn = true;
                }
            }
        }

        /// <summary>投注</summary>
        public void Bets(GameObject obj)
        {
            // The clicked object's name picks the region. Names other than Long, Hu and He give
            // ChipType.None, and RequestBets is still called.
            if (obj.name == "Long")
            {
                if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
                    GameSingle<LHDManger>.Instance.My_NowChip = ChipType.Long;
                else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                {
                    // In HH, Long is the black region. A black bet is refused while IsHong is set,
                    // and IsHong is raised by ThisRegion once a red bet has been recorded.
                    if (GameSingle<LHDManger>.Instance.IsHong)
                    {
                        UGUITool.ShowMessageLog("不能在红、黑两个区域同时下注", false);
                        return;
                    }
                    GameSingle<LHDManger>.Instance.My_NowChip = ChipType.Long;
                }
            }
            else if (obj.name == "Hu")
            {
                if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
                    GameSingle<LHDManger>.Instance.My_NowChip = ChipType.Hu;
                else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                {
                    // Likewise, a red (Hu) bet is refused while IsHei is set from an earlier black
                    // bet.
                    if (GameSingle<LHDManger>.Instance.IsHei)
                    {
                        UGUITool.ShowMessageLog("不能在红、黑两个区域同时下注", false);
                        return;
                    }
                    GameSingle<LHDManger>.Instance.My_NowChip = ChipType.Hu;
                }
            }
            else if (obj.name == "He")
                GameSingle<LHDManger>.Instance.My_NowChip = ChipType.He;
            else
                GameSingle<LHDManger>.Instance.My_NowChip = ChipType.None;
            // The region is passed to RequestBets only through My_NowChip.
            GameSingle<LHDManger>.Instance.RequestBets();
        }

        /// <summary>重複下注</summary>
        public void ReBet(GameObject go)
        {
            GameDebug.LogRed("確定按鈕功能喔！！！");
            int _Money = 0;
            // For each saved region and amount, the amount is split greedily over BetCoins and one
            // RequestReBets is sent per coin. For example, 160 with {100, 50, 10, 1} sends 100, 50
            // and 10 to that region.
            foreach (var item in GameSingle<LHDManger>.Instance.SavedMyBetInfo)
            {
                _Money = item.Value;
                for (int i = 0; i < BetCoins.Length; i++)
                {
                    for (int j = 0; j < _Money / BetCoins[i]; j++)
                    {
                        GameDebug.LogRed("在 " + item.Key + " 投注了多少  " + BetCoins[i]);
                        GameSingle<LHDManger>.Instance.RequestReBets(BetCoins[i], item.Key);
                    }
                    // Removes what was just sent, so the smaller coins only cover the remainder. A
                    // remainder below the smallest coin is left unsent.
                    _Money -= BetCoins[i] * (_Money / BetCoins[i]);
                    if (_Money <= 0)
                        break;
                }
            }
            // Clears the saved bets, so a second click sends nothing until new bets are saved.
            GameSingle<LHDManger>.Instance.SavedMyBetInfo.Clear();
        }

        /// <summary> 倒數時間 </summary>
        public void RefreshRemain_time(foundation.EventX obj)
        {
            // The payload must be a PBBankerRoomInfo, or the cast throws.
            PBBankerRoomInfo info_ = (PBBankerRoomInfo)obj.mData;

            int _time = info_.remain_time;

            // Each event starts its own countdown coroutine from the room's remaining time.
            StartCoroutine(ShowText(_time));

            // Chip availability is refreshed from the room's gold on every update, so it tracks
            // the balance throughout the round.
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshChip", (info_.self_info.gold / 1000f));
            Debug.Log("測試看看開始");
        }

        //顯示時間
        private IEnumerator ShowText(int time)
        {
            // The value is decremented before it is shown. A remain_time of 10 shows 9 down to 1,
            // one per second, and a value of 1 or less skips straight to hiding.
            while (time > 1)
            {
                time--;
                ShowRemain_time_BG.gameObject.SetActive(true);
                ShowRemain_time.text = time.ToString();
                // The countdown sound plays on each of the last three displayed seconds (3, 2, 1).
                if (time <= 3)
                {
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath + LHDAudioType.countdown.ToString());
                }

                yield return new WaitForSeconds(1);
            }
            ShowRemain_time_BG.gameObject.SetActive(false);
            ShowRemain_time.text = "";
        }

        /// <summary>開牌顯示 </summary>
        public void Show(foundation.EventX obj)
        {
            if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                // In LHD the result is used directly as the region index, and the sound follows
                // it: 1 plays the Long win, 2 the tie (He), 3 the Hu win.
                BetsRegion[GameSingle<LHDManger>.Instance.PBDragonResult_.result].GetComponent<Animation>().Play();
                switch (GameSingle<LHDManger>.Instance.PBDragonResult_.result)
                {
                    case 1:
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath + LHDAudioType.long_win.ToString());
                        break;

                    case 2:
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath + LHDAudioType.he.ToString());
                        break;

                    case 3:
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath + LHDAudioType.hu_win.ToString());
                        break;
                }
            }
            else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
            {
                // A win_lose of 0 plays no animation. StopShow checks the same value and skips the
                // reset for it.
                if (GameSingle<LHDManger>.Instance.PBRedBlackResult_.win_lose == 0)//流局 
                {
                }
                else
                {
                    for (int i = 0; i < GameSingle<LHDManger>.Instance.PBRedBlackResult_.result_list.Length; i++)//判定堆幸運動畫
                    {
                        // A niu_card key from 1 to 4 always plays the lucky region (index 2). Key
                        // 5 plays it only when the value is at least 9, and key 0 never does.
                        if (GameSingle<LHDManger>.Instance.PBRedBlackResult_.result_list[i].niu_card.key != 0 &&
                            GameSingle<LHDManger>.Instance.PBRedBlackResult_.result_list[i].niu_card.key <= 5)
                        {
                            GameDebug.LogYellow("|key|" + GameSingle<LHDManger>.Instance.PBRedBlackResult_.result_list[i].niu_card.key +
                                           "|value|" + GameSingle<LHDManger>.Instance.PBRedBlackResult_.result_list[i].niu_card.value);
                            //判定5個區域中的幸運專屬(N<9不玩堆幸運)
                            if (GameSingle<LHDManger>.Instance.PBRedBlackResult_.result_list[i].niu_card.key == 5)
                            {
                                if (GameSingle<LHDManger>.Instance.PBRedBlackResult_.result_list[i].niu_card.value >= 9)
                                    BetsRegion[2].GetComponent<Animation>().Play();
                            }
                            //判斷5個區域任一個開出
                            else
                            {
                                BetsRegion[2].GetComponent<Animation>().Play();
                            }
                        }

                        // The winner's region is picked from win_lose: 2 maps to index 3, and any
                        // other value (e.g. 1) is used as the index itself. It runs once per
                        // result_list entry.
                        if (GameSingle<LHDManger>.Instance.PBRedBlackResult_.win_lose == 2)
                        {
                            BetsRegion[GameSingle<LHDManger>.Instance.PBRedBlackResult_.win_lose + 1].GetComponent<Animation>().Play();//玩家贏  SameDui = 2
                        }
                        else
                        {
                            BetsRegion[GameSingle<LHDManger>.Instance.PBRedBlackResult_.win_lose].GetComponent<Animation>().Play();//玩家贏  BankerDui = 1
                        }
                    }
                }
            }

            // The animations are stopped after one second by StopShow, which then pushes the
            // round's results.
            StartCoroutine(StopShow());
        }

        private IEnumerator StopShow()
        {
            // Reads the same result fields as Show after the wait, so those fields must not change
            // during that second.
            yield return new WaitForSeconds(1);
            if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                BetsRegion[GameSingle<LHDManger>.Instance.PBDragonResult_.result].GetComponent<Animation>().Stop();
                BetsRegion[GameSingle<LHDManger>.Instance.PBDragonResult_.result].GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
            else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
            {
                if (GameSingle<LHDManger>.Instance.PBRedBlackResult_.win_lose == 0)
                {
                }
                else
                {
                    // In HH all three regions are stopped and made transparent, whichever ones
                    // actually played.
                    BetsRegion[1].GetComponent<Animation>().Stop();
                    BetsRegion[1].GetComponent<Image>().color = new Color(1, 1, 1, 0);
                    BetsRegion[2].GetComponent<Animation>().Stop();
                    BetsRegion[2].GetComponent<Image>().color = new Color(1, 1, 1, 0);
                    BetsRegion[3].GetComponent<Animation>().Stop();
                    BetsRegion[3].GetComponent<Image>().color = new Color(1, 1, 1, 0);
                }
            }

            // Sends the MoneySum array itself; RefreshChipMoney writes its slots to the total
            // labels.
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshChipMoney", GameSingle<LHDManger>.Instance.MoneySum);
            // A null payload makes ThisRegion clear the player's own markers for the new round.
            GameSingle<LHDManger>.Instance.simpleDispatch("RefreshThisRegion", null);
            if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                // Result and trend events carry the variant's own result object: the dragon result
                // for LHD, the red-black result for HH.
                GameSingle<LHDManger>.Instance.simpleDispatch("RefreshPlayerIsWin", GameSingle<LHDManger>.Instance.PBDragonResult_);
                GameSingle<LHDManger>.Instance.simpleDispatch("RefreshZoushi", GameSingle<LHDManger>.Instance.PBDragonResult_);
            }
            else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
            {
                GameSingle<LHDManger>.Instance.simpleDispatch("RefreshPlayerIsWin", GameSingle<LHDManger>.Instance.PBRedBlackResult_);
                GameSingle<LHDManger>.Instance.simpleDispatch("RefreshZoushi", GameSingle<LHDManger>.Instance.PBRedBlackResult_);
            }
            // The win_bet sound plays at the end of every round, including a zero win_lose in HH.
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath + LHDAudioType.win_bet.ToString());
        }

        /// <summary>確保起始計時</summary>
        public IEnumerator PlayWaitFor()
        {
            // Waits one second and does nothing else. It only has effect when started with
            // StartCoroutine or yielded from another coroutine.
            yield return new WaitForSeconds(1);
        }

        private void OnPlayerInformation(foundation.EventX x)
        {
            // The close overlay catches clicks only while at least one player-info item is open,
            // so it does not block the table otherwise.
            ClosePlayerInformation.raycastTarget = GameSingle<LHDPlayerManger>.Instance.PlayerInfoItemList.Count != 0;
        }

        private void ClosePlayerInformation_OnClick(GameObject obj)
        {
            // Clicking the overlay removes the open player-info items.
            GameSingle<LHDPlayerManger>.Instance.RemovePlayerInfoItemList();
        }

        /// <summary>刷新時間籌碼</summary>
        public void RefreshChipMoney(foundation.EventX obj)
        {
            if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                // The payload must be an int[] whose length does not exceed the label list. For
                // example, {300, 0, 50} shows "300", an empty label, and "50".
                int[] x = (int[])obj.mData;
                for (int i = 0; i < x.Length; i++)
                {
                    if (x[i] == 0)
                    {
                        ChipMoneyText[i].text = "";
                        continue;
                    }
                    ChipMoneyText[i].text = x[i].ToString();
                }
            }
            else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
            {
                int[] x = (int[])obj.mData;
                for (int i = 0; i < x.Length; i++)
                {
                    if (x[i] == 0)
                    {
                        H_ChipMoneyText[i].text = "";
                        continue;
                    }
                    H_ChipMoneyText[i].text = x[i].ToString();
                }
            }
        }

        /// <summary>刷新自己下注籌碼</summary>
        public void ThisRegion(foundation.EventX x)
        {
            ChipData _ChipData = (ChipData)x.mData;
            // A null payload, as sent by StopShow, clears all three markers of the current variant
            // and returns.
            if (_ChipData == null)
            {
                if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
                {
                    LongThis.color = Color.clear;
                    LongThis.GetComponentInChildren<Text>().text = "";

                    HeThis.color = Color.clear;
                    HeThis.GetComponentInChildren<Text>().text = "";

                    HuThis.color = Color.clear;
                    HuThis.GetComponentInChildren<Text>().text = "";
                }
                if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                {
                    HeiThis.color = Color.clear;
                    HeiThis.GetComponentInChildren<Text>().text = "";

                    HongThis.color = Color.clear;
                    HongThis.GetComponentInChildren<Text>().text = "";

                    XingYunThis.color = Color.clear;
                    XingYunThis.GetComponentInChildren<Text>().text = "";
                }
                return;
            }
            if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                // The region number is cast to ChipType. None clears the markers, and unknown
                // values change nothing.
                switch ((ChipType)_ChipData.Region)
                {
                    case ChipType.None:
                        LongThis.color = Color.clear;
                        LongThis.GetComponentInChildren<Text>().text = "";

                        HeThis.color = Color.clear;
                        HeThis.GetComponentInChildren<Text>().text = "";

                        HuThis.color = Color.clear;
                        HuThis.GetComponentInChildren<Text>().text = "";
                        break;

                    case ChipType.Long:
                        if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                            GameSingle<LHDManger>.Instance.IsHei = true;
                        LongThis.color = Color.white;
                        // Labels keep the form "下注N". The two-character prefix is stripped and N
                        // is parsed, so with "下注50" and an Amount of 10 the label becomes "下注60".
                        // Any other text in the label makes int.Parse throw.
                        if (LongThis.GetComponentInChildren<Text>().text == "")
                        {
                            LongThis.GetComponentInChildren<Text>().text = "下注" + _ChipData.Amount.ToString();
                        }
                        else
                        {
                            LongThis.GetComponentInChildren<Text>().text = "下注" +
                                                       (int.Parse(LongThis.GetComponentInChildren<Text>().text.Remove(0, 2)) + _ChipData.Amount);
                        }
                        break;

                    case ChipType.He:
                        HeThis.color = Color.white;
                        if (HeThis.GetComponentInChildren<Text>().text == "")
                        {
                            HeThis.GetComponentInChildren<Text>().text = "下注" + _ChipData.Amount.ToString();
                        }
                        else
                        {
                            HeThis.GetComponentInChildren<Text>().text = "下注" +
                                                               (int.Parse(HeThis.GetComponentInChildren<Text>().text.Remove(0, 2)) + _ChipData.Amount);
                        }
                        break;

                    case ChipType.Hu:
                        HuThis.color = Color.white;
                        if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                            GameSingle<LHDManger>.Instance.IsHong = true;
                        if (HuThis.GetComponentInChildren<Text>().text == "")
                        {
                            HuThis.GetComponentInChildren<Text>().text = "下注" + _ChipData.Amount.ToString();
                        }
                        else
                        {
                            HuThis.GetComponentInChildren<Text>().text = "下注" +
                                                              (int.Parse(HuThis.GetComponentInChildren<Text>().text.Remove(0, 2)) + _ChipData.Amount);
                        }
                        break;

                    default:
                        break;
                }
            }
            else if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
            {
                // HH reuses the same chip types: Long goes to the black marker (Hei), Hu to the
                // red one (Hong), and He to the lucky one (XingYun).
                switch ((ChipType)_ChipData.Region)
                {
                    case ChipType.None:
                        HeiThis.color = Color.clear;
                        HeiThis.GetComponentInChildren<Text>().text = "";

                        HongThis.color = Color.clear;
                        HongThis.GetComponentInChildren<Text>().text = "";

                        XingYunThis.color = Color.clear;
                        XingYunThis.GetComponentInChildren<Text>().text = "";
                        break;

                    case ChipType.Long:
                        if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                            GameSingle<LHDManger>.Instance.IsHei = true;
                        HeiThis.color = Color.white;
                        if (HeiThis.GetComponentInChildren<Text>().text == "")
                        {
                            HeiThis.GetComponentInChildren<Text>().text = "下注" + _ChipData.Amount.ToString();
                        }
                        else
                        {
                            HeiThis.GetComponentInChildren<Text>().text = "下注" +
                                                       (int.Parse(HeiThis.GetComponentInChildren<Text>().text.Remove(0, 2)) + _ChipData.Amount);
                        }
                        break;

                    case ChipType.He:
                        XingYunThis.color = Color.white;
                        if (XingYunThis.GetComponentInChildren<Text>().text == "")
                        {
                            XingYunThis.GetComponentInChildren<Text>().text = "下注" + _ChipData.Amount.ToString();
                        }
                        else
                        {
                            XingYunThis.GetComponentInChildren<Text>().text = "下注" +
                                                               (int.Parse(XingYunThis.GetComponentInChildren<Text>().text.Remove(0, 2)) + _ChipData.Amount);
                        }
                        break;

                    case ChipType.Hu:
                        HongThis.color = Color.white;
                        if (GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.HH)
                            GameSingle<LHDManger>.Instance.IsHong = true;
                        if (HongThis.GetComponentInChildren<Text>().text == "")
                        {
                            HongThis.GetComponentInChildren<Text>().text = "下注" + _ChipData.Amount.ToString();
                        }
                        else
                        {
                            HongThis.GetComponentInChildren<Text>().text = "下注" +
                                                              (int.Parse(HongThis.GetComponentInChildren<Text>().text.Remove(0, 2)) + _ChipData.Amount);
                        }
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
