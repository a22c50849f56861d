/*
 * Shows a win or lose badge after a round and animates coins between seats and the banker.
 * ShowCoinAnim first moves coins from each losing seat other than the banker to the banker and
 * plays the banker's win. It waits, then moves coins from the banker to each winning seat.
 * GameStart reinitialises the game UI after a delay; the leave button also asks the hall to exit
 * the game.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.Game.QZNN
{
    public class SettlementPanel : NBasePanel
    {
        public Transform win;
        public Transform lose;
        public GameObject leaveGame;
        public GameObject playAgain;
        public Transform[] CoinPos;
        protected override void OnInit()
        {
            // Both buttons are wired once on init through UGUIEventTriggerListener.
            Loader.Scripts.UI.UGUIEventTriggerListener.Get(leaveGame).onClick += LeaveGame;
            Loader.Scripts.UI.UGUIEventTriggerListener.Get(playAgain).onClick += PlayAgain;
        }

        protected override void OnRemove()
        {
            
        }

        protected override void OnStart()
        {
            // Turns off the mask colour and collider for this panel.
            BaseNMaskCollider.IsColor = false;
            BaseNMaskCollider.IsCollider = false;
        }

        public void SetSettlement(bool isWin)
        {
            Vector3 v3 = new Vector3(1, 1, 1);
            float Duration = 2f;
            if (isWin)
            {
                // The badge scales to full size over 2s, and ShowBtn later shrinks it away.
                win.DOScale(v3, Duration);
                StartCoroutine(ShowBtn(win, 1.5f));
            }
            else
            {
                lose.DOScale(v3, Duration);
                StartCoroutine(ShowBtn(lose, 1.5f));
            }
        }

        System.Collections.IEnumerator ShowBtn(Transform trans, float time)
        {
            // Always waits 3s whatever time is passed, then shrinks the badge to zero over time
            // seconds.
            yield return new WaitForSeconds(3);
            trans.DOScale(Vector3.zero, time);
        }

        public System.Collections.IEnumerator ShowCoinAnim(List<int> winResult, List<int> loseResult, int bankerStation, long[] resultPlayerCoin, long[] winPlayerCoin)
        {
            for (int i = 0; i < loseResult.Count; i++)
            {
                // Entries are seat indexes into the player panel, CoinPos and both coin arrays;
                // the banker's own seat is skipped.
                if (loseResult[i] != bankerStation)
                {
                    StartCoroutine(GameSingle<GameUIManager>.Instance.playerPanel.player[loseResult[i]].LoseAnim(CoinPos[loseResult[i]].localPosition, CoinPos[bankerStation].localPosition, gameObject.transform, resultPlayerCoin[loseResult[i]], winPlayerCoin[loseResult[i]], false));
                }
            }
            StartCoroutine(GameSingle<GameUIManager>.Instance.playerPanel.player[bankerStation].WinAnim(resultPlayerCoin[bankerStation], winPlayerCoin[bankerStation]));
            // The wait grows with the loser count: 0.1n + 0.4n + 0.5 seconds, so 3 losers wait 0.3
            // + 1.2 + 0.5 = 2.0s before payouts start.
            yield return new WaitForSeconds(0.1f * loseResult.Count + 0.1f * loseResult.Count * 4 + 0.5f);
            for (int i = 0; i < winResult.Count; i++)
            {
                if (winResult[i] != bankerStation)
                {
                    // Coins fly from the banker's seat to each winner. The last argument is true
                    // here and false in the losing phase.
                    StartCoroutine(GameSingle<GameUIManager>.Instance.playerPanel.player[bankerStation].LoseAnim(CoinPos[bankerStation].localPosition, CoinPos[winResult[i]].localPosition, gameObject.transform, resultPlayerCoin[bankerStation], winPlayerCoin[bankerStation], true));
                    StartCoroutine(GameSingle<GameUIManager>.Instance.playerPanel.player[winResult[i]].WinAnim(resultPlayerCoin[winResult[i]], winPlayerCoin[winResult[i]]));
                }
            }

        }

        public System.Collections.IEnumerator GameStart(float timer)
        {
            yield return new WaitForSeconds(timer);
            GameSingle<GameUIManager>.Instance.GameInit(3,false);
            // The panel removes itself only when playAgain is assigned.
            if (playAgain != null)
                RemoveStaticPanel();
        }

        public void LeaveGame(GameObject go)
        {
            // The exit request goes to the hall before the panel is removed.
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            RemoveStaticPanel();

        }
        public void PlayAgain(GameObject go)
        {
            RemoveStaticPanel();
        }
    }
}
