/*
 * Drives the player's control bar in the CSD slot game. It shows the balance and session winnings,
 * steps through the controller's bet table, and starts spins; it also toggles auto-play and fast
 * mode and opens the recharge, rule and settings screens. StartGame deducts the bet locally, locks
 * the bet buttons and dispatches GameStart to CSDGameManager. That manager's events then push
 * results (PlayerUIDataRefresh), unlock the buttons (GameAnimationEnd) and trigger further spins
 * (GameGuaJi). Gold values are kept as longs and shown divided by 1000 to two decimals.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.CSD.Manager;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;
using Assets.Scripts.NetWork.CSD;
using DG.Tweening;
using foundation;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.CSD.UI
{
    public class CSDPlayerPanel : NBasePanel
    {

        /// <summary>
        /// Local balance. StartGame lowers it by each bet, and the affordability check reads it. It
        /// is replaced by the reported curGold in PlayerUIDataRefresh, and by user data on SetMoney
        /// or reconnect.
        /// </summary>
        private long playergold = 0;
        /// <summary>
        /// Index into CSDGameController.MoneyCostTable. AddMoneyCost and ReduceMoneyCost wrap it at
        /// both ends, so it stays within 0..Length-1 while the table has entries.
        /// </summary>
        private int MoneyCostIndex=0;

        public Text WinGold;
        public Text PlayerGold;
        public Text MoneyCost;
        public Button StartGameButton;
        public Button LeveGameButton;
        public Button AddCostButton;
        public Button ReduceCostButton;
        public Button AddSpeedButton;
        public Button GuaJiButton;
        public Button SettingButton;
        public Button RuleButton;
        public Button ChargeButton;
        public Image MoneyTextBg;

        public Image ImageBattery;

        protected override void OnStart()
        {
            GameInitUI();
        }

        protected override void OnInit()
        {
            InitData();

        }

        /// <summary>
        /// Also runs on reconnect. It returns to the first bet, reloads the balance from
        /// CommonManager.UserData, zeroes the session winnings, unlocks the bet buttons, clears the
        /// controller's auto, speed and playing flags, and puts both toggle buttons back to their
        /// off sprites.
        /// </summary>
        private void InitData()
        {
            TotalWinMoney = 0;
            MoneyCostIndex = 0;
            GameSingle <CSDGameController > .Instance.MoneyCost = GameSingle<CSDGameController>.Instance.MoneyCostTable[MoneyCostIndex];
            playergold = CommonManager.UserData.gold;
            PlayerGold.text = (SetMyMoneyTimes(playergold) ).ToString("#0.00");
            // Unlike the "#0.00" balance text, float ToString drops trailing zeros, so a table
            // entry of 500 shows as 0.5.
            MoneyCost.text = (GameSingle<CSDGameController>.Instance.MoneyCostTable[MoneyCostIndex]/1000f).ToString() ;
            StartGameButton.interactable = true;
            AddCostButton.interactable = true;
            ReduceCostButton.interactable = true;
            GameSingle<CSDGameController>.Instance.isGuaji = false;
            GameSingle<CSDGameController>.Instance.isAddSpeed = false;
            GameSingle<CSDGameController>.Instance.isPlaying = false;
            GuaJiButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_auto_n");
            AddSpeedButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_speed_n");

        }
        /// <summary>
        /// 进入游戏UI初始设置
        /// </summary>
        private void GameInitUI()
        {
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;

            // The manager's listeners go with the scene; the hall, network and battery ones are
            // removed in OnRemove.
            GameSingle <CSDGameManager > .Instance.addEventListener("GameAnimationEnd", GameAnimationEnd);
            GameSingle<CSDGameManager>.Instance.addEventListener("PlayerUIDataRefresh", PlayerUIDataRefresh);
            GameSingle<CSDGameManager>.Instance.addEventListener("GameGuaJi", GameGuaJi);
            GameSingle<CSDGameManager>.Instance.addEventListener("FreeGameStart", FreeGameStart);
            GameSingle<CSDGameManager>.Instance.addEventListener("FreeGameEnd", FreeGameEnd);
            GameSingle<CSDGameManager>.Instance.addEventListener("GameStartAnimationEnd", GameStartAnimationEnd);
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("SetMoney", OnSetMoney);
            AlwaySingle<Assets.Scripts.Manager.NetWork.Manager.NetWorkManager>.Instance.addEventListener("ReconnectionGame", ReConectMessage);
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;//监听电量更新
            StartGameButton.onClick.AddListener(StartGame);
            LeveGameButton.onClick.AddListener(LeveGame);
            AddCostButton.onClick.AddListener(AddMoneyCost);
            ReduceCostButton.onClick.AddListener(ReduceMoneyCost);
            AddSpeedButton.onClick.AddListener(AddSpeed);
            GuaJiButton.onClick.AddListener(GuaJi);
            RuleButton.onClick.AddListener(Rule);
            SettingButton.onClick.AddListener(Setting);
            ChargeButton.onClick.AddListener(Charge);
        }
        //重连
        private void ReConectMessage(EventX obj)
        {
            InitData();
        }

        protected override void OnRemove()
        {
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("SetMoney", OnSetMoney);
            AlwaySingle<Assets.Scripts.Manager.NetWork.Manager.NetWorkManager>.Instance.removeEventListener("ReconnectionGame", ReConectMessage);
            GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;//取消监听电量更新
        }

        /// <summary>
        /// Only the balance is refreshed here; the session winnings and the chosen bet stay as they
        /// are.
        /// </summary>
        private void OnSetMoney(EventX obj)
        {
            Debug.Log("充值成功，金额：" + CommonManager.UserData.gold);
            playergold = CommonManager.UserData.gold;
            PlayerGold.text = (SetMyMoneyTimes(playergold)).ToString("#0.00");

        }

        private void GameAnimationEnd(EventX obj)
        {

            // While auto-play is on, the three buttons stay locked. They unlock on an animation
            // end after auto-play is switched off, or when StartGame rejects a bet.
            if (!GameSingle<CSDGameController>.Instance.isGuaji)
            {
                StartGameButton.interactable = true;
                AddCostButton.interactable = true;
                ReduceCostButton.interactable = true;
            }
        }


        /// <summary>
        /// Running session winnings. StartGame subtracts each bet, flooring the total at zero, and
        /// PlayerUIDataRefresh adds each result's rich.gold. Example: starting at 0, a bet of 1000
        /// leaves 0, then a win of 3000 makes it 3000, shown as 3.00.
        /// </summary>
        private long TotalWinMoney;
        private void PlayerUIDataRefresh(EventX obj)
        {

            // mData must be a RichesResult or the cast throws. curGold overwrites the local
            // balance, replacing the deduction StartGame made for this spin.
            RichesResult res = (RichesResult)obj.mData;
            playergold = res.curGold;
            TotalWinMoney += res.rich.gold;
            WinGold.text = (SetMyMoneyTimes(TotalWinMoney)).ToString("#0.00");
            PlayerGold.text = (SetMyMoneyTimes(playergold)).ToString("#0.00");
        }

        /// <summary>
        /// 更新电量显示
        /// </summary>
        private void UpdateBattery(string battery)
        {

            // The string holds a level, optionally followed by '|' and a flag where 1 means
            // charging. For example, "15" gives a red bar filled to 0.15, "15|1" shows the first
            // child and turns the bar green, and "60|0" stays white. float.Parse throws if either
            // part is not a number.
            string[] batterys = battery.Split('|');

            float value = float.Parse(batterys[0]);
            if (batterys.Length > 1 && float.Parse(batterys[1]) == 1)
            {
                ImageBattery.transform.GetChild(0).gameObject.SetActive(true);
                ImageBattery.color = new Color(50.0f / 255, 215.0f / 255, 21.0f / 255);
            }
            else
            {
                ImageBattery.transform.GetChild(0).gameObject.SetActive(false);
                if (value < 20)
                {
                    ImageBattery.color = new Color(215.0f / 255, 28.0f / 255, 21.0f / 255);
                }
                else if (value >= 99)
                {
                    ImageBattery.color = new Color(50.0f / 255, 215.0f / 255, 21.0f / 255);
                }
                else
                {
                    ImageBattery.color = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255);
                }
            }
            // Divides by 100, so a level of 0..100 maps to the Image fill range 0..1.
            ImageBattery.fillAmount = value / 100;
        }
        public Transform DownPanelTransform;
        public Transform UpPanelTransform;
        private void GameStartAnimationEnd(EventX obj)
        {
            // Once the opening animation ends, the lower bar tweens to y=360 and the upper bar to
            // y=-360 over half a second. The getter and setter look up the RectTransform on each
            // tween step.
            DOTween.To(() => DownPanelTransform.transform.GetComponent<RectTransform>().anchoredPosition, y => DownPanelTransform.transform.GetComponent<RectTransform>().anchoredPosition = y, new Vector2(0, 360), 0.5f);
            DOTween.To(() => UpPanelTransform.transform.GetComponent<RectTransform>().anchoredPosition, y => UpPanelTransform.transform.GetComponent<RectTransform>().anchoredPosition = y, new Vector2(0, -360), 0.5f);
        }
        /// <summary>
        /// 开始游戏
        /// </summary>
        private void StartGame()
        {
            //判断余额是否够
            int moneyCost = GameSingle<CSDGameController>.Instance.MoneyCostTable[MoneyCostIndex];
            // The rejection path also clears auto-play and resets its sprite, so an auto-play run
            // stops once the bet can't be covered. Example: a balance of 800 with a bet of 1000
            // gives -200 and ends here, with nothing dispatched.
            if (playergold - moneyCost < 0)
            {
                UGUITool.ShowMessageLog("余额不足，请您充值。");
                GameSingle<CSDGameController>.Instance.isGuaji = false;
                StartGameButton.interactable = true;
                AddCostButton.interactable = true;
                ReduceCostButton.interactable = true;
                GuaJiButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_auto_n");
                return;
            }
            // The deducted balance is shown at once; PlayerUIDataRefresh later replaces it with
            // the reported figure.
            playergold -= moneyCost;
            PlayerGold.text = (SetMyMoneyTimes(playergold)).ToString("#0.00");
            TotalWinMoney -= moneyCost;
            if (TotalWinMoney < 0)
            {
                TotalWinMoney = 0;
            }
            WinGold.text = (SetMyMoneyTimes(TotalWinMoney)).ToString("#0.00");
            // The bet stays fixed while the spin runs; GameAnimationEnd re-enables all three when
            // not on auto-play.
            StartGameButton.interactable = false;
            AddCostButton.interactable = false;
            ReduceCostButton.interactable = false;
            // The panel never sets isPlaying itself; the rest of the round is left to whoever
            // handles GameStart on CSDGameManager.
            GameSingle<CSDGameManager>.Instance.simpleDispatch("GameStart", null);



        }

        //自动游戏
        private void GameGuaJi(EventX obj)
        {
            // Each GameGuaJi event runs the full StartGame, including the balance check that can
            // switch auto-play off.
            StartGame();
        }
        //离开游戏
        private void LeveGame()
        {

            // Leaving is handed to the hall manager; no local state is reset here.
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();


        }

        //增加投注
        private void AddMoneyCost()
        {
            // Wraps from the last entry to the first; with 5 entries, index 4 goes to 0. The
            // controller's MoneyCost is kept equal to the entry at the new index.
            if (MoneyCostIndex == GameSingle<CSDGameController>.Instance.MoneyCostTable.Length - 1)
            {
                MoneyCostIndex = 0;
            }
            else
            {
                MoneyCostIndex++;
            }
            GameSingle<CSDGameController>.Instance.MoneyCost = GameSingle<CSDGameController>.Instance.MoneyCostTable[MoneyCostIndex];
            MoneyCost.text = (GameSingle<CSDGameController>.Instance.MoneyCostTable[MoneyCostIndex] / 1000f).ToString();
        }

        //降低投注
        private void ReduceMoneyCost()
        {
            // Wraps from the first entry to the last; with 5 entries, index 0 becomes 4.
            if (MoneyCostIndex == 0)
            {
                MoneyCostIndex = GameSingle<CSDGameController>.Instance.MoneyCostTable.Length - 1;
            }
            else
            {
                MoneyCostIndex--;
            }
            GameSingle<CSDGameController>.Instance.MoneyCost = GameSingle<CSDGameController>.Instance.MoneyCostTable[MoneyCostIndex];
            MoneyCost.text = (GameSingle<CSDGameController>.Instance.MoneyCostTable[MoneyCostIndex] / 1000f).ToString();
        }
        /// <summary>
        /// 充值
        /// </summary>
        private void Charge()
        {
            // Opens the recharge panel and scales its parent to 90 percent. The balance text
            // changes only when a SetMoney event reaches OnSetMoney.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel)).transform.parent.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        }
        /// <summary>
        /// 查看游戏规则
        /// </summary>
        private void Rule()
        {
            // The page's type parameter is the id of the hall manager's LastSelectGame, so that
            // selection must exist before this button is pressed.
            UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=" + AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id.ToString(), true);

        }

        /// <summary>
        /// 设置
        /// </summary>
        private void Setting()
        {
            // Opens the settings panel type from the LongHuDou game.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel));
        }
        /// <summary>
        /// 设置挂机
        /// </summary>
        private void GuaJi()
        {
            // Switching auto-play on starts a spin at once only if the controller is not already
            // playing. Switching it off leaves any running spin alone.
            GameSingle<CSDGameController>.Instance.isGuaji =!GameSingle<CSDGameController>.Instance.isGuaji;
            
            //如果挂机设置成功
            if (GameSingle<CSDGameController>.Instance.isGuaji)
            {
                GuaJiButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_auto_p");
            }
            else
            {
                GuaJiButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_auto_n");
            }
            //如果是挂机模式，并且没有正在游戏中
            if (GameSingle<CSDGameController>.Instance.isGuaji && !GameSingle < CSDGameController >.Instance.isPlaying)
            {
                StartGame();
            }
        }
        //加速模式
        private void AddSpeed()
        {
            // The controller reads MoveScal. Fast mode sets it to 0.5, and turning fast mode off
            // sets it back to 1.
            GameSingle<CSDGameController>.Instance.isAddSpeed =!GameSingle<CSDGameController>.Instance.isAddSpeed;
            if (GameSingle<CSDGameController>.Instance.isAddSpeed)
            {
                AddSpeedButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_speed_p");
                GameSingle<CSDGameController>.Instance.MoveScal = 0.5f;
            }
            else
            {
                AddSpeedButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_speed_n");
                GameSingle<CSDGameController>.Instance.MoveScal = 1f;
            }
        }
        private void FreeGameEnd(EventX obj)
        {
            // FreeGameEnd and FreeGameStart mirror each other, swapping the rule, settings and
            // balance-background sprites between the normal and free-game skins.
            RuleButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_help");
            SettingButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_setting");
            MoneyTextBg.sprite = ResourceManager.LoadABSprite("Game/CSD/Image/own_bg");
        }
        private void FreeGameStart(EventX obj)
        {
            RuleButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_help_freetime");
            SettingButton.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/CSD/Image/btn_setting_freetime");
            MoneyTextBg.sprite = ResourceManager.LoadABSprite("Game/CSD/Image/own_bg_freetime");
        }

        double SetMyMoneyTimes(long money)
        {
            // Divides by 1000 and rounds to two places, so 123456 becomes 123.46 before the
            // "#0.00" format is applied.
            return Math.Round((money ) / 1000f, 2);
        }
    }
}
