/*
 * Bank panel where the player moves money between _myMoney and the safe box (_baoXianMoney),
 * transfers to another player by ID, and watches a countdown tied to yebSy. A slider and an input
 * field both choose the amount: _bCunKuan decides which balance they are a fraction of, and
 * _myFieldText holds the chosen amount that OnStartGameObject sends through YinHangMananger,
 * scaled by 1000. Balances are read from CommonManager at init and again on the hall manager's
 * SetMoney event. RefreshSy from YinHangMananger updates the yebSy text and restarts the countdown
 * coroutine. The two manager event listeners added in OnStart are removed in OnRemove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Assets.Scripts.Module.EldatoYinHang.Ui
{
    using UnityEngine.UI;
    using Assets.Scripts.Core.UI;
    using foundation;
    using Assets.Scripts.Module.EldatoHall.Mananger;
    using Assets.Scripts.Module.EldatoYinHang.Mananger;
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Tools;
    using Assets.Scripts.Module.Common.Manager;
    using Assets.Scripts.Module.Tool;
    using Assets.Scripts.Module.EldatoYueRuBaiWan.Ui;
    using LitJson;
        public class YinHangPanel: NBasePanel
        {
         //关闭按钮
        public Button BtnX = null;
         //存款按钮
        public Button BtnCunKuan = null;
         //取款按钮
        public Button BtnQuKuan = null;
         //转账按钮
        public Button BtnZhuanZhang = null;
         //修改密码按钮
        public Button BtnXiuGai = null;
         //修改密码面板
        public ModifyBankPasswordPanel modifyBankPasswordPanel = null;
         //我的欧币数量
        public Text TextNowMoeny = null;
         //保险箱存款
        public Text TextBaoXianMoney = null;
         //数量输入框
        public InputField MyField = null;
         //数量输入框对应的值
        private float _myFieldText = 0f;
         //滑动箭头值
        public Slider MySlider = null;
         //最大存取款
        public Button MaxMoney = null;
         //重置数量框
        public Button ResetInput = null;
         //底部存入文字
        public Text TextCunRu = null;
         //底部存取按钮上的文字
        public Text TextCunRuBtn = null;
         //余额收益
        public Text TextSy = null;
         //添加的物体
        public GameObject StartGameObject = null;
         //提取文字
        public GameObject TiXian = null;
         //帮助文字
        public GameObject HelpWenHao = null;
         //无法创建存取款物体
        public GameObject IsZhuCe = null;
         //计时的物体
        public GameObject TimerText = null;
         //倒计时文字
        public Text TextTime = null;
         //默认存取款panel
        public GameObject panelDefault = null;
         //转账panel
        public GameObject panelZhuanZhang = null;
         //转账开始按钮
        public GameObject btnStartZZ = null;
         //保险箱欧币
        public Text textSafeBox = null;
         //转入欧币ID
        public InputField inputToID = null;
         //转账欧币
        public InputField inputToAmount = null;

        /// <summary>
        /// Password sent with a transfer; OnBtnStartZZ refuses an empty value.
        /// </summary>
        public InputField inputPassword = null;
        //我的欧币
        private float _myMoney = 0;
         //保险箱欧币
        private float _baoXianMoney = 0;
        /// <summary>
        /// True in deposit mode, where slider and field measure _myMoney; false in withdrawal mode,
        /// where they measure _baoXianMoney.
        /// </summary>
        private bool _bCunKuan;
         //剩余体验时间
        private float _mySyTime;

        //启动事件
        
        protected override void OnStart()
        {
            if (null != __Hotfix0_OnStart)
            {
                __Hotfix0_OnStart.__Gen_Delegate_Imp13(this);
                return;
            }

            this.BaseNDoTween.StartScaleAnimaton(null, false);

            UGUIEventTriggerListener.Get(this.BtnX.gameObject).onClick += this.OnBtnX;
            // The field reports only when editing ends, so typing does not move the slider until
            // then; setting Slider.value from code does fire onValueChanged, which reruns
            // OnMyFieldValueChange.
            this.MySlider.onValueChanged.AddListener(this.OnMyFieldValueChange);
            this.MyField.onEndEdit.AddListener(this.OnMyInputValueChange);
            UGUIEventTriggerListener.Get(this.MaxMoney.gameObject).onClick += this.OnMaxMoney;
            UGUIEventTriggerListener.Get(this.ResetInput.gameObject).onClick += this.OnResetInput;
            UGUIEventTriggerListener.Get(this.BtnCunKuan.gameObject).onClick += this.OnBtnCunKuan;
            UGUIEventTriggerListener.Get(this.BtnQuKuan.gameObject).onClick += this.OnBtnQuKuan;
            UGUIEventTriggerListener.Get(this.BtnZhuanZhang.gameObject).onClick += this.OnBtnZhuanZhang;
            UGUIEventTriggerListener.Get(this.BtnXiuGai.gameObject).onClick += this.OnBtnXiuGai;
            UGUIEventTriggerListener.Get(this.StartGameObject).onClick += this.OnStartGameObject;
            UGUIEventTriggerListener.Get(this.TiXian).onClick += this.OnTiXian;
            UGUIEventTriggerListener.Get(this.HelpWenHao).onClick += this.OnHelpWenHao;

            UGUIEventTriggerListener.Get(this.btnStartZZ).onClick += this.OnBtnStartZZ;

            AlwaySingle<EldatoHallManager>.Instance.addEventListener("SetMoney", this.BackSetMoney);
            // RefreshSy is raised by YinHangMananger after a PBTripleLong message; both listeners
            // here are undone in OnRemove.
            AlwaySingle<YinHangMananger>.Instance.addEventListener("RefreshSy", this.BackRefreshSy);

            //设置是否游客
            var isYouKe = string.IsNullOrEmpty(CommonManager.UserData.phoneNo);
            // A null or an empty phoneNo both count as a guest, so IsZhuCe is shown in either
            // case.
            this.IsZhuCe.SetActive(isYouKe);

           

            // Starts in deposit mode: sets _bCunKuan, clears slider and field, and shows the
            // default panel.
            this.OnBtnCunKuan(this.BtnCunKuan.gameObject);
        }

        //初始化赋值
        
        protected override void OnInit()
        {
            if (null != __Hotfix0_OnInit)
            {
                __Hotfix0_OnInit.__Gen_Delegate_Imp13(this);
                return;
            }

            // Balances are snapshots from CommonManager; they are refreshed only through
            // BackSetMoney, so the previews stay as they are until SetMoney fires.
            this._bCunKuan = true;
            this._baoXianMoney = CommonManager.MoneyBank;
            this._myMoney = CommonManager.Money;
            this.MySlider.value = 0f;
            this.BtnCunKuan.GetComponent<Image>().color = this._color32;
    
          
            this.UpdateSafeBox();
            // Computes the previews for a zero slider; the argument is ignored because the handler
            // reads MySlider.value itself.
            this.OnMyFieldValueChange(0f);

            // Asks the server for current values; a PBTripleLong reply reaches this panel as
            // RefreshSy.
            AlwaySingle<YinHangMananger>.Instance.SendPushAllMoney();
            AlwaySingle<HttpManager>.Instance.CheckTransferState(msg =>
            {
                GameDebug.Log("[yinhang] CheckTransferState " + msg);
                var result = JsonMapper.ToObject<IfShowTransferMsg>(msg);
                // The transfer button is only ever turned on here, for code 200 with data 1;
                // otherwise its active state is left unchanged.
                if (result != null && result.code == 200 && result.data == 1)
                {
                    this.BtnZhuanZhang.gameObject.SetActive(true);
                }
                
            });
            
         

            AlwaySingle<HttpManager>.Instance.GetUnlimitedGetSet(msg =>
             {
                GameDebug.Log("[yinhang] GetUnlimitedGetSet " + msg);
                 var getSet = JsonMapper.ToObject<GetSetInfo>(msg);
                 // A strongbox value of 1 shows the deposit button; 0 hides it and switches to
                 // withdrawal mode; any other value hides it without switching modes.
                 this.BtnCunKuan.gameObject.SetActive(getSet.strongbox == 1);
                 if(getSet.strongbox == 0)
                 {
                    this.OnBtnQuKuan(this.BtnQuKuan.gameObject);
                 }
             });
        }

        //移除事件
        
        protected override void OnRemove()
        {
            if (null != __Hotfix0_OnRemove)
            {
                __Hotfix0_OnRemove.__Gen_Delegate_Imp13(this);
                return;
            }
            // Without these removals the singleton managers would keep this panel's handlers
            // registered after the panel is gone.
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("SetMoney", this.BackSetMoney);
            AlwaySingle<YinHangMananger>.Instance.removeEventListener("RefreshSy", this.BackRefreshSy);
        }


       

        //倒计时
        
        System.Collections.IEnumerator TimerEnumerator()
        {
            if (null != __Hotfix0_TimerEnumerator)
            {
                return (System.Collections.IEnumerator)__Hotfix0_TimerEnumerator.__Gen_Delegate_Imp41(this);
            }

            // The loop lives in a local iterator because a method containing yield cannot also
            // return a value, which the bridge branch needs.
            return Countdown();

            System.Collections.IEnumerator Countdown()
            {
                while (true)
                {
                    // WaitForEndOfFrame resumes once per frame, so Time.deltaTime is subtracted
                    // once per frame.
                    yield return new WaitForEndOfFrame();
                    this._mySyTime -= Time.deltaTime;
                    // Truncated to whole seconds for display: 3725.8 seconds left shows as
                    // 01:02:05 through TimeSpan.
                    int intTime = (int)this._mySyTime;
                    if (this._mySyTime <= 0f)
                    {
                        //结束无法更多
                        AlwaySingle<YinHangMananger>.Instance.SendPushAllMoney();
                        // On reaching zero the coroutine requests fresh values once and ends; if
                        // that leads to RefreshSy with time left, BackRefreshSy starts a new
                        // countdown.
                        yield break;
                    }
                    else
                    {
                        TimeSpan tps = new TimeSpan(0, 0, 0, intTime);
                        this.TextTime.text = tps.ToString();
                    }
                }
            }
        }

        //刷新剩余体验时间和本金
        
        void BackRefreshSy(EventX obj)
        {
            if (null != __Hotfix0_BackRefreshSy)
            {
                __Hotfix0_BackRefreshSy.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // Shows the interest from the 920 reply and counts down its remaining seconds.
            this.TextSy.text = AlwaySingle<YinHangMananger>.Instance.yebSy.ToString();
            this._mySyTime = AlwaySingle<YinHangMananger>.Instance.syTime;
            this.TimerText.SetActive(this._mySyTime > 0);
            // The previous countdown is stopped before another starts, so at most one coroutine
            // decrements _mySyTime; with no time left, _timer is cleared and TimerText stays
            // hidden.
            if (this._timer != null) StopCoroutine(this._timer);
            this._timer = this._mySyTime > 0 ? StartCoroutine(TimerEnumerator()) : null;
        }

        /// <summary>
        /// Handle to the running countdown, kept so BackRefreshSy can stop it.
        /// </summary>
        private Coroutine _timer;

        //结果回调
        
        void BackSetMoney(EventX obj)
        {
            if (null != __Hotfix0_BackSetMoney)
            {
                __Hotfix0_BackSetMoney.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // Reloads both balances and resets the slider to zero, so the previews start again
            // from the new values.
            this._baoXianMoney = CommonManager.MoneyBank;
            this._myMoney = CommonManager.Money;
            this.TextSy.text = AlwaySingle<YinHangMananger>.Instance.yebSy.ToString();
            this.MySlider.value = 0f;
            this.OnMyFieldValueChange(0f);
            this.UpdateSafeBox();
        }

        
        void UpdateSafeBox()
        {
            if (null != __Hotfix0_UpdateSafeBox)
            {
                __Hotfix0_UpdateSafeBox.__Gen_Delegate_Imp13(this);
                return;
            }

            // Two decimals, so 1234.5 shows as 1234.50; this shows the stored safe-box balance,
            // not the slider preview.
            this.textSafeBox.text = this._baoXianMoney.ToString("f2");

        }

        
        void OnTiXian(GameObject obj)
        {
            if (null != __Hotfix0_OnTiXian)
            {
                __Hotfix0_OnTiXian.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // The guard lives in the manager: a zero yebSy gives a toast and no request is sent.
            AlwaySingle<YinHangMananger>.Instance.SendTiXian();
        }

        //关闭按钮
        
        void OnBtnX(GameObject obj)
        {
            if (null != __Hotfix0_OnBtnX)
            {
                __Hotfix0_OnBtnX.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            base.RemoveStaticPanel();
        }

        //滑动条值改变
        
        void OnMyFieldValueChange(float arg0)
        {
            if (null != __Hotfix0_OnMyFieldValueChange)
            {
                __Hotfix0_OnMyFieldValueChange.__Gen_Delegate_Imp70(this,arg0);
                return;
            }

            // 滑动条值显示
            float myValue = this.MySlider.value;
            var total = 0d;
            var otherCol = 0d;
            if (this._bCunKuan)
            {
                // Deposit example: _myMoney 250.4 with slider 0.5 gives 125.2, which Math.Round
                // turns into 125 (halves go to the even number), capped at _myMoney; _myFieldText
                // becomes 125.
                total = (float)(this._myMoney * myValue);
                total = Math.Round(total);
                if (total > this._myMoney)
                {
                    total = this._myMoney;
                }
                this._myFieldText = (int)total;
                if (total > 0)
                {
                 
                        // The field is written only for a positive amount, so at zero it keeps its
                        // current text.
                        this.MyField.text = total.ToString("f2");
                }
                // Previews after the move: the safe box gains the integer amount and _myMoney
                // loses it, so 250.4 shows as 125.40 and the safe box shows 125 more.
                otherCol = this._baoXianMoney + ((int)total);
                total = this._myMoney - ((int)total);
            }
            else
            {
                // Withdrawal mirrors this with the safe box as the source: _baoXianMoney 80 with
                // slider 0.25 gives 20, so the safe-box preview drops by 20 and the money preview
                // rises by 20.
                otherCol = (float)(this._baoXianMoney * myValue);
                otherCol = Math.Round(otherCol);
                if (otherCol > this._baoXianMoney)
                {
                    otherCol = this._baoXianMoney;
                }
                this._myFieldText = (int)otherCol;
                if (otherCol > 0)
                {
                    this.MyField.text = otherCol.ToString("f2");
                }
                total = this._myMoney + ((int)otherCol);
                otherCol = this._baoXianMoney - ((int)otherCol);
            }
            // Both previews use two decimals and show the balances after the pending move, not the
            // current ones.
            this.TextNowMoeny.text = total.ToString("f2");
            this.TextBaoXianMoney.text = otherCol.ToString("f2");

        }

        //输入框内容改变
        void OnMyInputValueChange(string arg0)
        {
            if (null != __Hotfix0_OnMyInputValueChange)
            {
                __Hotfix0_OnMyInputValueChange.__Gen_Delegate_Imp14(this,arg0);
                return;
            }

            // The try block only checks that the text parses as a float; its result is parsed
            // again below.
            if (this._bCunKuan)
            {
                try
                {
                    var temp = float.Parse(this.MyField.text);

                }
                catch (Exception var)
                {
                    // Text that will not parse selects the whole balance and moves the slider to
                    // its end.
                    this._myFieldText = this._myMoney;
                    this.MyField.text = this._myMoney.ToString("f2");
                    this.MySlider.value = this._myMoney / _myMoney;
                    return;
                }

                float totaldd = float.Parse(this.MyField.text);

                // Amounts below 1 become 0 and amounts above the balance are capped: with _myMoney
                // at 100, "0.6" gives 0 and "150" gives 100.
                if (totaldd < 1)
                {
                    totaldd = 0;
                }
                if (totaldd > this._myMoney)
                {
                    totaldd = this._myMoney;
                }
                if (totaldd <= 0)
                {
                    totaldd = 0;
               
                }
                this._myFieldText = totaldd;
                // With a zero balance both controls are left untouched; _myFieldText is already 0
                // from the cap.
                if (this._myMoney > 0)
                {
                    // Setting the slider fires onValueChanged when the value changes, which reruns
                    // OnMyFieldValueChange and sets _myFieldText to the rounded integer; the field
                    // is then rewritten with two decimals.
                    this.MySlider.value = totaldd / _myMoney;
                    this.MyField.text = totaldd.ToString("f2");
                }


            }
            else
            {
                // The withdrawal branch applies the same parse check, floor and cap against
                // _baoXianMoney.
                try
                {
                    var temp = float.Parse(this.MyField.text);

                }
                catch (Exception var)
                {
                    this._myFieldText = this._baoXianMoney;
                    this.MyField.text = this._baoXianMoney.ToString("f2");
                    this.MySlider.value = this._baoXianMoney / _baoXianMoney;
                    return;
                }


                float totaly = float.Parse(this.MyField.text);

              
                if (totaly < 1)
                {
                    totaly = 0;
                }
                if (totaly > this._baoXianMoney)
                {
                    totaly = this._baoXianMoney;
                }
                if (totaly <= 0  )
                {
                    totaly = 0;

                }
                this._myFieldText = totaly;
                if (this._baoXianMoney > 0)
                {
                  
                        // Here the text is set before the slider, so a slider change runs
                        // OnMyFieldValueChange last and the field ends up with its rounded amount.
                        this.MyField.text = totaly.ToString("f2");
                    this.MySlider.value = totaly / _baoXianMoney;
                }

            }
        }

        //最大存取款按钮
        
        void OnMaxMoney(GameObject obj)
        {
            if (null != __Hotfix0_OnMaxMoney)
            {
                __Hotfix0_OnMaxMoney.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // Setting the slider to 1 fires onValueChanged if it was below 1, which sets
            // _myFieldText to the rounded whole balance; the field then shows the exact balance
            // with two decimals.
            this.MySlider.value = 1f;
            this.MyField.text = this._bCunKuan ? this._myMoney.ToString("f2") : this._baoXianMoney.ToString("f2");
        }

        //重置输入框数值
        
        void OnResetInput(GameObject obj)
        {
            if (null != __Hotfix0_OnResetInput)
            {
                __Hotfix0_OnResetInput.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // Clears the amount; setting the slider to 0 also refreshes the previews through
            // onValueChanged when it was not already 0.
            this.MyField.text = "0";
            this._myFieldText = 0;
            this.MySlider.value = 0;
        }

        //切换存款按钮
        
        void OnBtnCunKuan(GameObject obj)
        {
            if (null != __Hotfix0_OnBtnCunKuan)
            {
                __Hotfix0_OnBtnCunKuan.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // The mode flag is set before the slider reset, so the onValueChanged callback
            // computes the previews for the new mode.
            this._bCunKuan = true;
            this.MySlider.value = 0;
            this.MyField.text = "0";
            this._myFieldText = 0;
            this.TextCunRu.text = "存款数量";
            this.TextCunRuBtn.text = "存款";
            panelDefault.SetActive(true);
            panelZhuanZhang.SetActive(false);
            this.BtnCunKuan.GetComponent<Image>().color = this._color32;
            this.BtnQuKuan.GetComponent<Image>().color = Color.white;
        }

        //切换取款按钮
        
        void OnBtnQuKuan(GameObject obj)
        {
            if (null != __Hotfix0_OnBtnQuKuan)
            {
                __Hotfix0_OnBtnQuKuan.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // Same steps as OnBtnCunKuan with the flag cleared, so slider and field now measure
            // _baoXianMoney.
            this._bCunKuan = false;
            this.MySlider.value = 0;
            this.MyField.text = "0";
            this._myFieldText = 0;
            this.TextCunRu.text = "取款数量";
            this.TextCunRuBtn.text = "取款";
            panelDefault.SetActive(true);
            panelZhuanZhang.SetActive(false);
            this.BtnCunKuan.GetComponent<Image>().color = Color.white;
            this.BtnQuKuan.GetComponent<Image>().color = this._color32;
        }

        //切换转账面板
        
        void OnBtnZhuanZhang(GameObject obj)
        {
            if (null != __Hotfix0_OnBtnZhuanZhang)
            {
                __Hotfix0_OnBtnZhuanZhang.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // Only swaps panels; _bCunKuan keeps its last value, and going back through a mode
            // button resets the amount.
            panelDefault.SetActive(false);
            panelZhuanZhang.SetActive(true);
        }

        void OnBtnStartZZ(GameObject obj)
        {
            if (null != __Hotfix0_OnBtnStartZZ)
            {
                __Hotfix0_OnBtnStartZZ.__Gen_Delegate_Imp14(this, obj);
                return;
            }

            // The checks run in order, and each failure shows a toast and stops: empty safe box,
            // empty target ID, empty password, then the amount.
            if (_baoXianMoney <= 0)
            {
                UGUITool.ShowSingleMessage("保险箱金币为0");
                return;
            }
            if (string.IsNullOrEmpty(inputToID.text))
            {
                UGUITool.ShowSingleMessage("转出对象ID不能为空");
                return;
            }
            if (string.IsNullOrEmpty(inputPassword.text))
            {
                UGUITool.ShowSingleMessage("密码不能为空");
                return;
            }
            int amount;

            // Amount text that is not an integer, such as "12.5", sends nothing and shows no
            // message.
            if (int.TryParse(inputToAmount.text, out amount))
            {
                // The amount must be strictly below _baoXianMoney: with 500 in the safe box, 499
                // is sent and 500 is refused.
                if (amount >= _baoXianMoney)
                {
                    UGUITool.ShowSingleMessage("转出金币数不能大于保险箱金币数");
                    return;
                }
                // The transfer goes over HTTP with the plain whole amount, not the 1000 scale used
                // for deposits; only a non-200 reply is shown to the user, and this callback does
                // not refresh the balances.
                AlwaySingle<HttpManager>.Instance.Transfer(inputPassword.text, inputToID.text, amount, response =>
                {
                    if(response.code != 200)
                    {
                        UGUITool.ShowSingleMessage(response.msg);
                    }
                    GameDebug.Log("Transfer Result " +LitJson.JsonMapper.ToJson(response));
                });
            }


            
        }

        
        void OnBtnXiuGai(GameObject obj)
        {
            if (null != __Hotfix0_OnBtnXiuGai)
            {
                __Hotfix0_OnBtnXiuGai.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // Hands off to the password panel; nothing here waits for its result.
            this.modifyBankPasswordPanel.Show();
        }

        //存取
        
        void OnStartGameObject(GameObject obj)
        {
            if (null != __Hotfix0_OnStartGameObject)
            {
                __Hotfix0_OnStartGameObject.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            // _myFieldText is scaled by 1000 before sending, so 125 becomes 125000; anything under
            // 1 (below 1000 once scaled) is refused here.
            long myValue = (long)(this._myFieldText * 1000);
            if (myValue < 1000)
            {
                UGUITool.ShowSingleMessage("存取金额过小");
                return;
            }
            // The current mode decides the request; the manager's own check for non-positive
            // values is already excluded by the check above.
            if (this._bCunKuan)
            {
                AlwaySingle<YinHangMananger>.Instance.SendCunQian(myValue);
            }
            else
            {
                AlwaySingle<YinHangMananger>.Instance.SendQuQian(myValue);
            }
        }

        //帮助按钮
        
        void OnHelpWenHao(GameObject obj)
        {
            if (null != __Hotfix0_OnHelpWenHao)
            {
                __Hotfix0_OnHelpWenHao.__Gen_Delegate_Imp14(this,obj);
                return;
            }

            AlwaySingle<YinHangMananger>.Instance.YinHangWenHao();
        }
        
        
        /// <summary>
        /// Colour given to the selected mode button; OnBtnCunKuan and OnBtnQuKuan give the other
        /// button Color.white.
        /// </summary>
        private UnityEngine.Color32 _color32 = new UnityEngine.Color32(255, 255, 255, 255);
        
        
        
        

        public YinHangPanel()
        {
            if (null != _c__Hotfix0_ctor)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp13(this);
                return;
            }

        }



        /// <summary>
        /// Bridges stay null until a Lua function is assigned; each method checks its own bridge
        /// first and skips its C# body when the bridge is set.
        /// </summary>
        private static XLua.DelegateBridge __Hotfix0_OnStart = null;

        private static XLua.DelegateBridge __Hotfix0_OnInit = null;

        private static XLua.DelegateBridge __Hotfix0_OnRemove = null;

        private static XLua.DelegateBridge __Hotfix0_TimerEnumerator = null;

        private static XLua.DelegateBridge __Hotfix0_BackRefreshSy = null;

        private static XLua.DelegateBridge __Hotfix0_BackSetMoney = null;

        private static XLua.DelegateBridge __Hotfix0_UpdateSafeBox = null;

        private static XLua.DelegateBridge __Hotfix0_OnTiXian = null;

        private static XLua.DelegateBridge __Hotfix0_OnBtnX = null;

        private static XLua.DelegateBridge __Hotfix0_OnMyFieldValueChange = null;

        private static XLua.DelegateBridge __Hotfix0_OnMyInputValueChange = null;

        private static XLua.DelegateBridge __Hotfix0_OnMaxMoney = null;

        private static XLua.DelegateBridge __Hotfix0_OnResetInput = null;

        private static XLua.DelegateBridge __Hotfix0_OnBtnCunKuan = null;

        private static XLua.DelegateBridge __Hotfix0_OnBtnQuKuan = null;

        private static XLua.DelegateBridge __Hotfix0_OnBtnZhuanZhang = null;

        private static XLua.DelegateBridge __Hotfix0_OnBtnStartZZ = null;

        private static XLua.DelegateBridge __Hotfix0_OnBtnXiuGai = null;

        private static XLua.DelegateBridge __Hotfix0_OnStartGameObject = null;

        private static XLua.DelegateBridge __Hotfix0_OnHelpWenHao = null;

        private static XLua.DelegateBridge _c__Hotfix0_ctor = null;
    }
}
