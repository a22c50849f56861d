/*
 * Plays background music and sound effects through three child AudioSources created in Init: one
 * looping music source and two one-shot sources. Overlapping effects get throwaway sources. Clips
 * arrive either directly or from asset bundles through ResourceManager, and GetAudilClip maps enum
 * values to bundle paths. Music and sound volumes live only in player prefs under two keys, so
 * each play call reads the stored value again. Each volume setter both updates the live sources
 * and persists the value. Stored values use an encoding where 0 means unset and 2 means muted,
 * which the getters translate back.
 */
using System;
using Assets.Scripts.Manager.PlayerPrefs;
using UnityEngine;
using Assets.Scripts.Core.UI;
using UnityEngine.SceneManagement;
using XLua;

namespace Assets.Scripts.Manager.Audio
{
    /// <summary>
    /// XLua's Hotfix attribute marks this class so its methods can be patched from Lua.
    /// </summary>
    [Hotfix]
    public class AudioManager : AlwaySingle<AudioManager>
    {
        /// <summary>
        /// Single looping music source; each PlayMusicLoop call swaps its clip, so a new track cuts
        /// off the one already playing.
        /// </summary>
        private AudioSource _bgmSound;

        /// <summary>
        /// Shared one-shot source for PlaySound; a second call before the first clip ends restarts
        /// it with the new clip.
        /// </summary>
        private AudioSource _sound;

        /// <summary>
        /// Separate one-shot source, so PlayGameSound and PlaySound do not interrupt each other,
        /// though both use SoundVolume.
        /// </summary>
        private AudioSource _gameSound;

        /// <summary>
        /// Reads through to player prefs on every access rather than caching, so it always reflects
        /// the last persisted setting.
        /// </summary>
        public float MusicVolume
        {
            get { return GetMusicVolume(); }
            set { SetMusicVolume(value); }
        }

        public float SoundVolume
        {
            get { return GetSoundVolume(); }
            set { SetSoundVolume(value); }
        }

        /// <summary>
        /// Player-prefs keys for the two stored volumes; renaming them would stop previously saved
        /// settings from being read.
        /// </summary>
        private const string AudioManagerBgmSound = "AudioManagerBgmSound";

        private const string AudioManagerSound = "AudioManagerSound";

        public void PlayMusicLoop(AudioEnum type)
        {
            // GetAudilClip throws for an enum value it does not map, before the current clip or
            // playback is touched.
            _bgmSound.clip = GetAudilClip(type);
            _bgmSound.loop = true;
            _bgmSound.volume = MusicVolume;
            _bgmSound.Play();
        }

        public void PlayMusicLoop(AudioClip clip)
        {
            _bgmSound.clip = clip;
            _bgmSound.loop = true;
            _bgmSound.volume = MusicVolume;
            _bgmSound.Play();
        }

        public void PlaySound(AudioEnum type)
        {
            _sound.clip = GetAudilClip(type);
            _sound.loop = false;
            _sound.volume = SoundVolume;
            _sound.Play();
        }

        public void PlaySound(AudioClip clip)
        {
            _sound.clip = clip;
            _sound.loop = false;
            _sound.volume = SoundVolume;
            _sound.Play();
        }

        public void PauseBgm()
        {
            _bgmSound.Pause();
        }

        public void PlayGameSound(AudioClip clip)
        {
            _gameSound.clip = clip;
            _gameSound.loop = false;
            _gameSound.volume = SoundVolume;
            _gameSound.Play();
        }

        #region 子游戏音效函数 ***************************************************************************************************

        public void PlayAloneSound(string path)
        {
            // Returns early when sound is muted, so the bundle load is skipped entirely; a null
            // result from the loader plays nothing.
            if (SoundVolume == 0)
                return;
            AudioClip clip = ResourceManager.LoadABAudioClip(path);
            if (clip != null)
            {
                string[] names = path.Split('/');
                string name = names[names.Length - 1];
                PlayAloneSound(clip);
            }
        }

