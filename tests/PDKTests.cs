/*
 * Plays a PDK round entered from the hall (game 28) on the pdk-round scenario, with the server
 * pushing results the client then shows. The first test leads a card, switches on auto-play, plays
 * the hinted card after a pass, and then checks that bomb payouts and the settlement reach the row
 * and the player's score. The second pushes a settlement naming a player no longer at the table
 * and checks that its row is still filled. GameTables.Slot finds the button a turn offers, and
 * GameTables.Hand the cards held.
 */
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.DDZPDKCommon;
using Assets.Scripts.Game.PDK;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PDKTests
    {
        [Fact]
        public void RoundFromTheHallWithAutoPlayBombPayOutsAndSettlement()
        {
            using (var server = Harness.Enter("pdk-round.json", 28))
            {
                // My lead is reached when a play button is offered; the deal leaves 16 cards in
                // hand.
                Harness.RunUntil(() => GameTables.Slot(BtnType.BT_PLAY) != null, 5, "my lead after the deal");
                Assert.Equal(16, GameTables.Hand().Count);
                Assert.NotNull(GameTables.Slot(BtnType.BT_CARDFIRST));
                var ui = GameSingle<GameUIManager>.Instance;

                // Auto-play sends 853; the 31861 push that follows confirms it, and only then does
                // the badge show.
                Harness.Click(Harness.Component<DeskPanel>().Tuoguan);
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 853), 3, "auto-play (853)");
                server.Push(31861, "PBThreeLongInt", JObject.Parse("{'one':0,'two':1,'three':1}"));
                Harness.RunUntil(() => ui.IsTuoguan && ui.playerPanel.player[0].ShowEffectItem_.ThisTuoguan_OBJ.activeSelf, 3, "the auto-play badge");

                // Selects the last card in the hand and plays it.
                Harness.Click(GameTables.Hand().Last().gameObject);
                Harness.Click(GameTables.Slot(BtnType.BT_PLAY).yellowBtn);
                // 31804 ×3: my 3, right's 8, left passes (an empty play); my turn comes back with the hint chosen.
                Harness.RunUntil(() => GameTables.Slot(BtnType.BT_TIP_BLUE) != null, 5, "my turn after the pass");
                // The pass shows player 1's pass image.
                Assert.True(ui.playerPanel.player[1].ShowEffectItem_.DoNot_img.activeSelf);
                var panel = Harness.Component<CardPanel>();
                // The hint has chosen a single card valued 9, and no pass button is offered.
                Assert.Equal(new[] { 9 }, panel.SelectCard().Select(c => c.GetValue));
                Assert.Null(GameTables.Slot(BtnType.BT_NOMORE));
                Harness.Click(GameTables.Slot(BtnType.BT_PLAY).yellowBtn);
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 850) == 2, 3, "the second play");
                // Only the low 8 bits of "#1" are compared, which must hold the 9.
                Assert.Equal(9, System.Convert.ToInt32(server.Received.Last(p => p.Cmd == 850).Fields["#1"]) & 0xFF);

                // The bomb payout gives me 2500 and player 10003 -2500, pushed before the result.
                server.Push(31807, "PBSynBoomResult", JObject.Parse("{'boomsResult':[{'one':10003,'two':0,'three':-2500,'Four':0},{'one':10001,'two':0,'three':2500,'Four':0}]}"));
                server.Push(31805, "PBSynResult", JObject.Parse(@"{'result':[{'param1':10001,'param2':1,'param3':300,'param4':0},
                    {'param1':10002,'param2':1,'param3':-100,'param4':0},{'param1':10003,'param2':1,'param3':-200,'param4':2}],'countdowm':10}"));
                Harness.RunUntil(() => Harness.Component<SettlementPanel>() != null && Harness.Component<SettlementPanel>().win.activeSelf, 5, "the settlement");
                var row = Harness.Component<SettlementPanel>().SettlementPlay[0].transform;
                Harness.RunUntil(() => row.GetChild(3).GetComponent<Text>().text != "", 4, "my settlement row");
                // param3 of 300 shows as +0.30, so amounts are in thousandths.
                Assert.Equal("+0.30", row.GetChild(3).GetComponent<Text>().text);   // a win under 1.00 is a win
                Assert.Equal("102.80", ui.playerPanel.player[0].playerScore.text);   // 100 + 2.50 (bombs) + 0.30
            }
        }

        [Fact]
        public void SettlementListsAPlayerNoLongerAtTheTable()
        {
            using (var server = Harness.Enter("pdk-round.json", 28))
            {
                Harness.RunUntil(() => GameTables.Slot(BtnType.BT_PLAY) != null, 5, "my lead after the deal");
                // 10009 has left the table; its row (param4 4) is still listed.
                server.Push(31805, "PBSynResult", JObject.Parse(@"{'result':[{'param1':10001,'param2':1,'param3':300,'param4':0},
                    {'param1':10002,'param2':1,'param3':-100,'param4':0},{'param1':10009,'param2':1,'param3':-200,'param4':4}],'countdowm':10}"));
                Harness.RunUntil(() => Harness.Component<SettlementPanel>() != null && Harness.Component<SettlementPanel>().win.activeSelf, 5, "the settlement");
                var rows = Harness.Component<SettlementPanel>().SettlementPlay;
                // Waits for the third row, the one for the absent player, to be filled.
                Harness.RunUntil(() => rows[2].transform.GetChild(3).GetComponent<Text>().text != "", 4, "the rows");
                Assert.Equal("+0.30", rows[0].transform.GetChild(3).GetComponent<Text>().text);
                // Its param3 of -200 shows as -0.20.
                Assert.Equal("-0.20", rows[2].transform.GetChild(3).GetComponent<Text>().text);
            }
        }
    }
}
