/*
 * Runs the login screen. A one-tap login button plays a click sound and calls
 * LoginManager.FastLogin. A switch-account button opens the change-account panel and is labelled
 * with the selected user id, or with the device id when there is none. An IP settings object stays
 * hidden until LoginManager dispatches "HouMenn". The listener added in OnStart is removed in
 * OnRemove, so the two must stay paired or a handler would remain on a removed panel.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Login.Mananger;
using foundation;
using Assets.Loader.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Login.Ui
{
    /// <summary>
    /// 登录面板
    /// </summary>
    public class LoginPanel : NBasePanel
    {
        
        public GameObject fastLoginButton; //一键登录
        public GameObject ChangeAccount; //切换账号
        public Text BanBenHaoText; //版本号
        public GameObject IpSet;//ip设置面板

        protected override void OnAwake()
        {
            
        }

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(fastLoginButton).onClick += OnfastLoginButton;
            AlwaySingle<LoginManager>.Instance.addEventListener("HouMenn", HouMen);
            // AppConfig.isChangeAccount decides whether the switch-account button is shown, but
            // its label and click handler are set either way.
            ChangeAccount.SetActive(AppConfig.isChangeAccount);
            
            // When there is no selected user data, the label falls back to the device id.
            if (AlwaySingle<LoginManager>.Instance.selectUserdate != null)
            {
                ChangeAccount.GetComponentInChildren<Text>().text = AlwaySingle<LoginManager>.Instance.selectUserdate.userid;
            }
            else
            {
                ChangeAccount.GetComponentInChildren<Text>().text = AppConfig.device;
            }
            ChangeAccount.GetComponentInChildren<Button>().onClick.AddListener(OnChangeAccount);
            // Hidden on start; only the "HouMenn" event shows it.
            IpSet.gameObject.SetActive(false);


        }

        protected override void OnInit()
        {
            BanBenHaoText.text = "";
            //防止在登录界面没有数据的时候弹出锁屏
            BaseNMaskCollider.IsColor = false;
            
        }

        protected override void OnRemove()
        {
            AlwaySingle<LoginManager>.Instance.removeEventListener("HouMenn",HouMen);
        }

        private void HouMen(EventX obj)
        {
            IpSet.gameObject.SetActive(true);
        }
        
        /// <summary>
        /// 标准登录
        /// </summary>
        /// <param name="obj"></param>
        void OnfastLoginButton(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<LoginManager>.Instance.FastLogin();

        }
        public void AccountLogin(GameObject obj)
        {
            AlwaySingle<LoginManager>.Instance.LoginGameByUserNameAndPassword(213.ToString(), "123456", true);
        }

        private void OnChangeAccount()
        {
           AlwaySingle<LoginManager>.Instance.JumpChangeAccountPanel();
            
        }

       
        
    }
}
