/*
 * A scroll-view cell that sets its text to the content of the PhpNoticeData it is refreshed with.
 */
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Hall.Manager;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallNoticeItem : ViewItem
    {
        public Text TextNotice;

        public override void OnReceived(bool isMine)
        {
            
        }

        protected override void OnStart()
        {
            
        }

        protected override void OnInit()
        {
            
        }

        protected override void OnRemove()
        {
            
        }

        protected override void RefreshChildData(object data)
        {
            // The data must be a PhpNoticeData, or the cast throws.
            TextNotice.text = ((PhpNoticeData)data).MContent;
        }
    }
}
