/*
 * Drives the seat panel of the QHB table. Awake subscribes to manager events and OnRemove removes
 * the same handlers. Seat 0 always holds the local user and the other seats are filled from the
 * table player list. The add-bet button sends a request through QHBGameManager, and the user's
 * gold only changes when AddCoinCallBack arrives. SynMoneyChange works out how many new bets other
 * players placed by comparing the pot with OtherPlayerAddCoin, which GameStart resets every round.
 * All money is shown divided by 1000.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou;
using Assets.Scripts.Game.LongHuDou.UI;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.QHB.Manager;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoHall.Ui;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.QHB;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Tools;
using DG.Tweening;
using foundation;
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Game.QHB.UI
{
    /// <summary>
    /// 玩家信息面板
    /// </summary>
    public class QHBPlayerPanel : NBasePanel
    {
        /// <summary>
        /// 存储其他玩家下的注
        /// </summary>
        public long OtherPlayerAddCoin = 0;

        /// <summary>
        /// 玩家列表信息
        /// </summary>
        public QHBPlayerItem[] PlayerItems;

        /// <summary>
        /// 充值按钮
        /// </summary>
        public Button ChargeButton;

        /// <summary>
        /// 在线玩家按钮
        /// </summary>
        public Button OnliieButton;

        /// <summary>
        /// 规则
        /// </summary>
        public Button RuleButton;

        /// <summary>
        /// 设置
        /// </summary>
        public Button SettingButton;

        /// <summary>
        /// 退出游戏
        /// </summary>
        public Button QuitGameButton;

        /// <summary>
        /// 增加一倍
        /// </summary>
        public Button AddCoinButton;

        /// <summary>
        /// 该红包累计
        /// </summary>
        public Text AllMoney;

        /// <summary>
        /// 增加的红包数量
        /// </summary>
        public Text AddCoinCount;

        /// <summary>
        /// 游戏状态图片
        /// </summary>
        public Image StartNoticeImage;

        /// <summary>
        /// 加注动画
        /// </summary>
        public Animation DrumAnimation;
        [XLua.BlackList]
        private new void Awake()
        {
            // Each listener added here has a matching removal in OnRemove with the same handler,
            // so a new event needs both lines to avoid a handler outliving the panel.
            EldatoHallManager.Instance.addEventListener("SetMoney", OnSetMoney);
            QHBGameManager.Instance.addEventListener("AddCoinCallBack", AddCoinCallBack);
            QHBGameManager.Instance.addEventListener("GameStart", GameStart);
            QHBGameManager.Instance.addEventListener("GameResult", GameResult);
            QHBGameManager.Instance.addEventListener("SynMoneyChange", SynMoneyChange);
        }

        [XLua.BlackList]
        protected override void OnStart()
        {
            // The state image is only shown at start if a round is already running; otherwise
            // GameStart turns it on later.
            if (QHBGameController.Instance.GameState == GameStateEnum.Playing)
            {
                StartNoticeImage.gameObject.SetActive(true);
            }
           
            // The image starts at -15 degrees and rotates to +15 in one second, and with Yoyo and
            // -1 loops it swings back and forth without end.
            StartNoticeImage.transform.localEulerAngles = new Vector3(0, 0, -15);
            Tweener Title_Tweener = StartNoticeImage.transform.DORotate(new Vector3(0, 0, 15), 1);
            Title_Tweener.SetEase(Ease.Linear);
            Title_Tweener.SetLoops(-1, LoopType.Yoyo);

        }

        [XLua.BlackList]
        protected override void OnInit()
        {
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
            ChargeButton.onClick.AddListener(Charge);
            OnliieButton.onClick.AddListener(Onlie);
            RuleButton.onClick.AddListener(Rule);
            SettingButton.onClick.AddListener(Setting);
            QuitGameButton.onClick.AddListener(Quit);
            AddCoinButton.onClick.AddListener(AddCoin);
            // Seat 0 is built from CommonManager.UserData, including gold, while InitPlayer fills
            // seats from index 1 onward.
            PlayerItemData UserPalyer = new PlayerItemData();
            UserPalyer.playerid = CommonManager.UserData.roleId;
            UserPalyer.IconId = CommonManager.UserData.portrait;
            UserPalyer.IconKuangId = CommonManager.UserData.headFrame;
            UserPalyer.Money = CommonManager.UserData.gold;
            UserPalyer.Name = CommonManager.UserData.nick;
            PlayerItems[0].SetPlyaerInfo(UserPalyer);
            InitPlayer();

        }
        //初始化玩家视图显示
        private void InitPlayer()
        {
            string Log = "桌面上";
            int AllPlayerCout = QHBGameManager.Instance.TablePlayerList.Length;
            Debug.Log(Log + AllPlayerCout + "个玩家。");
            // Seat i shows TablePlayerList[i - 1], so seat 1 gets player 0. With 5 seat items and
            // 3 table players, seats 1 to 3 get players 0 to 2 and seat 4 gets null. Money is not
            // set for these seats.
            for (int i = 1; i < PlayerItems.Length; i++)
            {
                PlayerItemData data = new PlayerItemData();
                // This branch is taken when no table player is left for the seat, and it passes
                // null instead of data.
                if (i > QHBGameManager.Instance.TablePlayerList.Length)
                {
                    PlayerItems[i].SetPlyaerInfo(null);

                }
                else {
                    data.playerid = QHBGameManager.Instance.TablePlayerList[i - 1].roleId;
                    data.IconId = QHBGameManager.Instance.TablePlayerList[i - 1].head_icon;
                    data.IconKuangId = QHBGameManager.Instance.TablePlayerList[i - 1].head_frame;
                    data.Name= QHBGameManager.Instance.TablePlayerList[i - 1].nick_name;
                    PlayerItems[i].SetPlyaerInfo(data);
                }
              
            }
        }
        [XLua.BlackList]
        protected override void OnRemove()
        {
            // These removals must stay in step with the listeners added in Awake.
            EldatoHallManager.Instance.removeEventListener("SetMoney", OnSetMoney);
            QHBGameManager.Instance.removeEventListener("AddCoinCallBack", AddCoinCallBack);
            QHBGameManager.Instance.removeEventListener("GameStart", GameStart);
            QHBGameManager.Instance.removeEventListener("GameResult", GameResult);
            QHBGameManager.Instance.removeEventListener("SynMoneyChange", SynMoneyChange);
        }

        //游戏开始
        void GameStart(EventX obj)
        {
            // Per-round counters are cleared on every seat, including the local user in seat 0.
            foreach (QHBPlayerItem item in PlayerItems)
            {
                item.AddCout = 0;
                item.WinMoney = 0;
            }
            AllMoney.text = "0";

            // This resets the baseline that SynMoneyChange subtracts, so counting of other
            // players' bets starts from zero this round.
            OtherPlayerAddCoin = 0;
         
            InitPlayer();
            // Scaling to Vector3.one acts as a one-second timer when the scale is already one, and
            // the pot and state image appear in onComplete.
            AllMoney.transform.DOScale(Vector3.one, 1).onComplete = () =>
            {
                AllMoney.transform.parent.gameObject.SetActive(true);
                StartNoticeImage.gameObject.SetActive(true);
            };
        }
        //游戏结束
        void GameResult(EventX obj)
        {
            // The same one-second timer is used here to clear the add count and hide the pot and
            // state image after the result.
            AllMoney.transform.DOScale(Vector3.one, 1).onComplete = () =>
            {
                AddCoinCount.text = "";
                AllMoney.transform.parent.gameObject.SetActive(false);
                StartNoticeImage.gameObject.SetActive(false);
            };     

        }
        //点击加倍回调
        void AddCoinCallBack(EventX obj)
        {
            // mData is unboxed directly to long, so the event must carry a boxed long or the cast
            // throws.
            long NewGold = (long)obj.mData;
            PlayerItems[0].PlayerGold = NewGold;
            PlayerItems[0].AddAnimation(1);
            // Gold is shown in thousands with two decimals: 12345 shows as "12.35".
            PlayerItems[0].GoldText.text = (PlayerItems[0].PlayerGold / 1000f).ToString("#0.00");
            AddCoinCount.text = PlayerItems[0].AddCout.ToString();
            AudioManager.Instance.PlayAloneSound("Game/QHB/Audio/addcoin");
          
        }
        //加倍按钮点击
        void AddCoin()
        {
            int GameCost = QHBGameController.Instance.GameeCost;
            if (QHBGameController.Instance.GameState == GameStateEnum.Playing)
            {
                // The user needs gold covering at least one GameCost. With gold 5000 and cost 5000
                // the check passes, because 0 >= 0.
                if (PlayerItems[0].PlayerGold - GameCost >= 0)
                {
                    // At or above the allowed count no request is sent, and the count text shows
                    // "红".
                    if (PlayerItems[0].AddCout >= QHBGameController.Instance.AllowedAddCoinCout)
                    {
                        AddCoinCount.text = "红";
                        return;
                    }
                    // Only the request is sent here; seat 0's gold and count text update later in
                    // AddCoinCallBack.
                    QHBGameManager.Instance.SendAddCoinMessage(GameCost);
                    AudioManager.Instance.PlayAloneSound("Game/QHB/Audio/drum", 1.5f);
                    // If the drum animation is already playing, Rewind restarts it from the
                    // beginning rather than ignoring the click.
                    if (!DrumAnimation.isPlaying)
                    {
                        DrumAnimation.Play();
                    }
                    else
                    {
                        DrumAnimation.Rewind();
                    }
                }
                else
                {
                    UGUITool.ShowMessageLog("下注金额不足，请您充值。", false);
                }
            }
            else
            {
                UGUITool.ShowMessageLog("非下注时间，请等待游戏开始。", false);
            }

        }
        /// <summary>
        /// 同步下注情况
        /// </summary>
        /// <param name="obj"></param>
        void SynMoneyChange(EventX obj)
        {

            QHBPBSynMoneyChange data = (QHBPBSynMoneyChange)obj.mData;
            // 刷新自己
            int GameCost = QHBGameController.Instance.GameeCost;
            // Integer division turns the user's total into a number of bets: selfResult 15000 with
            // cost 5000 gives 3. A result at or above the cap shows "红", and a result of 0 leaves
            // the text unchanged.
            if (data.selfResult / GameCost >= QHBGameController.Instance.AllowedAddCoinCout)
            {
                AddCoinCount.text = "红";
            }
            else if (data.selfResult / GameCost > 0)
            {

                AddCoinCount.text = (data.selfResult / GameCost).ToString();
            }

            // 刷新其他人
            long otherResult = data.money;
            // Other players' total is the pot minus the user's own amount minus every showResult
            // value. Example: money 40000, selfResult 10000 and showResult sum 5000 leave 25000.
            otherResult = otherResult - data.selfResult;
            for (int i = 0; i < data.showResult.Length; i++)
            {
                otherResult -= data.showResult[i].value;
            }
            // Continuing the example with cost 5000, 25000 is 5 bets; if OtherPlayerAddCoin is 3,
            // DownNum is 2 and two effects fly.
            long DownNum = otherResult / GameCost - OtherPlayerAddCoin;
            // Only a positive difference animates, and a zero or negative one never lowers
            // OtherPlayerAddCoin.
            if (DownNum > 0)
            {
                OtherPlayerAddAnimation(DownNum);
            }
            Debug.Log("其他玩家新增：" + DownNum + "注");
            //刷新金额
            this.transform.DOScale(Vector3.one, 1.5f).onComplete = () =>
            {
                AllMoney.text = (data.money / 1000f).ToString("#0");
            };
            
        }

        void Quit()
        {
            EldatoHallManager.Instance.SendExitGame();
        }

        //设置余额回调
        void OnSetMoney(EventX obj)
        {



            // This returns early if PlayerItems is null when the event fires.
            if (PlayerItems == null)
            {
                return;
            }
            PlayerItems[0].PlayerGold = CommonManager.UserData.gold;
            PlayerItems[0].GoldText.text = (PlayerItems[0].PlayerGold / 1000f).ToString("#0.00");
        }

        void Rule()
        {
           // The rule page URL is built from AppConfig.WebUrl and the id of the last selected
           // game.
           UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/rule.html?type=" + EldatoHallManager.Instance.LastSelectGame.id.ToString(), true);
        }

        void Onlie()
        {
            NuiManager.Instance.AddStaticPanel<OnlinePanel>(typeof(OnlinePanel), 0, 0, 0);
        }

        void Charge()
        {
            // The parent of the opened recharge panel is scaled down to 0.85 on x and y.
            NuiManager.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel), true).transform.parent.localScale = new Vector3(0.85f, 0.85f, 1);
        }

        void Setting()
        {
            NuiManager.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), true);
        }

        public void OtherPlayerAddAnimation(long cout)
        {
            // The counter is raised before spawning, so the next SynMoneyChange compares against a
            // total that already includes these bets.
            OtherPlayerAddCoin += cout;
            for (int i = 0; i < cout; i++)
            {
                // The prefab is picked by GameeCost / 1000 with integer division, so cost 5000
                // loads "Game/QHB/Prefabs/AddCoin5".
                GameObject effect = GameSingle<GamePoolManager>.Instance.GetPool("Game/QHB/Prefabs/AddCoin" + (QHBGameController.Instance.GameeCost / 1000).ToString(), Vector3.zero);
                effect.transform.SetParent(this.transform.parent);
                effect.transform.localScale = Vector3.one;
                QHBAnimation Move = effect.GetComponent<QHBAnimation>();
                // The start point is near the online button and the end point is near (0, 200).
                // Each gets an integer offset from Random.Range(-50, 50), which excludes 50, so
                // the offset runs from -50 to 49.
                Vector2 posStart = OnliieButton.transform.localPosition + new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 50));
                Vector2 posEnd = new Vector2(0, 200) + new Vector2(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 50));
                Tweener TTween=Move.TargetAnimation(posStart, posEnd, 0.75f);


              
                
                 TTween.SetEase(Ease.OutExpo);
                   
                // After the flight the effect is reparented to the rotating object and moves to
                // local (0, -140), and only then goes back into the pool.
                TTween.onComplete = () =>
                   {
                       effect.transform.SetParent(QHBGameController.Instance.RotateHongBaoOpenGameObject.transform);
                       effect.transform.DOLocalMove(new Vector2(0, -140), 0.75f).onComplete = () =>
                       {
                           GameSingle<GamePoolManager>.Instance.IntoPool(effect);
                       };
                   };
                // The sound plays once for each spawned effect, so several new bets play it
                // several times.
                AudioManager.Instance.PlayAloneSound("Game/QHB/Audio/addcoin");
            }
        }

    }

}
