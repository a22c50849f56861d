/*
 * Runs the settings panel, which has an audio tab and a game tab. OnStart shows the tab buttons
 * only when the loaded level is "Game", caches the two tab images with their starting sprites, and
 * hooks up every button and slider. OnInit plays the scale animation and copies volumes and mute
 * states from AudioManager into the controls. Sliders and mute buttons write straight back to
 * AudioManager. The game tab swaps the tab sprites and refills both scroll views from
 * SettingMananger, and the change-user button clears login and payment state and loads the Login
 * scene.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.Loading.Mananger;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Login.Mananger;
using Assets.Scripts.Module.Recharge.Mananger;
using Assets.Scripts.Module.Setting.Mananger;
using Assets.Scripts.Module.Setting.Ui;
using Assets.Scripts.Tool;
using Assets.Loader.Scripts.UI;
using DG.Tweening;
using LitJson;
using Assets.Scripts.Core.Register;

namespace Assets.Scripts.Module.Setting.Ui
{
    public class SettingPanel : NBasePanel
    {
        public UnityEngine.UI.Slider SliderSound;
        public UnityEngine.UI.Slider SliderMusic;

        public UnityEngine.UI.Image BtnSound;
        public UnityEngine.UI.Image BtnSoundDisable;
        public UnityEngine.UI.Image BtnMusic;
        public UnityEngine.UI.Image BtnMusicDisable;

        public UnityEngine.GameObject BtnChangeUser;
        public UnityEngine.GameObject BtnX;

        public UnityEngine.GameObject LeftSelectAudio;
        public UnityEngine.GameObject LeftSelectGame;
        /// <summary>
        /// Cached in OnStart so the tab handlers can swap sprites without repeated GetComponent
        /// calls.
        /// </summary>
        private UnityEngine.UI.Image LeftSelectAudioImg;
        private UnityEngine.UI.Image LeftSelectGameImg;
        /// <summary>
        /// The sprites each tab image starts with. OnLeftSelectGame swaps them and
        /// OnLeftSelectAudio puts them back, so they must be read before either handler runs.
        /// </summary>
        private UnityEngine.Sprite LeftSelectAudioSprite;
        private UnityEngine.Sprite LeftSelectGameSprite;


        public UnityEngine.GameObject RightAudioPanel;
        public UnityEngine.GameObject RightGamePanel;

        

        public BaseScrollView ZhuoZiScrollView;
        public BaseScrollView BrandScrollView;

        public CommonColorTxt AudioOutline;
        public CommonColorTxt Gameline;

        protected override void OnStart()
        {
            // Outside the "Game" level both tab buttons are hidden, so the tabs cannot be switched
            // from this panel.
            if (UnityEngine.Application.loadedLevelName == "Game")
            {
                LeftSelectAudio.SetActive(true);
                LeftSelectGame.SetActive(true);
            }
            else
            {
                LeftSelectAudio.SetActive(false);
                LeftSelectGame.SetActive(false);
            }
            // Starts with the audio tab styled as selected, using the same colour pair that
            // OnLeftSelectAudio applies.
            AudioOutline.SetColot(CommonColorTxt.SetColor.Cffffff, CommonColorTxt.SetColor.C7f3c14, true);
            Gameline.SetColot(CommonColorTxt.SetColor.Cffffff, CommonColorTxt.SetColor.C096558, true);
            LeftSelectAudioImg = LeftSelectAudio.GetComponent<UnityEngine.UI.Image>();
            LeftSelectGameImg = LeftSelectGame.GetComponent<UnityEngine.UI.Image>();

            LeftSelectAudioSprite= LeftSelectAudio.GetComponent<UnityEngine.UI.Image>().sprite;
            LeftSelectGameSprite = LeftSelectGame.GetComponent<UnityEngine.UI.Image>().sprite;

            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(BtnChangeUser).onClick += OnBtnChangeUser;
            UGUIEventTriggerListener.Get(LeftSelectAudio).onClick += OnLeftSelectAudio;
            UGUIEventTriggerListener.Get(LeftSelectGame).onClick += OnLeftSelectGame;


            SliderSound.onValueChanged.AddListener(OnSoundValueChange);
            SliderMusic.onValueChanged.AddListener(OnMusicValueChange);
            UGUIEventTriggerListener.Get(BtnSound.gameObject).onClick += OnBtnSound;
            UGUIEventTriggerListener.Get(BtnMusic.gameObject).onClick += OnBtnMusic;
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartScaleAnimaton();

            //声音大小获取从声音管理器
            SliderSound.value = AlwaySingle<AudioManager>.Instance.SoundVolume;
            // If the listeners are already attached, writing a slider value raises onValueChanged
            // when the value differs, which calls the volume handlers back with the same value.
            SliderMusic.value = AlwaySingle<AudioManager>.Instance.MusicVolume;

            //声音和音乐状态从声音管理器
            BtnSoundDisable.gameObject.SetActive(AlwaySingle<AudioManager>.Instance.SoundVolume <= 0f);
            BtnMusicDisable.gameObject.SetActive(AlwaySingle<AudioManager>.Instance.MusicVolume <= 0f);

            // 切换账户只有在大厅才会出现

            BtnChangeUser.SetActive(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Hall");
        }


        protected override void OnRemove()
        {
        }

        void OnSoundValueChange(float value)
        {
            AlwaySingle<AudioManager>.Instance.SoundVolume = value;
            // The disable image follows the stored volume and is active at 0 or below, so dragging
            // a slider to its minimum shows it.
            BtnSoundDisable.gameObject.SetActive(AlwaySingle<AudioManager>.Instance.SoundVolume <= 0f);
        }

        void OnMusicValueChange(float value)
        {
            AlwaySingle<AudioManager>.Instance.MusicVolume = value;
            BtnMusicDisable.gameObject.SetActive(AlwaySingle<AudioManager>.Instance.MusicVolume <= 0f);
        }

        void OnBtnSound(UnityEngine.GameObject obj)
        {
            // Toggles rather than restores: any volume above 0 becomes 0, and 0 becomes 0.5. For
            // example, 0.3 goes to 0, and a second click gives 0.5, not 0.3.
            AlwaySingle<AudioManager>.Instance.SoundVolume = AlwaySingle<AudioManager>.Instance.SoundVolume > 0f ? 0f : 0.5f;
            //声音大小获取从声音管理器
            SliderSound.value = AlwaySingle<AudioManager>.Instance.SoundVolume;
            BtnSoundDisable.gameObject.SetActive(AlwaySingle<AudioManager>.Instance.SoundVolume <= 0f);
        }
        void OnBtnMusic(UnityEngine.GameObject obj)
        {
            // Same toggle as OnBtnSound, applied to the music volume.
            AlwaySingle<AudioManager>.Instance.MusicVolume = AlwaySingle<AudioManager>.Instance.MusicVolume > 0f ? 0f : 0.5f;

            //声音大小获取从声音管理器
            SliderMusic.value = AlwaySingle<AudioManager>.Instance.MusicVolume;
            BtnMusicDisable.gameObject.SetActive(AlwaySingle<AudioManager>.Instance.MusicVolume <= 0f);
        }

        void OnBtnX(UnityEngine.GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            RemoveStaticPanel();
        }

        void OnBtnChangeUser(UnityEngine.GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // This handler can only be clicked while the button is visible, which OnInit and
            // OnLeftSelectAudio limit to the "Hall" scene.
            AlwaySingle<LoginManager>.Instance.RremoveWeichatInfo();
            AlwaySingle<PaymentMananger>.Instance.Reset();
            AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.Login, true);
        }

        void OnLeftSelectAudio(UnityEngine.GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // The audio tab brings back the change-user button, but only in the "Hall" scene,
            // matching OnInit.
            BtnChangeUser.SetActive(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Hall");
            RightAudioPanel.SetActive(true);
            RightGamePanel.SetActive(false);
            AudioOutline.SetColot(CommonColorTxt.SetColor.Cffffff, CommonColorTxt.SetColor.C7f3c14,true);
            Gameline.SetColot(CommonColorTxt.SetColor.Cffffff, CommonColorTxt.SetColor.C096558,true);
            // Restores the starting sprites that OnLeftSelectGame swapped.
            LeftSelectAudioImg.sprite = LeftSelectAudioSprite;
            LeftSelectGameImg.sprite = LeftSelectGameSprite;
        }

        UnityEngine.Color ColorOut1 = new UnityEngine.Color(90f / 255f, 53f / 255f, 3f / 255f, 1f);
        UnityEngine.Color ColorOut2 = new UnityEngine.Color(1f / 255f, 61 / 255f, 43f / 255f, 1f);
        void OnLeftSelectGame(UnityEngine.GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            // The change-user button is hidden on the game tab whatever the scene.
            BtnChangeUser.SetActive(false);
            RightAudioPanel.SetActive(false);
            RightGamePanel.SetActive(true );
            AudioOutline.SetColot(CommonColorTxt.SetColor.Cffffff, CommonColorTxt.SetColor.C096558,true);
            Gameline.SetColot(CommonColorTxt.SetColor.Cffffff,CommonColorTxt.SetColor.C7f3c14,true);
            // The two tab images trade their starting sprites; OnLeftSelectAudio swaps them back.
            LeftSelectAudioImg.sprite = LeftSelectGameSprite;
            LeftSelectGameImg.sprite = LeftSelectAudioSprite;
            // Both lists are rebuilt from fresh SettingMananger data on every visit to the game
            // tab.
            ZhuoZiScrollView.RefreshPrefabs(AlwaySingle<SettingMananger>.Instance.GetUpItemDatas(),false);
            BrandScrollView.RefreshPrefabs(AlwaySingle<SettingMananger>.Instance.GetDownItemDatas(), false);
        }
    }
}
