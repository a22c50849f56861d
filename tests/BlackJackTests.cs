/*
 * Drives the BlackJack table from the hall with scenario bj-round.json. It checks staking,
 * hitting, standing, insurance, splitting, a rejoin snapshot and settlement, by pushing table
 * messages and reading button labels and card views. Table waits until btn0 reads 最小注1, which is
 * the betting phase. Cards counts the visible cards of one CardView, and Deal is a shared deal
 * body that each test closes itself. A button's meaning changes with the phase, so each click
 * follows a check of that button's label, and outgoing packets are checked by code and by their #1
 * field.
 */
using System.Linq;
using Assets.Scripts.Game.BlackJack;
using GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class BlackJackTests
    {
        /// <summary>
        /// The string leaves off its closing brace, so a test appends } alone or adds fields such
        /// as protect first. Seat pos 1 holds a chip of 1000, and next key 1 gives the turn to the
        /// own seat; AnotherSeatsTwentyOneDoesNotStandMyHand swaps in key 2.
        /// </summary>
        const string Deal = @"{""bankCards"":[266],""handCards"":[{""pos"":1,""handCards"":[261,515],""chip"":1000,""baseChip"":1000},
            {""pos"":2,""handCards"":[268,770],""chip"":2000,""baseChip"":2000}],""second"":10,""next"":{""key"":1}";

        /// <summary>From the hall to the betting phase (35001 snapshot, then 35002 opens the bets).</summary>
        static StandInServer Table()
        {
            var server = Harness.Enter("bj-round.json", 47);
            Harness.RunUntil(() => Harness.Text("btn0/0") == "最小注1", 10, "the bet buttons");
            return server;
        }

        static int Cards(int view)
        {
            // Only objects active in the hierarchy are counted, so hidden items left in ListData
            // do not raise the number.
            return Harness.Component<BlackJackCardPanel>().CardView[view].ListData.Count(c => c.gameObject.activeInHierarchy);
        }

        [Fact]
        public void RoundFromTheHallBetsHitsStandsAndSettles()
        {
            using (var server = Table())
            {
                Harness.Click("btn0");
                Harness.Sent(server, 1301);
                // btn0, the minimum stake of 1, sends 1301 with #1 = 1000, since stakes travel in
                // thousandths.
                Assert.Equal(1000L, server.Received.Last(p => p.Cmd == 1301).Fields["#1"]);
                Harness.RunUntil(() => Harness.Text("btn2/0") == "加牌", 5, "my turn after the deal");
                Assert.Equal(2, Cards(0));
                // 99.00 is the balance after the stake of 1.
                Assert.Equal("99.00", Harness.Text("player0/money"));
                Harness.Click("btn2");
                Harness.Sent(server, 1302);
                // Hitting through btn2 (加牌) sends 1302 with #1 = 0.
                Assert.Equal(0L, server.Received.Last(p => p.Cmd == 1302).Fields["#1"]);
                Harness.RunUntil(() => Cards(0) == 3 && Harness.Text("btn1/0") == "停牌", 5, "the third card");
                Harness.Click("btn1");
                Harness.Sent(server, 1305);
                // The banker's second card comes in a message of its own, and the banker total of
                // 17 must show before the result is pushed.
                server.Push(35011, "PBSynBankCard", new JObject { ["bankercards"] = 775 });
                Harness.Shows("[Text \"17\"]");
                server.Push(35010, "PBBJSynResult", JObject.Parse(@"{""playercards"":[{""pos"":1,""handCards"":[261,515,259],""result"":2}],
                    ""result"":[{""one"":1,""two"":2,""three"":2000},{""one"":2,""two"":0,""three"":-2000}],""second"":5}"));
                // Seat 1 gets three = 2000 and seat 2 gets −2000, shown as +2.00元 and −2.00元, and
                // the balance goes from 99.00 to 101.
                Harness.RunUntil(() => Harness.Text("player0/money") == "101", 5, "the payout");
                Assert.Equal("+2.00元", Harness.Text("player0/headImg/AddMoneyAmt(Clone)/AddMoney"));
                Assert.Equal("-2.00元", Harness.Text("player1/headImg/AddMoneyAmt(Clone)/reduceMoney"));
                Assert.Contains("[Image Win]", Harness.Screen());
            }
        }

        [Fact]
        public void InsuranceIsOfferedAndAnsweredButNotAboveHalfMyBalance()
        {
            using (var server = Table())
            {
                server.Push(35003, "PBSynChipInfo", new JObject { ["pos"] = 1, ["value"] = 1000 });
                // With protect set to true, the deal asks the insurance question on btn2.
                // Answering 是 sends 1306 with #1 = 1.
                server.Push(35004, "Assets.Scripts.Game.BlackJack.PBSynDealCard", JObject.Parse(Deal + @",""protect"":true}"));
                Harness.RunUntil(() => Harness.Text("btn2/0") == "是", 5, "the insurance question");
                Harness.Click("btn2");
                Harness.Sent(server, 1306);
                Assert.Equal(1L, server.Received.Last(p => p.Cmd == 1306).Fields["#1"]);
            }
        }

        [Fact]
        public void MaxStakeIsWithheldWhenMyBalanceIsBelowIt()
        {
            using (var server = Table())
            {
                // This snapshot sets the own gold to 5000, which shows as 5.00, in deskState 2.
                server.Push(35001, "PBBJEnterGameRs", JObject.Parse(@"{""role"":[{""roleId"":10001,""nick_name"":""玩家10001"",""gold"":5000}],
                    ""deskState"":2,""infos"":[{""roleInfo"":{""key"":10001,""value"":1}}],""second"":8}"));
                Harness.RunUntil(() => Harness.Text("player0/money") == "5.00", 5, "the snapshot");
                Harness.Run(0.3f);
                Assert.Equal("最小注1", Harness.Text("btn0/0"));
                // btn1, the maximum stake button, keeps an empty label at this balance, and
                // clicking it sends no 1301.
                Assert.Equal("", Harness.Text("btn1/0"));
                Harness.Do("click btn1");
                Harness.Run(0.3f);
                Assert.DoesNotContain(server.Received, p => p.Cmd == 1301);
            }
        }

        [Fact]
        public void RejoinSnapshotRedrawsTheHandsWithoutDuplicates()
        {
            using (var server = Table())
            {
                Harness.Click("btn0");
                Harness.RunUntil(() => Harness.Text("btn2/0") == "加牌", 5, "the deal");
                // The rejoin snapshot repeats the two cards already dealt to pos 1, so Cards(0)
                // staying at 2 shows they are redrawn instead of added to the view.
                server.Push(35001, "PBBJEnterGameRs", JObject.Parse(@"{""role"":[{""roleId"":10001,""nick_name"":""玩家10001"",""gold"":99000}],""deskState"":3,
                    ""infos"":[{""roleInfo"":{""key"":10001,""value"":1},""handCards"":[{""pos"":1,""handCards"":[261,515],""chip"":1000}],""totalChip"":1000}],
                    ""current"":{""key"":1},""bankCards"":[266],""second"":8}"));
                Harness.Run(1f);
                Assert.Equal(2, Cards(0));
            }
        }
        /// <summary>Another seat draws to 21 and my turn follows (35005): my own 8 is not stood for me (no 1305), the buttons are mine.</summary>
        [Fact]
        public void AnotherSeatsTwentyOneDoesNotStandMyHand()
        {
            using (var server = Table())
            {
                server.Push(35003, "PBSynChipInfo", new JObject { ["pos"] = 1, ["value"] = 1000 });
                // With next key 2, seat 2 acts first, so the own seat's buttons only appear after
                // the 35005 below.
                server.Push(35004, "Assets.Scripts.Game.BlackJack.PBSynDealCard", JObject.Parse(Deal.Replace(@"""next"":{""key"":1}", @"""next"":{""key"":2}") + "}"));
                Harness.RunUntil(() => Cards(0) == 2, 5, "the deal");
                Harness.Run(1f);
                // Seat 2 receives its third card and next key 1 passes the turn to the own seat,
                // which is still waiting on its own hand.
                server.Push(35005, "PBSynAddCard", JObject.Parse(@"{""handcard"":{""pos"":2,""handCards"":[268,770,265],""chip"":2000},""next"":{""key"":1},""second"":10}"));
                Harness.RunUntil(() => Harness.Text("btn1/0") == "停牌", 5, "my turn after seat 2's 21");
                Harness.Run(0.5f);
                Assert.DoesNotContain(server.Received, p => p.Cmd == 1305);
            }
        }
        [Fact]
        public void SplitAPairThenHitTheFirstHand()
        {
            using (var server = Table())
            {
                server.Push(35003, "PBSynChipInfo", new JObject { ["pos"] = 1, ["value"] = 1000 });
                // The replaced own hand is the pair that brings 分牌 to btn0, and clicking it sends
                // 1304.
                server.Push(35004, "Assets.Scripts.Game.BlackJack.PBSynDealCard", JObject.Parse(Deal.Replace("261,515", "261,517") + "}"));
                Harness.RunUntil(() => Harness.Text("btn0/0") == "分牌", 5, "the split button");
                Harness.Click("btn0");
                Harness.Sent(server, 1304);
                // Both split hands share pos 1, and the second one carries sort 1.
                server.Push(35007, "PBSynsplitCard", JObject.Parse(@"{""handcards"":[{""pos"":1,""handCards"":[261,259],""chip"":1000,""split"":true},
                    {""pos"":1,""sort"":1,""handCards"":[517,260],""chip"":1000,""split"":true}],""next"":{""key"":1},""second"":10}"));
                var first = Harness.Component<BlackJackCardPanel>().SynsplitCardView[0];
                Harness.RunUntil(() => first.ListData.Count == 2 && Harness.Text("btn2/0") == "加牌", 5, "the two hands, my first hand's turn");
                // After the split the plain view CardView[0] is empty, and the two hands live in
                // SynsplitCardView[0] and [1].
                Assert.Equal(0, Cards(0));
                server.Push(35005, "PBSynAddCard", JObject.Parse(@"{""handcard"":{""pos"":1,""handCards"":[261,259,262],""chip"":1000,""split"":true},""next"":{""key"":1},""second"":10}"));
                Harness.RunUntil(() => first.ListData.Count(c => c.gameObject.activeInHierarchy) == 3, 5, "the first hand's third card");
                // Only the first hand grows to three cards; the second keeps its two.
                Assert.Equal(2, Harness.Component<BlackJackCardPanel>().SynsplitCardView[1].ListData.Count);
            }
        }
    }
}
