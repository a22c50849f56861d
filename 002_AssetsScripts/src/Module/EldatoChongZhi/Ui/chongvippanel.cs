/*
 * Shows one CzPaytype's title and name in a popup with a close button and a copy button. SetInit
 * stores the value in MyData and fills both texts, and it must run before the copy button is
 * pressed, because OnBtnCopy reads MyData.name. Copying passes that name and a confirmation text
 * to CopyToPhone on the WeiXinMananger singleton. The panel then asks the platform to open an
 * external app URL scheme.
 */
namespace Assets.Scripts.Module.EldatoChongZhi.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Module.EldatoChongZhi.Mananger;
    using Assets.Scripts.Module.WeiXin;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class ChongVipPanel : NBasePanel
    {
        public GameObject BtnX;
        public Text TextTitle;
        public Text TextName;
        public GameObject BtnCopy;
        public CzPaytype MyData;

        public void SetInit(CzPaytype type)
        {
            this.MyData = type;
            this.TextTitle.text = this.MyData.title;
            this.TextName.text = this.MyData.name;
        }

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(this.BtnX).onClick += new Action<GameObject>(this.OnBtnX);
            UGUIEventTriggerListener.Get(this.BtnCopy).onClick += new Action<GameObject>(this.OnBtnCopy);
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartScaleAnimaton(null, false);
        }

        protected override void OnRemove()
        {
        }

        private void OnBtnX(GameObject obj)
        {
            base.RemoveStaticPanel(null, 0);
        }

        private void OnBtnCopy(GameObject obj)
        {
            AlwaySingle<WeiXinMananger>.Instance.CopyToPhone(this.MyData.name, "复制成功！！");
            Application.OpenURL("weixin://");
        }
    }
}
