using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.Game.Fishing.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class FishingTests
    {
        const string Bot = @"{""player_info"":{""roleId"":20002,""nick_name"":""机器人"",""gold"":50000,""vip_level"":1},""pos"":2}";

        /// <summary>From the hall into room 51: the 30401 snapshot seats me (seat 1) with fish 7, then fish 8 is born.</summary>
        public static StandInServer Room()
        {
            var server = GameEntry.Serve("fish-room.json");
            GameEntry.Enter(server, 5, "Fishing");
            Harness.RunUntil(() => GameSingle<FishMananger>.Instance.FishIdList.Count == 2, 10, "the fish");
            return server;
        }

        [Fact]
        public void RoomShowsSeatsFishJoinsLeavesAndTide()
        {
            using (var server = Room())
            {
                Assert.Equal("玩家10001", GameEntry.Text("PlayerList0/NameText"));
                Assert.Equal("100.000", GameEntry.Text("PlayerList0/GoldText"));
                server.Push(30406, "PBCaptrueFishPlayerInfo", JObject.Parse(Bot));
                Harness.RunUntil(() => GameEntry.Text("PlayerList1/NameText") == "机器人", 5, "the second player");
                Assert.Equal("50.000", GameEntry.Text("PlayerList1/GoldText"));
                server.Push(30407, "PlayerExit", new JObject { ["playerid"] = 20002 });
                Harness.RunUntil(() => GameEntry.Shown("PlayerList1/WaitPanel"), 5, "the empty seat");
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
                Harness.RunUntil(() => GameEntry.Text("PlayerList1/NameText") == "机器人", 5, "the bot's seat");
                server.Push(30400, "PBControl", new JObject { ["playerId"] = 20002, ["action_id"] = 2, ["bomb_times"] = 2 });
                GameEntry.Sent(server, 501);
                var shot = server.Received.First(p => p.Cmd == 501);
                Assert.Equal(20002L, shot.Fields["robot_id"]);
                Assert.Equal(true, shot.Fields["focus"]);
                Assert.Equal(7, shot.Fields["fish_id"]);
                // The server's echo (30402) spawns the bot's bullet, which follows fish 7; its hit is reported for the bot.
                GameEntry.Sent(server, 502);
                var hit = server.Received.First(p => p.Cmd == 502);
                Assert.Equal(7, hit.Fields["fish_id"]);
                Assert.Equal(200, hit.Fields["bullet_id"]);
                Assert.Equal(20002, hit.Fields["robot_id"]);
            }
        }

        [Fact]
        public void ExchangeLeavesTheRoomForTheHallsExchange()
        {
            using (var server = Room())
            {
                GameEntry.Click("GameTotalPanel/ExChangeButton");
                GameEntry.Click("MessagePanel/BtnOk");
                GameEntry.Sent(server, 915);
                Assert.Equal(HallModuleType.EldatoDuiHuan, AlwaySingle<EldatoHallManager>.Instance.JumpToPanel);
                // 30915 Success 200: the hall asks to go back (902).
                GameEntry.Sent(server, 902);
            }
        }
    }
}
