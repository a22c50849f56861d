/*
 * Sets the game's background music as soon as the singleton initializes, then maps each
 * TgAudioEnum value to a call on the shared AudioManager. Each value either replaces the looping
 * music track through an AudioEnum entry or plays a one-shot sound loaded from a resource path.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;



namespace Assets.Scripts.Game.TGPD.Mananger
{
    public class TGAudioMananger : GameSingle<TGAudioMananger>
    {
        /// <summary>
        /// Init starts the background loop, so music plays before any TgAudio call is made.
        /// </summary>
        protected override void Init()
        {
            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.TGPDBG);
        }

        protected override void OnReset()
        {
        }
        

        public void TgAudio(TgAudioEnum type)
        {
            // Bg and Free swap the looping music track, and the other listed cases play one-shot
            // sounds by resource path; any value not listed falls through and plays nothing.
            switch(type)
            {
                case TgAudioEnum.Bg:
                    AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.TGPDBG);
                    break;
                case TgAudioEnum.LvClear:
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/TGPD/Prefabs/Audio/clear");
                    break;
                case TgAudioEnum.Free:
                    AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.TGPDBG_FREEE);
                    break;
                case TgAudioEnum.ClearJiaQian:
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/TGPD/Prefabs/Audio/jiaqian");
                    break;
                case TgAudioEnum.Start:
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/TGPD/Prefabs/Audio/start");
                    break;
                case TgAudioEnum.Win:
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/TGPD/Prefabs/Audio/win");
                    break;
                case TgAudioEnum.LieBu:
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/TGPD/Prefabs/Audio/csd_note");
                    break;
            }
        }
    }
}
