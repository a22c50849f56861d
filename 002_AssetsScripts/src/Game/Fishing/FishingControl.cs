/*
 * Singleton whose Init and OnReset hooks are empty, so it keeps no state.
 */
namespace Assets.Scripts.Game.Fishing
{
    using Assets.Scripts.Core.UI;

    public class FishingControl : GameSingle<FishingControl>
    {
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }
    }
}
