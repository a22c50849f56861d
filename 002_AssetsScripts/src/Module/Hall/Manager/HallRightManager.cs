/*
 * Singleton manager with no state; both its Init and OnReset lifecycle overrides are empty.
 */
using Assets.Scripts.Core.UI;

namespace Assets.Scripts.Module.Hall.Manager
{
    public class HallRightManager : AlwaySingle<HallRightManager>
    {
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }
    }
}
