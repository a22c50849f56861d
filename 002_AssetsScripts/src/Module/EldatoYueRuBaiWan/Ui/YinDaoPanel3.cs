/*
 * Third guide step: a hand pointer loops between its start and a target. The mask's color and
 * collider flags are turned off, and horizontal scrolling of the hall's room list is locked.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.HallErJiUi;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    public class YinDaoPanel3 : NBasePanel
    {
        public GameObject Hand;

        protected override void OnStart()
        {
            RectTransform hand = Hand.GetComponent<RectTransform>();
            hand.DOLocalMove(new Vector3(-141, -126, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
            hand.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetLoops(-1, LoopType.Yoyo);
        }


        protected override void OnInit()
        {
            // Clears the mask color and collider flags, as YinDaoPanel2 does, before the room list
            // is locked.
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
            // Throws if no EldatoHalErJiPanel is loaded.
            Object.FindObjectOfType<EldatoHalErJiPanel>().ScrollViewRoom.GetComponent<ScrollRect>().horizontal = false;
        }

        protected override void OnRemove()
        {

        }

    }
}
