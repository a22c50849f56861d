/*
 * Shows a user's id, IP and nickname, with a close button and a real-name button. OnStart wires
 * the close button, the real-name button and every Interaction object to click handlers. OnInit
 * plays a slide-in tween and then picks a layout from isGame: in game it hides the real-name
 * section, recenters the info block and shows the interaction section. InitSingle fills the text
 * fields from a ranking entry and also hides the real-name section. Closing plays a click sound
 * and removes the panel.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.Tween;
using Assets.Scripts.Module.Paihangbang.Manager;
using Assets.Scripts.Module.Tool;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.UserInfo.Ui
{
    public class UserInfoPanel : Core.UI.NBasePanel
    {
        public Text TextId;
        public Text TextIp;
        public Text TextCoupon;
        public Image ImageHead;
        public Text TextName;
        public GameObject PanelSMRZ;

        public GameObject ButSMRZ;
        public GameObject BtnX;

        public GameObject UserInfoObg;
        public GameObject InteractionObj;

        public GameObject[] Interaction;

        /// <summary>
        /// OnInit reads this flag, so it must be set before OnInit runs to get the in-game layout.
        /// When it is false, InteractionObj is hidden.
        /// </summary>
        public bool isGame = false;


        /// <summary>
        /// 开始
        /// </summary>
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(ButSMRZ).onClick += ButSMRZ_onClick;

            for (int i = 0; i < Interaction.Length; i++)
            {
                UGUIEventTriggerListener.Get(Interaction[i]).onClick += OnInteraction;
            }
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown);

            if (isGame)
            {
                PanelSMRZ.SetActive(false);
                UserInfoObg.transform.localPosition = Vector3.zero;
                print("------------- 游戏内-----------");
            }

            InteractionObj.SetActive(isGame);
        }

        protected override void OnRemove()
        {
            
        }

        private void ButSMRZ_onClick(GameObject obj)
        {
            ModuleControl.Instance.JumpModule(HallModuleType.Smrz);
        }

        public void InitSingle(PhpPaihangbangSingleData _data)
        {
            TextId.text = _data.uid;
            TextIp.text = _data.ip;
            TextName.text = _data.nickname;

            PanelSMRZ.SetActive(false);
        }
        public string getUserIp(long value)
        {
            byte b1 = (byte)((value >> 24) & 0xFF);
            long b2 = (value >> 16) & 0xFF;
            long b3 = (value >> 8) & 0xFF;
            long b4 = value & 0xFF;

            return b4.ToString() + "." + b3.ToString() + "." + b2.ToString() + "." + b1.ToString();
        }

        private void OnInteraction(GameObject obj)
        {
        }

        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);

            RemoveStaticPanel();
        }
    }
}
