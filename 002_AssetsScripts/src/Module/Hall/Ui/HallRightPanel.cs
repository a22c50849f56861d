/*
 * A hall side panel with five buttons wired in OnStart, each of which first plays the click sound.
 * The club button jumps to the club module. The welfare and broadcast buttons show a single
 * placeholder message, and the create and join buttons do nothing more. OnInit turns off the
 * collider and colour flags of the panel's mask.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Tool;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallRightPanel
        : NBasePanel
    {
        public GameObject BtnJlb;//俱乐部btn
        public GameObject BtnCj;//攒局btn
        public GameObject BtnJoin;//加入btn
        public GameObject BtnMeony;//福利btn
        public GameObject BtnBs;//播报btn

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnJlb).onClick += OnBtnJlb;
            UGUIEventTriggerListener.Get(BtnCj).onClick += OnBtnCj;
            UGUIEventTriggerListener.Get(BtnJoin).onClick += OnBtnJoin;
            UGUIEventTriggerListener.Get(BtnMeony).onClick += OnBtnMeony;
            UGUIEventTriggerListener.Get(BtnBs).onClick += OnBtnBs;
        }

        protected override void OnInit()
        {
            // Unlike MessageLog, this panel leaves IsRemove at its default and changes only the
            // collider and colour flags.
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }

        protected override void OnRemove()
        {
        }

        void RedPointSet(EventX obj)
        {
            var count = (int)obj.mData;

        }
        void OnBtnJlb(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // Switches the module to HallModuleType.Club1NotInfo through the shared ModuleControl.
            AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.Club1NotInfo);

        }
        void OnBtnCj(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
        }
        void OnBtnJoin(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
        }


        void OnBtnMeony(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // ShowSingleMessage shows this text, the same one the broadcast button uses.
            UGUITool.ShowSingleMessage("即将开放,敬请期待");
        }


        void OnBtnBs(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            UGUITool.ShowSingleMessage("即将开放,敬请期待");
        }
    }
}
