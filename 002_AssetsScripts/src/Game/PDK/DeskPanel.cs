/*
 * Runs the desk controls of the card table. On init it hooks phone battery updates and, on an
 * iPhone X resolution, moves two controls; on start it wires each button to a handler. The exit
 * and Tuoguan handlers read GameUIManager's deskState and IsTuoguan to decide what to send. A
 * record panel holds thirteen text counters that InitCardCount fills and UpdateCardCount lowers,
 * and PlayerPanel calls OnPlayerInformation so the closing image follows its popup list.
 */
using Assets.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Module.PhoneState;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Manager;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Core.Common;
using DG.Tweening;
using Assets.Scripts.Game;
using Assets.Scripts.Tools;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.EldatoChongZhi.Ui;

namespace Assets.Scripts.Game.PDK
{
    public class DeskPanel : NBasePanel
    {
        public GameObject back;

        public GameObject help;

        public Text bitScore;

        public GameObject set;

        public GameObject Tuoguan;

        public Slider battery;

        public GameObject Parten;

        public GameObject cardCountBtn;//牌局记录

        public GameObject cardCount;//牌局记录小冰块

        public Image ClosePlayerInformation;//关闭玩家信息图片

        public GameObject Recharge;//充值



        /// <summary>
        /// Subscribes UpdateBattery here and unsubscribes it in OnRemove, so the two must stay
        /// paired. On iPhone X, Parten moves to x = -135 keeping its own y, while cardCountBtn
        /// moves to x = 330 but takes back's y.
        /// </summary>
        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
            GameSingle<PhoneStateManager>.Instance.Register();
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
            if (DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                Parten.transform.transform.GetComponent<RectTransform>().anchoredPosition =new Vector2(-135f, Parten.transform.transform.GetComponent<RectTransform>().anchoredPosition.y);
                cardCountBtn.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(330, back.transform.GetComponent<RectTransform>().anchoredPosition.y);
            }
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
            UGUIEventTriggerListener.Get(Tuoguan).onClick += OnTuoguan;
            UGUIEventTriggerListener.Get(cardCountBtn).onClick += ShowCardCount;
            UGUIEventTriggerListener.Get(Recharge).onClick += ChongZhi;
            UGUIEventTriggerListener.Get(ClosePlayerInformation.gameObject).onClick += ClosePlayerInformation_OnClick;
        }

        public void ExitGame(GameObject go)
        {
            // With deskState 2 the exit request waits for the player to accept the dialog; in any
            // other state it is sent at once.
            if (GameSingle<GameUIManager>.Instance.deskState == 2)
            {
                UGUITool.ShowDoubleMessage("您当前已开始游戏，退出游戏系统会自动帮您托管，不影响金币结算，确定退出游戏?", ()=> {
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
            // The page address ends with the last selected game's id as the type value, e.g. id 5
            // gives rule.html?type=5.
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=" + AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id.ToString(), true);
      
        }

        public void OnSet(GameObject go)
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), true);
        }

        /// <summary>
        /// Both requests use command 853 and differ only in value: 0 when IsTuoguan is set, and 1
        /// only while deskState is 2. In any other case nothing is sent. IsTuoguan is not changed
        /// here; PlayerPanel.UpdateUser sets it from player data.
        /// </summary>
        public void OnTuoguan(GameObject go)
        {
            if (GameSingle<GameUIManager>.Instance.IsTuoguan)
            {
                AlwaySingle<NetWorkManager>.Instance.SendPacket(new NetWork.Common.PBInt() { cmd = 853, value = 0 },false);//请求服务器取消托管
                GameDebug.Log("请求取消托管");
            }
            else
            {
                if (GameSingle<GameUIManager>.Instance.deskState == 2)
                {
                    AlwaySingle<NetWorkManager>.Instance.SendPacket(new NetWork.Common.PBInt() { cmd = 853, value = 1 }, false);//请求服务器托管
                }
            }
        }

        /// <summary>
        /// Expects "level" or "level|flag". A flag of 1 shows the slider's third child and paints
        /// the fill green. Otherwise that child is hidden and the fill is red below 20, green at 99
        /// or more, and white between; e.g. "15" is red and "60" is white. The slider value takes
        /// the level in every case.
        /// </summary>
        private void UpdateBattery(string battery)
        {
            string[] s = battery.Split('|');
            float f = float.Parse(s[0]);
            if (s.Length > 1 && (float.Parse(s[1]) == 1))
            {
                this.battery.transform.GetChild(2).gameObject.SetActive(true);
                this.battery.fillRect.GetComponent<Image>().color = new Color(50 / 255f, 215 / 255f, 21 / 255f, 1);
            }
            else
            {
                this.battery.transform.GetChild(2).gameObject.SetActive(false);
                if (f < 20)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(215 / 255f, 28 / 255f, 21 / 255f, 1);
                }
                else if (f >= 99)
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(50 / 255f, 215 / 255f, 21 / 255f, 1);
                }
                else
                {
                    this.battery.fillRect.GetComponent<Image>().color = new Color(1, 1, 1);
                }
            }
            this.battery.value = f;
        }

        public void ShowCardCount(GameObject go)
        {
            if (cardCount.activeSelf == true)
            {
                cardCount.SetActive(false);
            }
            else
            {
                // From() makes the first child start at scale (0.1, 0.2, 1) and grow back to its
                // current scale over 0.2 seconds.
                cardCount.transform.GetChild(0).transform.DOScale(new Vector3(0.1f, 0.2f, 1), 0.2f).From();
                cardCount.SetActive(true);
            }
        }
        public void UpdateCardCount(int num)
        {
            // num is 1-based: num 1 lowers the first counter. The text must already hold an
            // integer, as InitCardCount leaves it.
            int i = int.Parse(cardCount.transform.GetChild(0).GetChild(num - 1).GetComponent<Text>().text);
            i--;
            cardCount.transform.GetChild(0).GetChild(num - 1).GetComponent<Text>().text = i.ToString();
        }

        public void InitCardCount()
        {
            for (int i = 1; i <= 13; i++)
            {
                // Worked through: i = 1 starts at 4 and drops to 3, i = 2 gets 1, and i = 3 to 13
                // get 4, for a total of 48.
                int num = i == 2 ? 1 : 4;
                if (i == 1)
                {
                    num--;
                }
                cardCount.transform.GetChild(0).GetChild(i - 1).GetComponent<Text>().text = num.ToString();
            }
        }

        private void ClosePlayerInformation_OnClick(GameObject obj)
        {
            // Each click closes only the oldest popup; the count check keeps RemovePlayerInfoList
            // away from an empty list.
            if(GameSingle<GameUIManager>.Instance.playerPanel.m_PlayerInfoObj.Count != 0)
            {
                GameSingle<GameUIManager>.Instance.playerPanel.RemovePlayerInfoList();
            }
        }

        public void OnPlayerInformation()
        {
            // The closing image catches clicks only while at least one popup is open.
            ClosePlayerInformation.raycastTarget = GameSingle<GameUIManager>.Instance.playerPanel.m_PlayerInfoObj.Count != 0;
        }

        public void ChongZhi(GameObject go)
        {
            // The panel's parent, not the panel itself, is scaled to 0.9 and moved under the scene
            // object named LastPanel.
            GameObject obj = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel)).transform.parent.gameObject;
            obj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            obj.transform.SetParent(GameObject.Find("LastPanel").transform);
        }

    }
}
