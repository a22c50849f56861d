/*
 * Shows one string per scroll-list row; its copy button copies that string through WeiXinMananger,
 * then opens the app scheme given in the code.
 */
namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    using Assets.Scripts.Module.Common.Ui.BaseScrollView;
    using Assets.Scripts.Module.WeiXin;
    using Assets.Scripts.NetWork.Common;
    using Assets.Scripts.Core.UI;
    using UnityEngine.UI;
    using UnityEngine;

    public class YueRuItem : ViewItem
    {
        public Text TextWeiXin;
        public Button BtnCopy;

        public override void OnReceived(bool isMine)
        {
        }

        protected override void OnStart()
        {
            BtnCopy.onClick.AddListener(OnClickWeiXin);
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {

        }

        protected override void RefreshChildData(object data)
        {
            // The row data must be a string, since any other type throws on this cast.
            TextWeiXin.text = (string)data;
        }

        public void OnClickWeiXin()
        {
            AlwaySingle<WeiXinMananger>.Instance.CopyToPhone(TextWeiXin.text, "复制成功！！");
            Application.OpenURL("weixin://");
        }
    }
}
