/*
 * Collects a name and an ID number for real-name verification, checks them locally, and reacts to
 * the MSG_GR_RealName reply. The reply listener is added in OnStart through EventManager. A
 * submission that passes the checks shows a waiting indicator, which RealNameBack stops when the
 * reply event fires. Two static helpers mask strings with asterisks for display.
 */
namespace Assets.Scripts.Module.Smrz.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.foundation;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Module.Common.Ui.Tween;
    using Assets.Scripts.Module.Hall.Manager;
    using Assets.Scripts.Module.Tool;
    using Assets.Scripts.Tool;
    using foundation;
    using System;
    using System.Text.RegularExpressions;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class SmrzPanel : NBasePanel
    {
        public GameObject BtnX;
        public GameObject SubmitButton;
        public InputField RealName;
        public InputField IDNumber;
        public Text titleLabel;
        public Text ZuanShiStat;
        public CommonColorTxt _CommonColorTxt;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(this.BtnX).onClick += delegate (GameObject o) {
                this.OnBtnX(o);
            };
            this.SubmitButton.GetComponent<Button>().onClick.AddListener(new UnityAction(this.SubmitButtonClick));
            AlwaySingle<EventManager>.Instance.AddVoEventListener<MSG_GR_RealName>(new Action<EventX>(this.RealNameBack), 0);
            this.RefreshCertificationState();
        }

        /// <summary>
        /// Every result first stops the waiting indicator. Results 0 and 1 show a message and
        /// return. Result 2 shows a message, refreshes the state and turns on the hall's real-name
        /// icon. Result 3 shows a message. Other codes do nothing more.
        /// </summary>
        private void RealNameBack(EventX x)
        {
            MSG_GR_RealName name = (MSG_GR_RealName) x.mData;
            UGUITool.StopWaiting(0);
            switch (name.result)
            {
                case 0:
                    UGUITool.ShowSingleMessage("身份证号码已经认证...", null);
                    return;

                case 1:
                    UGUITool.ShowSingleMessage("认证失败...", null);
                    return;

                case 2:
                    UGUITool.ShowSingleMessage("认证成功...", null);
                    this.RefreshCertificationState();
                    AlwaySingle<HallLeftUpManager>.Instance.setSmrzIcon(true);
                    break;

                case 3:
                    UGUITool.ShowSingleMessage("有没搞错，这么牛b的BUG都被你找到了..", null);
                    break;

                default:
                    break;
            }
        }

        public void RefreshCertificationState()
        {
        }

        /// <summary>
        /// Masks every character except the last. Traces: "" gives "", "a" gives "*", "ab" gives
        /// "*a" (it keeps the first character, not the last), "abc" gives "**c". A null input
        /// throws at Input.Length.
        /// </summary>
        public static string GetNamexxxString(string Input)
        {
            string str = "";
            int length = Input.Length;
            switch (length)
            {
                case 1:
                    str = "*";
                    break;

                case 2:
                    str = "*" + Input[0].ToString();
                    break;

                case 0:
                    str = "";
                    break;

                default:
                    for (int i = 0; i < (Input.Length - 1); i++)
                    {
                        str = str + "*";
                    }
                    str = str + Input.Substring(Input.Length - 1, 1);
                    break;
            }
            return str;
        }

        /// <summary>
        /// Keeps the first and last characters and stars the middle. Traces: "a" gives "*", "ab"
        /// gives "a*", "abc" gives "a*c", "abcd" gives "a**d". A null input throws at Input.Length.
        /// </summary>
        public static string GetxxxString(string Input)
        {
            string str = "";
            int length = Input.Length;
            switch (length)
            {
                case 1:
                    str = "*";
                    return str;

                case 2:
                    str = Input[0].ToString() + "*";
                    return str;

                case 0:
                    str = "";
                    return str;
            }
            str = Input.Substring(0, 1);
            for (int i = 0; i < (Input.Length - 2); i++)
            {
                str = str + "*";
            }
            str = str + Input.Substring(Input.Length - 1, 1);
            return str;
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartScaleAnimaton(null, false);
        }

        protected override void OnRemove()
        {
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: empty fields, then a name with no
        /// run of 2 to 4 characters from the CJK range, then a name longer than 8 characters, then
        /// the ID pattern. The name regex is unanchored, so one matching run anywhere in the text
        /// passes.
        /// </summary>
        private void SubmitButtonClick()
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            if ((this.RealName.text.Length == 0) || (this.IDNumber.text.Length == 0))
            {
                UGUITool.ShowSingleMessage("名字或身份证号不能为空", null);
            }
            else if (!Regex.IsMatch(this.RealName.text, "[一-龥]{2,4}"))
            {
                UGUITool.ShowSingleMessage("请输入正确的姓名和身份证号码!", null);
            }
            else if (this.RealName.text.Length > 8)
            {
                UGUITool.ShowSingleMessage("请输入真实姓名!", null);
            }
            else if (!this.ConfirmNameAndIDNumber(this.IDNumber.text))
            {
                UGUITool.ShowSingleMessage("身份证输入不合法", null);
            }
            else
            {
                UGUITool.ShowWaiting(2, 0, false);
            }
        }

        private bool ConfirmNameAndIDNumber(string number)
        {
            // Accepts an 18-character ID made of a first digit 1 to 9 and five more digits, a year
            // starting 18, 19, 2x or 3x, a month 01 to 12, a day, three digits and a final digit
            // or X/x. It also accepts a 15-digit form with a two-digit year. The day part allows
            // 01 to 29 plus 10, 20, 30 and 31, so 31 passes in any month.
            string pattern = @"(^[1-9]\d{5}(18|19|([23]\d))\d{2}((0[1-9])|(10|11|12))(([0-2][1-9])|10|20|30|31)\d{3}[0-9Xx]$)|(^[1-9]\d{5}\d{2}((0[1-9])|(10|11|12))(([0-2][1-9])|10|20|30|31)\d{2}$)";
            return Regex.IsMatch(number, pattern);
        }

        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            base.RemoveStaticPanel(null, 0);
        }
    }
}
