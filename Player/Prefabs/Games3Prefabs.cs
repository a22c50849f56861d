using System.Linq;
using Assets.Scripts.Game.BlackJack;
using Assets.Scripts.Game.Card;

namespace Player
{
    public static partial class PlaceholderParts
    {
        /// <summary>The fishing seats and colliders, the BlackJack table's card rows and button row, and the poker card's total box.</summary>
        static void Games3Prefabs()
        {
            // Four seats in seat order; PlayerItem.Seat (1..4) is prefab data that every seat lookup compares.
            Prefab<Assets.Scripts.Game.Fishing.Player.PlayerPanel>(p =>
            {
                for (int i = 0; i < 4; i++) p.PlayerList[i].Seat = i + 1;
            });
            // LockedFish is set at run time (the fish a seat locks), not a part of the seat. The seat's info card
            // and its gun-change button start hidden.
            Prefab<Assets.Scripts.Game.Fishing.Player.PlayerItem>(i =>
            {
                UnityEngine.Object.DestroyImmediate(i.LockedFish.gameObject);
                i.LockedFish = null;
                i.PlayerInfo.SetActive(false);
                i.ChangeGunType.gameObject.SetActive(false);
            });
            // A fish carries its own box (the one Awake takes, not a child box) the size of its art, and a kinematic
            // Rigidbody2D; a bullet carries a small trigger box, whose contact with a fish is the hit.
            Prefab<Assets.Scripts.Game.Fishing.Fish.View.FishView>(f =>
            {
                UnityEngine.Object.DestroyImmediate(f._boxCollider2D.gameObject);
                f._boxCollider2D = f.GetComponent<UnityEngine.BoxCollider2D>();
                f._boxCollider2D.size = new UnityEngine.Vector2(160, 90);
                f.GetComponent<UnityEngine.Rigidbody2D>().isKinematic = true;
            });
            Prefab<Assets.Scripts.Game.Fishing.Bullet.View.BulletView>(b =>
            {
                UnityEngine.Object.DestroyImmediate(b.LockFishView.gameObject);   // set at run time
                b.LockFishView = null;
                var box = b.GetComponent<UnityEngine.BoxCollider2D>();
                box.isTrigger = true;
                box.size = new UnityEngine.Vector2(20, 20);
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