        /// <summary>
        /// 播放短音效
        /// </summary>
        /// <param name="path"></param>
        /// <param name="times">此值设为大于1的数时有奇效</param>
        public void PlayAloneSound(string path, float times)
        {
            if (SoundVolume == 0)
                return;
            AudioClip clip = ResourceManager.LoadABAudioClip(path);
            if (clip != null)
            {
                string[] names = path.Split('/');
                string name = names[names.Length - 1];
                // The last path segment names the temporary GameObject, e.g. "Game/X/Audio/hit"
                // gives "hit".
                PlayAloneSound(clip, name, times);
            }
        }


        /// <summary>
        /// 播放短音效
        /// </summary>
        /// <param name="path"></param>
        /// <param name="gameobject">不采用激代码的形式定义的gameobject(gameobject加入一个自动播放AudioSource(不循环))</param>
        public void PlayAloneSound(string path, GameObject gameobject)
        {
            if (SoundVolume == 0)
                return;
            AudioClip clip = ResourceManager.LoadABAudioClip(path);
            if (clip != null)
            {
                string[] names = path.Split('/');
                string name = names[names.Length - 1];
                PlayAloneSound(clip, name, gameobject);
            }
        }


        /// <summary>
        /// Each call creates its own child source, so several of these effects can overlap; unlike
        /// the path overloads it still plays when SoundVolume is 0, just at zero volume.
        /// </summary>
        public void PlayAloneSound(AudioClip clip)
        {
            AudioSource sound = CreateAudio(clip.name);
            sound.clip = clip;
            sound.loop = false;
            sound.volume = SoundVolume;
            sound.Play();
            // The child object is destroyed after the clip's length in seconds, which is when
            // playback ends at the default pitch.
            UnityEngine.Object.Destroy(sound.gameObject, sound.clip.length);
        }

        /// <summary>
        /// 播放动态音效
        /// </summary>
        /// <param name="clip"></param>
        /// <param name="name"></param>
        /// <param name="times">此值设为大于1的数时有奇效</param>
        public void PlayAloneSound(AudioClip clip, string name, float times)
        {
            AudioSource sound = CreateAudio(name);
            sound.clip = clip;
            sound.loop = false;
            // Scales the stored volume, e.g. SoundVolume 0.5 with times 1.5 gives 0.75.
            sound.volume = SoundVolume * times;
            sound.Play();
            UnityEngine.Object.Destroy(sound.gameObject, sound.clip.length);
        }

        public void PlayAloneSound(AudioClip clip, string name, GameObject gameobject)
        {
            // Attaches the source to the caller's object instead of a new child, so playback stops
            // early if that object is destroyed.
            AudioSource sound = gameobject.AddComponent<AudioSource>();
            sound.clip = clip;
            sound.loop = false;
            sound.volume = SoundVolume;
            sound.Play();
            // Only the AudioSource component is removed after the clip ends; the caller's
            // GameObject stays in place.
            UnityEngine.Object.Destroy(sound, clip.length);
        }

        #endregion


        public void StopBgm()
        {
            _bgmSound.Stop();
        }

        protected override void Init()
        {
            // The methods that use these three fields throw NullReferenceException if called
            // before this runs.
            _bgmSound = CreateAudio("MusicSource");
            _sound = CreateAudio("AudioSource");
            _gameSound = CreateAudio("AudioSource");
        }

        protected override void OnReset()
        {
        }

        private AudioSource CreateAudio(string nameSource)
        {
            GameObject tWidgetObj = new GameObject(nameSource);
            // Parenting under the manager means destroying the manager also destroys every source
            // it created.
            tWidgetObj.transform.SetParent(transform);

            return tWidgetObj.AddComponent<AudioSource>();
        }


