/*
 * Defines a panel class derived from NBasePanel whose start, init and remove hooks are all left
 * empty.
 */
using Assets.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.CSD.UI
{
    public class LaBaPlayerPanel:NBasePanel
    {
        protected override void OnStart()
        {
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

    }
}
