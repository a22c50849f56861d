/*
 * Plays the Zjh table's sounds through the shared AudioManager singleton. Init starts the looping
 * background music. ZjhAudio maps each game action to a clip: voice lines get a gendered, randomly
 * numbered variant from GetPathToGrilOrBoy, and effect sounds use a fixed path.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Zjh.Event;
using Assets.Scripts.Manager.Audio;
using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.Zjh.Mananger
{
    public class ZjhAudioMananger : GameSingle<ZjhAudioMananger>
    {
        protected override void Init()
        {
            //游戏背景音乐
            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.ZjhBg);
        }
        protected override void OnReset()
        {
        }
        protected override void Update()
        {
            base.Update();
        }
        /// <summary>
        /// 炸金花音效
        /// </summary>
        /// <param name="type">音效枚举</param>
        public void ZjhAudio(bool isBoy, ZjhAudioEnum type)
        {
            // Any value with no case here plays nothing.
            switch (type)
            {
                case ZjhAudioEnum.JiaZhu:       AlwaySingle<AudioManager>.Instance.PlayAloneSound(GetPathToGrilOrBoy("Game/ZJH/Audio/add", isBoy, 3));          break;
                case ZjhAudioEnum.BiPai:        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GetPathToGrilOrBoy("Game/ZJH/Audio/cmp", isBoy, 3));          break;
                case ZjhAudioEnum.Boom:         AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/ZJH/Audio/cmp_boom");                                   break;
                case ZjhAudioEnum.FaPai:        AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/ZJH/Audio/sendcards");                                  break;
                case ZjhAudioEnum.GenZhu:       AlwaySingle<AudioManager>.Instance.PlayAloneSound(GetPathToGrilOrBoy("Game/ZJH/Audio/follow", isBoy, 3));       break;
                // Here isBoy only acts as an on/off switch: the coin sound has no gendered variant
                // and plays only when isBoy is true.
                case ZjhAudioEnum.JinBiFly:     if (isBoy)
                                                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/ZJH/Audio/fly_gold");
                                                break;
                case ZjhAudioEnum.KanPai:       AlwaySingle<AudioManager>.Instance.PlayAloneSound(GetPathToGrilOrBoy("Game/ZJH/Audio/see", isBoy, 3));          break;
                case ZjhAudioEnum.QiPai:        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GetPathToGrilOrBoy("Game/ZJH/Audio/drop", isBoy, 3));         break;
                // The all-in voice picks among four numbered variants; the other voice lines pick
                // among three.
                case ZjhAudioEnum.QuanYa:       AlwaySingle<AudioManager>.Instance.PlayAloneSound(GetPathToGrilOrBoy("Game/ZJH/Audio/all", isBoy, 4));          break;
                case ZjhAudioEnum.ShuLe:        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GetPathToGrilOrBoy("Game/ZJH/Audio/fail", isBoy, 3));         break;
                case ZjhAudioEnum.ShanSuo:      AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/ZJH/Audio/special_bg");                                break;
            }
        }

        string GetPathToGrilOrBoy(string root ,bool isBoy,int max)
        {
            string path = root;
            string sex = isBoy ? "_boy_":"_girl_";
            // Random.Range with int arguments excludes the upper bound, so max + 1 gives 1 to max.
            // For example, root "Game/ZJH/Audio/add" with isBoy true and max 3 can return
            // "Game/ZJH/Audio/add_boy_2".
            int rand = UnityEngine.Random.Range(1, max + 1);
            return path + sex + rand;
        }

    }
}
