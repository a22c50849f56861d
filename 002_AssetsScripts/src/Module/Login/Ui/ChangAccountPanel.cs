/*
 * Drives the account-switch panel. Each AccountItem shows one saved account (AccountItemData) in
 * the panel's scroll view. Clicking an item or its delete buttons calls LoginManager, which holds
 * the account list and the current selection, and then the view is rebuilt from
 * LoginManager.UserListData. ChangeAccountPanel wires four buttons: one closes the panel, one
 * opens phone login, one opens the reset-password panel, and one starts a login with the device
 * id. Items reach the panel only through LoginManager.changeAccountPanel.accountView, so that
 * reference must point at the open panel.
 */
using System;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Login.Mananger;
using Assets.Scripts.Module.Recharge.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Loader.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Login.Ui
{
    /// <summary>
    /// Plain data for one saved account; AccountItem reads isSelect both to highlight the row and
    /// to decide whether a delete must pick a new selection.
    /// </summary>
    public class AccountItemData
    {
        public int num; //账号顺序
        public string dviceString; //设备id
        public string userid; //用户id
        public string PhoneNumber; //电话号码
        public string password; //密码
        public bool isSelect; //是否选择
        public string IDFA; //IDFA

        public override string ToString()
        {
            return string.Format("num:{0}, device:{1}, userid:{2}, phone:{3}, password:{4}",num,dviceString,userid,PhoneNumber,password);
        }
    }

    public class AccountItem : ViewItem
    {
        public Text account; //账号
        public GameObject[] btnX; //关闭

        private AccountItemData item;

        public override void OnReceived(bool isMine)
        {
             
        }

        /// <summary>
        /// The label and every close button get handlers, so each entry in btnX triggers the same
        /// delete action.
        /// </summary>
        protected override void OnInit()
        {
            UGUIEventTriggerListener.Get(account.gameObject).onClick += OnSelectAccount; //选择账号
            for (int i = 0; i < btnX.Length; i++)
            {
                UGUIEventTriggerListener.Get(btnX[i]).onClick += OnBtnX; //删除账号

            }
        }

        protected override void OnRemove()
        {
            
        }

        protected override void OnStart()
        {
        }

        /// <summary>
        /// Called with each list entry when the view refreshes; data must be an AccountItemData or
        /// the cast throws InvalidCastException.
        /// </summary>
        protected override void RefreshChildData(object data)
        {
            item = (AccountItemData) data;
            // A phone number is shown only when it has at least two characters; for example "" or
            // "1" falls back to the user id.
            if (!string.IsNullOrEmpty(item.PhoneNumber) && item.PhoneNumber.Length > 1)
            {
                account.text = item.PhoneNumber;

            }
            else
            {
                account.text = item.userid;

            }
            // For the selected account the second child is switched on as the highlight and the
            // label text turns white.
            if (item.isSelect == true)
            {
                //选中
                transform.GetChild(1).setActive(true);
                account.color = Color.white;
            }
        }

        /// <summary>
        /// 删除账号
        /// </summary>
        /// <param name="button"></param>
        private void OnBtnX(GameObject button)
        {
            // Deletion is refused when fewer than two accounts are listed, so the list keeps at
            // least one entry.
            if (AlwaySingle<LoginManager>.Instance.UserListData.Count < 2)
            {
                UGUITool.ShowSingleMessage("请保留至少一个账号!");
                return;
            }
            UGUITool.ShowDoubleMessage("确认将" + account.text + "从列表清除？请您牢记您的账号密码，清除后才可再次登录哦~",
                () =>
                {
                    AlwaySingle<LoginManager>.Instance.DeleteUserAccount(item.userid);
                    // If the removed account was the selected one, the first list entry, read
                    // after the delete call, becomes the new selection.
                    if (item.isSelect)
                    {
                        AlwaySingle<LoginManager>.Instance.SelectUserAccount(AlwaySingle<LoginManager>.Instance
                            .UserListData[0].userid);
                    }
                    // The whole view is rebuilt from the updated list before this item's own
                    // GameObject is destroyed.
                    AlwaySingle<LoginManager>.Instance.changeAccountPanel.accountView.RefreshPrefabs(AlwaySingle<LoginManager>.Instance.UserListData,false);
                    Destroy(this.gameObject);

                }, null, 0, false);

        }

        /// <summary>
        /// 选择账号
        /// </summary>
        /// <param name="button"></param>
        private void OnSelectAccount(GameObject button)
        {
            // Clicking the already selected account does nothing; otherwise the selection changes
            // and the view is rebuilt so the highlight follows it.
            if (item.isSelect == false)
            {
                AlwaySingle<LoginManager>.Instance.SelectUserAccount(item.userid);
                if (AlwaySingle<LoginManager>.Instance.changeAccountPanel != null)
                {
                    AlwaySingle<LoginManager>.Instance.changeAccountPanel.accountView.RefreshPrefabs(AlwaySingle<LoginManager>.Instance.UserListData, false);

                }
                else
                {
                    Debug.Log("面板不存在！！！！！");
                }
            }

        }
    }

    /// <summary>
    /// 切换账号面板
    /// </summary>
    public class ChangeAccountPanel : NBasePanel
    {
         
        public GameObject resetPasswordBtn; //重设密码
        public GameObject loginOtherBtn; //使用其他账号登录
        public BaseScrollView accountView; //账号内容
        public GameObject LoginBtn; //登录按钮
        public GameObject btnX;  //关闭

        protected override void OnInit()
        {
            UGUIEventTriggerListener.Get(btnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(resetPasswordBtn).onClick += OnBtnResetPassword;
            UGUIEventTriggerListener.Get(loginOtherBtn).onClick += OnBtnLoginOtherBtn;
            UGUIEventTriggerListener.Get(LoginBtn).onClick += OnBtnLoginBtn;
        }

        private void OnBtnLoginBtn(GameObject obj)
        {
            
            // Starts the login through LoginManager, passing AppConfig.device as the argument.
            AlwaySingle<LoginManager>.Instance.CCSDKSequest(AppConfig.device);
        }

        private void OnBtnLoginOtherBtn(GameObject obj)
        {
            AlwaySingle<LoginManager>.Instance.OpenLoginByPhone();
        }
        private void OnBtnResetPassword(GameObject obj)
        {
            AlwaySingle<EldatoHallManager>.Instance.JumpRePasswordPanel();
        }

        protected override void OnRemove()
        {


        }

        protected override void OnStart()
        {


        }

        /// <summary>
        /// Closes this panel by removing it as a static panel.
        /// </summary>
        private void OnBtnX(GameObject button)
        {
            RemoveStaticPanel(null);
        }

    }
}
