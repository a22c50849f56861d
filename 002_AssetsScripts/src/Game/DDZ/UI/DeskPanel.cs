/*
 * Runs the table-side controls of the card table: the bottom-note display, the face-down reserve
 * cards, the exit, help, settings, auto-play and recharge buttons, the battery gauge, a 15-slot
 * remaining-card counter and a click-catcher that closes player info popups. OnInit subscribes to
 * DDZManager events, so room data, player-info changes and round resets arrive as EventX
 * callbacks. OnStart wires the buttons, caches the counter Text children into cardlist_ and
 * subscribes to battery updates, which OnRemove unsubscribes. Awake fills the counter texts before
 * OnStart has cached them, so the counter holds starting values from the beginning.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.NetWork.DDZ;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Core.Common;
using System;
using Assets.Scripts.Tools;
using Assets.Scripts.Game.LongHuDou.UI.LHDPlayer;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.DDZ.Manager;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.NetWork.Common;
using foundation;

namespace  Assets.Scripts.Game.DDZ.UI
{
    public class DeskPanel : NBasePanel {
        public GameObject back;
        public GameObject help;
        public Text bitScore;
        public GameObject set;
        public GameObject Entrust;
        public Slider battery;
        public GameObject Recharge;
        public GameObject cardCount;
        public GameObject BtncardCount;
        public GameObject Parten;
        public List<CardItem> CardList;
        public Image ClosePlayerInformation;
        /// <summary>
        /// Filled in OnStart from the first 15 children of cardCount; Inta reads it by index, so it
        /// must run after that loop.
        /// </summary>
        private List<Text> cardlist_ = new List<Text>();
        protected override void OnInit()
        {
            GameSingle<DDZManager>.Instance.addEventListener("RefreshRoomData", SetDipai);
            GameSingle<DDZManager>.Instance.addEventListener("PlayerInformation", OnPlayerInformation);
            GameSingle<DDZManager>.Instance.addEventListener("RefreshLiuju", RefreshLiuju);
            // setpos waits a frame before moving the reserve cards, so their layout has been
            // applied before it rewrites their positions.
            StartCoroutine(setpos());

        }
        protected override void OnRemove()
        {
            // Only the battery subscription is undone here, pairing the += made in OnStart.
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent -= new PhoneStateManager.UpdateBatteryHandler(UpdateBattery);
        }
        protected override void OnStart()
        {
            try
            {
                UGUIEventTriggerListener.Get(back).onClick += ExitGame;
                UGUIEventTriggerListener.Get(help).onClick += OnHelp;
                UGUIEventTriggerListener.Get(set).onClick += OnSet;
                UGUIEventTriggerListener.Get(Entrust).onClick += OnTuoguan;
                UGUIEventTriggerListener.Get(BtncardCount).onClick += ShowCardCount;
                UGUIEventTriggerListener.Get(ClosePlayerInformation.gameObject).onClick += ClosePlayerInformation_OnClick;
                UGUIEventTriggerListener.Get(Recharge).onClick += ChongZhi;

                // bottomNote is stored in thousandths, so 5000 shows as "5.00".
                bitScore.text =
                    (AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote / 1000d)
                    .ToString("#0.00");
                BaseNMaskCollider.IsCollider = false;
                BaseNMaskCollider.IsColor = false;
                BtncardCount.SetActive(false);

                for (int i = 0; i < 15; i++)
                {
                    cardlist_.Add(cardCount.transform.GetChild(i).GetComponent<Text>());
                }
                Inta();

                GameSingle<PhoneStateManager>.Instance.Register();
                GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;

                if (DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
                {
                    // On that resolution Parten moves to x = -210 on set's row and BtncardCount to
                    // x = 330 on back's row.
                    Parten.transform.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-210, set.transform.transform.GetComponent<RectTransform>().anchoredPosition.y);
                    BtncardCount.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(330, back.transform.GetComponent<RectTransform>().anchoredPosition.y);
                }
            }
            catch (Exception e)
            {
                // Any failure during setup is rethrown as a new Exception whose message is the
                // original one with a prefix.
                throw new Exception("这里有问题" + e.Message);
            }
        }
        private void Awake()
        {
                // Uses the cardCount children directly rather than cardlist_, which is still empty
                // at this point.
                InitCardCount();
        }
        /// <summary>
        /// Resets the 15 counters: indices 0 to 12 start at 4, and 13 and 14 start at 1. It also
        /// sets the green colour again, undoing the grey that UpdateCardCount gives an exhausted
        /// slot.
        /// </summary>
        void Inta()
        {
            for (int i=0; i<15; i++)
            {
                if(i<13)
                cardlist_[i].text = "4";
                else
                    cardlist_[i].text = "1";
                cardlist_[i].color = new Color(0.2627451f, 0.5764706f, 0);
            }
        }
        #region 底牌控制
        /// <summary>
        /// Handles "RefreshRoomData": the reserve cards are shown face-up only when deskState is 4
        /// or 5. Any other state sends null, which puts the first three cards back to their reset
        /// form.
        /// </summary>
        void SetDipai(EventX x)
        {
            PBDDZEnterGameRs entergame = (PBDDZEnterGameRs)x.mData;
            if (entergame.surplusCard != null)
            {
                Debug.Log("底牌状态" + entergame.deskState.ToString());
                if (entergame.deskState == 5 || entergame.deskState == 4)
                {
                    ShowDipai(entergame.surplusCard);
                }else
                {
                    ShowDipai(null);
                }

            }else
            {
                Debug.Log("底牌为空");
                // With no surplusCard array, every entry of CardList gets ShowCard(1, false), not
                // just the first three.
                for (int i = 0; i < CardList.Count; i++)
                {
                    CardList[i].ShowCard(1, false);
                }
            }
            
        }
        public void ShowDipai(int[] list)
        {
            if (list != null)
            {
                // A short array is only logged; the loop below still shows whatever cards were
                // sent.
                if (list.Length<3)
                {
                    Debug.LogError("底牌缺少--DeskPanel 188");
                }
                for (int i = 0; i < list.Length; i++)
                {
                    CardList[i].ShowCard(list[i],true);
                }
            }else
            {
                // The null path touches exactly three cards and also clears their local rotation.
                for (int i = 0; i < 3; i++)
                {
                    CardList[i].ShowCard(1,false);
                    CardList[i].gameObject.transform.localRotation= Quaternion.Euler(0,0,0);
                }
            }
        }
        #endregion
        #region 按钮控制
        public void ExitGame(GameObject go)
        {
            // GameType 1 or 10 sends the exit and stops the music at once. Every other type first
            // shows a confirmation dialog, and only its confirm callback sends the exit, without
            // stopping the music.
            if (GameSingle<DDZManager>.Instance.GameType == 1|| GameSingle<DDZManager>.Instance.GameType == 10)
            {
                AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
                AlwaySingle<AudioManager>.Instance.StopBgm();
            }else
            {
                UGUITool.ShowDoubleMessage("您当前已开始游戏，退出游戏系统会自动帮您托管，不影响金币结算，确定退出游戏?",()=> {
                    AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
                });
            }
        
        
        }
        public void OnHelp(GameObject go)
        {
            // The rules page is chosen by appending the last selected game's id to the web rule
            // URL as the type query value.
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=" + AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id.ToString(), true);
        }
        public void OnSet(GameObject go)
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), true);
        }
        public void OnTuoguan(GameObject go)
        {
            // GameType 1 never toggles auto-play.
            if (GameSingle<DDZManager>.Instance.GameType == 1)
                return;
            // IsTuoguan is only read here; this method sends no local change. Command 853 carries
            // 0 to cancel or 1 to request.
            if (GameSingle<DDZManager>.Instance.IsTuoguan)
            {
                AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt { cmd = 853, value = 0 });
                GameDebug.Log("请求取消托管");
            }
            else {
                // Requests are sent only for GameType 2 to 5. Cancelling, in the branch above, is
                // sent for any type other than 1.
                if (GameSingle<DDZManager>.Instance.GameType == 2 || GameSingle<DDZManager>.Instance.GameType == 3 || GameSingle<DDZManager>.Instance.GameType == 4 || GameSingle<DDZManager>.Instance.GameType == 5)
                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBInt { cmd = 853, value = 1 });

                
            }
        }
        #endregion
        #region 电量控制
       /// <summary>
       /// Takes "level" or "level|flag". A flag that parses to 1 shows child 2 of the slider and a
       /// green fill. Otherwise the fill is red below 20, green at 99 or above and white in
       /// between. For example, "15|0" gives red with value 15, and "80" gives white with child 2
       /// hidden.
       /// </summary>
       void UpdateBattery(string battery)
        {
            string[] arr = battery.Split('|');
            // float.Parse throws on a non-numeric level, so the slider value is left unchanged in
            // that case.
            float num= float.Parse(arr[0]);
            if(arr.Length>1)
            {
                if(float.Parse(arr[1])==1)
                {
                    this.battery.transform.GetChild(2).gameObject.SetActive(true);
                    this.battery.fillRect.GetComponent<Image>().color = new Color(0.19607843F, 0.84313726F, 0.08235294F, 1);
                }else
                {
                    this.battery.transform.GetChild(2).gameObject.SetActive(false);
                    if (num<20)
                    {
                        this.battery.fillRect.GetComponent<Image>().color = new Color(0.84313726F, 0.10980392F, 0.08235294F, 1);
                    }else if(num>=99)
                    {
                        this.battery.fillRect.GetComponent<Image>().color = new Color(0.19607843F, 0.84313726F, 0.08235294F, 1);
                    }
                    else
                    {
                        this.battery.fillRect.GetComponent<Image>().color = new Color(1, 1, 1);
                    }
                }
                
            }else
            {
                this.battery.transform.GetChild(2).gameObject.SetActive(false);
                if (num < 20)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(0.84313726F, 0.10980392F, 0.08235294F, 1);
                }
                else if (num >= 99)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(0.19607843F, 0.84313726F, 0.08235294F, 1);
                }
                else
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(1, 1, 1);
                }
            }
            this.battery.value = num;
        }
        #endregion
        #region  卡牌数
        /// <summary>
        /// Handles "RefreshLiuju" by restoring all counters and putting the reserve cards back to
        /// the null form.
        /// </summary>
        private void RefreshLiuju(EventX x)
        {
            Inta();
            ShowDipai(null);
        }
        public void ShowCardCount(GameObject go)
        {
            if (cardCount.activeSelf)
                cardCount.SetActive(false);
            else
            {
                // With From(), the panel grows over 0.2 s from (0.1, 0.2, 1) to its current scale,
                // so the tween is started before the panel is shown.
                cardCount.transform.DOScale(new Vector3(.1f, .2f, 1), .2f).From();
                cardCount.SetActive(true);


            }
        }
        /// <summary>
        /// num 1 to 15 maps to child num-1, and 16 and 17 fold onto children 13 and 14. For
        /// example, num 17 becomes 15, so child 14 goes from "1" to "0" and turns grey. The count
        /// never drops below 0.
        /// </summary>
        public void UpdateCardCount(int num)
        {
            if (num >= 16)
                num = num - 2;
            // Reads the current count from the label text, so the label is the only store of the
            // count.
            int temp = int.Parse(cardCount.transform.GetChild(num - 1).GetComponent<Text>().text);
            temp--;
            if (temp <= 0)
            {
                temp = 0;
                cardCount.transform.GetChild(num - 1).GetComponent<Text>().color = new Color(0.4941176F,0.4941176f,0.4941176f,1);
            }
            cardCount.transform.GetChild(num - 1).GetComponent<Text>().text = temp.ToString();
        }
        public void InitCardCount()
        {
            for (int i = 1; i <= 15; i++)
            {
                // Same starting values as Inta, but the colour is left alone.
                int num = i >= 14 ? 1 : 4;
  
                cardCount.transform.GetChild(i - 1).GetComponent<Text>().text = num.ToString();
            }
        }
        #endregion
        #region 查看玩家信息
        private void ClosePlayerInformation_OnClick(GameObject obj)
        {
            // Removes the open popups only when playerPanel_ holds any.
            if (GameSingle<DDZManager>.Instance.playerPanel_.m_PlayerInfoObj.Count!=0)
            {
                GameDebug.LogGreen("測試關閉玩家信息");
                GameSingle<DDZManager>.Instance.playerPanel_.RemovePlayerInfoList();
            }
        }
        void OnPlayerInformation(EventX x)
        {
            // The close image catches clicks only while at least one info popup is open, so it
            // does not block the table otherwise.
            ClosePlayerInformation.raycastTarget = GameSingle<DDZManager>.Instance.playerPanel_.m_PlayerInfoObj.Count != 0;
        }
        #endregion
        IEnumerator setpos()
        {
            // A zero-second wait still resumes no earlier than the next frame.
            yield return new WaitForSeconds(0);
            for (int i = 0; i < CardList.Count; i++)
            {
                // Keeps each card's x and zeroes its y and z.
                CardList[i].gameObject.transform.localPosition = new Vector3(CardList[i].gameObject.transform.localPosition.x, 0, 0);
            }
        }

        public void ChongZhi(GameObject go)
        {
      
            ChongZhiPanel objnew = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel));
            // The recharge panel's parent is scaled to 0.9 and moved under the object named
            // "LastPanel". GameObject.Find returns null if that object is absent, so the
            // .transform access would then throw.
            objnew.transform.parent.localScale = new Vector3(0.9f,0.9f,0.9f);
            objnew.transform.parent.SetParent(GameObject.Find("LastPanel").transform);


        }
    }

}
