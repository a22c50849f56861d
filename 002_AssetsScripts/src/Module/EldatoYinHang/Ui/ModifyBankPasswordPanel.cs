/*
 * Clears and shows two password fields. Sure rejects an empty field locally; otherwise it sends
 * the old and new password through HttpManager, shows the reply's msg, and closes only when the
 * code is 200.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoYinHang.Ui
{
    /// <summary>
    /// Sub-panel of YinHangPanel that changes the safe-box password (/api/transfer/set_bank).
    /// </summary>
    public class ModifyBankPasswordPanel : MonoBehaviour
    {
        public InputField InputOldPassword;
        public InputField InputNewPassword;
        public GameObject BtnSure;
        public GameObject BtnX;

        private void Awake()
        {
            // Bound in Awake, which runs once per object, so showing the panel again does not add
            // the handlers a second time.
            UGUIEventTriggerListener.Get(BtnSure).onClick += OnBtnSure;
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }

        public void Show()
        {
            InputOldPassword.text = "";
            InputNewPassword.text = "";
            gameObject.SetActive(true);
        }

        private void OnBtnSure(GameObject obj)
        {
            if (string.IsNullOrEmpty(InputOldPassword.text) || string.IsNullOrEmpty(InputNewPassword.text))
            {
                UGUITool.ShowSingleMessage("密码不能为空");
                return;
            }
            AlwaySingle<HttpManager>.Instance.SetBankPassword(InputOldPassword.text, InputNewPassword.text, response =>
            {
                // The server message is shown whatever the code, and any code other than 200
                // leaves the panel open with the typed values so the user can retry.
                UGUITool.ShowSingleMessage(response.msg);
                if (response.code == 200)
                {
                    gameObject.SetActive(false);
                }
            });
        }

        private void OnBtnX(GameObject obj)
        {
            gameObject.SetActive(false);
        }
    }
}
