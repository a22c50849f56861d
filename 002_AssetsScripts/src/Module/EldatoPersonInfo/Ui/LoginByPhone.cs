/*
 * Phone login panel: it checks that the number is exactly 11 digits and that a password is
 * entered, then passes both to LoginManager's username-and-password login. The close button only
 * removes the panel.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Login.Mananger;
using Assets.Scripts.Module.Tool;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Module.EldatoPersonInfo.Ui
{
    public class LoginByPhone : NBasePanel
    {
        public Button Btn_X;
        public InputField PhoneNoText;
        public InputField PasswordText;
        public Button LoginButton;

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {
            // 关闭页面
            Btn_X.onClick.AddListener(() => BtnXClick());
            // 登录
            LoginButton.onClick.AddListener(LoginButtonClick);
        }

        private void LoginButtonClick()
        {
            // On failure validationPhone has already cleared the field and shown its message, so
            // this returns silently.
            if (!validationPhone() || string.IsNullOrEmpty(PhoneNoText.text)) return;
            if (string.IsNullOrEmpty(PasswordText.text))
            {
                UGUITool.ShowSingleMessage("请输入密码！");
                return;
            }
            // 开始访问接口
            // 账号密码登陆
            LoginManager.Instance.LoginGameByUserNameAndPassword(PhoneNoText.text, PasswordText.text, true);
        }
        private bool validationPhone()
        {
            // Pattern example: "13800000000" matches, while a 10-digit string or one with spaces
            // or a leading "+" fails. In .NET, \d also accepts non-ASCII decimal digits.
            Regex rx = new Regex(@"^\d{11}$");
            if (rx.IsMatch(PhoneNoText.text))
            {
                return true;
            }
            // The bad number is wiped so the user retypes it from scratch.
            PhoneNoText.text = "";
            UGUITool.ShowSingleMessage("手机号格式不对，请重新输入！");
            return false;
        }
        /// <summary>
        /// 关闭页面
        /// </summary>
        private void BtnXClick()
        {
            RemoveStaticPanel();
        }
    }
}
