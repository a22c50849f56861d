/*
 * Panel that serves both account registration and password reset on one shared form: phone number,
 * SMS verification code, password and repeated password. ChangeToRePassword decides which title
 * and submit button are visible. Both submit handlers run the same checks in the same order and
 * then pass the fields to EldatoHallManager. The code button requests an SMS through HttpManager
 * and locks itself for 60 seconds through the Timer coroutine. Closing also removes an open
 * ZhuCePanel.
 */
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Ui;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Tools;
using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using Assets.Scripts.Core;

namespace Assets.Scripts.Module.EldatoPersonInfo.Ui
{
    public class RegisterAccountPanel : NBasePanel
    {
        #region 控件
        /** 关闭按钮 */
        public Button Btn_X;
        /** 手机号输入框 */
        public InputField PhoneNoText;
        /** 验证码输入框 */
        public InputField VerificationCodeText;
        /** 验证码按钮 */
        public Button VerificationCodeButton;
        /** 密码输入框 */
        public InputField PasswordText;
        /** 再次输入密码输入框 */
        public InputField PasswordAgainText;
        /** 获取验证码图片 */
        public Image Verificationtitle;
        /** 获取验证码字段 */
        public Text Verificationtext;
        /** 注册按钮 */
        public Button RegisterButton;
        /** 注册标题 */
        public GameObject title1;
        /// 重置密码标题
        public GameObject title2;
        /** 重置密码按钮 */
        public Button RePasswordButton;
        #endregion

        #region 生命周期函数
        /// <summary>
        /// 开始
        /// </summary>
        protected override void OnStart()
        {
            //关闭按钮
            Btn_X.onClick.AddListener(BtnXClick);
            // 验证码获取按钮
            VerificationCodeButton.onClick.AddListener(VerificationCodeButtonClick);
            //注册按钮
            RegisterButton.onClick.AddListener(RegisterButtonClick);
            // Both submit buttons are wired here; which one the user can reach depends on
            // ChangeToRePassword.
            RePasswordButton.onClick.AddListener(RePasswordButtonClick);
        }


        /// <summary>
        /// Switches the form between modes: true shows the reset title and reset button, false
        /// shows the register title and register button. The input fields are shared, so values
        /// typed in one mode remain in the other.
        /// </summary>
        public void ChangeToRePassword(bool isRepassword)
        {
            title1.transform.setActive(!isRepassword);
            title2.transform.setActive(isRepassword);
            RePasswordButton.transform.setActive(isRepassword);
            RegisterButton.transform.setActive(!isRepassword);
        }
        #endregion

        #region 按钮回调函数
        private void RePasswordButtonClick()
        {
            //验证手机号格式是否正确
            if (!validationPhone(
                ) || string.IsNullOrEmpty(PhoneNoText.text))
            {
                // validationPhone has already cleared the field and shown its own message, so this
                // returns silently; an empty number also fails its 11-digit pattern.
                return;
            }

            // 验证码为空
            if (string.IsNullOrEmpty(VerificationCodeText.text))
            {
                UGUITool.ShowSingleMessage("请输入验证码！", null);
                return;
            }

            // 密码
            if (string.IsNullOrEmpty(PasswordText.text))
            {
                UGUITool.ShowSingleMessage("请输入密码！", null);
                return;
            }

            // 再次密码
            if (PasswordAgainText.text != PasswordText.text)
            {
                // This is an exact string comparison, so "abc" and "abc " count as different and
                // show the mismatch message.
                UGUITool.ShowSingleMessage("两次输入的密码不一致", null);
                return;
            }

            // The close handler is passed as the callback, so when the manager invokes it this
            // panel and any open ZhuCePanel are removed.
            AlwaySingle<EldatoHallManager>.Instance.RePassword(
                PhoneNoText.text,
                VerificationCodeText.text,
                PasswordText.text, () => { BtnXClick(); });

        }

        /// <summary>
        /// 初始化系统
        /// </summary>
        protected override void OnInit()
        {
            // Plays the scale-in animation when the panel opens.
            BaseNDoTween.StartScaleAnimaton();
        }

