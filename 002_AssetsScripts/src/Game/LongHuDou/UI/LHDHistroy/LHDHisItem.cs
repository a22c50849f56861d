/*
 * Scroll-view item for the dragon-tiger history list. Its lifecycle hooks and data refresh have
 * empty bodies, so binding data to it changes nothing on screen.
 */
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using Assets.Scripts.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDHistroy
{
    public class LHDHisItem : ViewItem
    {
        public override void OnReceived(bool isMine)
        {
        }


        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void OnStart()
        {
        }

        /// <summary>
        /// Receives the row data from the scroll view but uses none of it.
        /// </summary>
        protected override void RefreshChildData(object data)
        {
        }
    }
}
