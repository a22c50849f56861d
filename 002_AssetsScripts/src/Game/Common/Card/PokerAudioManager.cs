/*
 * Turns card-game events into audio clip paths and hands each path to the shared AudioManager
 * through PlayAloneSound. PlayAudio covers fixed sound effects and spoken calls; PlayCardAudio
 * covers the announcement for a played hand, chosen by an integer card type and a card value. Both
 * methods pick a voice folder from the Sex argument, where 1 is male and 2 is female. Effect clips
 * always come from AudioPath, whatever the sex. The only timed step is the triple case: a
 * coroutine on this component plays its second clip interval_time seconds after the first. Init
 * and OnReset are empty, and the class keeps no state between calls beyond its public path and
 * delay fields.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.EldatoHall.Mananger;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Game.Common.Card
{
    public class PokerAudioManager : GameSingle<PokerAudioManager>
    {
        /// <summary>
        /// Folder prefix for sex-independent effect clips. Clip names are appended with no
        /// separator, so the trailing slash must stay; for example, CardAudioType.s_alert gives
        /// "Common/Poker/Audio/sound/s_alert".
        /// </summary>
        public string AudioPath = "Common/Poker/Audio/sound/";
        /// <summary>
        /// Voice folder used when Sex is 2. Like the other prefixes, it needs its trailing slash
        /// because the clip name is concatenated directly.
        /// </summary>
        public string FemaleVoicePath = "Common/Poker/Audio/female/";
        public string MaleVoicePath = "Common/Poker/Audio/male/";
        /// <summary>
        /// Delay in seconds that interval_PlayAudio waits before playing its clip. It is used only
        /// for the second half of the triple announcement in PlayCardAudio.
        /// </summary>
        public float interval_time = 0.6f;

        /// <summary>
        /// Both lifecycle hooks are empty: the class holds only configuration fields, so there is
        /// nothing to build or clear.
        /// </summary>
        protected override void Init()
        {
        }

        protected override void OnReset()
        {

        }

        /// <summary>
        /// 播放游戏音效(金币提示，胜利失败等等)性别Sex，1男2女
        /// </summary>
        /// <param name="AudioType_"></param>
        public void PlayAudio(CardAudioType AudioType_, int Sex = 2)
        {
            // Path stays empty unless Sex is exactly 1 or 2. Any other value, such as 0, makes
            // voice clips resolve to the bare name, for example "_double" with no folder.
            string Path = "";
            if (Sex == 2)
            {
                Path = FemaleVoicePath;
            }
            else if (Sex == 1)
            {
                Path = MaleVoicePath;
            }

            // The cases fall into two groups. Effect cases (lose through win) use AudioPath and
            // ignore Sex; the spoken cases from _double onward use the sex-dependent Path.
            switch (AudioType_)
            {
                // Each clip name is the enum member's own name from ToString, so renaming an enum
                // member also changes which asset is requested.
                case CardAudioType.lose: //lose                  
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.lose.ToString());
                    break;
                case CardAudioType.s_alert://音效：报警
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_alert.ToString());
                    break;
                case CardAudioType.s_countdown://音效：倒计时
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_countdown.ToString());
                    break;
                case CardAudioType.s_playcard://音效：出牌
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_playcard.ToString());
                    break;
                case CardAudioType.s_selectcard://音效：选牌
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_selectcard.ToString());
                    break;
                case CardAudioType.s_sendcard://音效：发牌
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_sendcard.ToString());
                    break;
                case CardAudioType.s_spring://音效：春天
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_spring.ToString());
                    break;
                case CardAudioType.win://win
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.win.ToString());
                    break;
                // The first voice case: with Sex 2 this requests
                // "Common/Poker/Audio/female/_double", and with Sex 1 the same name under the male
                // folder.
                case CardAudioType._double://加倍
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType._double.ToString());
                    break;
                // The _1 and _2 suffixes are chosen by the caller through the enum value. They are
                // not derived from Sex, so either clip can be played from either voice folder.
                case CardAudioType.left1_1://男孩剩一张
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.left1_1.ToString());
                    break;
                case CardAudioType.left1_2://女孩剩一张
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.left1_2.ToString());
                    break;
                case CardAudioType.left2_1: //男孩剩两张
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.left2_1.ToString());
                    break;
                case CardAudioType.left2_2://女孩剩两张
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.left2_2.ToString());
                    break;
                case CardAudioType.no_double://不加倍
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.no_double.ToString());
                    break;
                case CardAudioType.pass_0://表情
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.pass_0.ToString());
                    break;
                case CardAudioType.pass_1://不要
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.pass_1.ToString());
                    break;
                case CardAudioType.rate_0://叫零分
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.rate_0.ToString());
                    break;
                case CardAudioType.rate_1://一分
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.rate_1.ToString());
                    break;
                case CardAudioType.rate_2://二分
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.rate_2.ToString());
                    break;
                case CardAudioType.rate_3://三分
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.rate_3.ToString());
                    break;
                // Enum values not listed above, including those PlayCardAudio uses such as triple
                // or bomb, play nothing here.
                default:
                    break;
            }
        }
        /// <summary>
        /// 出牌音效
        /// </summary>
        /// <param name="Sex">性别</param>
        /// <param name="cardtype">牌型</param>
        /// <param name="cardvalue">牌值</param>
        /// <param name="PlayOut">出牌OR提示，决定火箭和炸弹是否播放音效，只有提示时不播放</param>
        public void PlayCardAudio(int Sex, int cardtype, int cardvalue, bool PlayOut = true)
        {
            // Same folder choice as in PlayAudio: only Sex 1 or 2 set a prefix, and anything else
            // leaves voice paths without a folder.
            string Path = "";
            // The card value is masked once before the switch, so every case and the log line
            // below work with the reduced value, not the raw argument.
            var value = GetCardValue(cardvalue);
            if (Sex == 2)
            {
                Path = FemaleVoicePath;
            }
            else if (Sex == 1)
            {
                Path = MaleVoicePath;
            }

            // Logs the masked value, not the raw cardvalue the caller passed in.
            GameDebug.LogYellow("音效类型" + cardtype + "/牌值" + value + "/性别" + Sex);
            switch (cardtype)
            {
                case 1: //单牌
                    // The shown code treats the game whose id is 28 specially: it checks the hall
                    // manager's last selected game on every single-card play.
                    if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 28)//崂山王牌
                    {
                        // Example: a masked value of 16 becomes 15, so the request is for
                        // "single_15" instead of "single_16". Every other value passes through
                        // unchanged.
                        if (value == 16)//红色王
                        {
                            value = value - 1;
                        }
                        // Both branches build the same "single_" + value name; the only difference
                        // between them is the 16-to-15 remap above.
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + "single_" + value);
                    }
                    else
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + "single_" + value);
                    break;

                case 2: //对牌
                    // Pairs follow the same rule as singles: in game id 28 a value of 16 is played
                    // as "pair_15", and otherwise the name is "pair_" plus the value.
                    if (AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 28)//崂山王牌
                    {
                        if (value == 16)
                        {
                            value = value - 1;
                        }
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + "pair_" + value);
                    }
                    else
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + "pair_" + value);
                    break;
                // A triple with nothing attached plays the "triple" voice clip right away, then
                // queues the single-card clip for the same value. For example, Sex 2 with value 5
                // gives ".../female/triple" now and ".../female/single_5" after interval_time (0.6
                // s by default).
                case 3: //三不带
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.triple.ToString());
                    // The delayed clip runs as a coroutine on this component. If the component is
                    // disabled or destroyed before the delay ends, the second clip does not play.
                    StartCoroutine(interval_PlayAudio(Path + "single_" + value));
                    break;
                // s_bg plays only when PlayOut is true. With PlayOut false, the s_bomb effect and
                // the spoken "bomb" clip are still requested.
                case 4: //炸弹
                    if (PlayOut)
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_bg.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_bomb.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.bomb.ToString());
                    break;
                case 5: //三带一
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType._3and1.ToString());
                    break;
                case 6: //三带2
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType._3and2.ToString());
                    break;
                case 7: //四带1
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType._4and1.ToString());
                    break;
                case 8:  //四带2
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType._4and2.ToString());
                    break;
                // Card types 9 and 10 only write a log line and produce no sound.
                case 9: //炸弹四带三单            
                    GameDebug.LogYellow("不存在四带3单 音效");
                    break;
                case 10: //四带两对
                    GameDebug.LogYellow("不存在四带两对音效");
                    break;
                // Cases 11 to 18 are identical: the s_doublestraight effect from AudioPath, then
                // the spoken "straight" clip from the voice folder.
                case 11: //三连对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_doublestraight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.straight.ToString());
                    break;
                case 12: //四连对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_doublestraight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.straight.ToString());
                    break;
                case 13://五连对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_doublestraight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.straight.ToString());
                    break;
                case 14://六连对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_doublestraight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.straight.ToString());
                    break;
                case 15://七连对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_doublestraight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.straight.ToString());
                    break;
                case 16://八连对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_doublestraight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.straight.ToString());
                    break;
                case 17://九连对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_doublestraight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.straight.ToString());
                    break;
                case 18://十连对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_doublestraight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.straight.ToString());
                    break;
                // Cases 19 to 30 play either the plane pair (s_plane plus plane) or the wings pair
                // (s_planewings plus planewings). Case 30 uses the plane pair even though its
                // label names a plane with wings.
                case 19://飞机不带
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_plane.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.plane.ToString());
                    break;
                case 20://飞机带对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_planewings.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.planewings.ToString());
                    break;
                case 21://飞机带两翼
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_planewings.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.planewings.ToString());
                    break;
                case 22: //二飞机不带
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_plane.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.plane.ToString());
                    break;
                case 23://二飞机带对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_planewings.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.planewings.ToString());
                    break;
                case 24://二飞机带两翼
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_planewings.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.planewings.ToString());
                    break;
                case 25://三飞机不带
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_plane.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.plane.ToString());
                    break;
                case 26://三飞机带对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_planewings.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.planewings.ToString());
                    break;
                case 27://三飞机带两翼
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_planewings.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.planewings.ToString());
                    break;
                case 28: //四飞机不带
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_plane.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.plane.ToString());
                    break;
                case 29://四飞机带对
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_planewings.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.planewings.ToString());
                    break;
                case 30://四飞机带两翼
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_plane.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.plane.ToString());
                    break;
                // Cases 31 to 39 all play the s_straight effect followed by the spoken
                // "doubelstraight" clip, spelled exactly as the enum member, whatever the
                // straight's length.
                case 31://五单顺
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_straight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.doubelstraight.ToString());
                    break;
                case 32://六单顺
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_straight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.doubelstraight.ToString());
                    break;
                case 33://七单顺
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_straight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.doubelstraight.ToString());
                    break;
                case 34://八单顺
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_straight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.doubelstraight.ToString());
                    break;
                case 35://九单顺
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_straight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.doubelstraight.ToString());
                    break;
                case 36://十单顺
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_straight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.doubelstraight.ToString());
                    break;
                case 37://十一单顺
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_straight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.doubelstraight.ToString());
                    break;
                case 38://十二单顺
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_straight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.doubelstraight.ToString());
                    break;
                case 39://十三单顺
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_straight.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.doubelstraight.ToString());
                    break;
                // The rocket follows the same PlayOut rule as the bomb: s_bg only when PlayOut is
                // true, with s_rocket and the spoken "rocket" clip requested either way.
                case 40://火箭
                    if (PlayOut)
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_bg.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPath + CardAudioType.s_rocket.ToString());
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType.rocket.ToString());
                    break;
                // Card type 41 plays the same voice clip as case 6.
                case 41:// 3带2
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound(Path + CardAudioType._3and2.ToString());
                    break;

                // Any card type outside 1 to 41 is silent and logs nothing beyond the line above.
                default:
                    break;
            }
        }

        /// <summary>
        /// Keeps only the low 8 bits of the card code. For example, 0x10E &amp; 0xff gives 0x0E,
        /// which is 14, and -1 gives 255. Any information in higher bits is dropped before clip
        /// names are built from the result.
        /// </summary>
        private int GetCardValue(int value)
        {
            int filterValue = 0xff;
            return value & filterValue;
        }

        /// <summary>
        /// Runs once per triple announcement. It waits interval_time seconds, then plays the path
        /// it was given, which was built at the moment the coroutine was queued.
        /// </summary>
        IEnumerator interval_PlayAudio(string path)
        {
            // WaitForSeconds counts scaled game time, so a time scale of zero holds the second
            // clip until time resumes.
            yield return new WaitForSeconds(interval_time);
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(path);
        }
    }
}
