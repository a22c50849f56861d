/*
 * Drives the opponent's seat, whose hand is drawn face down and tracked only by count, with
 * placeholder values. Cards move left (direction -1). When the opponent's hand is hidden, a meld
 * removes cards from the end of the hand and adds a heap instead of using the base-class logic. A
 * discard shows the real value on the last hand card, moves it to the discard row and removes it
 * when the tween ends. At the end of a round the hidden hand is replaced by the real cards,
 * sorted.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.NetWork.ERMJ;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ {
    public class SeatOther : SeatBase {
        //对方是否明牌
        public bool isMingPai = false;
        public override void OnPostAwake() {
            direction = -1;
        }

        public void Deal(int num, Action callBack) {
            // The opponent's values are unknown, so the hand is 13 zeros, or 14 for the seat that
            // gets the extra card.
            int[] cards = new int[13];
            if (num == 14) {
                cards = new int[14];
            }
            StartCoroutine(DealCard(cards.toList(), callBack));
        }

        public override void _operateCard(PBMeld meld) {
            if (isMingPai) {
                Debug.Log("mingpai");
                base._operateCard(meld);
            }
            else {
                // A type 3 claim with sub type 3 turns the matching type 1 heap into a gang, with
                // no new heap and no shift of the hand.
                if (meld.meld_type == 3 && meld.sub_tye == 3) {
                    foreach (var heap in heapCardList) {
                        if (heap.meld_type == 1 && heap.card == meld.card) {
                            heap.ChgPengToGang();
                            break;
                        }
                    }
                }
                else {
                    // Each new heap pushes the hand left by one heap width, plus 20 more once more
                    // than one heap already exists.
                    var dis = heapSizeX + 20 * (heapCardList.Count > 1 ? 1 : 0);
                    handHolder.transform.localPosition -= new Vector3(dis, 0, 0);
                    CreateHeapCard(meld, false);
                }
                // Number of hidden cards the meld takes from the hand: 2 by default, and 3, 4 or 1
                // for type 3 with sub types 1, 2 or 3.
                var showCardNum = 2;
                if (meld.meld_type == 3) {
                    if (meld.sub_tye == 1) {
                        showCardNum = 3;
                    }
                    if (meld.sub_tye == 2) {
                        showCardNum = 4;
                    }
                    if (meld.sub_tye == 3) {
                        showCardNum = 1;
                    }
                }  
                GameDebug.Log(handCardList.Count + "  " + handCardValueList.Count);
                // Taken before the loop so the indices stay fixed: with 10 cards and 3 to remove,
                // indices 9, 8 and 7 are dropped from both lists.
                int count = handCardValueList.Count;//保存手上的牌数
                for (int index = 1; index <= showCardNum; index++)
                {
                    handCardValueList.RemoveAt(count-index);
                    GameObjectUtils.DestroySelf(handCardList[count - index].gameObject);
                    handCardList.RemoveAt(count-index);
                }
            }

            if  (meld.meld_type == 1) {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetOtherAudio("peng"));
            } else if (meld.meld_type == 2) {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetOtherAudio("chi"));

            }else if (meld.meld_type == 3)
            {
                AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetOtherAudio("gang"));

            }
        }

        public override void _outCard(int value) {
            HandCard lastHandCard = handCardList[handCardList.Count - 1];
            // The hidden card shows the real value before it moves, and the sound starts at once
            // rather than when the move ends.
            lastHandCard.SetSprite(value);
            Vector3 v3 = hisHolder.position + new Vector3(hisCardList.Count * hisSizeX * direction, 0, 0);
            lastHandCard.transform.DOMove(v3, 0.1f).OnComplete(() => {
                newOutCard = CreateHisCard(lastHandCard.value);
                newOutCard.StartArrowEffect();
                GameObjectUtils.DestroySelf(lastHandCard.gameObject);
                handCardList.RemoveAt(handCardList.Count - 1);
                handCardValueList.RemoveAt(handCardValueList.Count-1);
            });
            AlwaySingle<AudioManager>.Instance.PlayAloneSound(AudioPool.Instance.GetOtherAudio("card" + value.ToString()));
        }

        public void ShowResultCards(List<int> handCards) {
            // The hand area is cleared and the revealed cards are laid out 50 units apart,
            // leftward because direction is -1.
            GameObjectUtils.DestroyAllChild(handHolder.gameObject,1);
            handCards.Sort();
            for (int i = 0; i < handCards.Count; i++) {
                var card = CreateResultCard(handCards[i]);
                card.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 72);
                card.transform.localPosition = new Vector2(i * 50 * direction, 0);
            }
        }

        protected HandCard CreateResultCard(int value)
        {
            HandCard handCard = GameObject.Instantiate(base.handCard);
            handCard.transform.SetParent(handHolder);
            handCard.transform.localScale = Vector3.one;
            handCard.gameObject.SetActive(true);
            handCard.SetResultSprite(value);
            return handCard;
        }
    }
}
