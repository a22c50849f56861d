/*
 * Singleton built on GameSingle that keeps no state; its Init and OnReset overrides do nothing.
 */
namespace Assets.Scripts.Game.LongHuDou.Manger
{
    using Assets.Scripts.Core.UI;
    using UnityEngine;

    using Newtonsoft.Json;
    using UnityEngine.UI;
    using DG.Tweening;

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
