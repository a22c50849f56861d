/*
 * Runs the end-of-round screen. OnInit wires the leave and play-again buttons, SetSettlement pops
 * the all-win or all-lose banner, and ShowCoinAnim moves coins between seats through the players
 * held by GameUIManager. Coins first flow from each losing seat to the banker, then, after a delay
 * sized by the number of losers, from the banker to each winner. GameStart reinitialises the game
 * after a delay and closes the panel. Both buttons also close it, and the leave button first sends
 * an exit request to the hall.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Core.UI;

namespace Assets.Scripts.Game.MPQZ
{
    public class SettlementPanel : NBasePanel
    {
        /// <summary>
        /// 通赢
        /// </summary>
        public Transform win;
        /// <summary>
        /// 通输
        /// </summary>
        public Transform lose;
        /// <summary>
        /// 离开
        /// </summary>
        public GameObject leaveGame;
        /// <summary>
        /// 再来一局
        /// </summary>
        public GameObject playAgain;

        /// <summary>
        /// 金币飞出动画
        /// </summary>
        public Transform[] CoinPos;

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnInit()
        {
            UGUIEventTriggerListener.Get(leaveGame).onClick += LeaveGame;
            UGUIEventTriggerListener.Get(playAgain).onClick += PlayAgain;
        }

        /// <summary>
        /// 销毁
        /// </summary>
        protected override void OnRemove()
        {
        }

        /// <summary>
        /// 结算面板开始
        /// </summary>
        protected override void OnStart()
        {
            // Clears both static flags on BaseNMaskCollider when the panel starts.
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
        }

        /// <summary>
        /// 赢 输动画
        /// </summary>
        /// <param name="isWin"></param>
        public void SetSettlement(bool isWin)
        {
            Vector3 vec = new Vector3(1f, 1f, 1f);
            float time = 2;
            // The chosen banner scales up to 1 over 2s, and ShowBtn then shrinks it back to zero
            // between 3s and 4.5s.
            if (isWin)
            {
                win.DOScale(vec, time);
                StartCoroutine(ShowBtn(win, 1.5f));
            }
            else
            {
                lose.DOScale(vec, time);
                StartCoroutine(ShowBtn(lose, 1.5f));
            }
        }
        /// <summary>
        /// 等动画
        /// </summary>
        /// <returns></returns>
        IEnumerator ShowBtn(Transform trans, float time)
        {
            // The 3s wait starts together with the grow tween, so the banner stays fully shown
            // from 2s to 3s.
            yield return new WaitForSeconds(3f);
            trans.DOScale(Vector3.zero, time);
        }
        /// <summary>
        /// 结算动画
        /// </summary>
        /// <param name="winResult">赢了的人</param>
        /// <param name="loseResult">输了的人</param>
        /// <param name="bankerStation">庄家位置</param>
        /// <param name="resultPlayerCoin">结算金币</param>
        /// <param name="winPlayerCoin">下注金额</param>
        /// <returns></returns>
        public IEnumerator ShowCoinAnim(List<int> winResult, List<int> loseResult, int bankerStation, long[] resultPlayerCoin, long[] winPlayerCoin)
        {
            // Phase one: each loser other than the banker sends coins from its CoinPos to the
            // banker's; the final false argument marks this direction.
            for (int i = 0; i < loseResult.Count; i++)
            {
                if (loseResult[i] != bankerStation)
                {
                    StartCoroutine(GameSingle<GameUIManager>.Instance.playerPanel.player[loseResult[i]].LoseAnim(CoinPos[loseResult[i]].localPosition, CoinPos[bankerStation].localPosition, gameObject.transform, resultPlayerCoin[loseResult[i]], winPlayerCoin[loseResult[i]], false));
                }
            }
            // The banker's win animation starts whether or not the banker's seat appears in
            // loseResult.
            StartCoroutine(GameSingle<GameUIManager>.Instance.playerPanel.player[bankerStation].WinAnim(resultPlayerCoin[bankerStation], winPlayerCoin[bankerStation]));
            // 0.1 * count * 5 is 0.5s per loser, so 3 losers mean a wait of 0.5 + 1.5 = 2s before
            // the payouts begin.
            yield return new WaitForSeconds(0.5f + 0.1f * loseResult.Count * 5);
            // Phase two: for each winner other than the banker, the banker's coins move to that
            // seat (true flag) while the winner plays its win animation.
            for (int i = 0; i < winResult.Count; i++)
            {
                if (winResult[i]!=bankerStation)
                {
                    StartCoroutine(GameSingle<GameUIManager>.Instance.playerPanel.player[bankerStation].LoseAnim(CoinPos[bankerStation].localPosition, CoinPos[winResult[i]].localPosition, gameObject.transform, resultPlayerCoin[bankerStation], winPlayerCoin[bankerStation],true));
                    StartCoroutine(GameSingle<GameUIManager>.Instance.playerPanel.player[winResult[i]].WinAnim(resultPlayerCoin[winResult[i]], winPlayerCoin[winResult[i]]));
                }
            }
        }

        /// <summary>
        /// 结算面板结束
        /// </summary>
        /// <param name="timer">多少秒后开始倒计时</param>
        public IEnumerator GameStart(float timer)
        {
            yield return new WaitForSeconds(timer);
            // Runs only after timer seconds have passed; the panel is removed only if playAgain is
            // still set.
            GameSingle<GameUIManager>.Instance.GameInit(3);
            if (playAgain != null)
                RemoveStaticPanel(null);
        }

        /// <summary>
        /// 离开游戏
        /// </summary>
        /// <param name="go"></param>
        public void LeaveGame(GameObject go)
        {
            // The exit request is sent before the panel is removed.
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            RemoveStaticPanel(null);
        }

        /// <summary>
        /// 再来一局
        /// </summary>
        /// <param name="go"></param>
        public void PlayAgain(GameObject go)
        {
            // Only closes the panel; no message is sent from here.
            RemoveStaticPanel(null);
           
        }
    }
}
