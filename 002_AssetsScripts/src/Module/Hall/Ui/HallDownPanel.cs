/*
 * Hosts the hall's bottom scroll view; its only setup is turning off the base mask's collider and
 * color in OnInit.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallDownPanel : NBasePanel
    {
        public BaseScrollView HallRightScrollView;

        protected override void OnStart()
        {
            
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }

        protected override void OnRemove()
        {
            
        }

    }
}
