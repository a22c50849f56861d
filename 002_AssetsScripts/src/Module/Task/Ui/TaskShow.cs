/*
 * Panel that displays an amount and a code passed to SetData, plays the base scale animation when
 * initialised and closes on a BtnX click.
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
    public class TaskShow : NBasePanel
    {
        public GameObject BtnX;
        public Text TaskMoney;
        public Text TaskCode;
        protected override void OnInit()
        {

            // The open animation is started in OnInit, so it plays once when the panel is set up.
            BaseNDoTween.StartScaleAnimaton();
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
        public void  SetData(string Money, string Code)
        {
            // The amount string is shown as given with 元 appended; unlike TaskGameShow, no number
            // formatting is applied.
            TaskMoney.text = Money +"元";
            TaskCode.text = Code;
        }

    }
}
