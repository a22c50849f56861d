/*
 * Boots the Player against a StandInServer loaded from scenarios/login.json and drives the client
 * as a player would, through the launcher dialogs, login replies, the Login scene, heartbeat and
 * reconnect, and hall notices. Each test then checks what the server received, requested or
 * logged, and what the screen shows. Serve applies an optional change to the scenario before the
 * server starts; rules inserted at index 0 sit ahead of the file's own rules. ToHall boots the
 * client and waits for the hall, and LogOut and the notice tests need it to have run first.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Module.Common.Ui.BasePanel;
using Assets.Scripts.Module.Common.Ui.Tween;
using Assets.Scripts.Module.EldatoHall.Ui;
using Assets.Scripts.Module.Hall.Ui;
using Assets.Scripts.Module.Login.Ui;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The login jobs from the start: launcher dialogs, login replies, the Login scene, heartbeat and reconnect, hall notices.</summary>
    public class LoginJobsTests
    {
        /// <summary>login.json with a change, on a free port.</summary>
        static StandInServer Serve(Action<Scenario> change)
        {
            // The scenario is changed before the server is built, so every rule the server will
            // ever use is already in place when it starts.
            var scenario = Scenario.Load(Path.Combine("scenarios", "login.json"));
            change(scenario);
            var server = new StandInServer(scenario);
            server.Start();
            return server;
        }

        /// <summary>
        /// Boots Main against the server and waits for the hall; LogOut and the hall notice tests
        /// rely on this having run.
        /// </summary>
        static void ToHall(StandInServer server)
        {
            Harness.Boot(server);
            InHall();
        }

        static void InHall()
        {
            // The hall counts as open once any EldatoHallPanel exists; the half second after that
            // gives the new panel frames to wire its buttons before a test clicks them.
            Harness.RunUntil(() => Harness.Component<EldatoHallPanel>() != null, 10, "the hall panel");
            Harness.Run(0.5f);
        }

        static string Launcher(string part)
        {
            // Returns null when the part is missing or inactive, so RunUntil loops keep waiting
            // while the launcher dialog is hidden.
            var go = Harness.Find("Canvas/MessagePanel/" + part);
            // Takes the object's own Text first and a child's otherwise, so a label such as
            // BgText/Text and a button such as Grid/RightX, whose label sits below it, both read.
            return go != null && go.activeInHierarchy ? (go.GetComponent<Text>() ?? go.GetComponentInChildren<Text>()).text : null;
        }

        /// <summary>The open MessagePanel (message box) whose text holds the given words, or null.</summary>
        static MessagePanel Box(string words)
        {
            // Searches every MessagePanel present by substring, so the first whose text holds the
            // words is returned; null while none does.
            return UnityEngine.Object.FindObjectsOfType<MessagePanel>().FirstOrDefault(p => p.MessageText.text.Contains(words));
        }

        /// <summary>From the hall, the way a player logs out: head button, then 退出 in the personal info panel.</summary>
        static void LogOut()
        {
            Harness.Do("click EldatoHallPanel/TopLeft/PersonalBtn");
            // Each step waits for the next panel before clicking, since its listeners are only
            // added as it opens.
            Harness.RunUntil(() => Harness.Find("PersonalInfoPanel/LoginOutButton") != null, 3, "the personal info panel");
            Harness.Run(0.3f);
            Harness.Do("click PersonalInfoPanel/LoginOutButton");
            Harness.RunUntil(() => Harness.Component<LoginPanel>() != null, 5, "the Login scene");
            Harness.Run(0.2f);
        }

        static int Count(StandInServer server, string path)
        {
            // Matches on path alone: a logged line such as "GET /api/module/info?x=1 HTTP/1.1"
            // splits on spaces to "/api/module/info?x=1", then cuts at '?' to "/api/module/info".
            return server.HttpRequests.Count(r => r.Split(' ')[1].Split('?')[0] == path);
        }

        [Fact]
        public void MaintenanceReplyShowsItsTextAndRetryAsksAgain()
        {
            // The rule is Once, so only the first info request gets the maintenance reply and a
            // retry falls through to login.json's own rule.
            using (var server = Serve(s => s.Http.Insert(0, new HttpRule
            {
                Path = "/api/interfaceinfo/info", Once = true,
                Json = JObject.Parse("{\"status\":1,\"service_status\":2,\"service_info\":\"停服维护，预计10点开放\"}")
            })))
            {
                Harness.Boot(server);
                Harness.RunUntil(() => Launcher("BgText/Text") == "停服维护，预计10点开放", 10, "the maintenance text");
                Assert.NotNull(Launcher("Grid/RightX"));
                // While the maintenance text is shown the launcher has not gone on to module info.
                Assert.Equal(0, Count(server, "/api/module/info"));
                Harness.Do("click Canvas/MessagePanel/Grid/LeftOk");
                Harness.RunUntil(() => Count(server, "/api/module/info") == 1, 5, "the module info after retry");
                // Two interface requests: the first answered by the one-off maintenance rule, the
                // second, after LeftOk, by the normal rule.
                Assert.Equal(2, Count(server, "/api/interfaceinfo/info"));
            }
        }

        [Fact]
        public void FailingConfigMirrorShowsItsDialogAndRetryGoesOn()
        {
            // A single 500 for the config file; being Once, the retry gets the file login.json
            // serves.
            using (var server = Serve(s => s.Http.Insert(0, new HttpRule { Path = "/web_new.json", Once = true, Status = 500, Text = "down" })))
            {
                Harness.Boot(server);
                Harness.RunUntil(() => (Launcher("BgText/Text") ?? "").Contains("预服务器链接失败"), 10, "the config failure dialog");
                Assert.NotNull(Launcher("Grid/RightX"));
                // The interface request waits until the config file has loaded.
                Assert.Equal(0, Count(server, "/api/interfaceinfo/info"));
                Harness.Do("click Canvas/MessagePanel/Grid/LeftOk");
                Harness.RunUntil(() => Count(server, "/api/interfaceinfo/info") == 1, 5, "the interface request after retry");
            }
        }

        static Action<Scenario> LoginStat(int stat)
        {
            // Sets "stat" in the first send of the first TCP rule; the tests pass 2 for the banned
            // case and 4 for the wrong password case.
            return s => s.Tcp[0].Send[0].Fields["stat"] = stat;
        }

        [Fact]
        public void BannedAccountIsToldAndNotLetIn()
        {
            using (var server = Serve(LoginStat(2)))
            {
                Harness.Boot(server);
                Harness.RunUntil(() => Box("账号已经被封禁") != null, 10, "the banned message");
                Harness.Run(0.5f);
                // After that reply the client sends no 901, and the server logs a connection
                // closed.
                Assert.DoesNotContain(server.Received, p => p.Cmd == 901);
                Assert.Contains(server.Log, l => l.EndsWith("closed"));
            }
        }

        [Fact]
        public void WrongPasswordIsToldThenTheLoginSceneOffersChangeAccount()
        {
            using (var server = Serve(LoginStat(4)))
            {
                Harness.Boot(server);
                Harness.RunUntil(() => Box("账号密码错误") != null, 10, "the wrong password message");
                Harness.Run(0.3f);
                // Dismissing the message takes the client to the Login scene rather than on to the
                // hall.
                Harness.Do("click MessagePanel/MessagePanel/BtnOk");
                Harness.RunUntil(() => Harness.Component<LoginPanel>() != null, 5, "the Login scene");
                Assert.Equal("Login", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Harness.Run(0.2f);
                Assert.True(Harness.Component<LoginPanel>().ChangeAccount.activeSelf);
            }
        }

        [Fact]
        public void LoginSceneFastLoginGoesBackToTheHall()
        {
            using (var server = LoginTests.Serve("login.json"))
            {
                ToHall(server);
                LogOut();
                // After logging out, the Login panel's ChangeAccount label shows the saved account
                // 10001.
                Assert.Equal("10001", Harness.Find("LoginPanel/ChangeAccount").GetComponent<Text>().text);
                Harness.Do("click LoginPanel/fastLoginButton");
                Harness.RunUntil(() => Harness.Component<EldatoHallPanel>() != null, 5, "the hall again");
                // Two of each: one 101 and one 901 from the first boot, and one of each again from
                // fast login.
                Assert.Equal(2, server.Received.Count(p => p.Cmd == 101));
                Assert.Equal(2, server.Received.Count(p => p.Cmd == 901));
            }
        }

        [Fact]
        public void ChangeAccountKeepsTheLastAccountAndPhoneLoginAddsOne()
        {
            using (var server = Serve(s =>
            {
                // The phone rule is built from the first rule by a JSON round trip; the first then
                // answers 101, the copy answers 102 with roleId 10002, and the copy is placed
                // right after it.
                var phone = JObject.FromObject(s.Tcp[0]).ToObject<TcpRule>();
                s.Tcp[0].On = 101;
                phone.On = 102;
                phone.Send[0].Fields["roleId"] = 10002;
                s.Tcp.Insert(1, phone);
            }))
            {
                ToHall(server);
                LogOut();
                Harness.Do("click LoginPanel/ChangeAccount");
                Harness.RunUntil(() => Harness.Find("MyGrid/ViewItem(Clone)/account") != null, 3, "the account list");
                Harness.Run(0.3f);
                Assert.Equal("10001", Harness.Find("MyGrid/ViewItem(Clone)/account").GetComponent<Text>().text);
                // With a single saved account, removing it is refused with a message.
                Harness.Do("click ViewItem(Clone)/btnX0");
                Assert.NotNull(Box("请保留至少一个账号"));

                Harness.Do("click ChangeAccountPanel/loginOtherBtn");
                Harness.RunUntil(() => Harness.Find("LoginByPhone/LoginButton") != null, 3, "the phone login panel");
                Harness.Run(0.3f);
                // A ten-digit number is rejected on the client with a format message; the
                // eleven-digit one below is sent.
                Harness.Do("type LoginByPhone/PhoneNoText 1380013800");
                Harness.Do("type LoginByPhone/PasswordText abc123");
                Harness.Do("click LoginByPhone/LoginButton");
                Assert.NotNull(Box("手机号格式不对"));
                Harness.Do("type LoginByPhone/PhoneNoText 13800138000");
                Harness.Do("click LoginByPhone/LoginButton");
                InHall();
                // Single fails unless exactly one phone login reached the server.
                var sent = server.Received.Single(p => p.Cmd == 102);
                Assert.Equal("13800138000", sent.Fields["phone"]);
                Assert.Equal("abc123", sent.Fields["password"]);

                LogOut();
                Harness.Do("click LoginPanel/ChangeAccount");
                Harness.RunUntil(() => UnityEngine.Object.FindObjectsOfType<AccountItem>().Length == 2, 3, "two saved accounts");
                Harness.Run(0.3f);
                // Saved accounts are read back from PlayerPrefs with LitJson: the newest, 10002,
                // comes first and is the only one selected.
                var saved = LitJson.JsonMapper.ToObject<AccountItemData[]>(PlayerPrefs.GetString("UserAccountData"));
                Assert.Equal(new[] { "10002", "10001" }, saved.Select(a => a.userid));
                Assert.True(saved[0].isSelect && !saved[1].isSelect);
                Assert.Equal("10001", Harness.Find("MyGrid/ViewItem(Clone)[1]/account").GetComponent<Text>().text);
                // Clicking the second row moves the selection to 10001.
                Harness.Do("click MyGrid/ViewItem(Clone)[1]/account");
                saved = LitJson.JsonMapper.ToObject<AccountItemData[]>(PlayerPrefs.GetString("UserAccountData"));
                Assert.Equal("10001", saved.Single(a => a.isSelect).userid);
            }
        }

        [Fact]
        public void HeartbeatGoesOutEveryFiveSeconds()
        {
            using (var server = LoginTests.Serve("login.json"))
            {
                var beats = new System.Collections.Generic.List<DateTime>();
                // Each heartbeat time is taken when the server logs "<- 99 heart"; the list is
                // locked both where it is filled and where it is counted.
                server.LogLine += l => { if (l.Contains("<- 99 heart")) lock (beats) beats.Add(DateTime.Now); };
                ToHall(server);
                Harness.RunUntil(() => { lock (beats) return beats.Count >= 2; }, 8, "two heartbeats");
                // The gap between the first two beats must be 5 s within half a second either way.
                Assert.InRange((beats[1] - beats[0]).TotalSeconds, 4.5, 5.5);
            }
        }

        [Fact]
        public void DroppedConnectionIsRetriedFiveTimesThenAsks()
        {
            using (var server = LoginTests.Serve("login.json"))
            {
                ToHall(server);
                // The port is kept so the server can come back on the same address the client
                // retries.
                int port = server.Port;
                server.Stop();
                float dropped = Time.realtimeSinceStartup;
                // While reconnecting, the wait panel shows the fifth of MessageBox's WaitingText
                // entries.
                Harness.RunUntil(() => Harness.Find("WaitPanel/WaitText")?.GetComponent<Text>().text == Harness.Component<Assets.Scripts.Tool.MessageBox>().WaitingText[4], 3, "the reconnecting wait panel");
                Harness.RunUntil(() => Box("网络连接失败") != null, 14, "the retry/quit dialog");
                // Five retries two seconds apart take about 10 s, so the dialog cannot appear
                // before 9.5 s.
                Assert.True(Time.realtimeSinceStartup - dropped > 9.5f, "five retries two seconds apart");
                // The server is back before OK is pressed, so the new connection finds it and logs
                // in with 901 again.
                server.Start(port);
                Harness.Run(0.3f);
                Harness.Do("click MessagePanel/MessagePanel/BtnOk");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 901), 4, "the login again on a new connection");
            }
        }

        [Fact]
        public void MarqueeNoticeScrollsAcrossTheHall()
        {
            using (var server = LoginTests.Serve("login.json"))
            {
                ToHall(server);
                // transform.Find also reaches inactive children, which matters because the strip
                // starts hidden.
                var strip = Harness.Find("EldatoHallPanel/EldatoHallPanel").transform.Find("HallBigHornPanel").GetComponent<HallBigHornPanel>();
                Assert.False(strip.gameObject.activeSelf);
                // A 30005 notice with raceId 4; its single param becomes the strip's text.
                server.Push(30005, "PBSynNotice", JObject.Parse("{\"raceId\":4,\"param\":[\"系统公告\"]}"));
                Harness.RunUntil(() => strip.gameObject.activeSelf, 3, "the marquee");
                Assert.Equal("系统公告", strip.TextBigHorn.text);
                var text = strip.MoveTextRoot.GetComponent<RectTransform>();
                float x = text.anchoredPosition.x;
                // The text must move left more than 60 from where it started, yet never go below
                // an x of 184.
                Harness.RunUntil(() => text.anchoredPosition.x < x - 60, 3, "the strip moving left");
                Assert.True(text.anchoredPosition.x >= 184);
                Harness.RunUntil(() => !strip.gameObject.activeSelf, 7, "the end of the scroll");
                // Once the scroll ends the strip hides and the manager's IntPosX is 184.
                Assert.Equal(184, Assets.Scripts.Module.Common.Manager.HallBigHornManager.Instance.IntPosX);
            }
        }

        [Fact]
        public void EscapeInTheHallAsksBeforeQuitting()
        {
            using (var server = LoginTests.Serve("login.json"))
            {
                ToHall(server);
                Harness.Do("key Escape");
                Harness.RunUntil(() => Box("是否退出游戏") != null, 2, "the quit dialog");
                Harness.Run(0.3f);
                // BtnX closes the dialog without asking the application to quit.
                Harness.Do("click MessagePanel/MessagePanel/BtnX");
                Harness.RunUntil(() => Box("是否退出游戏") == null, 2, "the dialog closing");
                Assert.False(Application.quitRequested);
                Harness.Do("key Escape");
                Harness.RunUntil(() => Box("是否退出游戏") != null, 2, "the quit dialog again");
                Harness.Run(0.3f);
                // The second Escape reopens the same dialog, and BtnOk is what sets quitRequested.
                Harness.Do("click MessagePanel/MessagePanel/BtnOk");
                Assert.True(Application.quitRequested);
            }
        }

        [Fact]
        public void ServerRefusalShowsAToastThatFades()
        {
            using (var server = LoginTests.Serve("login.json"))
            {
                ToHall(server);
                // A 32001 reply with code 500 carries the refusal text in its ErrorCoede field.
                server.Push(32001, "PBRename", JObject.Parse("{\"code\":500,\"ErrorCoede\":\"昵称已被使用\"}"));
                Func<MessageLog> toast = () => UnityEngine.Object.FindObjectsOfType<MessageLog>().FirstOrDefault(m => m.TextString.text == "昵称已被使用");
                Harness.RunUntil(() => toast() != null, 3, "the toast");
                // The refusal appears as a MessageLog toast, not as a MessagePanel box, and is
                // gone within 6 s.
                Assert.Null(Box("昵称已被使用"));
                Harness.RunUntil(() => toast() == null, 6, "the toast to go");
            }
        }
    }
}
