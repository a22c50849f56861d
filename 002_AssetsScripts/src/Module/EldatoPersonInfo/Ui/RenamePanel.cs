/*
 * Panel for changing the nickname: the submit handler checks the entered name and, when it passes,
 * sends it through EldatoHallManager.SendReName; the close button removes the panel.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Tools;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoPersonInfo.Ui
{
    public class RenamePanel : NBasePanel
    {
        #region 控件
        /** 关闭按钮 */
        public Button Btn_X;
        /// 新昵称输入框
        public InputField nameInputField;

        public Button submitButton;
        #endregion


        protected override void OnInit()
        {
            //关闭按钮
            Btn_X.onClick.AddListener(BtnXClick);

            submitButton.onClick.AddListener(SubmitButtonClick);
        }

        void SubmitButtonClick()
        {
            string nickname = nameInputField.text;
            // The limit counts UTF-8 bytes, not characters: 18 ASCII letters pass, while Chinese
            // characters take 3 bytes each, so 6 pass and 7 (21 bytes) are rejected.
            if (string.IsNullOrEmpty(nickname))
            {
                // 无昵称
                UGUITool.ShowSingleMessage("请输入昵称");
            }
            else if (System.Text.Encoding.UTF8.GetBytes(nickname).Length > 18)
            {
                // 昵称长度超过18字节
                UGUITool.ShowSingleMessage("昵称长度超出规定长!,请重新输入");
                // Only an overlong name clears the field; an empty one just shows the prompt.
                nameInputField.text = "";
            }
            else
            {
                // 请求重命名
                AlwaySingle<EldatoHallManager>.Instance.SendReName(nickname);

            }
        }


        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {

        }

        #region 按钮回调函数

        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void BtnXClick()
        {
            RemoveStaticPanel();
        }
        #endregion
    }

}
