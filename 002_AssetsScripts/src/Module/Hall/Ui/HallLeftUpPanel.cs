/*
 * Shows the player's id, name, head image and an Smrz status icon at the hall's top left. OnStart
 * wires the head and Smrz buttons; each plays a click sound and asks HallLeftUpManager to
 * navigate. setSmrzIcon takes an EventX carrying a bool and swaps the icon sprite. RefreshHead
 * pulls the current head sprite from the same manager.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Hall.Manager;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallLeftUpPanel : NBasePanel
    {
        public Text TextId;
        public Text TextName;
        public Image ImageHead;
        public GameObject BtnHead;
        public GameObject BtnSmrz;
        public Image ImgSmrz;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnHead).onClick += OnBtnHead;
            UGUIEventTriggerListener.Get(BtnSmrz).onClick += OnBtnSmrz;
        }

        public void setSmrzIcon(EventX obj)
        {
            // mData must hold a boxed bool; a different type throws InvalidCastException and null
            // throws NullReferenceException on unboxing.
            var smrz = (bool)obj.mData;
            setSrizIconStat(smrz);
        }

        private void setSrizIconStat(bool smrz)
        {
            var iconPath = "";
            // True selects the img-qr sprite and false selects img-gth. Either way the sprite is
            // loaded fresh on each call.
            if (smrz)
            {
                iconPath = "Image/Hall/img-qr";
            }
            else
            {
                iconPath = "Image/Hall/img-gth";
            }
            ImgSmrz.sprite = ResourceManager.LoadABSprite(iconPath);
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }

        protected override void OnRemove()
        {
            
        }

        private void OnBtnHead(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<HallLeftUpManager>.Instance.JumpToInformation();
        }

        private void OnBtnSmrz(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<HallLeftUpManager>.Instance.JumpToSmrz();
        }

        private void RefreshHead(EventX obj)
        {
            // The sprite is read from the manager on every call rather than cached, so the image
            // matches the manager's current head.
            ImageHead.sprite = AlwaySingle<HallLeftUpManager>.Instance.GetHead();
        }
    }
}
