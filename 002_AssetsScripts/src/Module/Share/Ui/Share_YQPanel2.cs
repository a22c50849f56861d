/*
 * A second invite panel with two direct share buttons, a close button and no entry animation. Like
 * Share_YQPanel, it registers ShareMananger's WeiXin listener in OnStart and removes it in
 * OnRemove.
 */
namespace Assets.Scripts.Module.Share.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Module.Share.Mananger;
    using UnityEngine;

    public class Share_YQPanel2 : NBasePanel
    {
        public GameObject ShareWeix;
        public GameObject ShareFriend;
        public GameObject BtnX;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(this.ShareWeix).onClick += delegate (GameObject o) {
                this.OnShareWeix(o);
            };
            UGUIEventTriggerListener.Get(this.ShareFriend).onClick += delegate (GameObject o) {
                this.OnShareFriend(o);
            };
            UGUIEventTriggerListener.Get(this.BtnX).onClick += delegate (GameObject o) {
                this.OnBtnX(o);
            };
            AlwaySingle<ShareMananger>.Instance.WeiXinListener();
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
            AlwaySingle<ShareMananger>.Instance.RemoveListener();
        }

        /// <summary>
        /// ShareWeix maps to ShareHqy and ShareFriend maps to SharePyq. Keep this mapping in mind
        /// when rewiring the buttons.
        /// </summary>
        private void OnShareWeix(GameObject obj)
        {
            AlwaySingle<ShareMananger>.Instance.ShareHqy();
        }

        private void OnShareFriend(GameObject obj)
        {
            AlwaySingle<ShareMananger>.Instance.SharePyq();
        }

        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // Removes only this panel and leaves sibling panels in place.
            base.RemoveStaticPanel(null, 0);
        }
    }
}
