/*
 * Drives the CSD slot from the hall with scenario csd-spin.json or csd-free.json, and checks
 * stakes, reel images, winning lines and balances. Enter returns the server after half a second of
 * running. Framed reads the visible cells of the reels and reports which ones are drawn as part of
 * a line. Stakes travel in 841 as thousandths, so money 500 is a stake of 0.50.
 */
using System.Linq;
using Assets.Scripts.Game.CSD.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class CSDTests
    {
        /// <summary>Enters CSD from the hall.</summary>
        static GameServer.StandInServer Enter(string scenario)
        {
            var server = Harness.Enter(scenario, 42);
            Harness.Run(0.5f);
            return server;
        }

        /// <summary>The visible cells (rows 3..5 of each reel) shown as part of a line (plain image off), as reel*3+row.</summary>
        static int[] Framed()
        {
            // t runs over 5 reels × 3 rows as reel t / 3 and grid child 3 + t % 3; for example, t
            // = 7 is Reel2's child 4.
            return Enumerable.Range(0, 15).Where(t =>
            {
                var cell = GameObject.Find("CSDGameRoot").transform.Find("Reels/Reel" + t / 3 + "/MyGrid").GetChild(3 + t % 3);
                // A cell counts as framed when the plain image on its Item is turned off.
                return !cell.Find("Item").GetComponent<Image>().enabled;
            }).ToArray();
        }

        [Fact]
        public void SpinFromTheHallShowsTheReelsAndTheWin()
        {
            using (var server = Enter("csd-spin.json"))
            {
                Harness.Do("click CSDPlayerPanel/StartGameButton");
                Harness.RunUntil(() => Harness.Text("CSDPlayerPanel/WinGold") == "1.50", 10, "the win");
                Assert.Contains(server.Received, p => p.Cmd == 841 && (int)p.Fields["money"] == 500);
                // The balance is 100.00 − 0.50 + 1.50 = 101.00, starting from the 100.00 seen in
                // AStakeAboveTheGoldHeldIsRefused.
                Assert.Equal("101.00", Harness.Text("CSDPlayerPanel/PlayerGold"));
                var reel1 = GameObject.Find("CSDGameRoot").transform.Find("Reels/Reel1/MyGrid");
                Assert.Equal(new[] { "item_nml_0", "item_nml_1", "item_nml_10" },
                    Enumerable.Range(3, 3).Select(i => reel1.GetChild(i).Find("Item").GetComponent<Image>().sprite.name));
            }
        }

        [Fact]
        public void WinningLinesStartOnTheFirstReelRunThreeReelsAndTakeTheWild()
        {
            using (var server = Enter("csd-spin.json"))
            {
                Harness.Do("click CSDPlayerPanel/StartGameButton");
                Harness.RunUntil(() => Framed().Length > 0, 10, "the winning line");
                // Cells 1, 5 and 7 are reel 0 row 1, reel 1 row 2 and reel 2 row 1, a line over
                // the first three reels.
                Assert.Equal(new[] { 1, 5, 7 }, Framed());
            }
        }

        [Fact]
        public void TheBetChangesBetweenSpinsButNotDuringOne()
        {
            using (var server = Enter("csd-spin.json"))
            {
                Harness.Do("click CSDPlayerPanel/AddCostButton");
                Assert.Equal("1", Harness.Text("CSDPlayerPanel/MoneyCost"));
                Harness.Do("click CSDPlayerPanel/StartGameButton");
                // This click falls within the spin, so the stake stays at 1 and the 841 already
                // sent carries 1000.
                Harness.Do("click CSDPlayerPanel/AddCostButton");
                Assert.Equal("1", Harness.Text("CSDPlayerPanel/MoneyCost"));
                Harness.RunUntil(() => Harness.Find("CSDPlayerPanel/AddCostButton").GetComponent<Button>().interactable, 10, "the spin's end");
                Assert.Contains(server.Received, p => p.Cmd == 841 && (int)p.Fields["money"] == 1000);
                Harness.Do("click CSDPlayerPanel/AddCostButton");
                Assert.Equal("2", Harness.Text("CSDPlayerPanel/MoneyCost"));
            }
        }

        [Fact]
        public void AStakeAboveTheGoldHeldIsRefused()
        {
            using (var server = Enter("csd-spin.json"))
            {
                Harness.Do("click CSDPlayerPanel/ReduceCostButton");
                // Reducing from the first stake wraps around to the highest, 3000, which a balance
                // of 100.00 cannot cover.
                Assert.Equal("3000", Harness.Text("CSDPlayerPanel/MoneyCost"));
                Harness.Do("click CSDPlayerPanel/StartGameButton");
                Harness.Run(0.5f);
                Assert.Contains("余额不足", Harness.Screen());
                Assert.DoesNotContain(server.Received, p => p.Cmd == 841);
                Assert.Equal("100.00", Harness.Text("CSDPlayerPanel/PlayerGold"));
            }
        }

        [Fact]
        public void FreeSpinsAddToTheSessionTotalOnce()
        {
            using (var server = Enter("csd-free.json"))
            {
                Harness.Do("click CSDPlayerPanel/AddSpeedButton");
                Harness.Do("click CSDPlayerPanel/StartGameButton");
                // 100.00 − 0.50 + 3.00 = 102.50, so the free spins' 3.00 is added to the gold
                // once.
                Harness.RunUntil(() => Harness.Text("CSDPlayerPanel/PlayerGold") == "102.50", 14, "the free spins' total");
                Assert.Equal("3.00", Harness.Text("CSDPlayerPanel/WinGold"));
            }
        }
    }
}
