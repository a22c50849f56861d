/*
 * Panel with no behaviour of its own; all three lifecycle overrides are empty.
 */
using Assets.Scripts.Core.UI;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallCenterPanel : NBasePanel
    {
        protected override void OnStart()
        {

        }

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {
        }
    }
}
