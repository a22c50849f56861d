/*
 * Plays the end-of-round card reveal for one settlement view. SetxianData runs as a coroutine and
 * merges the xian and zhuang cards into one alternating six-slot list. It flips the cards one by
 * one and keeps running totals in the two result images through Updatevalue. It then reads those
 * totals back from the images' text to choose point sounds, and shows the win image picked by the
 * result code. Finally it calls init to clear cards and totals, hides itself and shows RoomObject.
 * All sounds and most delays are skipped when GameUIManager has no DeskPanel_, but the visuals
 * still run.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BJL.Manager;
using Assets.Scripts.Game.BJL.UI;
using Assets.Scripts.Game.Card;
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace Assets.Scripts.Game.BJL.UI
{
    /// <summary>
    /// 结算节点
    /// </summary>
    [Hotfix]
    public class Settlementitem : MonoBehaviour
    {
        /// <summary>
        /// Set in Start and used at the end of SetxianData to hide this object. If the coroutine
        /// finishes before Start has run, it is still null and the object stays visible.
        /// </summary>
        GameObject OBJ;
        /// <summary>
        /// 房间根节点
        /// </summary>
        public GameObject RoomObject;
        /// <summary>
        /// 开牌显示结果用
        /// </summary>
        public CardItem[] cardlist;
        /// <summary>
        /// 闲家结果图片
        /// </summary>
        public Image xianimg;
        /// <summary>
        /// 庄家结果图片
        /// </summary>
        public Image zhuangimg;
        /// <summary>
        /// 闲家胜利动画
        /// </summary>
        public Image xianwin;
        /// <summary>
        /// 庄家胜利动画
        /// </summary>
        public Image zhuagwin;
        /// <summary>
        /// 闲和
        /// </summary>
        public Image hewin;


        // Use this for initialization
        private void Start()
        {
            OBJ = this.gameObject;
        }
        #region Hotfix
        /// <summary>
        /// 展示牌面
        /// </summary>
        /// <param name="xian"></param>
        /// <param name="zhuang"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public IEnumerator SetxianData(int[] xian, int[] zhuang, int result)
        {
            // The alert and stop cues, with their 1.3 s of waiting, play only while a desk panel
            // exists.
            if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
            {
                GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.alert);

                yield return new WaitForSeconds(0.8f);

                GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.stop);

                yield return new WaitForSeconds(0.5f);
            }

            // numlist alternates sides. Even slots 0, 2 and 4 hold xian cards and odd slots 1, 3
            // and 5 hold zhuang cards, so the loop reveals xian, zhuang, xian, zhuang and then the
            // optional third cards.
            int[] numlist = mergelist(xian, zhuang);
            // Each flag is set on its side's first two cards and cleared by that side's third
            // card. After the loop it is true only for a side that stopped at two cards, and it
            // gates the 8 and 9 sounds below.
            bool isplayacrd = false;
            bool isplayzhung = false;

            if (numlist != null)
            {
                //依序显示牌面
                for (int i = 0; i < numlist.Length; i++)
                {
                    // A zero slot means no card, so a missing third card is skipped without any
                    // delay. cardlist needs at least six entries, because i runs up to 5.
                    if (numlist[i] != 0 && cardlist[i] != null)
                    {
                        cardlist[i].gameObject.SetActive(true);
                        cardlist[i].ShowCard_(numlist[i], new Vector3(0f, 180f, 0f), 0.5f);
                        yield return new WaitForSeconds(0.2f);

                        if (i % 2 == 0)
                        {
                            if (xianimg != null)
                            {
                                xianimg.enabled = true;
                                // The last argument is true when this is the xian side's final
                                // card: slot 2 when slot 4 is empty, or slot 4 itself. For
                                // example, slot 2 with numlist[4] = 0 passes true.
                                Updatevalue(3, numlist[i], xianimg, i == 2 ? (numlist[i + 2] == 0 ? true : false) : i == 4 ? true : false);
                                if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
                                {
                                    if (i != 4)
                                    {
                                        isplayacrd = true;
                                        GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player);
                                    }
                                    else
                                    {
                                        // A third xian card clears the flag, so the later player_8
                                        // or player_9 sound is not chosen for a three-card total.
                                        isplayacrd = false;

                                        GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player_add);
                                    }
                                }
                            }
                        }
                        else if (zhuangimg != null)
                        {
                            zhuangimg.enabled = true;
                            Updatevalue(1, numlist[i], zhuangimg, i == 3 ? (numlist[i + 2] == 0 ? true : false) : i == 5 ? true : false);
                            if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
                            {
                                if (i == 5)
                                {
                                    isplayzhung = false;
                                    // When the xian side also drew a third card, the flag is false
                                    // and an extra 0.5 s separates banker_add from the sound just
                                    // played.
                                    if (!isplayacrd)
                                    {
                                        yield return new WaitForSeconds(0.5f);
                                    }

                                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.banker_add);
                                }
                                else
                                {
                                    isplayzhung = true;

                                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.banker);
                                }
                            }
                        }
                        // Each revealed card takes 0.9 s in all: the 0.2 s flip wait above plus
                        // this 0.7 s.
                        yield return new WaitForSeconds(0.7f);
                    }
                }
            }
            if (xianimg == null)
            {
                yield break;
            }
            if (xianimg.transform.GetChild(0).GetComponent<Text>() == null)
            {
                yield break;
            }
            // The xian total is read back from the text Updatevalue wrote, so it counts only the
            // cards revealed in the loop.
            int xiantt = int.Parse(xianimg.transform.GetChild(0).GetComponent<Text>().text);
            if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
            {
                // An 8 or 9 on two cards plays its own sound. Any other total, or a three-card 8
                // or 9, plays the generic player cue and then point_ with the number. Example:
                // xiantt 9 with isplayacrd true plays player_9 and then waits 2.5 s.
                if (xiantt == 8 && isplayacrd)
                {
                    yield return new WaitForSeconds(1f);
                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player_8);
                    yield return new WaitForSeconds(1.5f);
                    if (isplayzhung)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }
                }else
                   if (xiantt == 9 && isplayacrd)
                {
                    yield return new WaitForSeconds(1f);
                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player_9);
                    yield return new WaitForSeconds(1.5f);
                    if (isplayzhung)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player);
                    yield return new WaitForSeconds(0.8f);
                    // These extra pauses depend on which sides drew a third card, and they space
                    // the xian announcement from the zhuang one that follows.
                    if (isplayacrd && !isplayzhung)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }

                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.point_, xiantt);
                    if (isplayzhung)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }else if(!isplayacrd && !isplayzhung)
                    {
                        yield return new WaitForSeconds(0.8f);
                    }
                }

                // The zhuang total is read and announced only inside the desk-panel branch.
                // Without a desk panel, control goes straight to the result display.
                if (zhuangimg == null)
                {
                    yield break;
                }
                if (zhuangimg.transform.GetChild(0).GetComponent<Text>() == null)
                {
                    yield break;
                }
                int zhuangtt = int.Parse(zhuangimg.transform.GetChild(0).GetComponent<Text>().text);
                // Mirrors the xian case. banker_8 and banker_9 play only when the zhuang side kept
                // two cards; otherwise banker plays, then point_ with the total.
                if (zhuangtt == 8 && isplayzhung)
                {
                    if (!isplayacrd)
                    {
                        yield return new WaitForSeconds(1f);
                    }
                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.banker_8);
                    yield return new WaitForSeconds(1.8f);
                }else if(zhuangtt == 9 && isplayzhung)
                {
                    if (!isplayacrd)
                    {
                        yield return new WaitForSeconds(1f);
                    }
                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.banker_9);
                    yield return new WaitForSeconds(1.8f);
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.banker);
                    yield return new WaitForSeconds(0.8f);
                    GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.point_, zhuangtt);
                    yield return new WaitForSeconds(0.8f);
                }
            }
            // The ones digit of result picks the outcome image, and the tens digit picks extra
            // pair sounds. Example: result 21 gives r = 1 and a tens digit of 2, so zhuagwin
            // scales in, player_pair plays, and after 0.7 s banker_win plays.
            int r = result % 10;
            if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
            {
                yield return new WaitForSeconds(0.3f);
                GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.papa);
                yield return new WaitForSeconds(0.3f);
            }
            //1 庄  2 和 3 闲
            if (r == 1)
            {
                if (zhuagwin != null)
                {
                    zhuagwin.enabled = true;
                    // Starting from zero scale lets DOScale grow the image to full size over 0.3
                    // s.
                    zhuagwin.transform.localScale = Vector3.zero;
                    zhuagwin.transform.DOScale(Vector3.one, 0.3f);
                    if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
                    {
                        // In this branch a tens digit of 2 or 3 plays player_pair and 1 plays
                        // banker_pair. Each adds 0.7 s before the outcome sound.
                        if (result / 10 % 10 == 3 || result / 10 % 10 == 2)
                        {
                            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player_pair);
                            yield return new WaitForSeconds(0.7f);
                        }
                        if (result / 10 % 10 == 1)
                        {

                            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.banker_pair);
                            yield return new WaitForSeconds(0.7f);
                        }
                        GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.banker_win);
                    }
                }
            }
            else if (r == 2)
            {
                if (hewin != null)
                {
                    hewin.enabled = true;
                    hewin.transform.localScale = Vector3.zero;
                    hewin.transform.DOScale(Vector3.one, 0.3f);
                    if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
                    {
                        // Tens digits 1, 2 and 3 are tested separately; at most one matches, so at
                        // most one pair sound plays before tie.
                        if (result / 10 % 10 == 1)
                        {
                            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.banker_pair);
                            yield return new WaitForSeconds(0.7f);
                        }
                        if (result / 10 % 10 == 2)
                        {
                            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player_pair);
                            yield return new WaitForSeconds(0.7f);
                        }
                        if (result / 10 % 10 == 3)
                        {
                            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player_pair);
                            yield return new WaitForSeconds(0.7f);
                        }
                        GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.tie);
                    }
                }
            }
            else if (r == 3)
            {
                if (xianwin)
                {
                    xianwin.enabled = true;
                    xianwin.transform.localScale = Vector3.zero;
                    xianwin.transform.DOScale(Vector3.one, 0.3f);
                    if (GameSingle<GameUIManager>.Instance.DeskPanel_ != null)
                    {
                        if (result / 10 % 10 == 1)
                        {
                            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.banker_pair);
                            yield return new WaitForSeconds(0.7f);
                        }
                        if (result / 10 % 10 == 2)
                        {
                            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player_pair);
                            yield return new WaitForSeconds(0.7f);
                        }
                        if (result / 10 % 10 == 3)
                        {
                            GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player_pair);
                            yield return new WaitForSeconds(0.7f);
                        }
                        GameSingle<GameUIManager>.Instance.PlayAudio(BJLAudioType.player_win);
                    }
                }
            }
            // After a 1 s hold the view is reset. init runs only when xianimg exists, since init
            // writes to it directly.
            yield return new WaitForSeconds(1);
            if (xianimg != null)
            {
                init();
            }
            if (OBJ != null)
            {
                OBJ.SetActive(false);
                // Hiding this view and activating RoomObject hands the screen back to the room
                // view.
                RoomObject.SetActive(true);
                GameDebug.LogRed("測試關閉卡牌！！！！！！！！");
            }
        }
        /// <summary>
        /// 初始化展示当局牌面
        /// </summary>
        public void init()
        {

            // Every card gets its back child re-enabled and is then hidden, ready for the next
            // ShowCard_ call.
            for (int i = 0; i < cardlist.Length; i++)
            {
                cardlist[i].back.gameObject.SetActive(true);
                cardlist[i].transform.localRotation = Quaternion.Euler(Vector3.one);
                cardlist[i].gameObject.SetActive(false);

            }
            xianimg.enabled = false;
            // Clearing the text is needed because Updatevalue treats an empty string as the start
            // of a new total and otherwise adds to the old one.
            xianimg.GetComponentInChildren<Text>().text = "";

            zhuangimg.enabled = false;
            zhuangimg.GetComponentInChildren<Text>().text = "";

            // All three win images are hidden, so the next round shows only its own outcome.
            xianwin.enabled = false;

            zhuagwin.enabled = false;

            hewin.enabled = false;
        }
        /// <summary>
        /// 数组格式化
        /// </summary>
        /// <param name="xian"></param>
        /// <param name="zhuang"></param>
        /// <returns></returns>
        private int[] mergelist(int[] xian, int[] zhuang)
        {
            // Both arrays need at least two elements. A third card is copied only when the array
            // has more than two elements and its last element is nonzero; otherwise the slot is 0,
            // which the reveal loop skips. Example: xian {5, 3} gives slots 0, 2, 4 = 5, 3, 0.
            int xiannum = (xian.Length);
            int zhuangnum = (zhuang.Length);
            int[] numlist = new int[6];

            numlist[0] = xian[0];
            numlist[1] = zhuang[0];

            numlist[2] = xian[1];
            numlist[3] = zhuang[1];
            if ((xiannum > 2 && xian[xian.Length - 1] != 0))
            {
                numlist[4] = xian[2];
            }
            else
            {
                numlist[4] = 0;
            }
            if ((zhuangnum > 2 && zhuang[zhuang.Length - 1] != 0))
            {
                numlist[5] = zhuang[2];
            }
            else
            {
                numlist[5] = 0;
            }
            return numlist;
        }
        /// <summary>
        /// 显示目标图片值
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <param name="text_"></param>
        /// <param name="isplay"></param>
        private void Updatevalue(int type, int value, Image text_, bool isplay = false)
        {
           

            // Only the low eight bits of the card value are used. A masked value of 10 or more
            // adds zero, and the running total is kept modulo 10. Example: 7 then 6 shows "7" then
            // "3", and 7 then 12 shows "7" then "7".
            int num0 = 0xff;
            int num = value & num0;

            // A null image leaves every total unchanged.
            if (text_ == null)
                return;
            Text text = text_.GetComponentInChildren<Text>();

            if (text != null)
            {
                if (num >= 10)
                {
                    num = 0;
                }
                // An empty text starts a new total, which depends on init having cleared it after
                // the previous round.
                if (text.text == "")
                {
                    text.text = num.ToString();
                }
                else
                {
                    text.text = ((int.Parse(text.text) + num) % 10).ToString();
                }
            }
        }
        #endregion
    }
}
