/*
 * Runs the settings panel. The sound and music sliders write their values straight to AudioManager
 * as they change. The effects slider acts as an on/off toggle stored as 1 or 0 under "IsOnTeXiao"
 * in PlayerPrefsManager. OnInit sets up the mask and plays the scale-in animation, and OnStart
 * loads the current values and then wires the listeners.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.PlayerPrefs;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel
{
    public class LHDSettingPanel : NBasePanel
    {
        public Slider SliderSound;
        public Slider SliderMusic;
        public Slider SliderTexiao;

        public Button Exit;

        private bool IsOnTeXiao = true;

        protected override void OnStart()
        {
            // Any stored value other than 1 counts as off.
            IsOnTeXiao = AlwaySingle<PlayerPrefsManager>.Instance.GetIntPrefs("IsOnTeXiao") == 1?true:false;
            SliderTexiao.value = IsOnTeXiao ? 1 : 0;
            SliderMusic.value = AlwaySingle<AudioManager>.Instance.MusicVolume;
            SliderSound.value = AlwaySingle<AudioManager>.Instance.SoundVolume;
            // Listeners are added after the sliders are given their starting values, so that
            // initial assignment does not write back to AudioManager.
            SliderSound.onValueChanged.AddListener(OnSoundValueChange);
            SliderMusic.onValueChanged.AddListener(OnMusicValueChange);
            // The effects slider reacts to clicks, not to onValueChanged, so each click flips the
            // flag wherever the slider is dragged.
            UGUIEventTriggerListener.Get(SliderTexiao.gameObject).onClick += OnTexiaoValueChange;
            Exit.onClick.AddListener(BtnExit);
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = true;
            BaseNMaskCollider.IsColor = true;
            BaseNDoTween.StartScaleAnimaton();
        }

        protected override void OnRemove()
        {

        }

        private void BtnExit()
        {
            RemoveStaticPanel();
        }

        private void OnSoundValueChange(float value)
        {
            AlwaySingle<AudioManager>.Instance.SoundVolume = value;
        }
        private void OnMusicValueChange(float value)
        {
            AlwaySingle<AudioManager>.Instance.MusicVolume = value;
        }

        /// <summary>
        /// Flips the flag, snaps the slider to the matching end (0 or 1) and saves the new state to
        /// prefs.
        /// </summary>
        private void OnTexiaoValueChange(GameObject obj)
        {
            if (IsOnTeXiao == true)
            {
                SliderTexiao.value = 0;
                IsOnTeXiao = false;
                AlwaySingle<PlayerPrefsManager>.Instance.SetIntPrefs("IsOnTeXiao", 0);
            }
            else
            {
                SliderTexiao.value = 1;
                IsOnTeXiao = true;
                AlwaySingle<PlayerPrefsManager>.Instance.SetIntPrefs("IsOnTeXiao", 1);
            }
        }
    }
}
