/*
 * Drives the client through the fishing room against fish-room.json and checks both what the seats
 * show and the packets the server receives. Room() enters once for every test and waits until fish
 * 7 and 8 exist. After that, each test pushes server packets, taps the screen or clicks buttons.
 * It then reads the sent commands by number from server.Received: 501 for a shot, 502 for a hit,
 * 915 and 902 for leaving. Gold is held in thousandths and shown with three decimals, so 100000
 * shows as "100.000".
 */
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.Game.Fishing.Player;
using Assets.Scripts.Game.Fishing.Ui;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FishingTests
    {
        /// <summary>
        /// A 30406 join packet for a second player with role 20002 and 50000 gold. Its pos 2 lands
        /// in PlayerList1, just as seat 1 is PlayerList0.
        /// </summary>
        const string Bot = @"{""player_info"":{""roleId"":20002,""nick_name"":""机器人"",""gold"":50000,""vip_level"":1},""pos"":2}";

        /// <summary>From the hall into room 51: the 30401 snapshot seats me (seat 1) with fish 7, then fish 8 is born.</summary>
        static StandInServer Room()
        {
            var server = Harness.Enter("fish-room.json", 5);
            // The later tests tap at (987, 375), where fish 7 swims. The tide test expects fish 8
            // to be the one that leaves, so both must exist before any test starts.
            Harness.RunUntil(() => GameSingle<FishMananger>.Instance.FishIdList.Count == 2, 10, "the fish");
            return server;
        }

        /// <summary>
        /// Seat 0 is this client. Its 100000 gold shows as "100.000", and the bot's 50000 as
        /// "50.000".
        /// </summary>
        [Fact]
        public void RoomShowsSeatsFishJoinsLeavesAndTide()
        {
            using (var server = Room())
            {
                Assert.Equal("玩家10001", Harness.Text("PlayerList0/NameText"));
                Assert.Equal("100.000", Harness.Text("PlayerList0/GoldText"));
                server.Push(30406, "PBCaptrueFishPlayerInfo", JObject.Parse(Bot));
                Harness.RunUntil(() => Harness.Text("PlayerList1/NameText") == "机器人", 5, "the second player");
                Assert.Equal("50.000", Harness.Text("PlayerList1/GoldText"));
                // Once the bot leaves, its seat goes back to the waiting panel rather than keeping
                // the old name.
                server.Push(30407, "PlayerExit", new JObject { ["playerid"] = 20002 });
                Harness.RunUntil(() => Harness.Find("PlayerList1/WaitPanel") != null, 5, "the empty seat");
                // FishNil carries no fields: the 30405 command alone brings the tide banner and
                // clears fish 8.
                server.Push(30405, "FishNil");
                Harness.RunUntil(() => AlwaySingle<NuiManager>.Instance.GetStaticPanel<FishYuChaoPanel>(typeof(FishYuChaoPanel)) != null, 5, "the tide banner");
                Harness.RunUntil(() => !GameSingle<FishMananger>.Instance.FishIdList.ContainsKey(8), 5, "the off-screen fish to go");
            }
        }

        [Fact]
        public void BotOrdersArePlayedForTheServer()
        {
            using (var server = Room())
            {
                server.Push(30406, "PBCaptrueFishPlayerInfo", JObject.Parse(Bot));
                Harness.RunUntil(() => Harness.Text("PlayerList1/NameText") == "机器人", 5, "the bot's seat");
                // A control order for the bot. The client is expected to fire a locked shot at
                // fish 7 in its name, then report the hit.
                server.Push(30400, "PBControl", new JObject { ["playerId"] = 20002, ["action_id"] = 2, ["bomb_times"] = 2 });
                Harness.Sent(server, 501);
                var shot = server.Received.First(p => p.Cmd == 501);
                // Assert.Equal here compares boxed objects, so the boxed type must match. The
                // shot's robot_id is a long, while the hit's robot_id in this same test is an int.
                Assert.Equal(20002L, shot.Fields["robot_id"]);
                Assert.Equal(true, shot.Fields["focus"]);
                Assert.Equal(7, shot.Fields["fish_id"]);
                // The server's echo (30402) spawns the bot's bullet, which follows fish 7; its hit is reported for the bot.
                Harness.Sent(server, 502);
                var hit = server.Received.First(p => p.Cmd == 502);
                Assert.Equal(7, hit.Fields["fish_id"]);
                // Player shots in the other tests start their bullet ids at 100. This bot bullet
                // is expected to carry 200.
                Assert.Equal(200, hit.Fields["bullet_id"]);
                Assert.Equal(20002, hit.Fields["robot_id"]);
                // The bot's shots are paid when this client fires them; the server's echo (30402) is not paid again.
                int shots = -1;
                float since = 0f;
                Harness.RunUntil(() =>
                {
                    int n = server.Received.Count(p => p.Cmd == 501 && System.Convert.ToInt64(p.Fields["robot_id"]) == 20002);
                    if (n != shots) { shots = n; since = Time.realtimeSinceStartup; }
                    return Time.realtimeSinceStartup - since > 1f;
                }, 10, "the bot's shots to settle");
                // Only the client's own bot shots are charged, at 200 each. With three shots the
                // seat holds 50000 - 600 = 49400. If the 30402 echo were paid too, the balance
                // would be lower.
                Assert.Equal(50000L - 200L * shots, GameSingle<FishGameManager>.Instance.PlayerItem[1].NowPlayerGold);
                // The label is derived the same way the client formats it. 49400 / 1000 gives
                // 49.4, which the "#0.000" format shows as "49.400".
                Assert.Equal(System.Math.Round((double)((50000L - 200L * shots) / 1000f), 3).ToString("#0.000"), Harness.Text("PlayerList1/GoldText"));
            }
        }

        [Fact]
        public void ExchangeLeavesTheRoomForTheHallsExchange()
        {
            using (var server = Room())
            {
                Harness.Click("GameTotalPanel/ExChangeButton");
                Harness.Click("MessagePanel/BtnOk");
                Harness.Sent(server, 915);
                // The hall manager is told to open its exchange panel once it is back.
                Assert.Equal(HallModuleType.EldatoDuiHuan, AlwaySingle<EldatoHallManager>.Instance.JumpToPanel);
                // 30915 Success 200: the hall asks to go back (902).
                Harness.Sent(server, 902);
            }
        }

        [Fact]
        public void TapFiresAndTheHitPaysOut()
        {
            using (var server = Room())
            {
                Input.Tap(new Vector2(987, 375));   // right of the gun, at fish 7
                Harness.Sent(server, 501);
                var shot = server.Received.First(p => p.Cmd == 501);
                Assert.Equal(100, shot.Fields["bullet_id"]);
                // With the default bet of times 1 the shot costs 100, so the seat drops from
                // 100000 to 99900, shown as "99.900".
                Assert.Equal(1, shot.Fields["times"]);
                Assert.Equal("99.900", Harness.Text("PlayerList0/GoldText"));
                Harness.Sent(server, 502);
                var hit = server.Received.First(p => p.Cmd == 502);
                Assert.Equal(7, hit.Fields["fish_id"]);
                Assert.Equal(100, hit.Fields["bullet_id"]);
                Assert.Equal(0, hit.Fields["robot_id"]);
                // The hit pays 200, "+0.200元", so 99900 becomes 100100. Fish 7 is then expected to
                // be gone from the list.
                Harness.RunUntil(() => Harness.Text("PlayerList0/GoldText") == "100.100", 6, "the payout");
                Assert.Equal("+0.200元", Harness.Text("PlayerList0/GetGoldText"));
                Assert.False(GameSingle<FishMananger>.Instance.FishIdList.ContainsKey(7));
            }
        }

        [Fact]
        public void TooLittleGoldOpensTheTopUpInsteadOfFiring()
        {
            using (var server = Room())
            {
                // A hit result carries the seat's gold: 0.05 left, under one 0.1 shot.
                server.Push(30403, "PBHitRes", JObject.Parse(@"{""fish_id"":7,""player_id"":10001,""bullet_id"":100,""cur_gold"":50}"));
                // The 50 left is below the 100 that a shot costs at times 1.
                Harness.RunUntil(() => GameSingle<FishGameManager>.Instance.PlayerItem[0].NowPlayerGold == 50, 5, "the new balance");
                Input.Tap(new Vector2(987, 375));
                Harness.RunUntil(() => AlwaySingle<NuiManager>.Instance.GetStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel)) != null, 5, "the top-up panel");
                // A short extra run leaves time for a late 501. Without it, the no-shot check
                // could pass only because the shot had not yet gone out.
                Harness.Run(0.3f);
                Assert.DoesNotContain(server.Received, p => p.Cmd == 501);
            }
        }

        [Fact]
        public void BetMultiplierSetsTheShotCostAndTwentyBulletsFlyAtMost()
        {
            using (var server = Room())
            {
                Harness.Do("click PlayerList0/AddBulletCost");
                // One click on the bet button raises it to times 2, so each shot costs 200.
                Assert.Equal("<color=#598C3DFF>0.200</color>", Harness.Text("PlayerList0/BulletCostText"));
                // The taps go 0.17 s apart at empty water, so the bullets stay in flight. The test
                // expects only 20 of the 21 taps to fire.
                for (int i = 0; i < 21; i++)
                {
                    Input.Tap(new Vector2(40, 375));   // to the left, where no fish swims
                    Harness.Run(0.17f);
                }
                Harness.Run(0.3f);
                var shots = server.Received.Where(p => p.Cmd == 501).ToList();
                Assert.Equal(20, shots.Count);
                Assert.All(shots, p => Assert.Equal(2, p.Fields["times"]));
                // The bullet ids run 100 to 119 over the 20 shots. The gold is 100000 - 20 × 200 =
                // 96000, shown as "96.000".
                Assert.Equal(119, shots.Last().Fields["bullet_id"]);
                Assert.Equal("96.000", Harness.Text("PlayerList0/GoldText"));
            }
        }

        [Fact]
        public void LockTakesTheTappedFishAndAutoFireKeepsShooting()
        {
            using (var server = Room())
            {
                Harness.Do("click PlayerPanel/LockBtn");
                Input.Tap(new Vector2(987, 375));   // on fish 7
                // With lock on, the tap picks fish 7 and the shots carry focus = true.
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 501 && (bool)p.Fields["focus"]), 5, "a locked shot");
                Assert.Equal(7, server.Received.First(p => p.Cmd == 501 && (bool)p.Fields["focus"]).Fields["fish_id"]);
                // The lock is clicked again before auto-fire. The auto-fire check then counts only
                // unfocused shots, and it needs at least three.
                Harness.Do("click PlayerPanel/LockBtn");
                Harness.Do("click PlayerPanel/AutoShootBtn");
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 501 && !(bool)p.Fields["focus"]) >= 3, 5, "auto-fire");
            }
        }
    }
}
