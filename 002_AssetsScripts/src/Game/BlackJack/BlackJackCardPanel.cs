/*
 * Shows each seat's cards, hand outlines and round results for blackjack, with a second set of
 * views for split hands. CardInit clears every main and split card view, resets their outlines to
 * size 0 and hides all result badges. ShowCardType and ShowOutLine later fill in one seat's badge
 * or outline. SendCardAnim is a coroutine that flies pooled card objects from per-seat parents to
 * the slots of the card views. When each flight ends, it reveals the card in the view, returns the
 * flying object to the pool and asks BlackJackManager to update the seat's point label.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BlackJack;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BlackJack
{
    public class BlackJackCardPanel : NBasePanel
    {
        #region 界面元素定义
        private string cardPath = "Common/Poker/Prefab/CardBack";

        /// <summary>
        /// Main hand views, indexed by seat. SendCardAnim reads the x distance between slots 0 and
        /// 1 and the last slot of these lists.
        /// </summary>
        public BaseScrollView[] CardView;
        /// <summary>
        /// Split hand views, indexed by the same seat numbers as CardView.
        /// </summary>
        public BaseScrollView[] SynsplitCardView;
        public Image[] result;
        public Image[] splitResult;

        /// <summary>
        /// Start parents for flying cards. A seat's split parent sits 4 entries after its main
        /// parent.
        /// </summary>
        public Transform[] cardParent; //牌放置位置
        /// <summary>
        /// Per-seat reference point that multi-card deals fly to first. SendCardAnim moves it onto
        /// slot 0 of the seat's main view before a non-split deal.
        /// </summary>
        public Transform[] cardEndTrans; //定位牌准备放置默认位置
        #endregion

        #region 系统函数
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
        /// Must run before a new deal, so that no card, outline or badge from the last round stays
        /// visible.
        /// </summary>
        public void CardInit()
        {
            for (int i = 0; i < CardView.Length; i++)
            {
                CardView[i].Init();
                if (CardView[i].GetComponent<CardOutLine>() != null)
                    CardView[i].GetComponent<CardOutLine>().SetSize(0);
            }

            for (int i = 0; i < SynsplitCardView.Length; i++)
            {
                SynsplitCardView[i].Init();
                if (SynsplitCardView[i].GetComponent<CardOutLine>() != null)
                    SynsplitCardView[i].GetComponent<CardOutLine>().SetSize(0);
            }

            for (int i = 0; i < result.Length; i++)
            {
                result[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < splitResult.Length; i++)
            {
                splitResult[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 0 lost, 1 tie, 2 win, 3 boom, other max win
        /// </summary>
        /// <param name="station"></param>
        /// <param name="type"></param>
        public void ShowCardType(int station, int type, bool isSplit)
        {
            // Both branches use the same mapping and differ only in the badge array. Any type
            // other than 0 to 3 falls into the last case, which plays its own sound and shows the
            // MaxWin image.
            if (!isSplit)
            {
                result[station].gameObject.SetActive(true);
                if (type == 0)
                {
                    result[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/Lost");
                }
                else if (type == 1)
                {
                    result[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/Tie");
                }
                else if (type == 2)
                {
                    result[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/Win");
                }
                else if (type == 3)
                {
                    // A bust plays two sounds before its badge is shown.
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/burst_card");
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/burst_girl");
                    result[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/Boom");
                }
                else
                {
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/game21_girl");
                    result[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/MaxWin");
                }

                // Resizes the badge to the loaded sprite's own size.
                result[station].SetNativeSize();
            }
            else
            {
                splitResult[station].gameObject.SetActive(true);
                if (type == 0)
                {
                    splitResult[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/Lost");
                }
                else if (type == 1)
                {
                    splitResult[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/Tie");
                }
                else if (type == 2)
                {
                    splitResult[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/Win");
                }
                else if (type == 3)
                {
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/burst_card");
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/burst_girl");
                    splitResult[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/Boom");
                }
                else
                {
                    AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/BlackJack/Audio/game21_girl");
                    splitResult[station].sprite = ResourceManager.LoadABSprite("Game/BlackJack/Image/MaxWin");
                }

                splitResult[station].SetNativeSize();
            }
        }

        public void ShowOutLine(int station, int cardCount, bool isSplit)
        {
            // Sets the outline of a seat's main or split hand to cardCount. Views without a
            // CardOutLine component are skipped.
            if (!isSplit)
            {
                if (CardView[station].GetComponent<CardOutLine>() != null)
                    CardView[station].GetComponent<CardOutLine>().SetSize(cardCount);
            }
            else
            {
                if (SynsplitCardView[station].GetComponent<CardOutLine>() != null)
                    SynsplitCardView[station].GetComponent<CardOutLine>().SetSize(cardCount);
            }
        }

        #region 动画区

        /// <summary>
        /// 发牌动画，只用于回合开始发牌
        /// </summary>
        /// <param name="station"></param>
        /// <param name="cardCount"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public IEnumerator SendCardAnim(int[] station, int playerCount, int cardCount, List<CardItemData> data,
            bool isSplit, string[] cardCountStr, int outLineCount = 0)
        {
            // station lists the seats dealt to, in order. data holds playerCount * cardCount cards
            // grouped by seat, so data[i] goes to seat station[i / cardCount], slot i % cardCount.
            yield return new WaitForSeconds(0.1f);
            int num = 1;
            if (!isSplit)
            {
                for (int i = 0; i < station.Length; i++)
                {
                    // Anchors each dealt seat's reference point on its first slot; a split deal
                    // leaves the points as they were.
                    cardEndTrans[station[i]].localPosition = CardView[station[i]].ListData[0].transform.localPosition;
                }
            }

            for (int i = 0; i < playerCount * cardCount; i++)
            {
                // Example with station {0, 3} and cardCount 2: i = 0 and 1 go to seat 0, slots 0
                // and 1; i = 2 and 3 go to seat 3, slots 0 and 1.
                int index = station[i / cardCount];
                int num1 = i % cardCount;
                Transform parent = isSplit ? cardParent[index + 4] : cardParent[index];
                AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/Poker/Audio/common/sendcard");
                GameObject card = GameSingle<GamePoolManager>.Instance.GetPool("Common/Poker/Prefab/Card",
                    Vector3.zero, parent);
                card.GetComponent<CardItem>().ShowCard(data[i].value, true);
                card.transform.localPosition = Vector3.zero;
                // Cards start at scale 0.3 at the parent and grow to 0.6, or to 0.8 for seat 0.
                card.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                Vector3 localScale = new Vector3(0.6f, 0.6f, 0.6f);
                if (index == 0)
                {
                    localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                
                // A single card flies straight to the last slot of the main or split view, so that
                // slot must already exist in ListData.
                if (cardCount == 1)
                {
                    Tween tween = null;
                    CardItemData cardData = data[i];
                    if (!isSplit)
                    {
                        tween = card.transform.DOLocalMove(
                            CardView[index].ListData[CardView[index].ListData.Count - 1].transform.localPosition, 0.2f);
                    }
                    else
                    {
                        tween = card.transform.DOLocalMove(
                            SynsplitCardView[index].ListData[SynsplitCardView[index].ListData.Count - 1]
                                .transform.localPosition, 0.2f);
                    }

                    card.transform.DOScale(localScale, 0.15f);
                    // The chain that follows reveals the card in the view with its own face-up
                    // flag. It then uses two short scale tweens, which keep the scale already
                    // reached, as timers before pooling the copy and updating the point label.
                    tween.onComplete = () =>
                    {
                        if (!isSplit)
                        {
                            num1 = CardView[index].ListData.Count - 1;
                            CardView[index].ListData[num1].GetComponent<CardItem>().ShowCard(cardData.value, cardData.isLiang);
                        }
                        else
                        {
                            num1 = SynsplitCardView[index].ListData.Count - 1;
                            SynsplitCardView[index].ListData[num1].GetComponent<CardItem>().ShowCard(cardData.value, cardData.isLiang);
                        }

                        tween = card.transform.DOScale(localScale, 0.005f);
                        tween.onComplete = () =>
                        {
                            card.SetActive(false);
                            GameSingle<GamePoolManager>.Instance.IntoPool(card);
                            tween = card.transform.DOScale(localScale, 0.05f);
                            tween.onComplete = () =>
                            {
                                if (!isSplit)
                                {
                                    // Single-card deals always read the first count string,
                                    // whichever seat is dealt.
                                    GameSingle<BlackJackManager>.Instance.ShowCardNum(
                                        CardView[index].ListData[CardView[index].ListData.Count - 1].GetComponent<CardItem>(), cardCountStr[0]);
                                    return;
                                }

                                GameSingle<BlackJackManager>.Instance.ShowCardNum(
                                    SynsplitCardView[index].ListData[SynsplitCardView[index].ListData.Count - 1].GetComponent<CardItem>(), cardCountStr[0]);
                                // Only a split hand has its outline updated here, using
                                // outLineCount.
                                ShowOutLine(index, outLineCount, true);
                            };
                        };
                    };
                }
                else
                {
                    // Multi-card deals first fly to the seat's reference point in 0.4 s, then
                    // slide right by one slot spacing per slot index. With slots 0 and 1 at x 0
                    // and 40, the card in slot 2 ends 80 to the right of the reference point.
                    var pos = cardEndTrans[index].localPosition;
                    var posOffset = new Vector3(
                        CardView[index].ListData[1].transform.localPosition.x -
                        CardView[index].ListData[0].transform.localPosition.x, 0, 0);
                    posOffset = posOffset * ((i % cardCount));
                    var tween = card.transform.DOLocalMove(pos, 0.4f);
                    card.transform.DOScale(localScale, 0.5f);
                    tween.SetEase(Ease.OutQuad);
                    tween.onComplete = () =>
                    {
                        pos = cardEndTrans[index].localPosition + posOffset;
                        tween = card.transform.DOLocalMove(pos, 0.2f);
                        tween.SetEase(Ease.OutQuad);
                        tween.onComplete = () =>
                        {
                            // num1 is declared inside the loop, so each callback keeps its own
                            // slot index. The view slot takes the texture carried by the flying
                            // copy.
                            CardView[index].ListData[num1].GetComponent<CardItem>()
                                .ShowCard(card.GetComponent<CardItem>().GetCardTex, true);

                            tween = card.transform.DOScale(localScale, 0.005f);
                            tween.onComplete = () =>
                            {
                                card.SetActive(false);
                                GameSingle<GamePoolManager>.Instance.IntoPool(card);
                                tween = card.transform.DOScale(localScale, 0.05f);
                                tween.onComplete = () =>
                                {
                                    // Here the count string is chosen by seat index, unlike in the
                                    // single-card branch.
                                    GameSingle<BlackJackManager>.Instance.ShowCardNum(
                                        CardView[index].ListData[CardView[index].ListData.Count - 1]
                                            .GetComponent<CardItem>(), cardCountStr[index]);
                                };
                            };
                        };
                    };
                }

                // Pacing: single cards wait an extra 0.2 s, every card waits 0.04 s, and a further
                // 0.1 s follows each seat's last card.
                if (cardCount == 1)
                {
                    yield return new WaitForSeconds(0.2f);
                }

                yield return new WaitForSeconds(0.04f);

                // (i + 1) / cardCount reaches num right after a seat's final card. With cardCount
                // 2 this happens at i = 1 and i = 3, raising num to 2 and then 3.
                if ((i + 1) / cardCount >= num)
                {
                    num++;
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }

        #endregion
        #endregion
    }
}
