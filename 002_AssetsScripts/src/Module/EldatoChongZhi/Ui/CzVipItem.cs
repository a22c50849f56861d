/*
 * A scroll-list entry that shows a CzPaytype's title. Its button opens ChongVipPanel and passes
 * that same CzPaytype to it through SetInit.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.Ui
{
    public class CzVipItem : ViewItem
    {
        public Button BtnGoTo;
        public Text TextVipName;
        private CzPaytype myData;

        public override void OnReceived(bool isMine)
        {

        }
        protected override void OnStart()
        {
            BtnGoTo.onClick.AddListener(OnBtnGoTo);
        }

        protected override void OnInit()
        {

        }

    protected override void OnRemove()
        {

        }

        protected override void RefreshChildData(object data)
        {
            TextVipName.text = ((CzPaytype)data).title;
            // The CzPaytype is kept for the click handler; before any refresh myData is null, and
            // that null is what SetInit would receive.
            myData = (CzPaytype)data;
        }
        private void OnBtnGoTo()
        {
            //跳转充值界面
            var chongVipPanel = NuiManager.Instance.AddStaticPanel<ChongVipPanel>(typeof(ChongVipPanel));
            // AddStaticPanel returns the panel instance, which is configured right after it is
            // added.
            chongVipPanel.SetInit(myData);
        }
    }
}
