/*
 * Settings panel with two on/off pairs, one for music and one for sound, plus rule and exit
 * buttons. In each pair, clicking the visible object hides it, shows its partner and sets the
 * matching AudioManager volume to 0 or 1. The rule and exit buttons pass control to
 * TGLogicMananger. OnInit makes the backdrop see-through and closes the panel on touch.
 */
using UnityEngine;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Manager;

namespace Assets.Scripts.Game.TGPD.View
{
    public class TgSetPanel:NBasePanel
    {
        public GameObject MusicOpen;
        public GameObject MusicClose;
        public GameObject AudioOpen;
        public GameObject AudioClose;
        public GameObject BtnRule;
        public GameObject BtnExit;
        
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnRule).onClick += OnBtnRule;
            UGUIEventTriggerListener.Get(BtnExit).onClick += OnBtnExit;
            UGUIEventTriggerListener.Get(MusicOpen).onClick += OnMusicOpen;
            UGUIEventTriggerListener.Get(MusicClose).onClick += OnMusicClose;
            UGUIEventTriggerListener.Get(AudioOpen).onClick += OnAudioOpen;
            UGUIEventTriggerListener.Get(AudioClose).onClick += OnAudioClose;
        }

        protected override void OnInit()
        {
            //关闭MN遮罩，背景可透
            this.BaseNMaskCollider.IsColor = false;
            //触碰背景就关掉
            this.BaseNMaskCollider.IsRemove = true;
        }

        protected override void OnRemove()
        {
           
        }

        private void OnBtnRule(GameObject obj)
        {
            GameSingle<TGLogicMananger>.Instance.SetRuleOpen();
        }
        private void OnBtnExit(GameObject obj)
        {
            GameSingle<TGLogicMananger>.Instance.SetExitGameOpen();
        }
        
        /// <summary>
        /// Clicking MusicOpen mutes the music. Volumes are only written here, never read, so this
        /// panel does not bring the shown object back in line with AudioManager.
        /// </summary>
        private void OnMusicOpen(GameObject obj)
        {
            MusicOpen.SetActive(false);
            MusicClose.SetActive(true);
            AlwaySingle<AudioManager>.Instance.MusicVolume = 0f;
        }
        /// <summary>
        /// Restores full music volume and swaps the pair back.
        /// </summary>
        private void OnMusicClose(GameObject obj)
        {
            MusicOpen.SetActive(true);
            MusicClose.SetActive(false);
            AlwaySingle<AudioManager>.Instance.MusicVolume = 1f;
        }
        /// <summary>
        /// Same swap as the music pair, but it sets SoundVolume.
        /// </summary>
        private void OnAudioOpen(GameObject obj)
        {
            AudioOpen.SetActive(false);
            AudioClose.SetActive(true);
            AlwaySingle<AudioManager>.Instance.SoundVolume = 0f;
        }
        private void OnAudioClose(GameObject obj)
        {
            AudioOpen.SetActive(true);
            AudioClose.SetActive(false);
            AlwaySingle<AudioManager>.Instance.SoundVolume = 1f;
        }
    }
}
