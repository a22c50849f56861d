/*
 * A hall side panel with no behavior of its own beyond turning off the base mask's collider and
 * color on init.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Hall.Manager;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallLeftPanel : NBasePanel
    {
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
