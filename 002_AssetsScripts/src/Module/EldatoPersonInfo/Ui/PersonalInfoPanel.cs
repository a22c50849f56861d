/*
 * Shows the logged-in player's profile: id, nickname, gold and safe-box amounts, level, VIP, head
 * and frame, masked phone number, bound Alipay and bank card, plus app and device info. OnInit
 * subscribes to four manager events and fills the view from CommonManager.UserData and
 * YueHuanMananger. OnStart wires the buttons and hides or disables some of them based on rename
 * count and the external-network flag. The event handlers ignore their payloads and re-read that
 * shared data. Most buttons hand off to manager singletons to open other panels or reload the
 * Login scene. Three quick taps on the system-info button reveal hidden id rows.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Loading.Mananger;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoYueHuan.Mananger;
using Assets.Scripts.Module.EldatoYueHuan.Ui;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using foundation;
using LuaFramework;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// 个人信息
/// </summary>
namespace Assets.Scripts.Module.EldatoPersonInfo.Ui
{
    public class PersonalInfoPanel : NBasePanel
    {
        public Text UserNameText;
        public Text UserIdText;
        public Image HeadImage;
        public Image HeadFrame;
        public Text GoldText;//金币数量
        public Slider ExpLeveSlider;
        public Text ExpLeveText;
        public Text ExpNumberText;
        public Text VipLeveText;
        public Button Btn_X;
        public Button CopyIdBtn;
        public Button EditorNameButton;
        public Button LoginOutButton;
        public Button SettingButton;
        public Button RegisteredButton;
        public Button ChangeHeadButton;
        public Button HeadButton;
        public Button VipButton;
        //手机
        public Text PhoneText;
        public Button PhoneBtn;
        //支付宝
        public Text AlipayText;
        public Button AlipayBindBtn;
        public Button AlipayChangeBtn;
        //银行卡
        public Text BankText;
        public Button BankBindBtn;
        public Button BankChangeBtn;
        //保险箱
        public Text SafeBoxText;

        //系统信息
        public Button btnSystemInfo;
        public Text txtVersion;
        public Text txtServiceId;
        public Text txtPromotionId;
        public Text txtDeviceId;

        protected override void OnStart()
        {

            Btn_X.onClick.AddListener(BtnXClick);
            CopyIdBtn.onClick.AddListener(CopyIdBtnClick);
            EditorNameButton.onClick.AddListener(EditorNameButtonClick);
            LoginOutButton.onClick.AddListener(LoginOutButtonClick);
            SettingButton.onClick.AddListener(SettingButtonClick);
            RegisteredButton.onClick.AddListener(RegisteredButtonClick);
            ChangeHeadButton.onClick.AddListener(ChangeHeadButtonClick);
            // Tapping the head image and tapping the change-head button open the same panel.
            HeadButton.onClick.AddListener(ChangeHeadButtonClick);
            // The phone button reuses the register handler, because binding a phone goes through
            // the registration flow.
            PhoneBtn.onClick.AddListener(RegisteredButtonClick);
            VipButton.onClick.AddListener(VipButtonClick);

            AlipayBindBtn.onClick.AddListener(BindAlipayButtonCLick);
            BankBindBtn.onClick.AddListener(BindBankButtonCLick);
            AlipayChangeBtn.onClick.AddListener(ChangeAlipayButtonCLick);
            BankChangeBtn.onClick.AddListener(ChangeBankButtonCLick);
            // The rename button is offered only while renameCount is zero or less; UpUserName
            // hides it again after a rename.
            if (CommonManager.UserData.renameCount > 0)
            {
                EditorNameButton.transform.setActive(false);
            }
            
            // When AppConst.GetExternalNetwork is true, registration is hidden and the VIP button
            // stays visible but cannot be clicked.
            if (AppConst.GetExternalNetwork)
            {
                RegisteredButton.gameObject.SetActive(false);
                VipButton.interactable = false;
            }
            ShowSystemInfo();
        }

        /// <summary>
        /// VIP按钮点击事件
        /// </summary>
        private void VipButtonClick()
        {
            AlwaySingle<EldatoHallManager>.Instance.GoToVipPanel();
        }




        protected override void OnInit()
        {
            // Each of the four listeners added here has a matching removeEventListener in OnRemove
            // with the same handler; keep new subscriptions paired the same way so no event
            // reaches a removed panel.
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("HeadAndFreamUpdata", UpdataHeadAndFream);
            // Registers the settings prefab path under LHDSettingPanel, which is the type that
            // SettingButtonClick later opens with AddStaticPanel.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("SetUserName", UpUserName);
            AlwaySingle<YueHuanMananger>.Instance.addEventListener("ChaXunBd", OnChaXunBd);
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("SetMoney", BackSetMoney);
            initPersonalInfo();
            BaseNDoTween.StartScaleAnimaton(null);
            setHeadAndFream();
        }

        /// <summary>
        /// Ignores the event payload and reads the new nick from the shared user data. It then
        /// hides the rename button, since the rename has been used.
        /// </summary>
        private void UpUserName(EventX obj)
        {
            UserNameText.text = CommonManager.UserData.nick;
            EditorNameButton.transform.setActive(false);
        }



        #region 初始化个人信息页面
        private void initPersonalInfo()
        {
            LoginRole role = CommonManager.UserData;
            UserIdText.text = role.roleId.ToString();
            UserNameText.text = role.nick;
            // Amounts are stored in thousandths. For example, gold 123456 becomes 123.456f and
            // prints as "123.46"; 500 prints as "0.50", because "#0.00" keeps one integer digit.
            GoldText.text = (role.gold / 1000f).ToString("#0.00");
            SafeBoxText.text = (role.bank / 1000f).ToString("#0.00");

            ExpLeveText.text = role.level.ToString();
            VipLeveText.text = role.vip.ToString();
            // Runs before the phone check below. It may hide the register button and shift the
            // logout and setting buttons.
            setRegisterButton();
            if (!string.IsNullOrEmpty(CommonManager.UserData.phoneNo))
            {
                setPhoneNum(CommonManager.UserData.phoneNo);
            }

            // A non-empty bound Alipay number is shown together with the change button; an empty
            // one shows only the bind button. OnChaXunBd repeats this logic, so keep the two
            // blocks in step.
            if (!string.IsNullOrEmpty(AlwaySingle<YueHuanMananger>.Instance.BdZfbNumber))
            {
                AlipayText.text = AlwaySingle<YueHuanMananger>.Instance.BdZfbNumber;
                AlipayChangeBtn.gameObject.SetActive(true);
                AlipayBindBtn.gameObject.SetActive(false);
            }
            else
            {
                AlipayChangeBtn.gameObject.SetActive(false);
                AlipayBindBtn.gameObject.SetActive(true);
            }

            // Same bound/unbound switch as above, applied to the bank card number.
            if (!string.IsNullOrEmpty(AlwaySingle<YueHuanMananger>.Instance.BdYhkNumber))
            {
                BankText.text = AlwaySingle<YueHuanMananger>.Instance.BdYhkNumber;
                BankChangeBtn.gameObject.SetActive(true);
                BankBindBtn.gameObject.SetActive(false);
            }
            else
            {
                BankChangeBtn.gameObject.SetActive(false);
                BankBindBtn.gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// Keeps the first three characters and everything from index 7 on, and puts four asterisks
        /// in between. For example, "13812345678" becomes "138****5678". The phone needs at least
        /// seven characters, or Substring throws ArgumentOutOfRangeException.
        /// </summary>
        private void setPhoneNum(string phone)
        {
            var secretPhone = phone.Substring(3, 4);
            PhoneText.text = phone.Substring(0, 3) + "****" + phone.Substring(3 + secretPhone.Length);
        }
        #endregion


        /// <summary>
        /// With a bound phone, the register button is hidden and the gap is closed: logout moves 40
        /// units right and setting moves 60 units left. The offsets are added to the current
        /// positions, so repeated calls add up.
        /// </summary>
        public void setRegisterButton()
        {
            if (!string.IsNullOrEmpty(CommonManager.UserData.phoneNo))
            {
                RegisteredButton.gameObject.SetActive(false);
                LoginOutButton.gameObject.transform.localPosition += new Vector3(40, 0, 0);
                SettingButton.gameObject.transform.localPosition += new Vector3(-60, 0, 0);
            }
        }

        /// <summary>
        /// 存储头像或者头像框发生改变事件
        /// </summary>
        /// <param name="x"></param>
        private void UpdataHeadAndFream(EventX x)
        {
            setHeadAndFream();
        }
        //设置头像和头像框
        private void setHeadAndFream()
        {
            // Sprite paths are built from the stored ids. For example, portrait 3 loads
            // "Common/Lobby/Image/Person/icon_3", and headFrame works the same way with the
            // "frame_" prefix.
            HeadImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + CommonManager.UserData.portrait);
            HeadFrame.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + CommonManager.UserData.headFrame);
        }

        protected override void OnRemove()
        {
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("HeadAndFreamUpdata", UpdataHeadAndFream);
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("SetUserName", UpUserName);
            AlwaySingle<YueHuanMananger>.Instance.removeEventListener("ChaXunBd", OnChaXunBd);
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("SetMoney", BackSetMoney);
        }
        private void CopyIdBtnClick()
        {
            // Copies CommonManager.UserId, not the roleId shown in UserIdText, and passes the text
            // for the success message.
            AlwaySingle<WeiXinMananger>.Instance.CopyToPhone(CommonManager.UserId.ToString(), "复制成功！！");
        }

        private void EditorNameButtonClick()
        {
            AlwaySingle<EldatoHallManager>.Instance.JumpRenamePanel();
        }

        private void ChangeHeadButtonClick()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChangeHeadImagePanel>(typeof(ChangeHeadImagePanel));
        }

        /// <summary>
        /// 退出按钮点击事件
        /// </summary>
        private void LoginOutButtonClick()
        {
            // The account-change flag is set before the Login scene load starts.
            AppConfig.isChangeAccount = true;
            AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.Login);
        }

        private void SettingButtonClick()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), 0, 0, 100);
        }

        /// <summary>
        /// 注册账户按钮点击事件
        /// </summary>
        private void RegisteredButtonClick()
        {
            AlwaySingle<EldatoHallManager>.Instance.JumpRegisteredPanel();
        }

        private void BtnXClick()
        {
            RemoveStaticPanel();
        }


        /// <summary>
        /// 绑定支付宝按钮
        /// </summary>
        private void BindAlipayButtonCLick()
        {
            // Binding requires a phone number; without one the player is sent to registration
            // instead. The change handlers below skip this check, because their buttons only
            // appear once a number is bound.
            if (string.IsNullOrEmpty(CommonManager.UserData.phoneNo))
            {
                AlwaySingle<EldatoHallManager>.Instance.JumpRegisteredPanel();
                return;
            }
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<DuiHuanBdPanel>(typeof(DuiHuanBdPanel)).SetInit(DuiHuanEnum.BdZhiFuBao);
        }
        /// <summary>
        /// 绑定银行卡按钮
        /// </summary>
        private void BindBankButtonCLick()
        {
            if (string.IsNullOrEmpty(CommonManager.UserData.phoneNo))
            {
                AlwaySingle<EldatoHallManager>.Instance.JumpRegisteredPanel();
                return;
            }
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<DuiHuanBdPanel>(typeof(DuiHuanBdPanel)).SetInit(DuiHuanEnum.BdYinHangKa);
        }
        ///修改支付宝账号
        private void ChangeAlipayButtonCLick()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<DuiHuanBdPanel>(typeof(DuiHuanBdPanel)).SetInit(DuiHuanEnum.GgZhiFuBao);
        }
        //修改银行卡
        private void ChangeBankButtonCLick()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<DuiHuanBdPanel>(typeof(DuiHuanBdPanel)).SetInit(DuiHuanEnum.GgYinHangKa);
        }


        /// <summary>
        /// 设置数量
        /// </summary>
        /// <param name="obj"></param>
        private void BackSetMoney(EventX obj)
        {
            LoginRole role = CommonManager.UserData;
            GoldText.text = (role.gold / 1000f).ToString("#0.00");
            SafeBoxText.text = (role.bank / 1000f).ToString("#0.00");
        }


        /// <summary>
        /// 获取绑定值
        /// </summary>
        /// <param name="obj"></param>
        private void OnChaXunBd(EventX obj)
        {
            if (!string.IsNullOrEmpty(AlwaySingle<YueHuanMananger>.Instance.BdZfbNumber))
            {
                AlipayText.text = AlwaySingle<YueHuanMananger>.Instance.BdZfbNumber;
                AlipayChangeBtn.gameObject.SetActive(true);
                AlipayBindBtn.gameObject.SetActive(false);
            }
            else
            {
                AlipayChangeBtn.gameObject.SetActive(false);
                AlipayBindBtn.gameObject.SetActive(true);
            }

            if (!string.IsNullOrEmpty(AlwaySingle<YueHuanMananger>.Instance.BdYhkNumber))
            {
                BankText.text = AlwaySingle<YueHuanMananger>.Instance.BdYhkNumber;
                BankChangeBtn.gameObject.SetActive(true);
                BankBindBtn.gameObject.SetActive(false);
            }
            else
            {
                BankChangeBtn.gameObject.SetActive(false);
                BankBindBtn.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 显示系统信息
        /// </summary>
        void ShowSystemInfo()
        {
            // Each info text is optional; the Unity object check skips any field that is
            // unassigned in the inspector.
            if (txtVersion)
                txtVersion.text = Application.version;

            if (txtServiceId)
                txtServiceId.text = AppConfig.ServerId.ToString();

            if (txtDeviceId)
                txtDeviceId.text = AlwaySingle<WeiXinMananger>.Instance.GetDeviceId();

            if (txtPromotionId)
                txtPromotionId.text = HelpUtils.GetPromotionId().ToString();
            // Clearing the listeners first means repeated calls leave exactly one click handler on
            // the button.
            btnSystemInfo.onClick.RemoveAllListeners();
            btnSystemInfo.onClick.AddListener(OnBtnSystemInfoClick);
        }

        /// <summary>
        /// 点击时间限制(秒)
        /// </summary>
        private float timeLimit = 1f;
        private int clickCount = 0;
        private Coroutine clickCoroutine;
        /// <summary>
        /// 点击系统信息按钮
        /// </summary>
        void OnBtnSystemInfoClick()
        {
            ++clickCount;
            GameDebug.Log(string.Format("OnBtnSystemInfoClick... ClickCount: {0}", clickCount));
            if (clickCount >= 3)
            {
                clickCount = 0;
                // The rows are shown by activating each text's parent object, so the label and its
                // value appear together.
                txtServiceId?.transform.parent.gameObject.SetActive(true);
                txtDeviceId?.transform.parent.gameObject.SetActive(true);
                txtPromotionId?.transform.parent.gameObject.SetActive(true);
                if (clickCoroutine != null)
                {
                    StopCoroutine(clickCoroutine);
                    clickCoroutine = null;
                }
            }
            else if (clickCoroutine == null)
            {
                clickCoroutine = StartCoroutine(ClickTimer());
            }
        }

        /// <summary>
        /// When the window ends, the count returns to zero and the handle is cleared, so the next
        /// tap starts a new window.
        /// </summary>
        IEnumerator ClickTimer()
        {
            yield return new WaitForSeconds(timeLimit);
            clickCount = 0;
            clickCoroutine = null;
        }
    }

}
