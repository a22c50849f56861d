using Assets.Scripts.Module.RechargePanel.Ui;
using Assets.Scripts.Module.ZhanJi.Ui;

namespace Player
{
    public static partial class PlaceholderParts
    {
        /// <summary>Older hall modules: the list rows their prefabs carry where a panel holds two lists or
        /// no field names the row.</summary>
        static void LegacyPrefabs()
        {
            Prefab<RechargePanel>(p => Part<RechargetRightItem>(p, "RechargeRightScrollView/ViewItem"));
            Row<ZhanJiPanel, ZhanJiItem>();
            // The test scene's list holds ViewDemeItem data, which no row class reads: its row is the blank one.
            Row<Assets.Scripts.Module.Demo.Ui.DemoPanel, Assets.Scripts.Game.LongHuDou.UI.LHDPlayerHundredInfoPanel.LHDPlayerHundredInfoItem>();
        }
    }
}
