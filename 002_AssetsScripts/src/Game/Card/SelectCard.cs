/*
 * Marks which cards of a hand of CardItem objects can answer the combination held in cardType and
 * cardValue. SetCard loads that combination, rewriting each value and converting the type code
 * with CardTypeCode.FromServer. SetIsSelected sorts the hand in place through SortHandPai. It then
 * scans, by combination type, for the first group found going upward that beats cardValue,
 * clearing IsMarked on the other cards and IsSelected in the selection list. When cardTypeIsMine
 * is set it instead picks cards from the hand alone with IsPlane, IsDoubleLink, IsShunZi and
 * IsLink. Those helpers and IsBomb rewrite IsMarked as a side effect, so their call order shapes
 * the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//扑克牌类-包含出牌数组
namespace Assets.Scripts.Game.Card
{
    /// <summary>
    /// Has no Unity callbacks of its own. Its public fields hold the table combination and the mode
    /// switch that SetIsSelected reads; they can be set in the Inspector as well as by SetCard.
    /// </summary>
    public class SelectCard : MonoBehaviour
    {
        /// <summary>
        /// Chooses the branch SetIsSelected runs, and SetCard overwrites it. IsBomb skips its
        /// four-equal scan when this is CT_BOMB_4.
        /// </summary>
        public CardType cardType = CardType.CT_SINGLE; //代表出牌类型
        /// <summary>
        /// Holds values after SetCard's rewrite. Its length is the group size every branch must
        /// match, and cardValue[0] (or cardValue[index] in the run branches) is the bar a card must
        /// exceed. The default {5,5} is two equal values.
        /// </summary>
        public int[] cardValue = new[] { 5,5 }; //代表出的牌值
        public bool isMe = false;
        public int nextCardCount = 16;
        /// <summary>
        /// Set only by IsBomb when it is called with isReSet false: CT_BOMB_4 after four equal
        /// adjacent cards, CT_BOMB_KING after two cards above 16.
        /// </summary>
        public CardType myCardType;
        /// <summary>
        /// When true, SetIsSelected ignores cardType and cardValue and chooses cards from the shape
        /// of the hand itself.
        /// </summary>
        public bool cardTypeIsMine = false;

        /// <summary>
        /// Keeps the low eight bits of a raw card code. For example, 0x105 &amp; 0xff gives 5, and
        /// 0x30 passes through as 48.
        /// </summary>
        private int GetCardValue(int card)
        {
            return card & 0xff;
        }

        /// <summary>
        /// Works in two modes. Against a table combination, it returns early for an empty hand or
        /// one that cannot answer by type. Otherwise it runs one type branch that leaves only the
        /// winning group's cards with their marks, tracking progress in the local isMarked array
        /// and index; ending with index == isMarked.Length - 1 counts as success. In cardTypeIsMine
        /// mode it marks a suggested group taken from the hand. cardList is reordered in place by
        /// SortHandPai, and cardSelectList only ever has IsSelected cleared.
        /// </summary>
        public void SetIsSelected(List<CardItem> cardList, List<CardItem> cardSelectList)
        {
            // An empty hand changes nothing; returning here also keeps IsBomb from reading
            // cardList[0].
            if (cardList.Count <= 0) return;

            if (!cardTypeIsMine)
            {
                // isReset records whether the hand holds a bomb. IsBomb is called with isReSet
                // true, so it sets every card's mark to the first card's entry mark and leaves
                // myCardType alone. The probe runs on the hand in its current order, before any
                // sort here. Against CT_BOMB_KING it is skipped and isReset stays false.
                bool isReset = false;
                if (cardType != CardType.CT_BOMB_KING)
                {
                    isReset = IsBomb(cardList, true);
                }

                // A hand with fewer cards than the table combination, or any hand facing
                // CT_BOMB_KING, cannot follow by type. If the hand holds a bomb, the probe has
                // already set every card's mark to the first card's entry mark, and only the
                // selection is cleared. Otherwise every card loses its mark. Either way the type
                // branches below are skipped.
                if (cardList.Count < cardValue.Length || cardType == CardType.CT_BOMB_KING)
                {
                    //被炸
                    if (isReset)
                    {
                        foreach (var card in cardSelectList)
                        {
                            if (card.IsSelected)
                            {
                                card.IsSelected = false;
                            }
                        }
                    }
                    else
                    {
                        foreach (var card in cardList)
                        {
                            card.IsMarked = false;
                        }
                    }

                    return;
                }
                // isMarked has one slot per card of the table combination, and index is the slot
                // being filled. The shared check after the branches reads index ending at
                // isMarked.Length - 1 as a found answer.
                bool[] isMarked = new bool[cardValue.Length];
                int index = 0;
                // These four types need cardValue.Length equal adjacent cards above cardValue[0].
                // Example with cardValue {9,9} and sorted hand 3,9,10,10,12: 3 and 9 do not exceed
                // 9 and lose their marks. The 10s match, so isMarked fills and index becomes 1. 12
                // then fails the !isMarked[index] test and loses its mark, so only the 10s keep
                // theirs.
                if (cardType == CardType.CT_SINGLE || cardType == CardType.CT_DOUBLE || cardType == CardType.CT_THREE || cardType == CardType.CT_BOMB_4)
                {
                    // Sorting reorders the caller's hand list in place, so every position below
                    // follows ascending rank order.
                    cardList = SortHandPai(cardList, false);
                    var isEscape = false;
                    for (var i = 0; i < cardList.Count; i++)
                    {
                        // Once a group has filled isMarked, the !isMarked[index] test fails for
                        // every later card, so no card after the first qualifying group keeps its
                        // mark.
                        if (cardList[i].GetValue > cardValue[0] && cardList.Count >= cardValue.Length && !isMarked[index])
                        {
                            // Bounds the look-ahead so that a group of cardValue.Length cards
                            // starting at i ends inside the list.
                            if (i <= (cardList.Count - cardValue.Length))
                            {
                                var sameCount = 1;
                                for (var j = 0; j < cardValue.Length - 1; j++)
                                {
                                    if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                    {
                                        sameCount++;
                                    }
                                    else
                                    {
                                        // A mismatch clears only the starting card; the next card
                                        // gets its own chance as a start on the following pass.
                                        cardList[i].IsMarked = false;
                                        break;
                                    }
                                }
                                if (sameCount == cardValue.Length)
                                {
                                    for (var j = 0; j < sameCount; j++)
                                    {
                                        isMarked[index + j] = true;
                                    }
                                    // index lands on the last slot, which the final check reads as
                                    // success, and i skips past the rest of the group.
                                    index = sameCount - 1;
                                    i += sameCount - 1;
                                    isEscape = true;
                                }
                            }
                            else
                            {
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            cardList[i].IsMarked = false;
                        }
                    }

                    // For a single card, index is already 0, which equals isMarked.Length - 1.
                    // When no card beats the table, index is pushed to -1 so the final check does
                    // not report success.
                    if (cardType == CardType.CT_SINGLE && !isEscape)
                    {
                        index = -1;
                    }
                }
                else if (cardType == CardType.CT_DOUBLE_LINK)
                {
                    // Looks for consecutive pairs, each value one above the last, totalling
                    // cardValue.Length cards. singleCardList holds the run being built, tempIndex
                    // the position where its next pair must begin, and isEscape whether a run is
                    // open. index advances by two per pair, so each pair is tested against the
                    // table value in the matching slot.
                    cardList = SortHandPai(cardList, false);
                    var singleCardList = new List<CardItem>();
                    var tempIndex = 0;
                    var isEscape = false;
                    for (var i = 0; i < cardList.Count; i++)
                    {
                        // tempIndex follows i when no run is open or when the previous card is the
                        // run's last collected card. A card right after a pair is therefore the
                        // expected start of the next pair, while a card after a stray one is not.
                        if (isEscape == false || cardList[i - 1].GetValue == singleCardList[singleCardList.Count - 1].GetValue)
                        {
                            tempIndex = i;
                        }

                        // Example with cardValue {5,5,6,6,7,7} and sorted hand 6,6,7,7,8,8,10: the
                        // 6s beat cardValue[0], the 7s beat cardValue[2] and follow 6, and the 8s
                        // beat cardValue[4] and follow 7. index runs 2, 4, then 6, which is capped
                        // to 5. The 10 lies past the last possible pair start and only loses its
                        // mark, while the six-card run keeps its marks.
                        if (cardList[i].GetValue > cardValue[index] && cardList.Count >= cardValue.Length)
                        {
                            if (i <= (cardList.Count - 2) && i == tempIndex)
                            {
                                var sameCount = 1;
                                if (cardList[i].GetValue == cardList[i + 1].GetValue)
                                {
                                    sameCount++;
                                }
                                if (sameCount == 2)
                                {
                                    // A pair that does not continue one above the previous card
                                    // breaks the run. A short run is discarded and the search
                                    // restarts from this pair; a run already long enough is kept,
                                    // and this card is cleared and skipped.
                                    if (i > 0 && cardList[i].GetValue != cardList[i - 1].GetValue + 1)
                                    {
                                        if (singleCardList.Count < cardValue.Length)
                                        {
                                            foreach (var singleCard in singleCardList)
                                            {
                                                singleCard.IsMarked = false;
                                            }
                                            isMarked = new bool[cardValue.Length];
                                            index = 0;
                                            singleCardList.Clear();
                                        }
                                        else
                                        {
                                            cardList[i].IsMarked = false;
                                            continue;
                                        }
                                    }
                                    isEscape = true;
                                    // The next pair must start right after this one.
                                    tempIndex = i + sameCount;
                                    for (var j = 0; j < sameCount; j++)
                                    {
                                        singleCardList.Add(cardList[i + j]);
                                    }
                                    index += sameCount;
                                    // Capping keeps cardValue[index] inside the array on later
                                    // comparisons and lets a complete run end on the success slot.
                                    if (index >= isMarked.Length)
                                    {
                                        index = isMarked.Length - 1;
                                    }
                                    i += sameCount - 1;
                                }
                                else
                                {
                                    // A lone card ends a short run unless it repeats the value of
                                    // the run's last card, as a third equal card would. Either way
                                    // the lone card loses its mark.
                                    if (singleCardList.Count > 0 && singleCardList.Count < cardValue.Length && cardList[i].GetValue != singleCardList[singleCardList.Count - 1].GetValue)
                                    {
                                        foreach (var singleCard in singleCardList)
                                        {
                                            singleCard.IsMarked = false;
                                        }
                                        isMarked = new bool[cardValue.Length];
                                        index = 0;
                                        singleCardList.Clear();
                                        isEscape = false;
                                    }
                                    cardList[i].IsMarked = false;
                                }
                            }
                            else if (i != tempIndex && singleCardList.Count < cardValue.Length)
                            {
                                foreach (var singleCard in singleCardList)
                                {
                                    singleCard.IsMarked = false;
                                }
                                isMarked = new bool[cardValue.Length];
                                index = 0;
                                singleCardList.Clear();
                                isEscape = false;
                                cardList[i].IsMarked = false;
                            }
                            else
                            {
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            cardList[i].IsMarked = false;
                        }
                    }
                    // A run that never reached cardValue.Length cards loses its marks.
                    if (singleCardList.Count < cardValue.Length)
                    {
                        foreach (var singleCard in singleCardList)
                        {
                            singleCard.IsMarked = false;
                        }
                    }
                }
                else if (cardType == CardType.CT_THREE_SINGLE || cardType == CardType.CT_Four_SINGLE)
                {
                    // Needs cardValue.Length - 1 equal cards above cardValue[0] plus one extra
                    // card. tempList gathers, in ascending order, every card that did not start a
                    // group. Example with cardValue {8,8,8,3} and hand 4,9,9,9,11: 4 fails the
                    // bar, the three 9s match at i = 1, and 11 is blocked by the filled isMarked.
                    // tempList is then 4,11, and 4 becomes the marked extra.
                    cardList = SortHandPai(cardList, false);
                    var tempList = new List<CardItem>();
                    for (var i = 0; i < cardList.Count; i++)
                    {
                        if (cardList[i].GetValue > cardValue[0] && cardList.Count >= cardValue.Length && !isMarked[index])
                        {
                            // The group is one card shorter than the table combination, so it may
                            // start one position later than in the equal-value branch.
                            if (i <= (cardList.Count - cardValue.Length + 1))
                            {
                                var sameCount = 1;
                                for (var j = 0; j < cardValue.Length - 2; j++)
                                {
                                    if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                    {
                                        sameCount++;
                                    }
                                    else
                                    {
                                        tempList.Add(cardList[i]);
                                        cardList[i].IsMarked = false;
                                        break;
                                    }
                                }
                                if (sameCount == cardValue.Length - 1)
                                {
                                    // isMarked[0] takes the group's first card's mark, but the
                                    // loop right after sets every slot to true, since index is
                                    // still 0 here. The extra card marked below therefore receives
                                    // true.
                                    isMarked[0] = cardList[i].IsMarked;
                                    for (var j = 0; j < isMarked.Length; j++)
                                    {
                                        isMarked[index + j] = true;
                                    }
                                    index = isMarked.Length - 1;
                                    i += sameCount - 1;
                                }
                            }
                            else
                            {
                                tempList.Add(cardList[i]);
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            tempList.Add(cardList[i]);
                            cardList[i].IsMarked = false;
                        }
                    }

                    // The counts differ only when a group was found, because group cards never
                    // enter tempList. In that case the lowest other card is given isMarked[0].
                    if (tempList.Count != cardList.Count)
                    {
                        tempList[0].IsMarked = isMarked[0];
                    }
                }
                else if (cardType == CardType.CT_THREE_TWO || cardType == CardType.CT_Four_DOUBLE)
                {
                    // Uses the same scan with a group two shorter than the table combination.
                    // Afterwards, the two lowest cards outside the group are given isMarked[0],
                    // which the fill loop has made true. Example with cardValue {7,7,7,4,4} and
                    // hand 3,5,8,8,8: the 8s form the group, and 3 and 5 become marked.
                    cardList = SortHandPai(cardList, false);
                    var tempList = new List<CardItem>();
                    for (var i = 0; i < cardList.Count; i++)
                    {
                        if (cardList[i].GetValue > cardValue[0] && cardList.Count >= cardValue.Length && !isMarked[index])
                        {
                            if (i <= (cardList.Count - cardValue.Length + 2))
                            {
                                var sameCount = 1;
                                // cardValue.Length - 3 comparisons test a run of cardValue.Length
                                // - 2 equal cards. For a five-card table combination that is two
                                // comparisons and a group of three.
                                for (var j = 0; j < cardValue.Length - 3; j++)
                                {
                                    if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                    {
                                        sameCount++;
                                    }
                                    else
                                    {
                                        tempList.Add(cardList[i]);
                                        cardList[i].IsMarked = false;
                                        break;
                                    }
                                }
                                if (sameCount == cardValue.Length - 2)
                                {
                                    isMarked[0] = cardList[i].IsMarked;
                                    for (var j = 0; j < isMarked.Length; j++)
                                    {
                                        isMarked[index + j] = true;
                                    }
                                    index = isMarked.Length - 1;
                                    i += sameCount - 1;
                                }
                            }
                            else
                            {
                                tempList.Add(cardList[i]);
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            tempList.Add(cardList[i]);
                            cardList[i].IsMarked = false;
                        }
                    }

                    if (tempList.Count != cardList.Count)
                    {
                        for (var i = 0; i < 2; i++)
                        {
                            tempList[i].IsMarked = isMarked[0];
                        }
                    }
                }
                else if (cardType == CardType.CT_Four_THREE)
                {
                    // Here the group is three shorter than the table combination, and the three
                    // lowest cards outside it are then given isMarked[0]. For a seven-card
                    // combination that means four equal cards, checked with three comparisons.
                    cardList = SortHandPai(cardList, false);
                    var tempList = new List<CardItem>();
                    for (var i = 0; i < cardList.Count; i++)
                    {
                        if (cardList[i].GetValue > cardValue[0] && cardList.Count >= cardValue.Length && !isMarked[index])
                        {
                            if (i <= (cardList.Count - cardValue.Length + 3))
                            {
                                var sameCount = 1;
                                for (var j = 0; j < cardValue.Length - 4; j++)
                                {
                                    if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                    {
                                        sameCount++;
                                    }
                                    else
                                    {
                                        tempList.Add(cardList[i]);
                                        cardList[i].IsMarked = false;
                                        break;
                                    }
                                }
                                if (sameCount == cardValue.Length - 3)
                                {
                                    isMarked[0] = cardList[i].IsMarked;
                                    for (var j = 0; j < isMarked.Length; j++)
                                    {
                                        isMarked[index + j] = true;
                                    }
                                    index = isMarked.Length - 1;
                                    i += sameCount - 1;
                                }
                            }
                            else
                            {
                                tempList.Add(cardList[i]);
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            tempList.Add(cardList[i]);
                            cardList[i].IsMarked = false;
                        }
                    }

                    if (tempList.Count != cardList.Count)
                    {
                        for (var i = 0; i < 3; i++)
                        {
                            tempList[i].IsMarked = isMarked[0];
                        }
                    }
                }
                else if (cardType == CardType.CT_Plane)
                {
                    // Works like the consecutive-pairs branch but with triples: pCardList holds
                    // the run of triples, each value one above the last, and index advances by
                    // three per triple. Example with cardValue {5,5,5,6,6,6} and hand
                    // 6,6,6,7,7,7,9: the 6s beat cardValue[0], and the 7s beat cardValue[3] and
                    // follow 6. index reaches 6 and is capped to 5, and 9 only loses its mark.
                    cardList = SortHandPai(cardList, false);
                    var pCardList = new List<CardItem>();
                    var tempIndex = 0;
                    var isEscape = false;
                    for (var i = 0; i < cardList.Count; i++)
                    {
                        if (isEscape == false || cardList[i - 1].GetValue == pCardList[pCardList.Count - 1].GetValue)
                        {
                            tempIndex = i;
                        }

                        if (cardList[i].GetValue > cardValue[index] && cardList.Count >= cardValue.Length)
                        {
                            // A triple can only start where the run expects it and must fit in the
                            // list; any shorter match falls to the else below.
                            if (i <= (cardList.Count - 3) && i == tempIndex)
                            {
                                var sameCount = 1;
                                for (var j = 0; j < 2; j++)
                                {
                                    if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                    {
                                        sameCount++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                if (sameCount == 3)
                                {
                                    // A triple that is not one above the previous card breaks the
                                    // run. Short runs are dropped and rebuilt from here; runs
                                    // already long enough stay, and this card is cleared and
                                    // skipped.
                                    if (i > 0 && cardList[i].GetValue != cardList[i - 1].GetValue + 1)
                                    {
                                        if (pCardList.Count < cardValue.Length)
                                        {
                                            foreach (var pCard in pCardList)
                                            {
                                                pCard.IsMarked = false;
                                            }
                                            isMarked = new bool[cardValue.Length];
                                            index = 0;
                                            pCardList.Clear();
                                        }
                                        else
                                        {
                                            cardList[i].IsMarked = false;
                                            continue;
                                        }
                                    }
                                    isEscape = true;
                                    tempIndex = i + sameCount;
                                    for (var j = 0; j < sameCount; j++)
                                    {
                                        pCardList.Add(cardList[i + j]);
                                    }
                                    index += sameCount;
                                    if (index >= isMarked.Length)
                                    {
                                        index = isMarked.Length - 1;
                                    }
                                    i += sameCount - 1;
                                }
                                else
                                {
                                    if (pCardList.Count > 0 && pCardList.Count < cardValue.Length && cardList[i].GetValue != pCardList[pCardList.Count - 1].GetValue)
                                    {
                                        foreach (var pCard in pCardList)
                                        {
                                            pCard.IsMarked = false;
                                        }
                                        isMarked = new bool[cardValue.Length];
                                        index = 0;
                                        pCardList.Clear();
                                        isEscape = false;
                                    }
                                    cardList[i].IsMarked = false;
                                }
                            }
                            else if (i != tempIndex && pCardList.Count < cardValue.Length)
                            {
                                foreach (var pCard in pCardList)
                                {
                                    pCard.IsMarked = false;
                                }
                                isMarked = new bool[cardValue.Length];
                                index = 0;
                                pCardList.Clear();
                                isEscape = false;
                                cardList[i].IsMarked = false;
                            }
                            else
                            {
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            cardList[i].IsMarked = false;
                        }
                    }

                    // A run shorter than cardValue.Length keeps no marks.
                    if (pCardList.Count < cardValue.Length)
                    {
                        foreach (var pCard in pCardList)
                        {
                            pCard.IsMarked = false;
                        }
                    }
                }
                else if (cardType == CardType.CT_Plane_SINGLE)
                {
                    // Handles a run of triples plus single extras. sCardList gathers every card
                    // outside the run, including the cards of a dropped run, as the pool for the
                    // extras.
                    cardList = SortHandPai(cardList, false);
                    var pCardList = new List<CardItem>();
                    var sCardList = new List<CardItem>();
                    var tempIndex = 0;
                    var isEscape = false;

                    // count is the number of extras, taken as cardValue.Length modulo 3 with 0
                    // read as 3. For 8 cards it is 2, leaving 6 cards of triples; for 12 cards it
                    // is 3, leaving 9.
                    var count = cardValue.Length % 3 == 0 ? 3 : cardValue.Length % 3;

                    for (var i = 0; i < cardList.Count; i++)
                    {
                        if (isEscape == false || cardList[i - 1].GetValue == pCardList[pCardList.Count - 1].GetValue)
                        {
                            tempIndex = i;
                        }

                        if (cardList[i].GetValue > cardValue[index] && cardList.Count >= cardValue.Length)
                        {
                            if (i <= (cardList.Count - 3) && i == tempIndex)
                            {
                                var sameCount = 1;
                                for (var j = 0; j < 2; j++)
                                {
                                    if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                    {
                                        sameCount++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                if (sameCount == 3)
                                {
                                    if (i > 0 && cardList[i].GetValue != cardList[i - 1].GetValue + 1)
                                    {
                                        // A run is judged complete once it reaches
                                        // cardValue.Length - count cards, the part of the
                                        // combination made of triples.
                                        if (pCardList.Count < cardValue.Length - count)
                                        {
                                            foreach (var pCard in pCardList)
                                            {
                                                sCardList.Add(pCard);
                                                pCard.IsMarked = false;
                                            }
                                            isMarked = new bool[cardValue.Length];
                                            index = 0;
                                            pCardList.Clear();
                                        }
                                        else
                                        {
                                            cardList[i].IsMarked = false;
                                            continue;
                                        }
                                    }
                                    isEscape = true;
                                    tempIndex = i + sameCount;
                                    for (var j = 0; j < sameCount; j++)
                                    {
                                        pCardList.Add(cardList[i + j]);
                                    }
                                    index += sameCount;
                                    // When the triples plus count extras fill the combination,
                                    // index jumps to the last slot and marks it. With 8 cards, two
                                    // triples give index 6, and 6 + 2 reaches 8, so index becomes
                                    // 7.
                                    if (index >= isMarked.Length || index + count >= isMarked.Length)
                                    {
                                        index = isMarked.Length - 1;
                                        isMarked[index] = true;
                                    }
                                    i += sameCount - 1;
                                }
                                else
                                {
                                    if (pCardList.Count > 0 && pCardList.Count < cardValue.Length - count && cardList[i].GetValue != pCardList[pCardList.Count - 1].GetValue)
                                    {
                                        foreach (var pCard in pCardList)
                                        {
                                            sCardList.Add(pCard);
                                            pCard.IsMarked = false;
                                        }
                                        isMarked = new bool[cardValue.Length];
                                        index = 0;
                                        pCardList.Clear();
                                        isEscape = false;
                                    }
                                    sCardList.Add(cardList[i]);
                                    cardList[i].IsMarked = false;
                                }
                            }
                            else if (i != tempIndex && pCardList.Count < cardValue.Length - count)
                            {
                                foreach (var pCard in pCardList)
                                {
                                    sCardList.Add(pCard);
                                    pCard.IsMarked = false;
                                }
                                isMarked = new bool[cardValue.Length];
                                index = 0;
                                pCardList.Clear();
                                isEscape = false;
                                sCardList.Add(cardList[i]);
                                cardList[i].IsMarked = false;
                            }
                            else
                            {
                                sCardList.Add(cardList[i]);
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            sCardList.Add(cardList[i]);
                            cardList[i].IsMarked = false;
                        }
                    }

                    // A run shorter than cardValue.Length - count loses its marks. Otherwise, the
                    // first count cards of sCardList copy the run's first card's mark.
                    if (pCardList.Count < cardValue.Length - count)
                    {
                        foreach (var pCard in pCardList)
                        {
                            pCard.IsMarked = false;
                        }
                    }
                    else
                    {
                        for (var i = 0; i < count; i++)
                        {
                            sCardList[i].IsMarked = pCardList[0].IsMarked;
                        }
                    }
                }
                else if (cardType == CardType.CT_Plane_DOUBLE)
                {
                    // Handles a run of triples plus pairs, with sCardList collecting every card
                    // outside the run as the pool for the pairs.
                    cardList = SortHandPai(cardList, false);
                    var pCardList = new List<CardItem>();
                    var sCardList = new List<CardItem>();
                    var tempIndex = 0;
                    var isEscape = false;

                    // count is the number of pair cards: 6 when cardValue.Length divides by 3, and
                    // 4 otherwise. So 15 cards give 6 pair cards and 9 triple cards, and 10 cards
                    // give 4 and 6.
                    var count = cardValue.Length % 3 == 0 ? 6 : 4;

                    for (var i = 0; i < cardList.Count; i++)
                    {
                        if (isEscape == false || cardList[i - 1].GetValue == pCardList[pCardList.Count - 1].GetValue)
                        {
                            tempIndex = i;
                        }

                        if (cardList[i].GetValue > cardValue[index] && cardList.Count >= cardValue.Length)
                        {
                            if (i <= (cardList.Count - 3) && i == tempIndex)
                            {
                                var sameCount = 1;
                                for (var j = 0; j < 2; j++)
                                {
                                    if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                    {
                                        sameCount++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                if (sameCount == 3)
                                {
                                    if (i > 0 && cardList[i].GetValue != cardList[i - 1].GetValue + 1)
                                    {
                                        if (pCardList.Count < cardValue.Length - count)
                                        {
                                            foreach (var pCard in pCardList)
                                            {
                                                sCardList.Add(pCard);
                                                pCard.IsMarked = false;
                                            }
                                            isMarked = new bool[cardValue.Length];
                                            index = 0;
                                            pCardList.Clear();
                                        }
                                        else
                                        {
                                            cardList[i].IsMarked = false;
                                            continue;
                                        }
                                    }
                                    isEscape = true;
                                    tempIndex = i + sameCount;
                                    for (var j = 0; j < sameCount; j++)
                                    {
                                        pCardList.Add(cardList[i + j]);
                                    }
                                    index += sameCount;
                                    // Uses the same jump as the single-extras branch, with count
                                    // pair cards reserved. For 10 cards, two triples give index 6,
                                    // and 6 + 4 reaches 10, so index becomes 9.
                                    if (index >= isMarked.Length || index + count >= isMarked.Length)
                                    {
                                        index = isMarked.Length - 1;
                                        isMarked[index] = true;
                                    }
                                    i += sameCount - 1;
                                }
                                else
                                {
                                    if (pCardList.Count > 0 && pCardList.Count < cardValue.Length - count && cardList[i].GetValue != pCardList[pCardList.Count - 1].GetValue)
                                    {
                                        foreach (var pCard in pCardList)
                                        {
                                            sCardList.Add(pCard);
                                            pCard.IsMarked = false;
                                        }
                                        isMarked = new bool[cardValue.Length];
                                        index = 0;
                                        pCardList.Clear();
                                        isEscape = false;
                                    }
                                    sCardList.Add(cardList[i]);
                                    cardList[i].IsMarked = false;
                                }
                            }
                            else if (i != tempIndex && pCardList.Count < cardValue.Length - count)
                            {
                                foreach (var pCard in pCardList)
                                {
                                    sCardList.Add(pCard);
                                    pCard.IsMarked = false;
                                }
                                isMarked = new bool[cardValue.Length];
                                index = 0;
                                pCardList.Clear();
                                isEscape = false;
                                sCardList.Add(cardList[i]);
                                cardList[i].IsMarked = false;
                            }
                            else
                            {
                                sCardList.Add(cardList[i]);
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            sCardList.Add(cardList[i]);
                            cardList[i].IsMarked = false;
                        }
                    }

                    if (pCardList.Count < cardValue.Length - count)
                    {
                        foreach (var pCard in pCardList)
                        {
                            pCard.IsMarked = false;
                        }
                    }
                    else
                    {
                        // Walks sCardList pairing adjacent equal values. Each pair gets the run's
                        // first card's mark and its second card is skipped, until count cards are
                        // covered. With fewer pairs, every card in the hand loses its mark.
                        var s = 0;
                        for (var j = 0; j < sCardList.Count - 1; j++)
                        {
                            var pair = 1;
                            if (sCardList[j].GetValue == sCardList[j + 1].GetValue)
                            {
                                pair++;
                            }
                            if (pair == 2)
                            {
                                sCardList[j].IsMarked = pCardList[0].IsMarked;
                                sCardList[j + 1].IsMarked = pCardList[0].IsMarked;
                                j++;
                                s += 2;
                            }
                            if (s == count)
                            {
                                break;
                            }
                        }
                        if (s < count)
                        {
                            foreach (var card in cardList)
                            {
                                card.IsMarked = false;
                            }
                        }
                    }
                }
                else if (cardType == CardType.CT_THREE_DOUBLE)
                {
                    // Needs three equal cards above cardValue[index] and a pair from the rest;
                    // tList holds the triple and fList every other card. Example with cardValue
                    // {7,7,7,4,4} and hand 4,4,9,9,9,10: the 4s fail the bar, and the 9s fill
                    // slots 0 to 2. index goes to 3 and, since 3 + 2 reaches 5, jumps to 4. 10 is
                    // then blocked, and the 4,4 pair in fList copies the first 9's mark.
                    cardList = SortHandPai(cardList, false);
                    var tList = new List<CardItem>();
                    var fList = new List<CardItem>();
                    for (var i = 0; i < cardList.Count; i++)
                    {
                        if (cardList[i].GetValue > cardValue[index] && cardList.Count >= cardValue.Length && !isMarked[index])
                        {
                            if (i <= (cardList.Count - 3))
                            {
                                var sameCount = 1;
                                for (var j = 0; j < 2; j++)
                                {
                                    if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                    {
                                        sameCount++;
                                    }
                                    else
                                    {
                                        fList.Add(cardList[i]);
                                        cardList[i].IsMarked = false;
                                        break;
                                    }
                                }
                                if (sameCount == 3)
                                {
                                    for (var j = 0; j < sameCount; j++)
                                    {
                                        isMarked[index + j] = true;
                                        tList.Add(cardList[i + j]);
                                    }
                                    index += sameCount;
                                    if (index >= isMarked.Length || index + 2 >= isMarked.Length)
                                    {
                                        index = isMarked.Length - 1;
                                        isMarked[index] = true;
                                    }
                                    i += sameCount - 1;
                                }
                            }
                            else
                            {
                                fList.Add(cardList[i]);
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            fList.Add(cardList[i]);
                            cardList[i].IsMarked = false;
                        }
                    }

                    // Runs only when a triple was found. Without an adjacent equal pair among the
                    // other cards, the whole hand loses its marks.
                    if (tList.Count > 0)
                    {
                        var s = 0;
                        for (var j = 0; j < fList.Count - 1; j++)
                        {
                            var pair = 1;
                            if (fList[j].GetValue == fList[j + 1].GetValue)
                            {
                                pair++;
                            }
                            if (pair == 2)
                            {
                                fList[j].IsMarked = tList[0].IsMarked;
                                fList[j + 1].IsMarked = tList[0].IsMarked;
                                j++;
                                s += 2;
                            }
                            if (s == 2)
                            {
                                break;
                            }
                        }
                        if (s < 2)
                        {
                            foreach (var card in cardList)
                            {
                                card.IsMarked = false;
                            }
                        }
                    }
                }
                else if (cardType == CardType.CT_Four_TWO)
                {
                    // Needs cardValue.Length - 4 equal cards above cardValue[0] plus two pairs
                    // from the rest. For an eight-card combination that is four equal cards, found
                    // with three comparisons. As in the single-extra branch, the fill loop sets
                    // isMarked[0] to true before it is copied to the pairs.
                    cardList = SortHandPai(cardList, false);
                    var tList = new List<CardItem>();
                    for (var i = 0; i < cardList.Count; i++)
                    {
                        if (cardList[i].GetValue > cardValue[0] && cardList.Count >= cardValue.Length && !isMarked[index])
                        {
                            if (i <= (cardList.Count - cardValue.Length + 4))
                            {
                                var sameCount = 1;
                                for (var j = 0; j < cardValue.Length - 5; j++)
                                {
                                    if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                    {
                                        sameCount++;
                                    }
                                    else
                                    {
                                        tList.Add(cardList[i]);
                                        cardList[i].IsMarked = false;
                                        break;
                                    }
                                }
                                if (sameCount == cardValue.Length - 4)
                                {
                                    isMarked[0] = cardList[i].IsMarked;
                                    for (var j = 0; j < isMarked.Length; j++)
                                    {
                                        isMarked[index + j] = true;
                                    }
                                    index = isMarked.Length - 1;
                                    i += sameCount - 1;
                                }
                            }
                            else
                            {
                                tList.Add(cardList[i]);
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            tList.Add(cardList[i]);
                            cardList[i].IsMarked = false;
                        }
                    }

                    // Pairs are taken from adjacent equal values in tList until four cards are
                    // covered. Fewer than two pairs clears every mark in the hand.
                    if (tList.Count != cardList.Count)
                    {
                        var s = 0;
                        for (var j = 0; j < tList.Count - 1; j++)
                        {
                            var pair = 1;
                            if (tList[j].GetValue == tList[j + 1].GetValue)
                            {
                                pair++;
                            }
                            if (pair == 2)
                            {
                                tList[j].IsMarked = isMarked[0];
                                tList[j + 1].IsMarked = isMarked[0];
                                j++;
                                s += 2;
                            }
                            if (s == 4)
                            {
                                break;
                            }
                        }
                        if (s < 4)
                        {
                            foreach (var card in cardList)
                            {
                                card.IsMarked = false;
                            }
                        }
                    }
                }
                else if (cardType == CardType.CT_TONG_HUA_SHUN)
                {
                    // Looks for cardValue.Length cards whose values step by one, each above
                    // cardValue[index], keeping tList as the run so far. index moves one slot per
                    // card and is capped at the last slot.
                    cardList = SortHandPai(cardList, false);
                    var tList = new List<CardItem>();
                    var tempIndex = 0;
                    var isEscape = false;
                    for (var i = 0; i < cardList.Count; i++)
                    {
                        if (isEscape == false || cardList[i - 1].GetValue == tList[tList.Count - 1].GetValue)
                        {
                            tempIndex = i;
                        }

                        if (cardList[i].GetValue > cardValue[index] && cardList.Count >= cardValue.Length)
                        {
                            if (i == tempIndex)
                            {
                                var sameCount = 1;
                                // A card that may start a run is tested against the next card;
                                // inside a run, a card is tested against the previous one, so the
                                // run's last card still joins. Example with 6,7,8, each beating
                                // the table value: 6 starts with no open run and matches 7 ahead,
                                // then 7 and 8 match the cards behind them, 6 and 7.
                                if (i == 0 || (i > 0 && i < cardList.Count - 1 && isEscape == false))
                                {
                                    if (cardList[i].GetValue == cardList[i + 1].GetValue - 1 || cardList[i].GetValue == cardList[i + 1].GetValue + 1)
                                    {
                                        sameCount++;
                                    }
                                }
                                else if (cardList[i - 1].GetValue == cardList[i].GetValue - 1 || cardList[i - 1].GetValue == cardList[i].GetValue + 1)
                                {
                                    sameCount++;
                                }

                                if (sameCount == 2)
                                {
                                    isEscape = true;
                                    isMarked[index] = true;
                                    tList.Add(cardList[i]);
                                    index += 1;
                                    if (index >= isMarked.Length)
                                    {
                                        index = isMarked.Length - 1;
                                    }
                                    if (tList.Count != cardValue.Length)
                                    {
                                        tempIndex = i + 1;
                                    }
                                }
                                else if (tList.Count < cardValue.Length & isEscape)
                                {
                                    if (cardList[i].GetValue == tList[tList.Count - 1].GetValue)
                                    {
                                        cardList[i].IsMarked = false;
                                        tempIndex = i + 1;
                                    }
                                    else
                                    {
                                        foreach (var card in tList)
                                        {
                                            card.IsMarked = false;
                                        }
                                        isMarked = new bool[cardValue.Length];
                                        index = 0;
                                        tList.Clear();
                                        isEscape = false;
                                        i--;
                                    }
                                }
                                else
                                {
                                    cardList[i].IsMarked = false;
                                }
                            }
                            else if (i != tempIndex && tList.Count < cardValue.Length)
                            {
                                foreach (var card in tList)
                                {
                                    card.IsMarked = false;
                                }
                                isMarked = new bool[cardValue.Length];
                                index = 0;
                                tList.Clear();
                                isEscape = false;
                                i -= 2;
                            }
                            else
                            {
                                cardList[i].IsMarked = false;
                            }
                        }
                        else
                        {
                            cardList[i].IsMarked = false;
                        }
                    }
                    // A run that never reached cardValue.Length cards loses its marks.
                    if (tList.Count < cardValue.Length)
                    {
                        foreach (var card in tList)
                        {
                            card.IsMarked = false;
                        }
                    }
                }

                // Success: the answering group keeps its marks and every selected card is
                // deselected.
                if (index == isMarked.Length - 1)
                {
                    foreach (var card in cardSelectList)
                    {
                        if (card.IsSelected)
                        {
                            card.IsSelected = false;
                        }
                    }
                }
                else
                {
                    // No answer by type. After re-sorting so equal cards sit together, a hand
                    // holding a bomb first has every card marked. IsBomb, now with isReSet false,
                    // then clears the cards outside the bomb and records its kind in myCardType,
                    // and the selection is cleared. Without a bomb, the marks from the scan stay
                    // and the selection is left as it was.
                    cardList = SortHandPai(cardList, false);
                    if (isReset)
                    {
                        foreach (var card in cardList)
                        {
                            card.IsMarked = true;
                        }
                        IsBomb(cardList, false);
                        foreach (var card in cardSelectList)
                        {
                            if (card.IsSelected)
                            {
                                card.IsSelected = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // This is the own-choice mode. Each helper below sorts cardList in place and
                // rewrites IsMarked: on failure every card is marked, and on success the cards
                // outside its group are cleared. Later branches therefore build on the marks the
                // earlier checks left.
                List<CardItem> highList = null;
                if (cardList.Count >= 6)
                {
                    // IsPlane returns the cards outside a run of at least two consecutive triples,
                    // or null after marking every card.
                    highList = IsPlane(cardList);
                }
                if (highList != null)
                {
                    //有飞机
                    Debug.Log("有飞机");
                    highList = SortHandPai(highList, false);
                    // surplusCount estimates how many triples the run holds. Example: triples
                    // 5,5,5,6,6,6 with others 3,3,9,9,12 make 11 cards with 5 others, so
                    // surplusCount is (11 - 5) / 3 = 2. Since 5 is below neither 2 nor 4, the
                    // pairs branch runs.
                    var surplusCount = (cardList.Count - highList.Count) / 3;
                    // With fewer other cards than triples, only a log line is written, and the
                    // marks IsPlane left stand.
                    if (highList.Count == 0 || highList.Count < surplusCount)
                    {
                        Debug.Log("飞机不带");
                    }
                    else if (highList.Count < surplusCount * 2)
                    {
                        Debug.Log("飞机带单");
                        // There are enough other cards for singles but not for pairs, so the
                        // lowest surplusCount of them are marked. IsPlane has already cleared
                        // every card outside the run.
                        for (var i = 0; i < surplusCount; i++)
                        {
                            highList[i].IsMarked = true;
                        }
                    }
                    else
                    {
                        Debug.Log("飞机带双");
                        var highList2 = new List<CardItem>();
                        // Collects pairs from the sorted other cards. pairCount counts how many
                        // following cards equal highList[i]: one or more adds a pair, and exactly
                        // three adds a second pair from the same four equal cards. i then skips
                        // the whole stretch of equal cards. For 3,3,9,9,12 this gives 3,3,9,9.
                        for (var i = 0; i < highList.Count - 1; i++)
                        {
                            var pairCount = 0;
                            for (var j = 0; j < highList.Count - i - 1; j++)
                            {
                                if (highList[i + j].GetValue != highList[i + 1 + j].GetValue)
                                {
                                    break;
                                }
                                pairCount++;
                            }
                            if (pairCount > 0)
                            {
                                highList2.Add(highList[i]);
                                highList2.Add(highList[i + 1]);
                            }
                            if (pairCount == 3)
                            {
                                highList2.Add(highList[i + 2]);
                                highList2.Add(highList[i + 3]);
                            }
                            i += pairCount;
                        }
                        // With enough pair cards, the lowest surplusCount pairs are marked;
                        // otherwise the branch falls back to marking single extras.
                        if (highList2.Count >= surplusCount * 2)
                        {
                            for (var i = 0; i < surplusCount * 2; i++)
                            {
                                highList2[i].IsMarked = true;
                            }
                        }
                        else
                        {
                            for (var i = 0; i < surplusCount; i++)
                            {
                                highList[i].IsMarked = true;
                            }
                        }
                    }
                }
                else if (cardList.Count >= 6)
                {
                    // With no plane, IsPlane has marked every card. A run of three consecutive
                    // pairs or five consecutive values ends this branch, keeping the marks that
                    // check left: its run marked and the other cards cleared.
                    if (!IsDoubleLink(cardList) && !IsShunZi(cardList))
                    {
                        // IsLink returns the cards outside the first three equal cards, which it
                        // has already cleared, or null after marking every card.
                        highList = IsLink(cardList, 3);
                        if (highList != null)
                        {
                            Debug.Log("有三带");
                            // A single other card is marked as the extra. Otherwise the first
                            // adjacent equal pair among the others is marked, falling back to the
                            // lowest other card.
                            if (highList.Count < 2 && highList.Count > 0)
                            {
                                highList[0].IsMarked = true;
                            }
                            else
                            {
                                var isEscape = false;
                                for (var i = 0; i < highList.Count - 1; i++)
                                {
                                    if (highList[i].GetValue == highList[i + 1].GetValue)
                                    {
                                        highList[i].IsMarked = true;
                                        highList[i + 1].IsMarked = true;
                                        isEscape = true;
                                        break;
                                    }
                                }
                                if (!isEscape)
                                {
                                    highList[0].IsMarked = true;
                                }
                            }
                        }
                        else if (IsLink(cardList, 2) == null)
                        {
                            foreach (var card in cardList)
                            {
                                card.IsMarked = false;
                            }
                            cardList[0].IsMarked = true;
                        }
                    }
                }
                else if (cardList.Count >= 5)
                {
                    if (!IsShunZi(cardList))
                    {
                        highList = IsLink(cardList, 3);
                        if (highList != null)
                        {
                            if (highList.Count < 2 && highList.Count > 0)
                            {
                                highList[0].IsMarked = true;
                            }
                            else
                            {
                                var isEscape = false;
                                for (var i = 0; i < highList.Count - 1; i++)
                                {
                                    if (highList[i].GetValue == highList[i + 1].GetValue)
                                    {
                                        highList[i].IsMarked = true;
                                        highList[i + 1].IsMarked = true;
                                        isEscape = true;
                                        break;
                                    }
                                }
                                if (!isEscape)
                                {
                                    highList[0].IsMarked = true;
                                }
                            }
                        }
                        else if (IsLink(cardList, 2) == null)
                        {
                            foreach (var card in cardList)
                            {
                                card.IsMarked = false;
                            }
                            cardList[0].IsMarked = true;
                        }
                    }
                }
                else if (cardList.Count >= 3)
                {
                    highList = IsLink(cardList, 3);
                    if (highList != null)
                    {
                        if (highList.Count > 0)
                        {
                            highList[0].IsMarked = true;
                        }
                    }
                    else if (IsLink(cardList, 2) == null)
                    {
                        foreach (var card in cardList)
                        {
                            card.IsMarked = false;
                        }
                        cardList[0].IsMarked = true;
                    }
                }
                else if (cardList.Count >= 2 && IsLink(cardList, 2) == null)
                {
                    foreach (var card in cardList)
                    {
                        card.IsMarked = false;
                    }
                    cardList[0].IsMarked = true;
                }
                // Every path of this mode ends by deselecting all selected cards.
                foreach (var card in cardSelectList)
                {
                    if (card.IsSelected)
                    {
                        card.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Finds a run of at least two triples whose values step by one. It scans the sorted hand
        /// as the triple branch of SetIsSelected does, but with a fixed minimum of six run cards.
        /// On success it returns the cards outside the run in scan order, with their marks cleared,
        /// and leaves the run's marks as they were; otherwise it marks every card and returns null.
        /// </summary>
        public List<CardItem> IsPlane(List<CardItem> cardList)
        {

            cardList = SortHandPai(cardList, false);
            var pCardList = new List<CardItem>();
            var sCardList = new List<CardItem>();
            var tempIndex = 0;
            var isEscape = false;
            for (var i = 0; i < cardList.Count; i++)
            {
                if (isEscape == false || cardList[i - 1].GetValue == pCardList[pCardList.Count - 1].GetValue)
                {
                    tempIndex = i;
                }

                if (i <= (cardList.Count - 3) && i == tempIndex)
                {
                    var sameCount = 1;
                    for (var j = 0; j < 2; j++)
                    {
                        if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                        {
                            sameCount++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (sameCount == 3)
                    {
                        // A gap before this triple moves a run of fewer than six cards into the
                        // leftovers. A run of six or more is kept, and the triple is cleared and
                        // skipped.
                        if (i > 0 && cardList[i].GetValue != cardList[i - 1].GetValue + 1)
                        {
                            if (pCardList.Count < 6)
                            {
                                foreach (var pCard in pCardList)
                                {
                                    sCardList.Add(pCard);
                                    pCard.IsMarked = false;
                                }
                                pCardList.Clear();
                            }
                            else
                            {
                                cardList[i].IsMarked = false;
                                continue;
                            }
                        }
                        isEscape = true;
                        tempIndex = i + sameCount;
                        for (var j = 0; j < sameCount; j++)
                        {
                            pCardList.Add(cardList[i + j]);
                        }
                        i += sameCount - 1;
                    }
                    else
                    {
                        // A short, unmatched card that is not a repeat of the run's last value
                        // ends the run; the card itself always joins the leftovers with its mark
                        // cleared.
                        if (pCardList.Count > 0 && pCardList.Count < 6 && cardList[i].GetValue != pCardList[pCardList.Count - 1].GetValue)
                        {
                            foreach (var pCard in pCardList)
                            {
                                sCardList.Add(pCard);
                                pCard.IsMarked = false;
                            }
                            pCardList.Clear();
                            isEscape = false;
                        }
                        sCardList.Add(cardList[i]);
                        cardList[i].IsMarked = false;
                    }
                }
                else if (pCardList.Count < 6)
                {
                    foreach (var pCard in pCardList)
                    {
                        sCardList.Add(pCard);
                        pCard.IsMarked = false;
                    }
                    pCardList.Clear();
                    isEscape = false;
                    sCardList.Add(cardList[i]);
                    cardList[i].IsMarked = false;
                }
                else
                {
                    sCardList.Add(cardList[i]);
                    cardList[i].IsMarked = false;
                }
            }

            // Six run cards means two triples. With fewer, every card is marked before returning
            // null, and SetIsSelected's later checks start from those marks.
            if (pCardList.Count < 6)
            {
                foreach (var card in cardList)
                {
                    card.IsMarked = true;
                }
                return null;
            }
            return sCardList;
        }

        /// <summary>
        /// Reports whether the sorted hand holds three or more pairs whose values step by one. It
        /// uses the same run tracking as the pair branch of SetIsSelected, with six cards as the
        /// minimum. On success the cards outside the run lose their marks; on failure every card is
        /// marked.
        /// </summary>
        public bool IsDoubleLink(List<CardItem> cardList)
        {
            cardList = SortHandPai(cardList, false);
            var singleCardList = new List<CardItem>();
            var tempIndex = 0;
            var isEscape = false;
            for (var i = 0; i < cardList.Count; i++)
            {
                if (isEscape == false || cardList[i - 1].GetValue == singleCardList[singleCardList.Count - 1].GetValue)
                {
                    tempIndex = i;
                }

                if (i <= (cardList.Count - 2) && i == tempIndex)
                {
                    var sameCount = 1;
                    if (cardList[i].GetValue == cardList[i + 1].GetValue)
                    {
                        sameCount++;
                    }
                    if (sameCount == 2)
                    {
                        // A pair that does not continue from the previous card drops a run shorter
                        // than six; a run already long enough stays and the card is cleared and
                        // skipped.
                        if (i > 0 && cardList[i].GetValue != cardList[i - 1].GetValue + 1)
                        {
                            if (singleCardList.Count < 6)
                            {
                                foreach (var singleCard in singleCardList)
                                {
                                    singleCard.IsMarked = false;
                                }
                                singleCardList.Clear();
                            }
                            else
                            {
                                cardList[i].IsMarked = false;
                                continue;
                            }
                        }
                        isEscape = true;
                        tempIndex = i + sameCount;
                        for (var j = 0; j < sameCount; j++)
                        {
                            singleCardList.Add(cardList[i + j]);
                        }
                        i += sameCount - 1;
                    }
                    else
                    {
                        if (singleCardList.Count > 0 && singleCardList.Count < 6 && cardList[i].GetValue != singleCardList[singleCardList.Count - 1].GetValue)
                        {
                            foreach (var singleCard in singleCardList)
                            {
                                singleCard.IsMarked = false;
                            }
                            singleCardList.Clear();
                            isEscape = false;
                        }
                        cardList[i].IsMarked = false;
                    }
                }
                else if (singleCardList.Count < 6)
                {
                    foreach (var singleCard in singleCardList)
                    {
                        singleCard.IsMarked = false;
                    }
                    singleCardList.Clear();
                    isEscape = false;
                    cardList[i].IsMarked = false;
                }
                else
                {
                    cardList[i].IsMarked = false;
                }
            }
            // Fewer than six run cards means fewer than three pairs, so every card is marked and
            // false is returned.
            if (singleCardList.Count < 6)
            {
                foreach (var singleCard in cardList)
                {
                    singleCard.IsMarked = true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports whether the sorted hand holds five or more cards whose values step by one, using
        /// the same neighbour tests as the TONG_HUA_SHUN branch. On success the run keeps its marks
        /// and the other cards are cleared; on failure every card is marked.
        /// </summary>
        public bool IsShunZi(List<CardItem> cardList)
        {
            cardList = SortHandPai(cardList, false);
            var singleCardList = new List<CardItem>();
            var tempIndex = 0;
            var isEscape = false;
            for (var i = 0; i < cardList.Count; i++)
            {
                if (isEscape == false || cardList[i - 1].GetValue == singleCardList[singleCardList.Count - 1].GetValue)
                {
                    tempIndex = i;
                }

                if (i == tempIndex)
                {
                    var sameCount = 1;
                    // A card may start a run when it comes first or when no run is open, and is
                    // then compared with the next card. Inside a run it is compared with the
                    // previous card, so the run's final card still joins.
                    if (i == 0 || (i > 0 && i < cardList.Count - 1 && isEscape == false))
                    {
                        if (cardList[i].GetValue == cardList[i + 1].GetValue - 1 || cardList[i].GetValue == cardList[i + 1].GetValue + 1)
                        {
                            sameCount++;
                        }
                    }
                    else if (cardList[i - 1].GetValue == cardList[i].GetValue - 1 || cardList[i - 1].GetValue == cardList[i].GetValue + 1)
                    {
                        sameCount++;
                    }

                    if (sameCount == 2)
                    {
                        isEscape = true;
                        singleCardList.Add(cardList[i]);
                        tempIndex = i + 1;
                    }
                    else if (singleCardList.Count > 0 && singleCardList.Count < 5)
                    {
                        if (cardList[i].GetValue != singleCardList[singleCardList.Count - 1].GetValue)
                        {
                            foreach (var singleCard in singleCardList)
                            {
                                singleCard.IsMarked = false;
                            }
                            singleCardList.Clear();
                            isEscape = false;
                            i--;
                        }
                        else
                        {
                            cardList[i].IsMarked = false;
                        }
                    }
                    else
                    {
                        cardList[i].IsMarked = false;
                    }
                }
                else if (singleCardList.Count < 5)
                {
                    foreach (var singleCard in singleCardList)
                    {
                        singleCard.IsMarked = false;
                    }
                    singleCardList.Clear();
                    isEscape = false;
                    i--;
                }
                else
                {
                    cardList[i].IsMarked = false;
                }

            }
            // Fewer than five run cards marks every card and reports no straight.
            if (singleCardList.Count < 5)
            {
                foreach (var singleCard in cardList)
                {
                    singleCard.IsMarked = true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the first count equal adjacent cards in the sorted hand and returns every other
        /// card in scan order, each with its mark cleared, leaving the group's marks as they were.
        /// With no such group it marks every card and returns null. Example with count 2 and hand
        /// 3,5,5,8: 3 differs from 5 and is set aside, 5,5 form the group, and 8 is set aside once
        /// the group is full, so the result is 3,8.
        /// </summary>
        public List<CardItem> IsLink(List<CardItem> cardList, int count)
        {
            cardList = SortHandPai(cardList, false);
            var pCardList = new List<CardItem>();
            var sCardList = new List<CardItem>();

            for (var i = 0; i < cardList.Count; i++)
            {
                // The pCardList.Count < count test stops the search after the first group, and the
                // bound keeps the look-ahead inside the list.
                if (i <= (cardList.Count - count) && pCardList.Count < count)
                {
                    var sameCount = 1;
                    for (var j = 0; j < count - 1; j++)
                    {
                        if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                        {
                            sameCount++;
                        }
                        else
                        {
                            sCardList.Add(cardList[i]);
                            cardList[i].IsMarked = false;
                            break;
                        }
                    }
                    if (sameCount == count)
                    {
                        for (var j = 0; j < sameCount; j++)
                        {
                            pCardList.Add(cardList[i + j]);
                        }
                        i += sameCount - 1;
                    }
                }
                else
                {
                    sCardList.Add(cardList[i]);
                    cardList[i].IsMarked = false;
                }
            }

            if (pCardList.Count < count)
            {
                foreach (var card in cardList)
                {
                    card.IsMarked = true;
                }
                return null;
            }
            return sCardList;
        }

        /// <summary>
        /// Reports whether the hand holds four equal adjacent cards or two cards above 16. It does
        /// not sort, so the four-equal scan depends on the order cardList arrives in, and that scan
        /// is skipped when cardType is CT_BOMB_4. With isReSet true, every card's mark is set to
        /// the first card's entry mark before returning. With false, the scan's clearing stays and
        /// myCardType records the kind found.
        /// </summary>
        public bool IsBomb(List<CardItem> cardList, bool isReSet)
        {
            // state is read before any clearing, so it holds the first card's mark on entry. This
            // indexing means the list cannot be empty.
            var state = cardList[0].IsMarked;
            var isMarked = new bool[4];
            var index = 0;

            if (cardType != CardType.CT_BOMB_4)
            {
                for (var i = 0; i < cardList.Count; i++)
                {
                    // Uses the same scan as the equal-value branch of SetIsSelected with a group
                    // of four. Cards that do not start a group lose their marks, and after the
                    // first group every later card is blocked by isMarked[3] and cleared.
                    if (cardList.Count >= 4 && !isMarked[index])
                    {
                        if (i <= (cardList.Count - 4))
                        {
                            var sameCount = 1;
                            for (var j = 0; j < 3; j++)
                            {
                                if (cardList[i + j].GetValue == cardList[i + 1 + j].GetValue)
                                {
                                    sameCount++;
                                }
                                else
                                {
                                    cardList[i].IsMarked = false;
                                    break;
                                }
                            }
                            if (sameCount == 4)
                            {
                                for (var j = 0; j < sameCount; j++)
                                {
                                    isMarked[index + j] = true;
                                }
                                index = sameCount - 1;
                                i += sameCount - 1;
                                if (!isReSet)
                                {
                                    myCardType = CardType.CT_BOMB_4;
                                }
                            }
                        }
                        else
                        {
                            cardList[i].IsMarked = false;
                        }
                    }
                    else
                    {
                        cardList[i].IsMarked = false;
                    }
                }
            }

            // No four equal cards, so index is short of 3. Marks go back to state, then cards at
            // 16 or below are cleared while cards above 16 are counted, stopping at the second.
            // Example: values 14, 17, 18 clear 14 and count 17 and 18, so index becomes 2.
            if (index != isMarked.Length - 1)
            {
                index = 0;
                foreach (var card in cardList)
                {
                    card.IsMarked = state;
                }
                for (var i = 0; i < cardList.Count; i++)
                {
                    if (cardList[i].GetValue > 16)
                    {
                        index++;
                    }
                    else
                    {
                        cardList[i].IsMarked = false;
                    }
                    if (index == 2)
                    {
                        if (!isReSet)
                        {
                            myCardType = CardType.CT_BOMB_KING;
                        }
                        break;
                    }
                }
            }
            // In probe mode the clearing from both scans is undone by giving every card the entry
            // mark of the first card.
            if (isReSet)
            {
                foreach (var card in cardList)
                {
                    card.IsMarked = state;
                }
            }
            // index is 2 after the second scan succeeds and 3 after a four-equal group, so either
            // counts as a bomb; 0 or 1 does not.
            return index == 2 || index == isMarked.Length - 1;
        }

        /// <summary>
        /// Loads the table combination. handCards is rewritten in place and then kept as cardValue,
        /// so the caller's array and cardValue are the same object afterwards. Each value keeps its
        /// low byte; values below 2 or above 13 then gain 13, and a 2 becomes 16. So 1 becomes 14,
        /// 2 becomes 16 and 5 stays 5, matching the rank rewrite in SortHandPai.
        /// </summary>
        public void SetCard(int[] handCards, int cardType, bool isMe)
        {
            this.isMe = isMe;
            for (var i = 0; i < handCards.Length; i++)
            {
                handCards[i] = GetCardValue(handCards[i]);
                if (handCards[i] < 2 || handCards[i] > 13)
                {
                    handCards[i] += 13;
                }
                if (handCards[i] == 2)
                {
                    handCards[i] += 14;
                }
            }
            cardValue = handCards;
            // The int type code is converted by CardTypeCode.FromServer before it selects a branch
            // in SetIsSelected.
            this.cardType = CardTypeCode.FromServer(cardType);
        }

        //为手上牌排序
        public List<CardItem> SortHandPai(List<CardItem> cardList, bool big)
        {
            // A null list gives null; an empty or one-card list comes back unchanged.
            if (cardList == null)
            {
                return null;
            }
            //冒泡排序
            for (var i = 0; i < cardList.Count - 1; i++)
            {
                // Compares position i with every later position and swaps when they are out of
                // order, so the list itself is reordered and the same reference is returned, and
                // callers' lists change order too. big true orders high to low and false low to
                // high; every call here passes false.
                for (var j = i + 1; j < cardList.Count; j++)
                {
                    if (big)
                    {
                        // Ranks are compared after the same rewrite as SetCard: values below 2 or
                        // above 13 gain 13, and 2 becomes 16. Example: 13, 1 and 2 rank as 13, 14
                        // and 16, so ascending order puts 13 first, then 1, then 2.
                        var max = cardList[j].GetValue;
                        var min = cardList[i].GetValue;
                        if (max < 2 || max > 13)
                        {
                            max += 13;
                        }
                        if (max == 2)
                        {
                            max += 14;
                        }
                        if (min < 2 || min > 13)
                        {
                            min += 13;
                        }
                        if (min == 2)
                        {
                            min += 14;
                        }
                        if (max > min)
                        {
                            var temp = cardList[j];
                            cardList[j] = cardList[i];
                            cardList[i] = temp;
                        }
                    }
                    else
                    {
                        // Uses the same rank rewrite as the descending case, swapping when the
                        // later card ranks lower.
                        var max = cardList[j].GetValue;
                        var min = cardList[i].GetValue;
                        if (max < 2 || max > 13)
                        {
                            max += 13;
                        }
                        if (max == 2)
                        {
                            max += 14;
                        }
                        if (min < 2 || min > 13)
                        {
                            min += 13;
                        }
                        if (min == 2)
                        {
                            min += 14;
                        }
                        if (max < min)
                        {
                            var temp = cardList[j];
                            cardList[j] = cardList[i];
                            cardList[i] = temp;
                        }
                    }
                }
            }
            return cardList;
        }
    }
}