        private AudioClip GetAudilClip(AudioEnum type)
        {
            string SoundPath = "Audio/";

            // Several values share a path, e.g. LoginBgm and Bgm both load the same lobby hall
            // clip.
            switch (type)
            {
                case AudioEnum.LoginBgm:
                    SoundPath = "Common/Lobby/Audio/Hall/bg";
                    break;
                case AudioEnum.Bgm:
                    SoundPath = "Common/Lobby/Audio/Hall/bg";
                    break;
                case AudioEnum.FishGameBgm1:
                    SoundPath = "Game/Fishing/Audio/FishRoom1";
                    break;
                case AudioEnum.FishGameBgm2:
                    SoundPath = "Game/Fishing/Audio/FishRoom2";
                    break;
                case AudioEnum.FishGameBgm3:
                    SoundPath = "Game/Fishing/Audio/FishRoom3";
                    break;
                case AudioEnum.FishGameBgm4:
                    SoundPath = "Game/Fishing/Audio/FishRoom4";
                    break;
                case AudioEnum.CSDBGM:
                    SoundPath = "Game/CSD/Audio/csdbgm";
                    break;
                case AudioEnum.CSDFreeGameBgm:
                    SoundPath = "Game/CSD/Audio/csdfreegamebgm";
                    break;
                case AudioEnum.Click:
                    SoundPath = "Common/Lobby/Audio/Hall/click";
                    break;
                case AudioEnum.LHDBG:
                    SoundPath = "Common/Lobby/Audio/Sound/bg";
                    break;
                case AudioEnum.MPQZGameBgm:
                    SoundPath = "Common/NN/Audio/bg";
                    break;
                case AudioEnum.SendCard:
                    SoundPath = "Common/Poker/Audio/common/sendcard";
                    break;
                case AudioEnum.DDZBG:
                    SoundPath = "Common/Poker/Audio/sound/bg";
                    break;
                case AudioEnum.ZjhBg:
                    SoundPath = "Game/ZJH/Audio/bg";
                    break;
                case AudioEnum.PDKBG:
                    SoundPath = "Game/PDK/Audio/bg";
                    break;
                case AudioEnum.ERMJ:
                    SoundPath = "Game/ERMJ/Audio/sound/bg";
                    break;
                case AudioEnum.QHB:
                    SoundPath = "Game/QHB/Audio/QHBBgm";
                    break;
                case AudioEnum.DZPK:
                    SoundPath = "Game/DZPK/Audio/DZPKBgm";
                    break;
                case AudioEnum.TGPDBG:
                    SoundPath = "Game/TGPD/Prefabs/Audio/bj2";
                    break;
                case AudioEnum.TGPDBG_FREEE:
                    SoundPath = "Game/TGPD/Prefabs/Audio/free";
                    break;
                case AudioEnum.BlackJack:
                    SoundPath = "Game/BlackJack/Audio/bg";
                    break;
                // Any AudioEnum value not listed here throws, so a new enum member needs a
                // matching case.
                default:
                    throw new Exception("未找到该音乐");
            }

            AudioClip clip = ResourceManager.LoadABAudioClip(SoundPath);
            return clip;
        }

        private void SetMusicVolume(float value)
        {
            _bgmSound.volume = value;
            // Zero cannot be stored to mean silent, because GetMusicVolume reads 0 as unset and
            // returns the default 1. Muting is therefore stored as 2, which the getter maps back
            // to 0. The live source still receives the real value first.
            if (value <= 0)
            {
                value = 2;
            }
            PlayerPrefsManager.Instance.SetFloatPrefs(AudioManagerBgmSound, value);
        }

        private void SetSoundVolume(float value)
        {
            // Both one-shot sources are updated; throwaway sources already playing keep the volume
            // they started with.
            _gameSound.volume = value;
            _sound.volume = value;
            if (value <= 0)
            {
                value = 2;
            }
            PlayerPrefsManager.Instance.SetFloatPrefs(AudioManagerSound, value);
        }

        private float GetMusicVolume()
        {
            float v = PlayerPrefsManager.Instance.GetFloatPrefs(AudioManagerBgmSound);
            // Decodes the stored value: 0 becomes 1 and 2 or more becomes 0. Example: setting 0
            // stores 2, and reading 2 gives 0; setting 0.4 stores and reads back 0.4.
            if (Math.Abs(v) <= 0f)
            {
                v = 1;
            }
            if (Math.Abs(v) >= 2f)
            {
                v = 0;
            }
            return v;
        }

        private float GetSoundVolume()
        {
            float v = PlayerPrefsManager.Instance.GetFloatPrefs(AudioManagerSound);
            if (Math.Abs(v) <= 0f)
            {
                v = 1;
            }
            if (Math.Abs(v) >= 2f)
            {
                v = 0;
            }
            return v;
        }
    }
}
