/*
 * Singleton with no setup or reset logic that acts as the event dispatcher for SpecialEffectPanel.
 * SpecialEffectEvent names its three events.
 */
using foundation;
using UnityEngine;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Tool.iOSTool;


namespace Assets.Scripts.Game.LongHuDou.UI.SpecialEffect
{
    public class SpecialEffectManger : GameSingle<SpecialEffectManger>
    {
        protected override void Init()
        {
        }
        protected override void OnReset()
        {
        }
    }

    public class SpecialEffectEvent : EventX
    {
        /// <summary>
        /// Each name has one handler subscribed in SpecialEffectPanel.
        /// </summary>
        public const string StartNote = "StartNote";
        public const string NoMoreBet = "NoMoreBet";
        public const string StartGame = "StartGame";

        public SpecialEffectEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles) { }
    }
}
