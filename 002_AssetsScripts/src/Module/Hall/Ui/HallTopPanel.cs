/*
 * A hall top panel whose only behaviour is to turn off its mask's collider and colour flags on
 * init.
 */
using Assets.Scripts.Core.UI;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallTopPanel
        : NBasePanel
    {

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
