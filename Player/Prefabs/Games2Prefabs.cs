using System.Reflection;
using Assets.Scripts.Game.DDZPDKCommon;
using Assets.Scripts.Game.DZPK.UI;
using Assets.Scripts.Game.Zjh.View;

namespace Player
{
    public static partial class PlaceholderParts
    {
        /// <summary>Card tables (DDZ, PDK, Zjh, DZPK): the list rows and seat data their prefabs carry.</summary>
        static void Games2Prefabs()
        {
            // PDK's button row is the shared DDZ/PDK slot.
            Row<Assets.Scripts.Game.PDK.TimerPanel, TimerItem>();
            // Seat 0 of the hold'em table is the local player.
            Prefab<DZPKPlayerPanel>(p => p.PlayerItems[0].IsLocalPlayer = true);
            // Zjh's turn rings are named by their view seat (a compare pick reads the name).
            Prefab<ZjhMoneyPanel>(p => { for (int i = 0; i < p.NodeImagesTimer.Length; i++) p.NodeImagesTimer[i].gameObject.name = i.ToString(); });
            // Each Zjh card seat knows its view seat.
            var seat = typeof(CardPlayer).GetField("_mySeatIndex", BindingFlags.NonPublic | BindingFlags.Instance);
            Prefab<ZjhCardPlayerPanel>(p => { for (int i = 0; i < p.MyCardPlayers.Length; i++) seat.SetValue(p.MyCardPlayers[i], i); });
        }
    }
}
