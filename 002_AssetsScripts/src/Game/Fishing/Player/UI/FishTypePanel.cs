/*
 * A pop-up panel opened from GameTotalPanel's fish-type button: OnInit starts the base scale
 * animation, and the close button removes the panel again.
 */
using UnityEngine;
using XLua;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core;
using Assets.Scripts.Game.Fishing.Manager;
using Assets.Scripts.Game.Fishing.Fish.View;
using Assets.Scripts.Game.Fishing.Bullet.View;
using Assets.Scripts.Game.Fishing.Fish;
using Assets.Scripts.Game.Fishing.Player.UI;
namespace Assets.Scripts.Game.Fishing.Player.UI
{
    public class FishTypePanel: NBasePanel
    {
        public Button CloseButton;  

        protected override void OnStart()
        {
            // The listener is added in OnStart, unlike GameTotalPanel, which wires its buttons in
            // OnInit.
            CloseButton.onClick.AddListener(Close);
        }

        private void Close()
        {
            RemoveStaticPanel();
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartScaleAnimaton();
        }

        protected override void OnRemove()
        {
        }
    }
   
}
