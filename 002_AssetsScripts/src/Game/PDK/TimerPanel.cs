/*
 * Panel shown while cards are chosen, offering a reselect button. Pressing it clears the selected
 * flag on every card item in the first view of the table's card panel.
 */
using Assets.Loader.Scripts.UI;

using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;

using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Game.PDK
{
    public class TimerPanel : NBasePanel
    {
        #region items
        public BaseScrollView[] TimerView;
        public GameObject reselect;//重新选择
        #endregion

        #region init
        protected override void OnInit()
        {
            // Both flags are static, so this setting applies beyond this one panel instance.
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }
        #endregion
        #region  remove
        protected override void OnRemove()
        {

        }
        #endregion
        #region on start
        protected override void OnStart()
        {
            // The reselect click handler is attached when the panel starts rather than at init.
            UGUIEventTriggerListener.Get(reselect).onClick += ReSelectCard;
        }
        #endregion
        
        /// <summary>
        /// 重新选牌
        /// </summary>
        /// <param name="go"></param>
        public void ReSelectCard(GameObject go)
        {
            // With no card panel there is nothing to clear. Null list entries are skipped, and
            // only view 0 is changed.
            if (GameSingle<GameUIManager>.Instance.cardPanel != null)
                foreach (var item in GameSingle<GameUIManager>.Instance.cardPanel.CardView[0].ListData)
                {
                    if (item != null)
                    {
                        item.GetComponent<CardItem>().IsSelected = false;
                    }
                }
        }

       
    }
}
