/*
 * Drives the local player's seat: dealing, discarding by hand or automatically, claiming melds
 * with matching sounds, and working out which chi and gang claims the current hand allows. Cards
 * move right from their holders (direction 1). An automatic discard always takes the last hand
 * card, and it updates the hand lists only after a 0.1 second move tween finishes, while the game
 * state is reset at once.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.NetWork.ERMJ;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.ERMJ {
    public class SeatMine : SeatBase {
        /// <summary>
        /// When true, _outCard ignores the requested value and discards the last hand card.
        /// </summary>
        public bool isAutoOut = false;
        public override void OnPostAwake() {
            direction = 1;
        }

        public void Deal(List<int> cards, Action callBack) {
            StartCoroutine(DealCard(cards, callBack));
        }

        public void SetAutoCard(bool auto) {
            // Queued on actionQ rather than set now, so the switch takes effect in order with the
            // seat's other queued actions.
            actionQ.Enqueue(() => { isAutoOut = auto; });
        }

        public override void _outCard(int value) {
            // In auto mode the card sound still uses the passed value, even when a different card
            // leaves the hand.
            if (isAutoOut) {
                _outCardAuto();
            }
            else {
                base._outCard(value);
            }
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetMyAudio("card"+value.ToString()));
        }

        public void _outCardAuto() {
            if (handCardList == null) {
                return;
            }

            HandCard lastHandCard = handCardList[handCardList.Count - 1];
            // The next discard slot is one history-card width past the cards already discarded:
            // with 3 discards and hisSizeX 40 it sits 120 units right of hisHolder.
            Vector3 v3 = hisHolder.position + new Vector3(hisCardList.Count * hisSizeX * direction, 0, 0);
            lastHandCard.transform.DOMove(v3, 0.1f).OnComplete(()=> {
                newOutCard = CreateHisCard(lastHandCard.value);
                newOutCard.StartArrowEffect();
                GameObjectUtils.DestroySelf(lastHandCard.gameObject);
                // The lists change only when the tween completes, so for 0.1 seconds after this
                // call the card is still counted in the hand.
                handCardList.RemoveAt(handCardList.Count-1);
                if (handCardValueList != null) {
                    handCardValueList.Remove(lastHandCard.value);
                }
            });
            GameSingle<GameManager>.Instance.gamePanel.gameState.ResetState();
        }

        public override void _operateCard(PBMeld meld) {
            base._operateCard(meld);
            if (meld.meld_type == 1) {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetMyAudio("peng"));
            } else if (meld.meld_type == 2) {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetMyAudio("chi"));

            }else if (meld.meld_type == 3)
            {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetMyAudio("gang"));

            }
        }

        public int GetLastHandCardValue() {
            return handCardList[handCardList.Count-1].value;
        }

        //可以吃的牌
        public List<int> GetChiSubTypes() {
            List<int> containschi = new List<int>();
            int discard = GameManager.otherDisCard;//对家打出的牌
            GameDebug.Log("want to eat card: " +discard);
            if (handCardValueList.Contains(discard - 1) &&
                handCardValueList.Contains(discard-2)) {
                containschi.Add(3);
            }
            if (handCardValueList.Contains(discard - 1) &&
                handCardValueList.Contains(discard + 1))
            {
                containschi.Add(2);
            }
            if (handCardValueList.Contains(discard + 1) &&
                handCardValueList.Contains(discard + 2))
            {
                containschi.Add(1);
            }
            return containschi;
        }

        //可以杠的牌
        public List<int> GetGangValues() {
            List<int> cardValues = new List<int>();
            // Sorting in place puts equal values next to each other, so four of a kind shows up as
            // a run of four, and the stored hand order changes.
            handCardValueList.Sort();
            int count = 1;
            int lastvalue = handCardValueList[0];
            for (int i = 1; i < handCardValueList.Count; i++) {
                Debug.LogError("第"+i+"个手牌：" + handCardValueList[i] + "   进行判断的手牌:" + lastvalue);
                if (lastvalue == handCardValueList[i]) {
                    count++;
                    if (count == 4) {
                        Debug.LogError("可以杠的牌：" + lastvalue.ToString());
                        // Resetting to zero means four equal cards are reported once. Example:
                        // 2,2,2,2,5 adds 2 when the fourth 2 is reached.
                        count = 0;
                        cardValues.Add(lastvalue);
                    }
                }
                else {
                    count = 1;
                    lastvalue = handCardValueList[i];
                }
            }
            // A meld of type 1 whose card is also still in the hand is another gang choice.
            foreach (var item in heapCardList) {
                if (item.meld_type == 1 && handCardValueList.Contains(item.card)) {
                    cardValues.Add(item.card);
                }
            }
            // With no gang found in the hand or the melds, the card last discarded by the other
            // seat is offered instead.
            if (cardValues.Count == 0) {
                cardValues.Add(GameManager.otherDisCard);
            }
            return cardValues;
        }

        public void SetPreTing(List<int> tings) {
            for (int i = 0; i < handCardList.Count; i++) {
                // Each hand card is flagged by whether its value appears in tings, and the ones
                // left out are cleared.
                bool isPreTing = tings.Contains(handCardList[i].value);
                handCardList[i].SetPreTing(isPreTing);
            }
        }

        public void SetPreTingCancel() {
            for (int i = 0; i < handCardList.Count; i++) {
                handCardList[i].SetPreTingCancel();
            }
        }

        public void SetTing()
        {
            for (int i = 0; i < handCardList.Count; i++)
            {
                handCardList[i].SetTing();
            }
        }
    }
}
