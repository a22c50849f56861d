/*
 * Shows one card whose value is also written to the object name, with two optional overlays: an
 * arrow child that bobs in an endless tween, and a child that SetDouble turns on.
 */
using DG.Tweening;
using UnityEngine;

using UnityEngine.UI;
namespace Assets.Scripts.Game.ERMJ
{
    public class HisCard : MonoBehaviour
    {
        public int value = 0;
        private Image image;
        private Transform arrow;
        private GameObject doubleObj;
        private Tween tween;

        private void Awake()
        {
            image = GetComponent<Image>();
            arrow = transform.GetChild(0).transform;
            doubleObj = transform.GetChild(1).gameObject;
        }

        public void SetSprite(int v)
        {
            value = v;
            gameObject.name = v.ToString();
            image.sprite = CardSpritePool.Instance.GetPlayerCard(v);
        }

        public void StartArrowEffect()
        {
            arrow.gameObject.SetActive(true);
            // Loops forever between the arrow's current height and local y 70, taking 0.5 seconds
            // each way, until StopArrowEffect kills it.
            tween = arrow.DOLocalMoveY(70f, 0.5f).SetEase(Ease.Linear)
                .SetLoops(-1, LoopType.Yoyo);
        }

        public void StopArrowEffect()
        {
            if (tween != null)
                tween.Kill();
            // The arrow is hidden where the tween left it, so the next start begins from that
            // height.
            arrow.gameObject.SetActive(false);
        }

        public void SetDouble()
        {
            doubleObj.SetActive(true);
        }
    }
}
