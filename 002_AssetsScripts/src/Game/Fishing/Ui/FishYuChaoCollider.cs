/*
 * Whenever a 2D trigger enters, destroys its fish through DestroyThing if the collider carries a
 * FishView; other colliders are ignored.
 */
using Assets.Scripts.Game.Fishing.Fish.View;
using UnityEngine;

namespace Assets.Scripts.Game.Fishing.Ui
{
    public class FishYuChaoCollider : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D other)
        {
            FishView view = other.GetComponent<FishView>();
            if (view != null)
            {
                view.Fish.DestroyThing();
            }
        }
    }
}
