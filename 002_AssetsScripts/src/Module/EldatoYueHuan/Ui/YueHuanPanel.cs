/*
 * Drives the withdrawal panel. On init it caches the player's money and asks the manager for bind
 * data. When the manager dispatches ChaXunBd, it fills the amount labels and, on the first reply
 * only, builds one button per channel from a template. Choosing a channel caches it in
 * _lastChannel and switches the form between an account field (bank, Alipay) and an address field
 * (all others). The submit handler checks the typed amount against that channel's minimum and a
 * 6-unit balance floor before sending the request through the manager. The slider and MyField
 * handlers keep a separate amount selection based on _myMoney.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoYueHuan.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;
using foundation;
using System;
using UnityEngine;
using UnityEngine.UI;
using Vuplex.WebView;
using DG.Tweening;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Module.EldatoYueHuan.Ui
{
    public class YueHuanPanel : NBasePanel
    {
        public GameObject YueHuanZfb;
        public GameObject YueHuanYhk;
        public GameObject BtnYueHuanJiLu;
        public Text TextHelp;
        public InputField MyField;
        public GameObject BtnReset;
        public Slider MySlider;
        public GameObject BtnMax;
        public InputField InputZhangHao;
        public GameObject BtnState;
        public Text TextState;
        public GameObject BtnX;
        public GameObject BgState2;
        public Text TextHelp2;
        /// <summary>
        /// Copy of CommonManager.Money, refreshed in OnInit and on SetMoney; the slider math treats
        /// 6 of it as a reserve that cannot be withdrawn.
        /// </summary>
        private float _myMoney = 0;
        private Color32 _color32 = new Color32(255, 255, 255, 255);
        /// <summary>
        /// Set to ZhiFuBao or YinHangKa by the tab handlers, then narrowed by SetTextState to the
        /// bind (Bd) or change (Gg) variant that OnBtnState passes on.
        /// </summary>
        private DuiHuanEnum _state;
        /// <summary>
        /// Written by the slider handler as the rounded amount minus a further 6, floored at 0.
        /// </summary>
        private float _myFieldText = 0;
        public GameObject TextTiShi1;

        [Header("新版")]
        public Text TextNowMoney;
        public Text txtAvailable; //平台优惠数
        public Text txtRemain; //剩余打码量 
        public InputField inputAmount; //输入金额
        public InputField inputAccount; //输入账号
        public InputField inputAccountName; //输入账户名
        public InputField inputAddress;
        public GameObject BtnStart;
        public GameObject DuiHuanJiLu;
        public GameObject template; //模版
        public Text txtDownload; //下载
        public GameObject btnBindAccount;
        public GameObject btnBindAddress;
        public GameObject usdtPanelGo;
        public GameObject usdtRatePanelGo;
        public Text txtUsdt;
        public Text txtUsdtRate;
        public YueHuanBind yueHuanBind;

        /// <summary>
        /// Only the two manager listeners are removed in OnRemove; the other listeners are attached
        /// to this panel's own objects.
        /// </summary>
        protected override void OnStart()
        {
            BaseNDoTween.StartScaleAnimaton(null);
            UGUIEventTriggerListener.Get(BtnX.gameObject).onClick += OnBtnX;
            MySlider.onValueChanged.AddListener(OnMyFieldValueChange);
            MyField.onEndEdit.AddListener(OnMyInputValueChange);
            UGUIEventTriggerListener.Get(BtnStart).onClick += OnStartGameObject;
            UGUIEventTriggerListener.Get(DuiHuanJiLu).onClick += OnDuiHuanJiLu;
            UGUIEventTriggerListener.Get(txtDownload.transform.parent.gameObject).onClick += OnBtnDownloadClick;
            UGUIEventTriggerListener.Get(btnBindAccount).onClick += OnBtnBindAccountClick;
            UGUIEventTriggerListener.Get(btnBindAddress).onClick += OnBtnBindAddressClick;
            YueHuanMananger.Instance.addEventListener("ChaXunBd", OnChaXunBd);
            EldatoHallManager.Instance.addEventListener("SetMoney", BackSetMoney);
            inputAmount.onValueChanged.AddListener(OnInputAmountChanged);
        }

        /// <summary>
        /// BtnStart stays hidden until InitBtns has built the channel buttons. UpdateBindData only
        /// runs once the manager dispatches ChaXunBd.
        /// </summary>
        protected override void OnInit()
        {
            _myMoney = CommonManager.Money;
            MySlider.value = 0;
            _state = DuiHuanEnum.ZhiFuBao;
            YueHuanZfb.GetComponent<Image>().color = _color32;
            // The template is hidden here and becomes visible again only when InitBtns reuses it
            // as the first channel button.
            template.SetActive(false);
            BtnStart.SetActive(false);
            YueHuanMananger.Instance.GetBindQuery();
        }

        protected override void OnRemove()
        {
            YueHuanMananger.Instance.removeEventListener("ChaXunBd", OnChaXunBd);
            EldatoHallManager.Instance.removeEventListener("SetMoney", BackSetMoney);
        }

        private void BackSetMoney(EventX obj)
        {
            _myMoney = CommonManager.Money;
            TextNowMoney.text = $"{CommonManager.Money}";
        }

        private void OnChaXunBd(EventX obj)
        {
            UpdateBindData();
        }

        private void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }

        /// <summary>
        /// Example: with _myMoney 106 and the slider at 0.5, ss is 100*0.5 = 50, clamped to [0,
        /// 100]. MyField shows 50.00, TextNowMoney shows 106-50 = 56.00, and _myFieldText becomes
        /// 44.
        /// </summary>
        private void OnMyFieldValueChange(float arg0)
        {
            float kk = MySlider.value;//滚动条的值
            double ss = 0;
            ss = (float)((_myMoney - 6) * kk);
            ss = Math.Round(ss);
            if (ss > _myMoney - 6) ss = _myMoney - 6;
            if (ss < 0) ss = 0;
            _myFieldText = (int)ss - 6;
            if (_myFieldText < 0) _myFieldText = 0;
            MyField.text = ss.ToString("f2");
            ss = _myMoney - (int)ss;
            TextNowMoney.text = ss.ToString("f2");
        }

        /// <summary>
        /// Runs when editing ends. Values below 1 become 0, and values above the balance are capped
        /// at it. Setting MySlider.value raises onValueChanged, so OnMyFieldValueChange then
        /// recomputes MyField from the slider. For example, with a balance of 106, typing 50 sets
        /// the slider to 50/100 = 0.5.
        /// </summary>
        private void OnMyInputValueChange(string arg0)
        {
            try
            {
                float.Parse(MyField.text);
            }
            catch (Exception)
            {
                MyField.text = _myMoney.ToString("f2");
                MySlider.value = _myMoney / _myMoney;
                return;
            }
            float ss = float.Parse(MyField.text);
            if (ss < 1)
            {
                ss = 0;
            }
            if (ss > _myMoney)
            {
                ss = _myMoney;
            }
            if (ss <= 0)
                ss = 0;
            MyField.text = ss.ToString("f2");
            if (_myMoney > 0)
                MySlider.value = ss / (_myMoney - 6);
        }

        /// <summary>
        /// Puts the slider at its maximum and fills the field with the balance minus the 6 reserve,
        /// never below 0.
        /// </summary>
        private void OnMaxMoney(GameObject obj)
        {
            MySlider.value = 1;
            float ss = _myMoney - 6;
            if (ss < 0)
                ss = 0;
            MyField.text = ss.ToString("f2");
        }

        private void OnResetInput(GameObject obj)
        {
            MyField.text = "0";
            MySlider.value = 0;
        }

        /// <summary>
        /// 支付宝存款
        /// </summary>
        private void OnBtnCunKuan(GameObject obj)
        {
            // Resets the amount and lets SetTextState pick bind or change from the stored Alipay
            // number.
            _state = DuiHuanEnum.ZhiFuBao;
            MySlider.value = 0;
            MyField.text = "0";
            TextHelp.text = "提现五分钟内到账，提现前确认绑定的支付宝账号准确无误，提现收取提现金额2%的手续费。";
            SetTextState();
            TextTiShi1.SetActive(true);
            BgState2.SetActive(false);
            YueHuanZfb.GetComponent<Image>().color = _color32;
            YueHuanYhk.GetComponent<Image>().color = Color.white;
        }

        /// <summary>
        /// Bank-card counterpart of OnBtnCunKuan; it shows BgState2 and hides TextTiShi1 instead.
        /// </summary>
        private void OnBtnQuKuan(GameObject obj)
        {
            _state = DuiHuanEnum.YinHangKa;
            MySlider.value = 0;
            MyField.text = "0";
            TextHelp.text = "注册用户提现五分钟内到账，提现前确认绑定的银行卡账号准确无误，提现收取提现金额2%的手续费。";
            SetTextState();
            TextTiShi1.SetActive(false);
            BgState2.SetActive(true);
            YueHuanZfb.GetComponent<Image>().color = Color.white;
            YueHuanYhk.GetComponent<Image>().color = _color32;
        }

        /// <summary>
        /// Checks run in order: parse, channel selected, channel minimum, remaining balance.
        /// Example: with Money 100 and min 10, typing 95 is rejected because 100-95 = 5 &lt; 6,
        /// while 94 passes. The amount sent is cast to int, so 50.9 becomes 50.
        /// </summary>
        private void OnStartGameObject(GameObject obj)
        {
            if (!float.TryParse(inputAmount.text, out var amount))
            {
                UGUITool.ShowSingleMessage("无效的输入金额");
                return;
            }

            if (_lastChannel == null)
            {
                UGUITool.ShowSingleStaticMessage("未选择通道");
                return;
            }

            int min = _lastChannel.min;
            if (amount < min)
            {
                UGUITool.ShowSingleMessage($"提现最小金额不足{min}元");
                return;
            }
            if (CommonManager.Money - amount < 6)
            {
                UGUITool.ShowSingleMessage("提现后剩余金额不能少于6元");
                return;
            }

            YueHuanMananger.Instance.SendPhpTiXian((int) amount, _lastChannel.name, (isSuccess) =>
            {
                // The input is cleared whatever isSuccess reports.
                inputAmount.text = "";
            });
        }

        /// <summary>
        /// Each three-value group collapses to Bd* when no number is stored and to Gg* when one is,
        /// so the button text and the state handed to DuiHuanBdPanel agree.
        /// </summary>
        private void SetTextState()
        {
            switch (_state)
            {
                case DuiHuanEnum.ZhiFuBao:
                case DuiHuanEnum.GgZhiFuBao:
                case DuiHuanEnum.BdZhiFuBao:
                    string alipay = YueHuanMananger.Instance.BdZfbNumber;
                    TextState.text = string.IsNullOrEmpty(alipay) ? "绑定支付宝" : "更换支付宝";
                    InputZhangHao.text = YueHuanMananger.Instance.BdZfbNumber;
                    _state = string.IsNullOrEmpty(alipay) ? DuiHuanEnum.BdZhiFuBao : DuiHuanEnum.GgZhiFuBao;
                    break;
                case DuiHuanEnum.YinHangKa:
                case DuiHuanEnum.GgYinHangKa:
                case DuiHuanEnum.BdYinHangKa:
                    string yhk = YueHuanMananger.Instance.BdYhkNumber;
                    TextState.text = string.IsNullOrEmpty(yhk) ? "绑定银行卡" : "更换银行卡";
                    InputZhangHao.text = YueHuanMananger.Instance.BdYhkNumber;
                    _state = string.IsNullOrEmpty(yhk) ? DuiHuanEnum.BdYinHangKa : DuiHuanEnum.GgYinHangKa;
                    break;
            }
        }

        private void OnBtnState(GameObject obj)
        {
            // Binding needs a phone number; players without one are sent to registration instead.
            if (string.IsNullOrEmpty(CommonManager.UserData.phoneNo))
            {
                EldatoHallManager.Instance.JumpRegisteredPanel();
                return;
            }

            NuiManager.Instance.AddStaticPanel<DuiHuanBdPanel>().SetInit(_state);
        }

        private void OnDuiHuanJiLu(GameObject obj)
        {
            YueHuanMananger.Instance.OpenDuiHuanJiLu();
        }

        //初始化页面数据
        private void UpdateBindData()
        {
            
            // Runs on every ChaXunBd reply. Buttons are built only once, guarded by _isInited, so
            // later replies refresh labels without duplicating buttons.
            DxBdData data = YueHuanMananger.Instance.PhpDxBdData;
            if (data == null)
            {
                UGUITool.ShowSingleMessage("绑定数据为空");
                return;
            }
            txtAvailable.text = data.withdrawable_amount;
            txtRemain.text = data.remaining_bet_volume;
            TextNowMoney.text = $"{CommonManager.Money}";
            // Null on the first reply; afterwards this re-applies the cached channel object so the
            // bind fields reflect the refresh.
            if (_btnLastClicked)
            {
                OnBtnExchangeClicked(_lastChannel, _btnLastClicked);
            }

            if (!_isInited)
            {
                InitBtns();
                _isInited = true;
            }
            txtUsdtRate.text = data.usdt_rmb;
        }

        /// <summary>
        /// The first channel reuses the template itself, and later ones are cloned under the same
        /// parent, so button order follows the list. The icon is loaded from
        /// Common/Module/EldatoYueHuan/icon_&lt;name&gt;; when none is found, the template's icon
        /// stays. With an empty list no button is shown, but BtnStart still appears.
        /// </summary>
        private void InitBtns()
        {
            BtnStart.SetActive(true);
            string spritePath = "Common/Module/EldatoYueHuan";
            var list = YueHuanMananger.Instance.PhpDxBdData.channels;
            GameObject last = null;
            for (var i = 0; i < list.Count; i++)
            {
                var channel = list[i];
                GameObject newBtn;
                if (i == 0)
                {
                    newBtn = template;
                }
                else
                {
                    newBtn = Instantiate(template, template.transform.parent);
                }
                newBtn.SetActive(true);
                newBtn.name = channel.name;
                var sprite = ResourceManager.LoadABSprite(spritePath + "/icon_" + channel.name);
                if (sprite != null)
                {
                    newBtn.transform.Find("icon").GetComponent<Image>().sprite = sprite;
                }

                newBtn.transform.Find("title").GetComponent<Text>().text = channel.btnName;
                // channel and newBtn are declared inside the loop, so each listener captures its
                // own pair.
                newBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnBtnExchangeClicked(channel, newBtn);
                });
                if (i == 0)
                {
                    last = newBtn;
                    //初始化打码量
                    OnBtnExchangeClicked(channel, newBtn);
                }
            }
            //选中默认Btn
            if (last != null)
            {
                // Invoked on the first button once all buttons exist, after OnBtnExchangeClicked
                // has already selected its channel.
                last.GetComponent<UGUISelect>().OnImgClick(last);
            }
        }
        //cache
        GameObject _btnLastClicked;
        DxBdChannel _lastChannel;
        bool _isInited = false;
        /// <summary>
        /// Caches the button and channel used by submit, download and bind. Bank and Alipay fill
        /// the account field; other channels fill the address field, labelled with the uppercased
        /// title. A bind button appears only while channel.bind is empty. USDT shows the rate panel
        /// and hides the download link. The amount is cleared on every call, including refreshes
        /// from UpdateBindData.
        /// </summary>
        void OnBtnExchangeClicked(DxBdChannel channel, GameObject go)
        {
            _btnLastClicked = go;
            var name = channel.name;
            var title = channel.title.ToUpper();
            _lastChannel = channel;

            // true leads to inputAddress being shown and false to inputAccount, as the SetActive
            // calls below apply it.
            bool isShowAccount = true; //show账号， 否则address
            if (name == ExchangeType.s_bank || name == ExchangeType.s_alipay)
            {
                inputAccount.transform.parent.child(0).GetComponent<Text>().text =
                    name == ExchangeType.s_alipay ? "支付宝账号:" : "银行卡:";
                isShowAccount = false;
                btnBindAccount.SetActive(string.IsNullOrEmpty(channel.bind));
                inputAccount.text = channel.bind;
            }
            else
            {
                inputAddress.transform.parent.child(0).GetComponent<Text>().text = title + "地址:";
                txtDownload.text = "下载" + title + "?";
                btnBindAddress.SetActive(string.IsNullOrEmpty(channel.bind));
                inputAddress.text = channel.bind;
            }
            bool isUsdt = name == ExchangeType.s_usdt;
            usdtRatePanelGo.SetActive(isUsdt);
            txtDownload.transform.parent.gameObject.SetActive(!isUsdt);
            inputAccount.transform.parent.gameObject.SetActive(!isShowAccount);
            inputAddress.transform.parent.gameObject.SetActive(isShowAccount);
            //reset 
            inputAmount.text = "";
            GameDebug.Log("OnBtnExchangeClicked _currentExchange:" + _lastChannel.title);
        }

        /// <summary>
        /// Opens the selected channel's download link; it stops with a message when no channel has
        /// been chosen yet.
        /// </summary>
        void OnBtnDownloadClick(GameObject go)
        {
            var giturl = "";
            if (_lastChannel == null)
            {
                UGUITool.ShowSingleStaticMessage("当前通道为空");
                return;
            }

            if (_lastChannel != null)
            {
                giturl = _lastChannel.download;
            }
            GameDebug.Log($"OnBtnDownloadClick {_lastChannel} {giturl}");
            HelpUtils.OpenUrl(giturl);
        }

        /// <summary>
        /// Both bind buttons open the same yueHuanBind view with whichever channel was last
        /// selected.
        /// </summary>
        void OnBtnBindAccountClick(GameObject go)
        {
            yueHuanBind.Show(_lastChannel);
        }

        void OnBtnBindAddressClick(GameObject go)
        {
            yueHuanBind.Show(_lastChannel);
        }

        void OnInputAmountChanged(string val)
        {
        }
    }
}
