/*
 * Moves a target between local positions: TargetAnimation snaps it to start and returns the
 * DOTween move toward end.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
namespace Assets.Scripts.Game.QHB.UI
{
    public class QHBAnimation : MonoBehaviour
    {
        public Transform TargetTransform;
        public Tweener TargetAnimation(Vector2 start, Vector2 end , float time)
        {
            TargetTransform.localPosition = start;
            return TargetTransform.DOLocalMove(end, time);
        }
    }
}
