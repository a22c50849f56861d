/*
 * A panel that shows a contact ID held by WeiXinMananger and lets the user copy it. On init it
 * plays a top-down entry tween and fills the text field with WeiXinKeFu. The copy button plays a
 * click and passes that text to CopyToPhone, and the close button plays a click and removes the
 * panel.
 */
using DG.Tweening;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.Tween;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Module.ZhaoDaiLi.Ui
{
    public class ZhaoDaiLiPanel : NBasePanel
    {

        #region 复写方法

        public Text WeiXinId ;//微信号
        public GameObject CopyBtn; 
        public GameObject BtnX;


        protected override void  OnStart( )
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(CopyBtn).onClick += CopyBtnClick;
        }

        protected override void OnInit()
        {
         BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown);
		 WeiXinId.text = AlwaySingle<WeiXinMananger>.Instance.WeiXinKeFu; //从微信模块中去微信号
        }

        protected override void OnRemove()
        {
        }
        #endregion

//复制微信号 按钮回调
        private void CopyBtnClick(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // This copies the text currently displayed, which is the value OnInit loaded.
            AlwaySingle<WeiXinMananger>.Instance.CopyToPhone(WeiXinId.text,"复制成功！！");//调用微信对象中的方法进行复制
			UGUITool.ShowMessageLog ("复制成功", false);
        }


		
        //退出界面
        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
		    RemoveStaticPanel();
        }
    }
}
