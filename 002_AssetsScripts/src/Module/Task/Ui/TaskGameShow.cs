/*
 * Shows an amount in a closable panel; TaskManager.ShowTask opens it and hands the amount to
 * SetData, and BtnX removes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts.Module.Common;
using Assets.Scripts.Core.UI;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Module.Task.Manager;

namespace Assets.Scripts.Module.Task.Ui
{
    public class TaskGameShow : NBasePanel
    {
        public GameObject BtnX;
        public Text Moneytext;
        protected override void OnInit()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        }

        protected override void OnRemove()
        {
        }
        protected override void OnStart()
        {

        }

        void OnBtnX(GameObject obj)
        {
            RemoveStaticPanel();
        }


        public void SetData(float text)
        {
            // The format keeps at least one integer digit and exactly two decimals, so 0.5 shows
            // as 0.50 followed by 元.
            Moneytext.text = text.ToString("#0.00") + "元";
        }

    }
}
