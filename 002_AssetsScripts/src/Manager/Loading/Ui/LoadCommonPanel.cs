/*
 * Shows a loading panel with a fixed help text and, every frame, copies the load manager's async
 * progress into a filled slider. The bar therefore follows AsyncProgess without any event wiring.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.Tool;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Loading.Ui
{
    public class LoadCommonPanel : NBasePanel
    {
        public FilledSlider CommonFilledSlider;

        protected override void OnStart()
        {
            CommonFilledSlider.SetHelpText("场景切换中 ..");
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        private void Update()
        {
            // Polled every frame, so the slider shows whatever value AsyncProgess holds at that
            // moment, including while the panel is only partly built.
            CommonFilledSlider.SetFilledAmount(AlwaySingle<Mananger.LoadManager>.Instance.AsyncProgess);
        }
    }
}
