/*
 * Shows the rules section that matches the current sub-game type read from LHDManger, hides the
 * other, and closes when BtnX is clicked.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Manger;
using UnityEngine;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDRule
{
    public class LHDRulePanel : NBasePanel
    {
        public GameObject LH_Rule;
        public GameObject HH_rule;

        public GameObject BtnX;


        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;

            // Any type other than LHD, not only HH, falls to the else branch and shows HH_rule.
            if(GameSingle<LHDManger>.Instance.SonGameType_ == SonGameType.LHD)
            {
                LH_Rule.SetActive(true);
                HH_rule.SetActive(false);
            }
            else
            {
                LH_Rule.SetActive(false);
                HH_rule.SetActive(true);
            }
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {

        }
        private void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }
    }
}
