/*
 * Plays one Zjh hand from the hall against the zjh-round.json script. The server's pushed packets
 * (turn sync 31351, look result 31354, compare 31353, end 31352, countdown 31355, leave 30002)
 * drive the client. The test checks which action buttons ZjhPanel shows and the 351 requests the
 * client sends back. Seat and score state is read from the player, card, money and overlay panels,
 * looked up through Harness.Component after each push.
 */
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Zjh.Mananger;
using Assets.Scripts.Game.Zjh.View;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class ZjhTests
    {
        /// <summary>
        /// Returns the first field value of a received packet as an int. In the 351 packets here,
        /// that value is the option the test expects: 5 to follow, 2 to look, 3 to compare.
        /// </summary>
        static int Key(GameServer.ReceivedPacket p) { return System.Convert.ToInt32(p.Fields.Values.First()); }

        [Fact]
        public void HandFromTheHallFollowsLooksIsComparedAndEnds()
        {
            using (var server = Harness.Enter("zjh-round.json", 44))
            {
                // I sit at seat 1 (view 0). 31301 gives seat 3 the first turn: mine shows fold and follow-to-end only.
                Harness.RunUntil(() => Harness.Component<ZjhPanel>() != null && Harness.Component<ZjhPanel>().QiPai.activeSelf, 5, "the start");
                var ui = Harness.Component<ZjhPanel>();
                Assert.True(ui.GenDaoDi.activeSelf);
                Assert.False(ui.GenZhu.activeSelf || ui.JiaZu2.activeSelf);

                // My turn arrives with follow (5), raise (6) and key 4 allowed. This brings the
                // follow, raise and all-in buttons up together.
                server.Push(31351, "SynOptRs", JObject.Parse("{'opt':{'one':3,'two':5,'three':1000},'curOptPos':1,'curRound':1,'canOpt':[{'key':5,'value':1000},{'key':6,'value':2000},{'key':4,'value':0}]}"));
                Harness.RunUntil(() => ui.GenZhu.activeSelf && ui.JiaZu2.activeSelf && ui.QuanYa.activeSelf, 3, "my turn");
                Harness.Click(ui.GenZhu);
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 351), 3, "follow (351 key 5)");
                Assert.Equal(5, Key(server.Received.Last(p => p.Cmd == 351)));

                // In round 2, with another seat to act and nothing allowed, the follow button
                // hides while the look button appears.
                server.Push(31351, "SynOptRs", JObject.Parse("{'opt':{'one':1,'two':5,'three':1000},'curOptPos':2,'curRound':2,'canOpt':[]}"));
                var me = Harness.Component<ZjhPlayerPanel>().player[0];
                Harness.RunUntil(() => ui.KanPai.activeSelf && !ui.GenZhu.activeSelf, 3, "the look button from round 2");
                Assert.Equal("98.00", me.playerScore.text);   // 100 - 1 ante - 1 follow
                Harness.Click(ui.KanPai);
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 351) == 2, 3, "look (351 key 2)");
                Assert.Equal(2, Key(server.Received.Last(p => p.Cmd == 351)));
                // The look result carries my cards and card type 3. The card panel labels that
                // type as the text the next wait expects.
                server.Push(31354, "PBLookCardRs", JObject.Parse("{'result':{'roleInfo':{'key':10001,'value':1},'handCards':[14,13,12],'cardType':3}}"));
                var mine = Harness.Component<ZjhCardPlayerPanel>().MyCardPlayers[0];
                Harness.RunUntil(() => mine.TextType.text == "金花", 3, "my hand type");

                server.Push(31351, "SynOptRs", JObject.Parse("{'opt':{'one':3,'two':5,'three':1000},'curOptPos':1,'curRound':2,'canOpt':[{'key':3,'value':0},{'key':5,'value':1000}]}"));
                Harness.RunUntil(() => ui.BiPai.activeSelf, 3, "the compare button");
                Harness.Click(ui.BiPai);
                // Compare first arms the choice, and the click on the ring picks the opponent.
                // Both steps are needed before the 351 is sent.
                Harness.Click(Harness.Component<ZjhMoneyPanel>().NodeImagesTimer[2].gameObject);   // pick seat 3's ring (view 2)
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 351) == 3, 3, "compare (351 key 3)");
                // The compare request carries two fields, the compare option 3 and the chosen seat
                // 3.
                Assert.Equal(new[] { 3, 3 }, server.Received.Last(p => p.Cmd == 351).Fields.Values.Select(v => System.Convert.ToInt32(v)));
                // The compare result and the end packet are pushed back to back. The test then
                // waits for the win overlay and for my score to rise from 98.00 to 103.00.
                server.Push(31353, "OptCompCard", JObject.Parse("{'compInfo':{'pbList':[{'key':1,'value':1},{'key':3,'value':0}]},'mainPos':1}"));
                server.Push(31352, "PBZJHSynEndMatch", JObject.Parse("{'result':{'key':5000,'value':1},'handCard':[{'roleInfo':{'key':10001,'value':1},'handCards':[14,13,12],'cardType':3},{'roleInfo':{'key':10003,'value':3},'handCards':[2,3,5],'cardType':6}]}"));
                Harness.RunUntil(() => Harness.Component<ZjhTxPanel>() != null && Harness.Component<ZjhTxPanel>().WinBg.activeSelf, 3, "the win overlay");
                Harness.RunUntil(() => me.playerScore.text == "103.00", 3, "the pot won");
                // Continue: the next hand's countdown (31355) resets the table for the next 31301.
                server.Push(31355, "ZjhPBInt", JObject.Parse("{'value':5}"));
                Harness.RunUntil(() => GameSingle<GameMananger>.Instance.MyDeskState == Assets.Scripts.Game.Zjh.DeskState.Timer && Harness.Component<ZjhTxPanel>().TimeNext.activeSelf, 3, "the next-hand countdown");
                // Seat 2 (view 1) leaves the table.
                server.Push(30002, "PBSynPlayerLeave", JObject.Parse("{'roleLeave':{'one':10002,'two':2,'three':1,'four':0}}"));
                var seats = Harness.Component<ZjhPlayerPanel>().player;
                // Only the leaving seat's view 1 must hide, and seat 3's view 2 stays shown.
                Harness.RunUntil(() => !seats[1].gameObject.activeSelf, 3, "seat 2 gone");
                Assert.True(seats[2].gameObject.activeSelf);
                // Back from a table in countdown sends 915 without a confirmation step in this
                // test.
                Harness.Click(ui.Back);
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 915), 3, "leave (915)");
            }
        }
    }
}
