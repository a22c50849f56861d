/*
 * Checks the client's card rules on a hand built by Hand. Hand boots DDZ, adds a CardPanel, sorts
 * the cards with DDZManager.SortHandPai and shows them face up. It then either gives the lead to
 * the own player or sets the last play with its server type code. Tip asks the panel for a hint
 * and returns the raw values of the selected cards, while Select picks cards by their compared
 * value. IsNoMore is true when a beating play exists, and IsOutCard checks whether the current
 * selection may be played.
 */
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.DDZ.Manager;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The client's own card rules (SelectCard behind CardPanel) on a DDZ table's hand, laid out by the manager.</summary>
    public class CardRulesTests
    {
        /// <summary>The hand as the DDZ snapshot lays it out (sorted, face up), and the last play with the server's type code (null: I lead).</summary>
        static CardPanel Hand(int[] hand, int[] last = null, int serverType = 0)
        {
            Harness.Boot("DDZ");
            Harness.Run(0.1f);
            var panel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<CardPanel>(typeof(CardPanel));
            var data = GameSingle<DDZManager>.Instance.SortHandPai(hand.Select((v, i) => new CardItemData { value = v, num = i, isLiang = true, size = Vector3.one, isOperate = true }).ToList(), true);
            panel.CardView[0].RefreshPrefabs(data);
            for (int i = 0; i < data.Count; i++) panel.CardView[0].ListData[i].GetComponent<CardItem>().ShowCard(data[i].value, true);
            // Setting cardTypeIsMine to true puts the hand in the lead, with no last play to beat.
            if (last == null) panel.GetComponent<SelectCard>().cardTypeIsMine = true;
            else panel.GetComponent<SelectCard>().SetCard(last, serverType, true);
            return panel;
        }

        static int[] Tip(CardPanel panel, bool lead = false)
        {
            panel.CardTip(lead);
            // GetCardTex gives raw values such as 262, unlike GetValue in Select, which gives
            // compared values such as 16 for a 2.
            return panel.SelectCard().Select(c => c.GetCardTex).ToArray();
        }

        static void Select(CardPanel panel, params int[] values)
        {
            // Every card's selection is set on each call, so earlier picks are cleared, and each
            // card whose value matches is selected.
            foreach (var v in panel.CardView[0].ListData) { var c = v.GetComponent<CardItem>(); c.IsSelected = values.Contains(c.GetValue); }
        }

        [Fact]
        public void HandSortsJokersTwoAndAceAboveKing()
        {
            var panel = Hand(new[] { 3, 13, 1297, 1, 259, 2, 1296, 10 });
            // Values as SelectCard compares them: big joker 30, small joker 29, 2 is 16, A is 14.
            Assert.Equal(new[] { 30, 29, 16, 14, 13, 10, 3, 3 }, panel.CardView[0].ListData.Select(v => v.GetComponent<CardItem>().GetValue));
        }

        [Fact]
        public void HintBeatsAPairWithTheLowestHigherPair()
        {
            // The last play is a pair of type 2, and the hint takes the lowest pair above it,
            // listed in selection order.
            Assert.Equal(new[] { 262, 6 }, Tip(Hand(new[] { 3, 259, 6, 262, 9, 265, 13 }, new[] { 5, 261 }, 2)));
        }

        [Fact]
        public void HintFallsBackToTheRocketWhenNoPairBeats()
        {
            Assert.Equal(new[] { 1297, 1296 }, Tip(Hand(new[] { 3, 259, 4, 9, 13, 1, 2, 1296, 1297 }, new[] { 5, 261 }, 2)));
        }

        [Fact]
        public void LongerStraightCodeIsBeatenByAStraightOfTheSameLength()
        {
            // Server code 32 is a six-card straight (31-39 are straights of 5 to 13).
            var panel = Hand(new[] { 4, 5, 6, 7, 8, 9, 13, 1 }, new[] { 3, 4, 5, 6, 7, 8 }, 32);
            Assert.True(panel.IsNoMore());
            Assert.Equal(new[] { 9, 8, 7, 6, 5, 4 }, Tip(panel));
            // The tip leaves the straight selected, so IsOutCard accepts it.
            Assert.True(panel.IsOutCard());
        }

        [Fact]
        public void PlayIsAllowedOnlyForABeatingSetOfTheSameSizeOrABomb()
        {
            var panel = Hand(new[] { 3, 9, 10, 7, 263, 519, 775 }, new[] { 8 }, 1);
            Select(panel, 9, 10);
            // The last play is a single of type 1. Two cards and the lower 3 are refused, while a
            // higher single or the cards selected by value 7 are allowed.
            Assert.False(panel.IsOutCard());
            Select(panel, 3);
            Assert.False(panel.IsOutCard());
            Select(panel, 9);
            Assert.True(panel.IsOutCard());
            Select(panel, 7);
            Assert.True(panel.IsOutCard());
        }

        [Fact]
        public void NothingBeatsAPairOfTwosWithoutAPairOrBomb()
        {
            Assert.False(Hand(new[] { 3, 5, 7, 9, 11, 13 }, new[] { 2, 258 }, 2).IsNoMore());
        }

        [Fact]
        public void LeadHintOffersATripleWithAPair()
        {
            Assert.Equal(new[] { 11, 267, 523, 5, 261 }, Tip(Hand(new[] { 3, 5, 261, 9, 11, 267, 523 }), true));
        }
    }
}
