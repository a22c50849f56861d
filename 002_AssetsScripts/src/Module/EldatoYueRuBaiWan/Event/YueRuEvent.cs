/*
 * A MonoBehaviour whose Start and Update are both empty, so attaching it to a GameObject does
 * nothing at startup or per frame.
 */
namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Event
{
    using Assets.Scripts.Module.EldatoYueRuBaiWan.Ui;
    using Assets.Scripts.Module.Common.Manager;
    using Assets.Scripts.Module.Common.Ui;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Core.foundation;
    using UnityEngine;

    public class YueRuEvent : MonoBehaviour
    {
        private void Start()
        {

        }

        private void Update()
        {
        }
    }
}
