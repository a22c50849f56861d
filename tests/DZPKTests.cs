using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.DZPK.Manager;
using Assets.Scripts.Game.DZPK.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class DZPKTests
    {
        /// <summary>A shown object of the table panel (DZPKGameUiPanel is internal: found by its field's name, as `tree` shows it).</summary>
        static GameObject Ui(string name) { return Harness.Find("DZPKGameUiPanel/DZPKGameUiPanel/" + name); }

        static GameServer.StandInServer MyTurn()
        {
            var server = Harness.Enter("dzpk-round.json", 46);
            // Waits up to 6 s for my turn, recognised by the call amount 0.40.
            Harness.RunUntil(() => Ui("DownButtonMyTurnGameObject/FollowCoinButton") != null && Ui("DownButtonMyTurnGameObject/FollowCoinButton").GetComponentInChildren<Text>().text == "0.40", 6, "my turn (34006): call 0.40");
            return server;
        }

        [Fact]
        public void HandFromTheHallRaisesWithinTheGoldHeldAndShowsDown()
        {
            using (var server = MyTurn())
            {
                Assert.NotNull(Ui("DownButtonMyTurnGameObject/AddCoinButton"));
                Assert.NotNull(Ui("DownButtonMyTurnGameObject/DropButton"));
                Harness.Do("click DownButtonMyTurnGameObject/AddCoinButton");
                // 100.00 held: the 200 and 400 presets are refused, 100 is allowed.
                Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => Ui("AddCoinButtons" + i).GetComponent<Button>().interactable));
                Harness.Do("click DZPKGameUiPanel/AddCoinButtons0");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 1201), 3, "the raise (1201)");
                // The first preset raises 20000, which is 20.00 in thousandths.
                Assert.Equal(20000L, System.Convert.ToInt64(server.Received.Last(p => p.Cmd == 1201).Fields.Values.First()));

                server.Push(34001, "SynOperation", JObject.Parse("{'player_state':1,'value':20000,'lottery':20600,'pos':0,'pool':[20600]}"));
                server.Push(34006, "PBSSynOperation", JObject.Parse("{'now':1,'second':15,'operation':[1,2,4],'followgold':20000,'addgold':40000}"));
                var me = Harness.Component<DZPKPlayerPanel>().PlayerItems[0];
                // 100.00 − 20.00 = 80.00; the turn moves on after the server's 34006 with now 1.
                Harness.RunUntil(() => me.GoldText.text == "80.00" && Ui("DownButtonOhtersTurnGameObject") != null, 3, "my raise shown, the turn passed");
                // Out of turn, the my-turn row is gone.
                Assert.Null(Ui("DownButtonMyTurnGameObject"));   // out of turn: only the pre-select toggles

                server.Push(34003, "SynPublicCard", JObject.Parse("{'cards':[1,13,270],'current':1,'second':15,'cardtype':9}"));
                server.Push(34005, "SyncaclResult", JObject.Parse(@"{'comparecards':[
                    {'roleInfo':{'key':10001,'value':0},'handCards':[14,270],'resultCards':[1,14,270,13,270],'winresult':1,'cardType':8,'pool':[60600]},
                    {'roleInfo':{'key':10002,'value':1},'handCards':[3,4],'resultCards':[],'winresult':0,'cardType':10,'pool':[]}],
                    'winpos':0,'second':5,'role':[{'roleId':10001,'nick_name':'me','sex':1,'gold':140600,'head_icon':1,'level':1,'vip_level':0,'roundTotal':[],'head_frame':0,'ip':''}]}"));
                // The role's gold of 140600 shows as 140.60.
                Harness.RunUntil(() => me.GoldText.text == "140.60", 6, "the pot won");
                Harness.Do("click DZPKGameUiPanel/QuitGameButton");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 915), 3, "leave (915)");
            }
        }

        [Fact]
        public void RaisePresetsFollowTheGoldHeldInTheNextHand()
        {
            using (var server = MyTurn())
            {
                Harness.Do("click DownButtonMyTurnGameObject/AddCoinButton");
                Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => Ui("AddCoinButtons" + i).GetComponent<Button>().interactable));
                Harness.Do("click DZPKGameUiPanel/AddCoinButtons0");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 1201), 3, "the raise (1201)");
                server.Push(34005, "SyncaclResult", JObject.Parse(@"{'comparecards':[
                    {'roleInfo':{'key':10001,'value':0},'handCards':[14,270],'resultCards':[1,14,270,13,270],'winresult':1,'cardType':8,'pool':[150000]}],
                    'winpos':0,'second':5,'role':[{'roleId':10001,'nick_name':'me','sex':1,'gold':250000,'head_icon':1,'level':1,'vip_level':0,'roundTotal':[],'head_frame':0,'ip':''}]}"));
                var me = Harness.Component<DZPKPlayerPanel>().PlayerItems[0];
                // The role's gold of 250000 shows as 250.00.
                Harness.RunUntil(() => me.GoldText.text == "250.00", 6, "the pot won");
                // The next hand: 250.00 held, so only the 400 preset is refused.
                server.Push(34004, "SyndealRoleCard", JObject.Parse("{'handCards':[14,270],'listPos':[{'param1':10002,'param2':1,'param3':200,'param4':6},{'param1':10003,'param2':2,'param3':400,'param4':6}],'current':0,'second':15,'bankpos':0}"));
                server.Push(34006, "PBSSynOperation", JObject.Parse("{'now':0,'second':15,'operation':[1,2,4,5],'followgold':400,'addgold':800}"));
                Harness.RunUntil(() => Ui("DownButtonMyTurnGameObject/AddCoinButton") != null, 6, "my turn in the next hand");
                Harness.Do("click DownButtonMyTurnGameObject/AddCoinButton");
                // With 250.00 held the 200 preset is now allowed and only 400 is greyed, so the
                // presets follow the gold held, not the first hand.
                Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(0, 5).Select(i => Ui("AddCoinButtons" + i).GetComponent<Button>().interactable));
            }
        }

        [Fact]
        public void ReconnectReloadsTheTableThenTheServerRemovesThePlayer()
        {
            using (var server = MyTurn())
            {
                // 31100 on the table's socket is a reconnection: the table scene reloads and asks for the snapshot again.
                server.Push(31100, "PBGameEnterGameRs", JObject.Parse("{'code':200,'error':'','game_type':46,'room_type':301}"));
                // The reload shows up as a second 1000.
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 1000) == 2, 5, "the snapshot asked again");
                // The scene stays DZPK rather than going back to the hall.
                Assert.Equal("DZPK", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Harness.RunUntil(() => Ui("DownButtonMyTurnGameObject/FollowCoinButton") != null && Ui("DownButtonMyTurnGameObject/FollowCoinButton").GetComponentInChildren<Text>().text == "0.40", 6, "my turn again");
                server.Push(34007, "PBDZPKQuitGame");
                Harness.RunUntil(() => Harness.Component<DZPKQuitGameByServer>() != null, 3, "the removal panel");
                // Confirming the removal sends the leave, 915.
                Harness.Click(Harness.Component<DZPKQuitGameByServer>().SureButton);
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 915), 3, "leave (915)");
            }
        }
    }
}
