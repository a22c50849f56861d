/*
 * Timed banner panel. On start it slides an animation object to x = -720 over 3 seconds and eases
 * a text object to the center over 1.2 seconds. It hides the text at 1.6 seconds and removes
 * itself at 3 seconds, when the slide ends.
 */
using Assets.Scripts.Core.UI;
using DG.Tweening;
using UnityEngine;
namespace Assets.Scripts.Game.Fishing.Ui
{
    public class FishYuChaoPanel : NBasePanel
    {
        public GameObject ObjYuChaoAnimation;
        public GameObject ObjText;
        private void SetTextActive()
        {
            ObjText.SetActive(false);
        }

        private void SetRemovePanel()
        {
            RemoveStaticPanel();
        }
        protected override void OnStart()
        {
            DOTween.To(() =>
            {
                return ObjYuChaoAnimation.transform.localPosition;
            } , x =>
            {
                ObjYuChaoAnimation.transform.localPosition = x;
            } , new Vector3(-720, 0, 0), 3);

            DOTween.To(() =>
            {
                return ObjText.transform.localPosition;
            } , x =>
            {
                ObjText.transform.localPosition = x;
            } , new Vector3(0, 0, 0), 1.2f).SetEase(Ease.OutBack);
            // Invoke finds these methods by name string, so renaming SetTextActive or
            // SetRemovePanel stops them being called without any compile error.
            Invoke("SetTextActive", 1.6f);
            Invoke("SetRemovePanel", 3);

            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
        }
        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {

        }
    }
}
