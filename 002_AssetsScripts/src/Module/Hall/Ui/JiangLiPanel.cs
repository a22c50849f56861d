/*
 * A reward popup. SetInit shows the amount divided by 1000. Both the close and confirm buttons run
 * the same claim sequence. That sequence clears the mask flags, swaps Other out for Tx, plays the
 * get-gold sound, and removes the panel three seconds later.
 */
using Assets.Loader.Scripts.Logic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;


namespace Assets.Scripts.Module.Hall.Ui
{
    public class JiangLiPanel : NBasePanel
    {
        public Text TextMoney;
        public GameObject BtnX;
        public GameObject BtnSure;
        public GameObject Tx;
        public GameObject Other;
        public void SetInit(long now)
        {
            // Shows the amount to two decimals: for example, 2500 becomes "2.50".
            TextMoney.text = (now / 1000f).ToString("f2");
        }
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(BtnSure).onClick += OnBtnX;
        }

        protected override void OnInit()
        {
            
        }

        protected override void OnRemove()
        {
        }
        
        private void OnBtnX(GameObject obj)
        {
            BaseNMaskCollider.IsColor = false;
            Other.SetActive(false);
            Tx.SetActive(true);
            BaseNMaskCollider.IsCollider = false;
            
            var clip = ResourceManager.LoadABAudioClip("Common/Lobby/Audio/Sound/getgold");
            AudioManager.Instance.PlaySound(clip);

            // Invoke finds the method by its name string, so renaming InvokeRevemo stops the
            // removal. Each click schedules a separate removal.
            Invoke("InvokeRevemo", 3f);
        }

        private void InvokeRevemo()
        {
            RemoveStaticPanel();
        }
    }
}
