/*
 * Drives the BRNN table from the hall with scenario brnn-round.json or brnn-ranking.json. It
 * checks bets, the round's result, the banker request, the other players' list, the ranking and
 * the win/lose record. Table enters and returns the server only once the betting countdown shows,
 * so every test built on it starts in the betting phase. Tests click through Harness.Do, push
 * messages with server.Push, and read labels and server.Received.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class BRNNTests
    {
        /// <summary>From the hall's icon to the BRNN table's betting countdown.</summary>
        static GameServer.StandInServer Table()
        {
            var server = Harness.Enter("brnn-round.json", 2);
            // The ?? "" treats a null from Harness.Text like an empty timer, so the wait keeps
            // going until the countdown shows actual text.
            Harness.RunUntil(() => (Harness.Text("DeskPanel/timer") ?? "") != "", 10, "the betting countdown");
            return server;
        }

        /// <summary>Ready (1000 → 30300, the others' table chips 30303), a bet (401 → 30301, others' 30316), the result 30307 with the banker's and own pay-outs.</summary>
        [Fact]
        public void BullRound()
        {
            using (var server = Table())
            {
                // The wait needs both areas filled at once, so the own click below cannot come
                // before the others' chips from 30303 are drawn.
                Harness.RunUntil(() => Harness.Text("DeskPanel/1") == "100" && Harness.Text("DeskPanel/3") == "4", 3, "the others' chips (2 × 50, 4 × 1)");
                Assert.Equal("系统", Harness.Text("PlayerPanel/player0/name"));
                Harness.Do("click ChipParent/New Game Object[1]/10");
                Harness.Do("click DeskPanel/2");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 401), 3, "the bet");
                // Both fields of 401 read 2 after clicking area 2 with chip path [1]/10.
                Assert.Equal(new[] { 2, 2 }, server.Received.First(p => p.Cmd == 401).Fields.Values.Select(Convert.ToInt32));
                Harness.RunUntil(() => Harness.Text("DeskPanel/2") == "10", 3, "the own bet on the table");
                // The banker seat player0, named 系统 above, shows −10.00 while the own seat shows
                // +10.00, so the table's result moves the same amount between them.
                Harness.RunUntil(() => Harness.Text("BRNNWin_LosePanel/My_WinText") == "+10.00元", 14, "the result panel");
                Assert.Equal("-10.00元", Harness.Text("player0/ReduceMoney"));
                Assert.Equal("+10.00元", Harness.Text("MyPlayerItem/AddMoney"));
            }
        }

        /// <summary>The other players' list (409 → 30317) shows its rows.</summary>
        [Fact]
        public void OtherPlayersList()
        {
            using (var server = Table())
            {
                Harness.Do("click PlayerPanel/otherPlayer");
                Harness.Shows("nickName [Text \"甲\"]", 5);
                Assert.Contains(server.Received, p => p.Cmd == 409);
            }
        }

        /// <summary>Banker application (during settlement): below 50000 gold the table says so and sends nothing; with enough gold 402 goes out.</summary>
        [Fact]
        public void BankerApplication()
        {
            using (var server = Table())
            {
                // The result is taken from the scenario file itself, the fields of tcp[3].send[2],
                // so pushing it replays that round's settlement and lets ShangZhuang become
                // enabled.
                var result = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText("scenarios/brnn-round.json")).SelectToken("tcp[3].send[2].fields");
                server.Push(30307, "PBNiu100Result", result);
                Harness.RunUntil(() => Harness.Find("DeskPanel/ShangZhuang").GetComponent<UnityEngine.UI.Button>().enabled, 3, "the banker button");
                Harness.Do("click DeskPanel/ShangZhuang");
                Harness.Run(0.5f);
                Assert.Contains("需要50000金币才能上庄", Harness.Screen());
                // The first click finds the balance under 50000, so it shows the notice and no 402
                // goes out.
                Assert.DoesNotContain(server.Received, p => p.Cmd == 402);
                // The same JObject is edited and pushed again; gold 60000000 becomes ThisMoney
                // 60000, a thousandth, which clears the 50000 the notice names.
                result.SelectToken("calc_base.self_info")["gold"] = 60000000;
                server.Push(30307, "PBNiu100Result", result);
                Harness.RunUntil(() => Assets.Scripts.Core.UI.GameSingle<Assets.Scripts.Game.BRNN.Ui.GameUIManager>.Instance.ThisMoney == 60000, 3, "the new balance");
                Harness.Do("click DeskPanel/ShangZhuang");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 402), 3, "the banker request");
            }
        }

        /// <summary>After a bet, the result's top-three ranking shows each gain with its fraction (甲's 12500 → +12.50).</summary>
        [Fact]
        public void RankingKeepsTheFraction()
        {
            using (var server = Harness.Enter("brnn-ranking.json", 2))
            {
                Harness.RunUntil(() => (Harness.Text("DeskPanel/timer") ?? "") != "" && Harness.Text("DeskPanel/3") == "4", 10, "the betting countdown");
                Harness.Do("click ChipParent/New Game Object[1]/10");
                Harness.Do("click DeskPanel/2");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 401), 3, "the bet");
                // Only an item active in the hierarchy counts, so a hidden BRNNSettlementInfoitem
                // cannot satisfy the wait.
                Func<Assets.Scripts.Game.BRNN.UI.BRNNSettlementInfoitem> first = () => UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Game.BRNN.UI.BRNNSettlementInfoitem>().FirstOrDefault(i => i.gameObject.activeInHierarchy);
                Harness.RunUntil(() => first() != null, 16, "the ranking");
                Assert.Equal("+12.50", first().Money.text);
            }
        }

        /// <summary>The win/lose record unpacks each history int into four areas, one byte each (1 = win).</summary>
        [Fact]
        public void WinLoseRecord()
        {
            using (var server = Table())
            {
                Harness.Do("click DeskPanel/Win_Lose");
                Harness.RunUntil(() => Harness.Find("BRNNRecordItem1/Images3")?.GetComponent<UnityEngine.UI.Image>().sprite != null, 3, "the record");
                // A row is the four sprite names of Images0 to Images3 of one BRNNRecordItem,
                // joined with commas.
                Func<int, string> row = r => string.Join(",", Enumerable.Range(0, 4).Select(i => Harness.Find("BRNNRecordItem" + r + "/Images" + i).GetComponent<UnityEngine.UI.Image>().sprite.name));
                Assert.Equal("win,lose,win,lose", row(0));   // 0x01000100
                Assert.Equal("lose,lose,lose,lose", row(1));
                Assert.Null(Harness.Find("BRNNRecordItem2"));   // history has two rounds
            }
        }
    }
}
