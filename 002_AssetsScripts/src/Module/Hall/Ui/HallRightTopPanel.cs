/*
 * A panel that holds the hall's right-hand scroll view and, on init, turns off its mask's collider
 * and colour flags.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallRightTopPanel
        : NBasePanel
    {

        public BaseScrollView HallRightScrollView;



        protected override void OnStart()
        {

        }


        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }


        protected override void OnRemove()
        {

        }


    }
}
