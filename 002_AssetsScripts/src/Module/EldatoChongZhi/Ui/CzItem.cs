/*
 * A scroll-list entry that shows a CzList's name. When clicked, it plays a click sound and copies
 * that name into the open ChongZhiPanel's thirdMoneyInput, and records the entry as
 * lastCzListClicked. RefreshChildData has to run before a click, because the click reads MyData
 * and TextName.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Assets.Scripts.Module.WeiXin;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoChongZhi.Ui
{
    public class CzItem : ViewItem
    {
        public Button BtnCz;
        public Text TextName;
        public CzList MyData;

        public override void OnReceived(bool isMine)
        {

        }
        protected override void OnStart()
        {
            BtnCz.onClick.AddListener(OnBtnCz);
        }

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {

        }

        protected override void RefreshChildData(object data)
        {
            MyData = (CzList)data;
            TextName.text = MyData.name;
        }
        private void OnBtnCz()
        {
            AudioManager.Instance.PlaySound(AudioEnum.Click);
            var chongZhiPanel = NuiManager.Instance.GetStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel));
            // If ChongZhiPanel is not open, the click only plays the sound.
            if (chongZhiPanel != null)
            {
                // After a refresh TextName.text equals MyData.name, so the panel receives the list
                // entry's name.
                chongZhiPanel.thirdMoneyInput.text = TextName.text;
                chongZhiPanel.lastCzListClicked = MyData;
            }
        }
    }
}
