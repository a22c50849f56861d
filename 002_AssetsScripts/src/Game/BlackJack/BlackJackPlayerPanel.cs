/*
 * Drives the seat displays and round effects at the Blackjack table. Server station numbers are
 * converted by BlackJackManager.ChairNOToNewCoordinate into local seat indexes, where index 0 is
 * the local player. UpdateUser fills seats, PlayerLeave hides them, and SetParticle applies each
 * seat's result. SetParticle adds winnings to the money text, plays the money effect and clears
 * chips, and gives the local player a sound and a banner.
 */
using System.Collections;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BlackJack
{
    public class BlackJackPlayerPanel : NBasePanel
    {
        /// <summary>
        /// 玩家信息
        /// </summary>
        public PlayerItem[] player;

        /// <summary>
        /// 开始发牌动画
        /// </summary>
        public GameObject start;

        /// <summary>
        /// Result banners for win, loss and tie; ShowParticle scales one of them in and back out.
        /// </summary>
        public Transform win, lose, tie;

        protected override void OnInit()
        {
            BaseNMaskCollider.IsCollider = false;
            BaseNMaskCollider.IsColor = false;
        }

        protected override void OnRemove()
        {
        }

        protected override void OnStart()
        {
        }

        /// <summary>
        /// Only the first three seats are reset: the watch state is cleared and the chip text is
        /// set to "0.00".
        /// </summary>
        public void GameInit()
        {
            for (int i = 0; i < 3; i++)
            {
                player[i].SetWatchState(false);
                player[i].chipText.text = 0.ToString("0.00");
            }
        }

        /// <summary>
        /// Waits half a second, then calls RemoveProtect on the first three seats.
        /// </summary>
        public IEnumerator RemoveProtect()
        {
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < 3; i++)
            {
                player[i].RemoveProtect();
            }
        }

        public void GameStartAnim()
        {
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/start");
            start.GetComponent<Animation>().Play();
        }

        public void UpdateUser(PlayerBase[] info, bool isInit)
        {
            // On init every seat is hidden first, so seats not named in info stay hidden.
            if (isInit)
            {
                for (int i = 0; i < player.Length; i++)
                {
                    player[i].gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < info.Length; i++)
            {
                // The mapping is relative to myStation, so the local player's station lands on
                // seat 0 and is flagged isMe.
                int index = GameSingle<BlackJackManager>.Instance.ChairNOToNewCoordinate(info[i].station,
                    GameSingle<BlackJackManager>.Instance.myStation);
                player[index].gameObject.SetActive(true);
                player[index].UpdateData(info[i]);
                if (index == 0)
                {
                    player[index].isMe = true;
                }
            }
        }

        public void PlayerLeave(int pos, int state)
        {
            int index = GameSingle<BlackJackManager>.Instance.ChairNOToNewCoordinate(pos,
                GameSingle<BlackJackManager>.Instance.myStation);

            // The seat is hidden only for state 1; any other state leaves it visible.
            if (state == 1)
                player[index].gameObject.SetActive(false);
        }

        /// <summary>
        /// 出牌计时器
        /// </summary>
        /// <param name="index"></param>
        /// <param name="nowTime"></param>
        public void SetOutPosTimer(int index, float nowTime = 10f)
        {
            // The timer starts only on an active seat, so hidden seats are skipped.
            if (player[index].gameObject.activeSelf)
            {
                player[index].SetOutPosTimer(nowTime);
            }
        }

        public void RemoveLastPosTimer(int index)
        {
            player[index].RemoveLastPosTimer();
        }

        /// <summary>
        /// 设置赢特效
        /// </summary>
        /// <param name="result"></param>
        public void SetParticle(PBTripleIntLong[] result

        )
        {
            // Each entry carries a station in one, an outcome in two (2 win, 0 loss, 1 tie) and an
            // amount in three, stored in thousandths.
            for (int i = 0; i < result.Length; i++)
            {
                int index = GameSingle<BlackJackManager>.Instance.ChairNOToNewCoordinate(result[i].one,
                    GameSingle<BlackJackManager>.Instance.myStation);

                // Only positive amounts are added to the displayed money; for example three = 2500
                // adds 2.5 to the parsed text.
                if (result[i].three > 0)
                {
                    player[index].money.text =
                        (float.Parse(player[index].money.text) + result[i].three / 1000f).ToString();
                }

                //播放特效
                GameSingle<ADDMoneyAmt>.Instance.PlayAmt(player[index].headImg.transform, result[i].three / 1000f, 3f);

                // Sound and the banner are only for the local player; a tie (two of 1) plays no sound.
                if (index == 0)
                {
                    //输赢音效播放
                    if (result[i].two == 2)
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/win");
                    }
                    else if (result[i].two == 0)
                    {
                        AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/lost");
                    }
                }

                if (index == 0)
                {
                    // The banner runs as its own coroutine, so the loop goes on with the other
                    // seats meanwhile.
                    StartCoroutine(ShowParticle(result[i].two));
                }

                player[index].RemoveChip(result[i].two);
            }
        }


        /// <summary>
        /// Outcome 2, 0 or 1 selects the win, lose or tie banner. The banner grows to full size
        /// over 2 s, stays until 3 s have passed, then shrinks to zero over 1.5 s.
        /// </summary>
        private IEnumerator ShowParticle(float winMoney)
        {
            Vector3 outScale = new Vector3(1, 1, 1);
            float stayTime = 2f;
            Transform outT = null;
            if (winMoney == 2)
            {
                win.DOScale(outScale, stayTime);
                outT = win;
            }
            else if (winMoney == 0)
            {
                lose.DOScale(outScale, stayTime);
                outT = lose;
            }
            else if (winMoney == 1)
            {
                tie.DOScale(outScale, stayTime);
                outT = tie;
            }

            yield return new WaitForSeconds(3f);
            outT.DOScale(Vector3.zero, 1.5f);
        }
    }
}
