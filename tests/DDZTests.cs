using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.DDZ.Manager;
using Assets.Scripts.Game.DDZ.UI;
using Assets.Scripts.Game.DDZPDKCommon;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DDZTests
    {
        /// <summary>
        /// Amounts are in thousandths: param3 6000 shows as 6.00, and the three results add to
        /// zero.
        /// </summary>
        const string Result = @"{'result':[{'param1':10001,'param3':6000},{'param1':10002,'param3':-2000},{'param1':10003,'param3':-4000}],
            'calResult':[{'param1':10001,'param2':1},{'param1':10002,'param2':1},{'param1':10003,'param2':2}],
            'dutys':[{'param1':10001,'param2':1},{'param1':10002,'param2':0},{'param1':10003,'param2':0}],'common':{'one':3,'two':1,'three':1},'countdown':10}";

        [Fact]
        public void RoundFromTheHallBidsPlaysPassesSettlesAndLeaves()
        {
            using (var server = Harness.Enter("ddz-round.json", 17))
            {
                Harness.RunUntil(() => GameTables.Slot(BtnType.BT_RATE3) != null, 5, "the bid buttons");
                // 17 cards are held before the bid.
                Assert.Equal(17, GameTables.Hand().Count);
                Harness.Click(GameTables.Slot(BtnType.BT_RATE3).yellowBtn);
                // Taking the landlord at 3 adds the 3 bottom cards: 17 + 3 = 20.
                Harness.RunUntil(() => GameTables.Slot(BtnType.BT_PLAY) != null && GameTables.Hand().Count == 20, 8, "the landlord's lead");
                // The bid goes out as 851 with the bid 3 in its first field.
                Assert.Contains(server.Received, p => p.Cmd == 851 && System.Convert.ToInt32(p.Fields["#1"]) == 3);
                // Highest first: big joker, small joker, 2, A, K.
                Assert.Equal(new[] { 1297, 1296, 2, 1, 13 }, GameTables.Hand().Take(5).Select(c => c.GetCardTex));

                // The last card shown is the lowest, and it is played as the lead.
                Harness.Click(GameTables.Hand().Last().gameObject);
                Harness.Click(GameTables.Slot(BtnType.BT_PLAY).yellowBtn);
                Harness.RunUntil(() => GameTables.Slot(BtnType.BT_PASS) != null, 5, "the turn after right's 8");
                Assert.Equal(19, GameTables.Hand().Count);
                // Right started with 17 cards and played the 8.
                Assert.Equal("16", GameSingle<DDZManager>.Instance.playerPanel_.player[2].CardText.text);

                var panel = Harness.Component<CardPanel>();
                var four = GameTables.Hand().First(c => c.GetValue == 4);
                // Clicking a card toggles its selection, so the second click below clears it.
                Harness.Click(four.gameObject);
                Assert.False(panel.IsOutCard());          // a 4 does not beat the 8: Play is greyed
                Harness.Click(four.gameObject);
                Harness.Click(GameTables.Slot(BtnType.BT_TIP_YELLOW).yellowBtn);
                // 265 is a 9 (256 above 9), the lowest single over the 8.
                Assert.Equal(new[] { 265 }, panel.SelectCard().Select(c => c.GetCardTex));
                Assert.True(panel.IsOutCard());
                // Pass rather than play the hint, so the second 850 is the pass.
                Harness.Click(GameTables.Slot(BtnType.BT_PASS).yellowBtn);
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 850) == 2, 3, "the pass");
                // A pass is an 850 with no fields; the play was the first 850.
                Assert.Empty(server.Received.Last(p => p.Cmd == 850).Fields);

                server.Push(31856, "PBDDZSynResult", JObject.Parse(Result));
                Harness.RunUntil(() => Harness.Component<SettlementPanel>() != null && Harness.Component<SettlementPanel>().settPlayer[0].Glod.text != "", 3, "the settlement");
                var rows = Harness.Component<SettlementPanel>().settPlayer;
                // Seats run me, left, right: 6000, −2000 and −4000 thousandths.
                Assert.Equal(new[] { "me 6.00", "left -2.00", "right -4.00" }, rows.Take(3).Select(r => r.Name.text + " " + r.Glod.text));
                Harness.Component<SettlementPanel>().BtnBackGame.onClick.Invoke();
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 915), 3, "leave (915)");
            }
        }

        [Fact]
        public void FarmerDoublesThenAutoPlayIsSetAndCancelled()
        {
            using (var server = Harness.Enter("ddz-round.json", 17))
            {
                Harness.RunUntil(() => GameTables.Slot(BtnType.BT_RATE3) != null, 5, "the deal");
                var desk = Harness.Component<DeskPanel>();
                var counter = desk.cardCount.transform;
                // The card counter starts at 4 a rank (1 a joker) and counts the 17 dealt cards: one 3, two 5s, the small joker.
                Assert.Equal(new[] { "3", "2", "0" }, new[] { 2, 4, 13 }.Select(i => counter.GetChild(i).GetComponent<Text>().text));

                // Right (seat 3) takes the landlord at 3; the farmers are asked to double.
                server.Push(31860, "PBSynDutyChange", JObject.Parse("{'surplusCard':[265,266,522],'dutys':{'pbList':[{'key':10003,'value':1},{'key':10001,'value':0},{'key':10002,'value':0}]},'selfCards':[],'lordcoin':3}"));
                server.Push(31859, "PBPairInt", JObject.Parse("{'key':3,'value':10}"));
                Harness.RunUntil(() => GameTables.Slot(BtnType.BT_DOUBLE) != null && GameTables.Slot(BtnType.BT_NO_DOUBLE) != null, 3, "the double buttons");
                Harness.Click(GameTables.Slot(BtnType.BT_DOUBLE).blueBtn);
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 852), 3, "double (852)");
                // Doubling sends 852 with 2.
                Assert.Equal(2, System.Convert.ToInt32(server.Received.Last(p => p.Cmd == 852).Fields["#1"]));
                server.Push(31853, "PBFourLong", JObject.Parse("{'param1':10001,'param2':1,'param3':2,'param4':0}"));
                var beishu = GameSingle<DDZManager>.Instance.playerPanel_.player[0].Beishu;
                // 3 bid × 2 doubled = 6, checked only after the server's 31853 has been pushed.
                Harness.RunUntil(() => beishu.text == "6", 3, "my multiplier 3 x 2");

                Harness.Click(desk.Entrust);
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 853), 3, "auto-play on");
                // Auto-play sends 853 with 1 for on and 0 for off; the badge follows the server's
                // 31861, not the click.
                Assert.Equal(1, System.Convert.ToInt32(server.Received.Last(p => p.Cmd == 853).Fields["#1"]));
                server.Push(31861, "PBThreeLongInt", JObject.Parse("{'one':0,'two':1,'three':1}"));
                var me = GameSingle<DDZManager>.Instance.playerPanel_.player[0].ShowEffectItem_;
                Harness.RunUntil(() => GameSingle<DDZManager>.Instance.IsTuoguan && me.ThisTuoguan_OBJ.activeSelf, 3, "the auto-play badge");

                Harness.Click(desk.Entrust);
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 853) == 2, 3, "auto-play off");
                Assert.Equal(0, System.Convert.ToInt32(server.Received.Last(p => p.Cmd == 853).Fields["#1"]));
                server.Push(31861, "PBThreeLongInt", JObject.Parse("{'one':0,'two':1,'three':0}"));
                Harness.RunUntil(() => !GameSingle<DDZManager>.Instance.IsTuoguan && !me.ThisTuoguan_OBJ.activeSelf, 3, "the badge gone");
            }
        }
    }

    /// <summary>The DDZ/PDK card table's button rows and hand.</summary>
    public static class GameTables
    {
        /// <summary>The shown slot of a DDZ/PDK button row with this state.</summary>
        public static TimerItem Slot(BtnType state)
        {
            // Null while no active slot has that state, which is what the tests' waits poll on.
            return UnityEngine.Object.FindObjectsOfType<TimerItem>().FirstOrDefault(t => t.gameObject.activeInHierarchy && t.itemData != null && t.itemData.state == state);
        }

        /// <summary>The hand's cards in the order shown.</summary>
        public static List<CardItem> Hand()
        {
            return Harness.Component<CardPanel>().CardView[0].ListData.Select(v => v.GetComponent<CardItem>()).ToList();
        }
    }
}
