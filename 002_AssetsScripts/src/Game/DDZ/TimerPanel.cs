/*
 * Controls a panel of scroll views plus a reselect button. On init it switches off the mask's
 * collider and colour, so clicks reach the UI beneath it. On start it hooks the button to
 * ReSelectCard, which clears the selected flag on the cards held by the DDZ manager's card panel.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.DDZ.Manager;
using Assets.Scripts.Game.DDZ.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.NetWork.DDZ;
using UnityEngine;

namespace Assets.Scripts.Game.DDZ
{
    /// <summary>
    ///碗
    /// </summary>
    public class TimerPanel : NBasePanel
    {
        /// <summary>
        /// 碗ScrollView
        /// </summary>
        public BaseScrollView[] TimerView;
        /// <summary>
        /// 重选按钮
        /// </summary>
        public GameObject reselect;

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;/// 不阻挡下层UI UI检视器也可设置
            BaseNMaskCollider.IsColor = false;
        }
        protected override void OnRemove()
        {

        }

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(reselect).onClick += ReSelectCard;
        }

        public void ReSelectCard(GameObject go)
        {
           // The card panel may not exist yet, and then the click does nothing. Only the first
           // card view is walked, and null entries in its ListData are skipped before the CardItem
           // component is fetched.
           if(GameSingle<DDZManager>.Instance.cardPanel_!= null)
            {
                foreach (var item in GameSingle<DDZManager>.Instance.cardPanel_.CardView[0].ListData)
                {
                    if (item!=null)
                    {
                        item.GetComponent<Card.CardItem>().IsSelected = false;
                    }
                }
            } 
        }
    }
}
