/*
 * A singleton manager whose Init registers ActivityPanel with NuiManager under the
 * "Activity/Activity/ActivityPanel" resource path; OnReset does nothing.
 */
using Assets.Scripts.Module.Demo.Ui;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoActivity.Ui;

namespace Assets.Scripts.Module.EldatoActivity.Manager
{
    public class ActivityMananger : AlwaySingle<ActivityMananger>
    {
        protected override void Init()
        {
            NuiManager.Instance.RegisterPanel<ActivityPanel>(typeof(ActivityPanel), "Activity/Activity/ActivityPanel");
        }

        protected override void OnReset()
        {
            
        }
    }
}
