/*
 * Drives the baccarat client from the hall with scenario bjl-round.json or bjl-batch.json, and
 * checks what it draws and what it sends. Each test enters through Harness.Enter and moves in a
 * fixed order. It waits on RunUntil conditions for UI objects or received packets, clicks by
 * object path with Harness.Do, and reads labels with Harness.Text. server.Received holds the
 * client's outgoing packets, and server.Push injects messages for the client to handle. Balances
 * arrive in thousandths and show with two decimals, so curr_gold 40000 reads 40.00. Steps cannot
 * be reordered, because each click needs the object that the wait before it produced.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class BJLTests
    {
        /// <summary>Desk list (520 → 30520, 523 → 30523), a desk (216 → 30521), a bet (522 → 30522), the settlement (20521) with its road, the online list and settings, leaving the desk (217).</summary>
        [Fact]
        public void BaccaratRound()
        {
            // The using block disposes the server when the test ends, also when an assertion
            // throws, so each test starts from its own Enter.
            using (var server = Harness.Enter("bjl-round.json", 23))
            {
                Harness.RunUntil(() => Harness.Find("Roomitem_/RoomID_Text") != null, 10, "the desk list");
                // The first card in the list is desk 7, and that is why each 522 checked later in
                // this test carries 7 as its first field.
                Assert.Equal("无咪牌7", Harness.Text("Roomitem_/RoomID_Text"));
                Assert.Equal("庄 3", Harness.Text("Roomitem_/m_Txts0"));
                Harness.Run(0.5f);
                Harness.Do("click Roomitem_/BtnGame");
                // The wait asks for the listener component on Btnzhuang, not just the object, so
                // the bet click below lands on a button that is already wired.
                Harness.RunUntil(() => Harness.Find("DeskPanel/Btnzhuang")?.GetComponent<Assets.Loader.Scripts.UI.UGUIEventTriggerListener>() != null, 5, "the desk");
                Harness.Run(1);
                // The chip is clicked before the betting area. The same chip path is clicked
                // before every bet checked in this class, and each of those 522 packets carries 3
                // as its third field.
                Harness.Do("click ChipParent/New Game Object[2]/10");
                Harness.Do("click DeskPanel/Btnzhuang");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 522), 3, "the bet");
                // Fields.Values is read in order: desk 7, then area 1 for Btnzhuang, then 3. In
                // BatchBetFromLobbyCard the card's button named 3 gives area 3 in the same
                // position.
                Assert.Equal(new[] { 7, 1, 3 }, server.Received.First(p => p.Cmd == 522).Fields.Values.Select(Convert.ToInt32));
                // This_zhuang holds only the own stake on 庄, so 下注10 shows that the client has
                // taken the 10 placed above.
                Harness.RunUntil(() => Harness.Text("DeskPanel/This_zhuang") == "下注10", 3, "the own bet");
                Harness.RunUntil(() => Harness.Text("player4/coin") == "109.50", 8, "the settlement");
                // A 10 stake on 庄 shows a gain of +9.50. BatchRoundFromTheServersBatchRoom sees
                // the same 9.50 as 19.50 returned onto a balance of 190.00.
                Assert.Equal("+9.50元", Harness.Text("player4/AddMoneyAmt(Clone)/AddMoney"));
                Assert.Equal("-5.00元", Harness.Text("player0/AddMoneyAmt(Clone)/reduceMoney"));
                // The desk's road count for 庄 goes from the list's 3 to 4 once this round's result
                // is drawn.
                Harness.RunUntil(() => Harness.Text("DeskPanel/roomitem_/m_Txts0") == "庄 4", 5, "the road");
                Harness.Do("click PlayerPanel/Other");
                Harness.Shows("nickName [Text \"甲\"]", 3);   // the online list (524 → 30317)
                Harness.Do("click DeskPanel/BtnSet");
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel>() != null, 3, "the settings");
                Harness.Do("click DeskPanel/BtnBack");
                // Leaving the desk makes the client ask for the list again, so the number of 523
                // packets rises from 1 to 2, and the BJL DeskPanel component must be gone
                // afterwards.
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 523) == 2, 3, "the desk list again (217 → 20217)");
                Assert.Null(Harness.Component<Assets.Scripts.Game.BJL.UI.DeskPanel>());
            }
        }

        /// <summary>Rebet in the next round repeats only the player's own bets (as chips of the table), not the others' at the desk.</summary>
        [Fact]
        public void RebetRepeatsOwnBetsOnly()
        {
            using (var server = Harness.Enter("bjl-round.json", 23))
            {
                Harness.RunUntil(() => Harness.Find("Roomitem_/BtnGame") != null, 10, "the desk list");
                Harness.Run(0.5f);
                Harness.Do("click Roomitem_/BtnGame");
                Harness.RunUntil(() => Harness.Find("DeskPanel/Btnzhuang")?.GetComponent<Assets.Loader.Scripts.UI.UGUIEventTriggerListener>() != null, 5, "the desk");
                Harness.Run(1);
                Harness.Do("click ChipParent/New Game Object[2]/10");
                Harness.Do("click DeskPanel/Btnzhuang");
                // The 庄 count reaching 4 marks that the first round has settled and the next one
                // has begun, and only then is RebetBtn waited for.
                Harness.RunUntil(() => Harness.Text("DeskPanel/roomitem_/m_Txts0") == "庄 4", 8, "the next round");
                Harness.RunUntil(() => Harness.Find("DeskPanel/RebetBtn").GetComponent<UnityEngine.UI.Button>().enabled, 3, "the rebet button");
                Harness.Do("click DeskPanel/RebetBtn");
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 522) == 2, 3, "the repeated bet");
                // The extra half second gives any further 522 time to arrive, so the exact count
                // of 2 shows that the rebet sent one bet, carrying the same fields 7, 1, 3 as the
                // first.
                Harness.Run(0.5f);
                Assert.Equal(2, server.Received.Count(p => p.Cmd == 522));
                Assert.Equal(new[] { 7, 1, 3 }, server.Received.Last(p => p.Cmd == 522).Fields.Values.Select(Convert.ToInt32));
            }
        }

        /// <summary>Below 50 in gold a desk refuses the bet: a notice, and no 522.</summary>
        [Fact]
        public void BetRefusedBelowFifty()
        {
            using (var server = Harness.Enter("bjl-round.json", 23))
            {
                Harness.RunUntil(() => Harness.Find("Roomitem_/BtnGame") != null, 10, "the desk list");
                // The pushed list keeps one desk and sets curr_gold to 40000, shown as 40.00 in
                // RoomPanel/GoldText, which is under the 50 limit.
                server.Push(30523, "PBBjlDeskList", Newtonsoft.Json.Linq.JObject.Parse(@"{""deskList"":[{""type"":1,""deskId"":7,""state"":1,""time"":15,""history"":[1]}],""curr_gold"":40000}"));
                Harness.RunUntil(() => Harness.Text("RoomPanel/GoldText") == "40.00", 3, "the low balance");
                Harness.Do("click Roomitem_/BtnGame");
                Harness.RunUntil(() => Harness.Find("DeskPanel/Btnzhuang")?.GetComponent<Assets.Loader.Scripts.UI.UGUIEventTriggerListener>() != null, 5, "the desk");
                Harness.Run(1);
                // No chip is clicked here; the area click alone brings the notice checked below.
                Harness.Do("click DeskPanel/Btnzhuang");
                Harness.Run(0.5f);
                Assert.Contains("低于50元不能下注", Harness.Screen());
                Assert.DoesNotContain(server.Received, p => p.Cmd == 522);
            }
        }

        /// <summary>Batch mode (523 with 2): lobby cards per desk; a bet from a card goes to that card's desk (522).</summary>
        [Fact]
        public void BatchBetFromLobbyCard()
        {
            using (var server = Harness.Enter("bjl-round.json", 23))
            {
                Harness.RunUntil(() => Harness.Find("Roomitem_/BtnGame") != null, 10, "the desk list");
                Harness.Run(0.5f);
                Harness.Do("click RoomPanel/BtnPiliang");
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 523) == 2, 3, "the batch list request");
                // The first field of this second 523 is 2, whereas the first list request, checked
                // in DeskListAndRules, carries 1.
                Assert.Equal(2, Convert.ToInt32(server.Received.Last(p => p.Cmd == 523).Fields.Values.First()));
                // Both desks come back as type 2. Piliangitem_[1], the second card, belongs to
                // desk 8, which RoomID_Text shows as 批量8.
                server.Push(30523, "PBBjlDeskList", Newtonsoft.Json.Linq.JObject.Parse(@"{""deskList"":[{""type"":2,""deskId"":7,""state"":1,""time"":15,""history"":[1]},{""type"":2,""deskId"":8,""state"":1,""time"":15,""history"":[3]}],""curr_gold"":100000}"));
                Harness.RunUntil(() => Harness.Find("Piliangitem_[1]/RoomID_Text") != null && Harness.Find("ChipParent/New Game Object[2]/10") != null, 5, "the batch cards");
                Assert.Equal("批量8", Harness.Text("Piliangitem_[1]/RoomID_Text"));
                Harness.Run(0.5f);
                Harness.Do("click ChipParent/New Game Object[2]/10");
                // The card's child named 3 is the area clicked, so the bet reads desk 8, area 3,
                // then 3.
                Harness.Do("click Piliangitem_[1]/3");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 522), 3, "the bet");
                Assert.Equal(new[] { 8, 3, 3 }, server.Received.First(p => p.Cmd == 522).Fields.Values.Select(Convert.ToInt32));
            }
        }

        /// <summary>Put in the batch room by the server (30520 type 2): one list (one 523); a bet from a card (522) with others' bets on it:
        /// the card's totals take all, the own label and balance only the own; the settlement (20521) pays out once.</summary>
        [Fact]
        public void BatchRoundFromTheServersBatchRoom()
        {
            using (var server = Harness.Enter("bjl-batch.json", 23))
            {
                Harness.RunUntil(() => Harness.Find("Piliangitem_[1]/RoomID_Text") != null && Harness.Find("ChipParent/New Game Object[2]/10") != null, 10, "the batch cards");
                Harness.Run(0.5f);
                // Entering the batch room directly sends a single 523, while switching from the
                // ordinary list in BatchBetFromLobbyCard sends a second one.
                Assert.Equal(1, server.Received.Count(p => p.Cmd == 523));
                // No third card exists, so the server's list here holds two desks.
                Assert.Null(Harness.Find("Piliangitem_[2]"));
                Harness.Do("click ChipParent/New Game Object[2]/10");
                Harness.Do("click Piliangitem_[1]/1");
                // zhuang_text totals every bet on 庄 at that desk: the own 10 plus 50 from others
                // makes 60.
                Harness.RunUntil(() => Harness.Text("Piliangitem_[1]/zhuang_text") == "60", 3, "the bets on the card");
                Assert.Equal("10", Harness.Text("Piliangitem_[1]/this_zhuang_textBox/this_zhuang_text"));
                // There is no own label box for 和, where no own bet was placed.
                Assert.Null(Harness.Find("Piliangitem_[1]/this_he_textBox"));
                // The balance drops by the own 10 only, not by the others' 50 on the same card.
                Assert.Equal("190.00", Harness.Text("RoomPanel/GoldText"));
                Harness.RunUntil(() => Harness.Text("RoomPanel/GoldText") != "190.00", 6, "the payout");
                // 209.50 − 190.00 = 19.50, which is the stake of 10 back plus the 9.50 win also
                // seen in BaccaratRound.
                Assert.Equal("209.50", Harness.Text("RoomPanel/GoldText"));
                // Exactly one MoneyAmtItem exists after the payout, so the gain is drawn once and
                // not per card or per bet.
                Assert.Single(UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Game.Common.BRCommon.MoneyAmtItem>());
            }
        }

        /// <summary>The big eye road of a desk in the list: a new run after two runs of equal length (庄 庄 闲 闲 庄) takes the same
        /// mark as the one before it, so both marks stand in one column.</summary>
        [Fact]
        public void BigEyeRoadOfEqualRuns()
        {
            using (var server = Harness.Enter("bjl-round.json", 23))
            {
                Harness.RunUntil(() => Harness.Find("Roomitem_/BtnGame") != null, 10, "the desk list");
                // The pushed desk 9 is new, so its Roomitem_ can be told apart by Roomid from desk
                // 7 in the scenario's list.
                server.Push(30523, "PBBjlDeskList", Newtonsoft.Json.Linq.JObject.Parse(@"{""deskList"":[{""type"":1,""deskId"":9,""state"":1,""time"":15,""history"":[1,1,3,3,1]}],""curr_gold"":100000}"));
                Func<Assets.Scripts.Game.BJL.UI.Roomitem_> desk = () => UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Game.BJL.UI.Roomitem_>().FirstOrDefault(r => r.Roomid == 9);
                Harness.RunUntil(() => desk() != null, 3, "the new desk");
                // The first DyzYyXlItem under DYZContent holds the first column of the big eye
                // road.
                var column = desk().DYZContent.GetComponentsInChildren<Assets.Scripts.Game.BJL.UI.DyzYyXlItem>()[0];
                // Each icon becomes index:sprite. Disabled or sprite-less icons end in a colon and
                // are dropped, so the list holds exactly the filled cells: rows 0 and 1, both
                // blue, and nothing else in the column.
                Assert.Equal(new[] { "0:corner_circle_blue", "1:corner_circle_blue" },
                    column.Icons.Select((i, n) => n + ":" + (i.enabled && i.sprite ? i.sprite.name : "")).Where(x => !x.EndsWith(":")));
            }
        }

        /// <summary>The desk list (520 → 30520, 523 → 30523) draws each desk's big road and counts; the rule button opens BJL's own RulePanel.</summary>
        [Fact]
        public void DeskListAndRules()
        {
            using (var server = Harness.Enter("bjl-round.json", 23))
            {
                Harness.RunUntil(() => Harness.Find("Roomitem_[1]/RoomID_Text") != null, 10, "the desk list");
                // The first 523 carries 1 for the ordinary list.
                Assert.Equal(1, Convert.ToInt32(server.Received.First(p => p.Cmd == 523).Fields.Values.First()));
                Assert.Equal(new[] { "无咪牌8", "庄 0", "闲 1", "和 0" }, new[] { "RoomID_Text", "m_Txts0", "m_Txts1", "m_Txts2" }.Select(n => Harness.Text("Roomitem_[1]/" + n)));
                // Each big road cell joins the sprite names of its enabled icons and text images,
                // so an empty cell gives an empty string, as the fourth one does.
                var road = Harness.Find("Roomitem_").GetComponentsInChildren<Assets.Scripts.Game.BJL.UI.DLitem>()
                    .Select(d => string.Join(",", d.Icons.Concat(d.Txts).Where(i => i.enabled && i.sprite).Select(i => i.sprite.name))).ToArray();
                // Big road of 庄 闲 庄(pair) 和 庄: a new column on each change of side; the tie marks the cell before it.
                Assert.Equal(new[] { "corner_circle_red", "corner_circle_blue", "corner_circle_red,corner_circle_red,lzt_item_dl1", "" }, road.Take(4));
                Harness.Run(0.5f);
                Harness.Do("click RoomPanel/BtnRule");
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Game.BJL.UI.RulePanel>() != null, 3, "BJL's rule panel");
            }
        }
    }
}
