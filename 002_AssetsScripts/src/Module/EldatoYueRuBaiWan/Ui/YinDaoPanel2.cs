/*
 * Second guide step: a hand pointer bounces between its start and a target. The hall's game list
 * is stopped from scrolling sideways, so the item being pointed at stays in place.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.Ui;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    public class YinDaoPanel2 : NBasePanel
    {
        public GameObject Hand;
        public RectTransform Offect;

        protected override void OnStart()
        {
            RectTransform hand = Hand.GetComponent<RectTransform>();
            hand.DOLocalMove(new Vector3(-93, -170, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
            hand.DOScale(new Vector3(0.8f, 0.8f, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);

            // The game list is found by the exact object name CenterRight, and that object must
            // carry a CenterRight component.
            GameObject.Find("CenterRight").GetComponent<CenterRight>().ScrollViewGameList.GetComponent<ScrollRect>().horizontal = false;
        }


        protected override void OnInit()
        {

            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;

            // On iPhone X class resolutions, the left edge is inset by 50 units.
            if (DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                Offect.offsetMin = new Vector2(50, 0);
            }
        }

        protected override void OnRemove()
        {

        }

    }
}
