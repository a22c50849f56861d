/*
 * Panel whose init, start and remove hooks are all empty, adding nothing of its own to NBasePanel.
 */
using Assets.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace Assets.Scripts.Game.BRNN.Ui
{
    public class BRNNVictoryPanel : NBasePanel
    {
        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void OnStart()
        {
        }
    }
}
