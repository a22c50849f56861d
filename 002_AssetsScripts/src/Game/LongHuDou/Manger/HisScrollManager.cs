namespace Assets.Scripts.Game.LongHuDou.Manger
{
    using Assets.Scripts.Core.UI;
    using UnityEngine;

    using Assets.Scripts.Core.Manager;
    using Newtonsoft.Json;
    using com.tinder.protobuf;
    using UnityEngine.UI;
    using DG.Tweening;
    using GameDebug;

    /// <summary>
    /// Singleton with no fields. Init and OnReset have nothing to set up or clear.
    /// </summary>
    public class HisScrollManager : GameSingle<HisScrollManager>
    {

        protected override void Init()
        {

        }

        protected override void OnReset()
        {

        }
    }
}
