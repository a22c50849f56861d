using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class LongHuDouTests
    {
        /// <summary>Join (1000 → 30300: countdown, seats, history), a chip and an area (401), own bet 30301, others' 30303, settlement 30313.</summary>
        [Fact]
        public void DragonTigerRound()
        {
            using (var server = Harness.Enter("lhd-round.json", 13))
            {
                // Harness.Text gives null while the object is missing, so the ?? "" lets the wait
                // treat "not built yet" and "built but empty" alike. Every table test waits on
                // this first, because seats and buttons are only checked after the first snapshot
                // has been drawn.
                Harness.RunUntil(() => (Harness.Text("LongHuDouBGPanel/ShowRemain_time") ?? "") != "", 10, "the table's countdown");
                Assert.Equal("甲", Harness.Text("LHDPlayerPanel/0/Seat0/Name"));
                Assert.Equal("100.00", Harness.Text("7/Seat7/Money"));
                Harness.Do("click Content/New Game Object[1]/10");
                Harness.Do("click LongHuDouBGPanel/Long");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 401), 3, "the bet");
                // Field values are compared in their order in the packet, so {1, 2} means the
                // first field is 1 and the second is 2. Each value goes through Convert.ToInt32
                // because the decoded fields need not already be int.
                Assert.Equal(new object[] { 1, 2 }, server.Received.First(p => p.Cmd == 401).Fields.Values.Select(v => (object)Convert.ToInt32(v)));
                // The seat's money rises from 100.00 to 110.00, and the next assertion expects the
                // matching "+10元" label.
                Harness.RunUntil(() => Harness.Text("7/Seat7/Money") == "110.00", 8, "the settlement");
                Assert.Equal("+10元", Harness.Text("Seat7/AddMoney"));
                // HistoryRoads finds 4 entries in the strip before any round is played, so 5 here
                // means settlement appended exactly one result.
                Assert.Equal(5, Harness.Find("HisScrGrid").transform.childCount);
            }
        }

        /// <summary>Rebet at the next round's start sends the last round's own bets again, as table chips (401 with the chip id).</summary>
        [Fact]
        public void RebetRepeatsLastRound()
        {
            using (var server = Harness.Enter("lhd-round.json", 13))
            {
                Harness.RunUntil(() => (Harness.Text("LongHuDouBGPanel/ShowRemain_time") ?? "") != "", 10, "the table's countdown");
                Harness.Do("click Content/New Game Object[1]/10");
                Harness.Do("click LongHuDouBGPanel/Long");
                Harness.RunUntil(() => Harness.Find("HisScrGrid").transform.childCount == 5, 8, "the settlement");
                // Gives the finished round half a second before the next round's snapshot is
                // pushed.
                Harness.Run(0.5f);
                // The snapshot has an empty self_chip, so the new round starts with no own bets on
                // the table. The gold of 110000 matches the 110.00 shown after settlement, which
                // is gold in thousandths.
                server.Push(30300, "PBBankerRoomInfo", JObject.Parse(@"{""remain_time"":15,""chip_info"":{""self_chip"":{},""total_but_self"":{}},""result_history"":[1],""self_info"":{""roleId"":10001,""gold"":110000},""player_list"":[{""roleId"":20001,""gold"":490000}]}"));
                // The wait is on the button's event listener being enabled, not on the object
                // existing, because clicking before the listener is on would send nothing.
                Harness.RunUntil(() => Harness.Find("LHDPlayerPanel/ReBetBtn").GetComponent<Assets.Loader.Scripts.UI.UGUIEventTriggerListener>().enabled, 5, "the rebet button");
                Harness.Do("click LHDPlayerPanel/ReBetBtn");
                // Two 401s are the first round's bet plus the repeat, with one packet per stake
                // repeated.
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 401) == 2, 3, "the repeated bet");
                // The repeated packet carries the same two values as the original bet.
                Assert.Equal(new[] { 1, 2 }, server.Received.Last(p => p.Cmd == 401).Fields.Values.Select(Convert.ToInt32));
            }
        }

        /// <summary>A table snapshot (30300) redraws every own bet it lists, not only the first.</summary>
        [Fact]
        public void SnapshotRedrawsEachOwnBet()
        {
            using (var server = Harness.Enter("lhd-round.json", 13))
            {
                Harness.RunUntil(() => (Harness.Text("LongHuDouBGPanel/ShowRemain_time") ?? "") != "", 10, "the table's countdown");
                // self_chip lists two entries, and the assertions read one label for each. The
                // second label would stay unchanged if only the first entry were redrawn.
                server.Push(30300, "PBBankerRoomInfo", JObject.Parse(@"{""remain_time"":3,""chip_info"":{""self_chip"":{""list"":[{""one"":2,""two"":4,""three"":1},{""one"":3,""two"":1,""three"":1}]},""total_but_self"":{}},""result_history"":[1],""self_info"":{""roleId"":10001,""gold"":90000},""player_list"":[{""roleId"":20001,""gold"":490000}]}"));
                Harness.RunUntil(() => Harness.Text("SumPrent/HeThis") == "下注100", 5, "the own bet on He");
                Assert.Equal("下注1", Harness.Text("SumPrent/HuThis"));
            }
        }

        /// <summary>Side screens: a seat's info card, the "others" seat's online list (409 → 30317), the settings, the rules page;
        /// the leave button sends 915.</summary>
        [Fact]
        public void SideScreensAndLeave()
        {
            using (var server = Harness.Enter("lhd-round.json", 13))
            {
                Harness.RunUntil(() => (Harness.Text("LongHuDouBGPanel/ShowRemain_time") ?? "") != "", 10, "the table's countdown");
                Harness.Do("click Seat0/HeadImg");
                // The full path is polled because the info card is created on click and Find
                // returns null until then.
                Harness.RunUntil(() => Harness.Find("PlayerMinInfiPanel/PlayerInfoItem/Name") != null, 3, "the seat's info card");
                Assert.Equal("甲", Harness.Text("PlayerInfoItem/Name"));
                Harness.Do("click Seat6/HeadImg");
                // Seat6 opens the online list, so the name "甲" shown here comes from the server's
                // list reply, not from the seat.
                Harness.Shows("nickName [Text \"甲\"]");
                Assert.Contains(server.Received, p => p.Cmd == 409);
                Harness.Do("click LongHuDouBGPanel/Sound");
                // The clicks go by object path, and only the component that appears is checked,
                // whatever the button's name suggests.
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel>() != null, 3, "the settings");
                Harness.Do("click LongHuDouBGPanel/Return");
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Module.H5Panel>() != null, 3, "the rules page");
                Harness.Do("click LongHuDouBGPanel/ElectricQuantity");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 915), 3, "the exit request");
            }
        }

        /// <summary>History roads from the room's history (1 dragon, 3 tiger, 2 tie): shares without ties, and a big road
        /// that starts a column on each change of side and marks a tie on the cell before it.</summary>
        [Fact]
        public void HistoryRoads()
        {
            using (var server = Harness.Enter("lhd-round.json", 13))
            {
                // Four children match the four results in the room's history, before any round is
                // played.
                Harness.RunUntil(() => Harness.Find("HisScrGrid") != null && Harness.Find("HisScrGrid").transform.childCount == 4, 10, "the history strip");
                Harness.Run(0.5f);
                Harness.Do("click LHDHistroyScrollPanel/OpenHisBtn");
                Harness.RunUntil(() => (Harness.Text("LHDHistroyPanel/LongProbability") ?? "") != "", 3, "the history panel");
                // Ties are left out of the share, so two results on one side and one on the other
                // give 2/3 → 67% and 1/3 → 33%.
                Assert.Equal(new[] { "67%", "33%" }, new[] { "LongProbability", "HuProbability" }.Select(n => Harness.Text("LHDHistroyPanel/" + n)));
                // Each road cell is reduced to its set sprite names, then its non-empty texts,
                // joined by commas. The fourth cell expects "" because nothing is drawn in it, and
                // the "1" on the second cell is the tie mark.
                var road = Harness.Find("LHDHistroyPanel/DLContent").GetComponentsInChildren<Assets.Scripts.Game.LongHuDou.DLitem>().Take(4)
                    .Select(d => string.Join(",", d.Icons.Where(i => i.sprite).Select(i => i.sprite.name).Concat(d.Txts.Select(t => t.text).Where(t => t != "")))).ToArray();
                Assert.Equal(new[] { "corner_circle_blue", "corner_circle_red,1", "corner_circle_blue", "" }, road);
            }
        }

        /// <summary>The big eye road from 1,1,3,3,1,1,3 (big-road columns of 2, 2, 2 and 1): a new column beside two equal
        /// ones is red, so its four marks are all red and stand in one column, drawn by the road's first item.</summary>
        [Fact]
        public void BigEyeRoadFromEqualColumns()
        {
            using (var server = Harness.Enter("lhd-roads.json", 13))
            {
                // Seven children are the seven results 1,1,3,3,1,1,3 in this scenario.
                Harness.RunUntil(() => Harness.Find("HisScrGrid") != null && Harness.Find("HisScrGrid").transform.childCount == 7, 10, "the history strip");
                Harness.Run(0.5f);
                Harness.Do("click LHDHistroyScrollPanel/OpenHisBtn");
                Harness.RunUntil(() => (Harness.Text("LHDHistroyPanel/LongProbability") ?? "") != "", 3, "the history panel");
                var first = Harness.Find("LHDHistroyPanel/DYZContent").GetComponentsInChildren<Assets.Scripts.Game.LongHuDou.DyzYyXlItem>().First();
                // Only enabled icons are compared, so the cell's unused slots do not count, and
                // exactly four red marks must be drawn in the first item.
                Assert.Equal(new[] { "corner_circle_red", "corner_circle_red", "corner_circle_red", "corner_circle_red" },
                    first.Icons.Take(12).Where(i => i.enabled).Select(i => i.sprite ? i.sprite.name : "").ToArray());
            }
        }

        /// <summary>With less than 50 in gold the table refuses a bet: a notice, and no 401 reaches the server.</summary>
        [Fact]
        public void BetRefusedBelowFifty()
        {
            using (var server = Harness.Enter("lhd-poor.json", 13))
            {
                Harness.RunUntil(() => (Harness.Text("LongHuDouBGPanel/ShowRemain_time") ?? "") != "", 10, "the table's countdown");
                Harness.Do("click LongHuDouBGPanel/Long");
                // A full second gives a 401 time to go out if the refusal did not stop it, so the
                // absence check below means something.
                Harness.Run(1);
                Assert.Contains("少于50元不能下注", Harness.Screen());
                Assert.DoesNotContain(server.Received, p => p.Cmd == 401);
            }
        }

        /// <summary>Red-Black is game 15 on the same table: its own prefabs, and 30315 shows both hands.</summary>
        [Fact]
        public void RedBlackRound()
        {
            using (var server = Harness.Enter("lhd-hh.json", 15))
            {
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Game.LongHuDou.UI.ShowCard.HHShowCardPanel>() != null, 10, "the Red-Black table");
                // Game 15 builds the Red-Black card panel in place of the Dragon-Tiger one, and
                // both are checked.
                Assert.Null(Harness.Component<Assets.Scripts.Game.LongHuDou.UI.ShowCard.LHDShowCardPanel>());
                // Unity's object truth test turns a missing sprite into "", so polling never
                // throws while a card is still face down.
                Func<string, string> sprite = n => { var i = Harness.Find("HHShowCardPanel/" + n).GetComponent<UnityEngine.UI.Image>(); return i.sprite ? i.sprite.name : ""; };
                Harness.RunUntil(() => sprite("HeiBrand") == "card_type_6", 8, "both hands");
                Assert.Equal("card_type_1", sprite("HongBrand"));
                // The ?. covers the strip's third slot not existing yet.
                Harness.RunUntil(() => Harness.Find("WinOrLose/2")?.GetComponent<UnityEngine.UI.Image>().sprite != null, 10, "the strip's third result");
                Assert.Equal(new[] { "black_point", "red_point", "black_point" }, Enumerable.Range(0, 3).Select(i => Harness.Find("WinOrLose/" + i).GetComponent<UnityEngine.UI.Image>().sprite.name));
            }
        }

        /// <summary>Red-Black's history panel from 11,23,11 (codes 1, 3, 1): the share counts both sides over the results
        /// shown, and each forecast button previews its own side as the next bead.</summary>
        [Fact]
        public void RedBlackHistorySharesAndForecasts()
        {
            using (var server = Harness.Enter("lhd-hh.json", 15))
            {
                Harness.RunUntil(() => Harness.Find("WinOrLose/2")?.GetComponent<UnityEngine.UI.Image>().sprite != null, 10, "the strip's third result");
                Harness.Do("click HHHistroyScrollPanel/OpenHistroy_Btn");
                // Codes 1, 3, 1 give 2 of 3 → 67% and 1 of 3 → 33%, counting both sides over the
                // three results shown.
                Harness.RunUntil(() => Harness.Text("HHHistroyPanel/LongProbability") == "67%", 3, "the history panel");
                Assert.Equal("33%", Harness.Text("HHHistroyPanel/HuProbability"));
                // Icons[3] is the first bead road item's slot after the three real results, where
                // a forecast draws its preview. It is read again after each click.
                Func<string> fourth = () => { var i = Harness.Find("HHHistroyPanel/ZPLContent").GetComponentsInChildren<Assets.Scripts.Game.LongHuDou.PZLitem>()[0].Icons[3]; return i.sprite ? i.sprite.name : ""; };
                Harness.Do("click HHHistroyPanel/ForecastLongBtn");
                Assert.Equal("black_circle", fourth());
                Harness.Do("click HHHistroyPanel/ForecastHuBtn");
                // The second forecast replaces the first one's preview in the same slot rather
                // than adding a bead.
                Assert.Equal("red_circle", fourth());
            }
        }
    }
}