        protected override void OnRemove()
        {

        }
        /// <summary>
        /// 注册按钮
        /// </summary>
        private void RegisterButtonClick()
        {
            //验证手机号格式是否正确
            if (!validationPhone(
                ) || string.IsNullOrEmpty(PhoneNoText.text))
            {
                return;
            }

            // 验证码为空
            if (string.IsNullOrEmpty(VerificationCodeText.text))
            {
                UGUITool.ShowSingleMessage("请输入验证码！", null);
                return;
            }

            // 密码
            if (string.IsNullOrEmpty(PasswordText.text))
            {
                UGUITool.ShowSingleMessage("请输入密码！", null);
                return;
            }

            // 再次密码
            if (PasswordAgainText.text != PasswordText.text)
            {
                UGUITool.ShowSingleMessage("两次输入的密码不一致", null);
                return;
            }

            // Same checks as the reset path, but no completion callback is handed to the manager
            // here.
            AlwaySingle<EldatoHallManager>.Instance.RegisterAccount(
                PhoneNoText.text,
                VerificationCodeText.text,
                PasswordText.text);
        }


        /// <summary>
        /// 验证码获取
        /// </summary>
        private void VerificationCodeButtonClick()
        {
            //验证手机号格式是否正确
            if (validationPhone())
            {
                // The phone number must pass the 11-digit check first. The response JSON is mapped
                // to HttpResponseBase, and its msg is shown to the user as it is.
                AlwaySingle<HttpManager>.Instance.GetVerificationCode(PhoneNoText.text, (string response) =>
                 {
                     GameDebug.Log("GetVerificationCode response: " + response);
                     var httpResponse = JsonMapper.ToObject<HttpResponseBase>(response);
                     UGUITool.ShowMessageLog(httpResponse.msg);
                 }, null);
                //开始计时60s重新获取验证码
                TimeCountdown();
            }
        }
        #endregion

        /// <summary>
        /// 验证获取按钮60s计时
        /// </summary>
        private void TimeCountdown()
        {
            // Started right after the request is sent, without waiting for the response.
            StartCoroutine(Timer(60f));
        }

        /// <summary>
        /// 大于0隐藏获取验证码字段开始60s 小于0显示获取验证码字段可点击
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public IEnumerator Timer(float time)
        {
            // Swaps the label image for the countdown text and disables the button, so a second
            // code cannot be requested while the countdown runs.
            Verificationtitle.gameObject.SetActive(false);
            Verificationtext.gameObject.SetActive(true);
            VerificationCodeButton.interactable = false;

            while (time > 0)
            {
                // Each pass waits one second and then shows the decremented value. Starting at 60,
                // the text reads 59s, 58s ... 0s, so the lock lasts about 60 seconds.
                yield return new WaitForSeconds(1);

                //按钮文字改变
                Verificationtext.text = (--time).ToString()+"s";
            }
            // Restores the original label and re-enables the button.
            Verificationtitle.gameObject.SetActive(true);
            Verificationtext.gameObject.SetActive(false);
            VerificationCodeButton.interactable = true;
            // 按钮恢复为原本的样式以及功能（是否可执行点击函数）
        }

        /// <summary>
        /// 验证手机号
        /// </summary>
        /// <returns></returns>
        private bool validationPhone()
        {
            // The number must be exactly 11 digits and nothing else: 12345678901 passes, while a
            // 10-digit number, spaces or a leading + fail.
            Regex regex = new Regex(@"^\d{11}$");
            if (!regex.IsMatch(PhoneNoText.text))
            {
                // On failure the field is cleared, so the user must retype the whole number.
                PhoneNoText.text = "";
                UGUITool.ShowSingleMessage("手机号格式不对，请重新输入！", null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void BtnXClick()
        {
            // Removes this panel first, then looks up ZhuCePanel through NuiManager and removes it
            // as well when it is open, so closing here leaves neither panel on screen.
            RemoveStaticPanel();
            ZhuCePanel zhucePanel = AlwaySingle<NuiManager>.Instance.GetStaticPanel<ZhuCePanel>(typeof(ZhuCePanel));
            if (zhucePanel != null)
            {            
                zhucePanel.RemoveStaticPanel();
            }
        }
    }
}
