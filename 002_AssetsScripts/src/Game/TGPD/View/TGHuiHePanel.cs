/*
 * Lets the player pick one of four values and store it. OnStart attaches a click handler to each
 * of the four button objects. Each handler passes its value to
 * TGLogicMananger.SetZiDongHuiHeNumber and then closes the panel. TGHuiHeStart listens for an
 * event with that same name and changes its buttons to match.
 */
using UnityEngine;
using Assets.Scripts.Core.UI;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Game.TGPD.View;
using Assets.Scripts.Game.TGPD.Mananger;

namespace Assets.Scripts.Game.TGPD.View
{
    public class TGHuiHePanel : NBasePanel
    {
        public GameObject SelectMax;
        public GameObject Select100;
        public GameObject Select50;
        public GameObject Select20;

        protected override void OnStart()
        {
            // Handlers are added in OnStart, so the serialized button objects must be assigned
            // before the panel starts.
            UGUIEventTriggerListener.Get(SelectMax).onClick += OnSelectMax;
            UGUIEventTriggerListener.Get(Select100).onClick += OnSelect100;
            UGUIEventTriggerListener.Get(Select50).onClick += OnSelect50;
            UGUIEventTriggerListener.Get(Select20).onClick += OnSelect20;
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsRemove = true;
        }

        protected override void OnRemove()
        {
        }

        private void OnSelectMax(GameObject obj)
        {
            // The max choice passes -1, not a count. TGHuiHeStart.SetHuiHeNumber handles -1 as its
            // own case, showing BtnWuXian and BtnZiDong with empty text.
            GameSingle<TGLogicMananger>.Instance.SetZiDongHuiHeNumber(-1);
            // The panel closes right after the value is stored, so each opening records one
            // choice.
            RemoveStaticPanel(null, 0);
        }

        private void OnSelect100(GameObject obj)
        {
            GameSingle<TGLogicMananger>.Instance.SetZiDongHuiHeNumber(100);
            RemoveStaticPanel(null, 0);
        }

        private void OnSelect50(GameObject obj)
        {
            GameSingle<TGLogicMananger>.Instance.SetZiDongHuiHeNumber(50);
            RemoveStaticPanel(null, 0);
        }

        private void OnSelect20(GameObject obj)
        {
            GameSingle<TGLogicMananger>.Instance.SetZiDongHuiHeNumber(20);
            RemoveStaticPanel(null, 0);
        }
    }
}
