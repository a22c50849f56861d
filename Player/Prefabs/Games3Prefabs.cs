using System.Linq;
using Assets.Scripts.Game.BlackJack;
using Assets.Scripts.Game.Card;

namespace Player
{
    public static partial class PlaceholderParts
    {
        /// <summary>The fishing seats, the BlackJack table's card rows and button row, and the poker card's total box.</summary>
        static void Games3Prefabs()
        {
            // Four seats in seat order; PlayerItem.Seat (1..4) is prefab data that every seat lookup compares.
            Prefab<Assets.Scripts.Game.Fishing.Player.PlayerPanel>(p =>
            {
                for (int i = 0; i < 4; i++) p.PlayerList[i].Seat = i + 1;
            });
            Row<BlackJackCardPanel, CardItem>();
            // The action row has four buttons (every SetBtn passes four texts and actions).
            Prefab<BlackJackButtonPanel>(p =>
            {
                for (int i = 4; i < p.btn.Length; i++) UnityEngine.Object.DestroyImmediate(p.btn[i].gameObject);
                p.btn = p.btn.Take(4).ToArray();
            });
            // The total sits in its own box, which SetCardNum(null) hides.
            Prefab<CardItem>(c => Box(c.cardNum));
        }
    }
}
