/*
 * Sets up the hall panel: on start it sets BaseNMaskCollider.IsColor to false. On init it calls
 * JumpToModule first. On resolutions other than IphoneX it then moves TopLeft and MyCenter to x
 * -50, the left arrow 30 units left and the right arrow 100 units right.
 */
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoHall.Ui
{
    public class EldatoHallPanel : NBasePanel
    {

        public RectTransform TopLeft;

        public RectTransform MyCenter;

        public RectTransform ArrowLeft;

        public RectTransform ArrowRight;


        protected override void OnStart()
        {
            BaseNMaskCollider.IsColor = false;
        }

        protected override void OnInit()
        {
            //之前出现过线上问题，进入自定义大厅才开始请求自定义股子，请求回来导致大厅加载顺序不对
            EldatoHallManager.Instance.JumpToModule();
            // Offsets are relative for the arrows but absolute for the two anchored panels.
            if (DiveceReslutionAdpter.CheckReslution() != DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                TopLeft.anchoredPosition = new Vector2(-50, 0);
                MyCenter.anchoredPosition = new Vector2(-50, 0);

                ArrowLeft.transform.localPosition = new Vector2(ArrowLeft.transform.localPosition.x - 30,
                    ArrowLeft.transform.localPosition.y);
                ArrowRight.transform.localPosition = new Vector2(ArrowRight.transform.localPosition.x + 100,
                    ArrowRight.transform.localPosition.y);
            }

        }

        protected override void OnRemove()
        {
        }
    }
}
