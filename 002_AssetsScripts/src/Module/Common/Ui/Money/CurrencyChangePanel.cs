/*
 * Shows a popup reporting a change in coins or diamonds. A caller fills it through InitCurrency,
 * which turns on the matching icon, writes the amount with its unit label and stores the confirm
 * callback in ActionOk. When the panel initialises, OnInit starts the inherited entry scale
 * animation.
 */
using System;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Common.Ui.Money
{
    /// <summary>
    /// 道具变化界面
    /// </summary>
    public class CurrencyChangePanel : NBasePanel
    {
        public GameObject ZuanShi;

        public GameObject Moeny;

        public Text TextNumber;

        public GameObject BtnOk;

        protected Action ActionOk;

        private GameObject _EffectCamera;

        /// <summary>
        /// 初始道具变化页面。
        /// </summary>
        /// <param name="type">货币类型</param>
        /// <param name="number">数量</param>
        /// <param name="okAction">回调</param>
        public void InitCurrency(CurrencyType type, int number,Action okAction)
        {
            
            // Only Coins and Masonry are handled; any other type leaves both icons and the text as
            // they were, but still stores the callback. Neither branch turns the other icon off,
            // so a reused panel can show both icons.
            if (type == CurrencyType.Coins)
            {
                Moeny.SetActive(true);  
                TextNumber.text = number + " 金币";
            }
            else if (type == CurrencyType.Masonry)
            {
                ZuanShi.SetActive(true);
                TextNumber.text = number + " 钻石"; 
            }

            // The callback is kept, not invoked here.
            ActionOk = okAction;
        }

        protected override void OnStart()
        {
             
        }

        protected override void OnInit()
        {
            // Runs the shared pop-in scale animation each time the panel is initialised.
            BaseNDoTween.StartScaleAnimaton();
        }

        protected override void OnRemove()
        {
            
        }
    }
}
