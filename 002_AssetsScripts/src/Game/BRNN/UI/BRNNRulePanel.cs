/*
 * Rule panel that only closes itself: OnStart hooks BtnX to BtnX_, which hands removal to the base
 * class's RemoveStaticPanel with null and 0, while OnInit and OnRemove do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;

namespace Assets.Scripts.Game.BRNN.UI
{
    /// <summary>
    /// 百人牛牛打开玩法规则界面
    /// </summary>

    public class BRNNRulePanel : NBasePanel
    {
        public Button BtnX;

        protected override void OnStart()
        {
            BtnX.onClick.AddListener(BtnX_);
        }

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {

        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public void BtnX_()
        {
            RemoveStaticPanel(null, 0);
        }
    }
}
