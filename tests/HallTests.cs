/*
 * Tests the lobby and the panels reached from it, from the launcher on, against hall-lobby.json.
 * Serve loads the scenario and lets a test change a TCP reply (found by command number) or an HTTP
 * body before the server starts. Lobby then boots the client and waits until the lobby and its
 * game cells are up. Each test clicks, types or pushes packets. It then checks the on-screen text,
 * the TCP packets in server.Received by command, or the HTTP paths in server.HttpRequests. Hall
 * money is held in thousandths and shown with two decimals, so 100000 shows as "100.00".
 */
using System;
using System.Linq;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.HallErJiUi;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoHall.Ui;
using Assets.Scripts.Module.Tool;
using GameServer;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>The lobby and what it opens, from the launcher on, against hall-lobby.json.</summary>
    public class HallTests
    {
        /// <summary>The stand-in server with hall-lobby.json, changed by the test first if need be.</summary>
        internal static StandInServer Serve(Action<Scenario> change = null)
        {
            var scenario = Scenario.Load(System.IO.Path.Combine("scenarios", "hall-lobby.json"));
            // The change runs before the server is built, so the server serves the changed
            // scenario. Passing null serves the file unchanged.
            change?.Invoke(scenario);
            var server = new StandInServer(scenario);
            server.Start();
            return server;
        }

        /// <summary>Launcher → login → the lobby with its game cells.</summary>
        internal static void Lobby(StandInServer server, bool games = true)
        {
            // This is a static and would keep its value from an earlier test in the same process,
            // so it is cleared before each boot.
            UGUITool.LastDoubleText = null;
            Harness.Boot(server);
            // Boot goes through the launcher and the login, hence the 30 s limit, much longer than
            // the later waits.
            Harness.RunUntil(() => Harness.Component<CustomHallPanel>() != null, 30, "the lobby");
            // A missing text object reads as null, and the ?? turns it into "", so it counts as
            // not ready.
            Harness.RunUntil(() => (Harness.Text("EldatoTopRight/TextMoeney") ?? "") != "", 3, "the lobby's widgets");
            // With games false the wait for the card cells is skipped. This is for scenarios where
            // the category list fails and no cell ever appears.
            if (games) Harness.RunUntil(() => Harness.Find("ScrollViewGameList/MyGrid/28") != null, 5, "the card games");
            Harness.Run(0.1f);   // the new cells' Start
        }

        /// <summary>Clicks a game cell not downloaded yet (the click fetches its files), then again to play it.</summary>
        static void OpenGame(StandInServer server, string id, string name)
        {
            Harness.Do("click MyGrid/" + id + "/ImageBg");
            // The download is detected through the file request reaching the server. The extra
            // half second then gives the client time to finish before the second click.
            Harness.RunUntil(() => Harness.Asked(server, "/update/game/" + name + "/stand-in.txt"), 5, "the " + name + " download");
            Harness.Run(0.5f);
            Harness.Do("click MyGrid/" + id + "/ImageBg");
        }

        [Fact]
        public void LobbyShowsMoneyIdVipCategoriesAndTheirGames()
        {
            using (var server = Serve())
            {
                Lobby(server);
                Assert.Equal("10001", Harness.Text("TopLeft/TextUserId"));
                Assert.Equal("0", Harness.Text("TopLeft/TextVipLevel"));
                // The same 100000 gold shows here as "100.00", with two decimals, while the
                // fishing room shows three.
                Assert.Equal("100.00", Harness.Text("EldatoTopRight/TextMoeney"));
                Assert.NotNull(Harness.Find("ScrollViewGameList/MyGrid/13"));
                Assert.True(Harness.Asked(server, "/api/gamelist/get_game_list_big?"));
                Assert.True(Harness.Asked(server, "get_game_list_small?") && Harness.Asked(server, "game_type=5"));
                Harness.Do("click MyGrid/28/ImageBg");   // status 11: not open yet
                Harness.Shows("敬请期待");

                Harness.Do("click panelLeftPanel/3");
                // Cells from the third-party category are named type_code, here 3_301.
                Harness.RunUntil(() => Harness.Find("ScrollViewGameList/MyGrid/3_301") != null, 5, "the third-party game");
                Assert.True(Harness.Asked(server, "game_type=3"));
                // Switching category replaces the grid, so the card game cell 13 is gone.
                Assert.Null(Harness.Find("ScrollViewGameList/MyGrid/13"));
            }
        }

        [Fact]
        public void GameCellDownloadsThenEntersLhdAndLeavingComesBackToTheHall()
        {
            // 902 (back to the hall) is answered like the login, as 30902
            using (var server = Serve(s => s.Tcp.Add(new TcpRule { On = 902, Send = { new Reply { Cmd = 30902, Packet = "PBBeginSucc", Fields = s.Tcp.First(r => r.Matches(901)).Send[0].Fields } } })))
            {
                Lobby(server);
                OpenGame(server, "13", "lhd");   // one room: joins at once
                Harness.RunUntil(() => SceneManager.GetActiveScene().name == "LHD", 5, "the LHD scene");
                // Cell 13 has a single room, so the enter request (100) goes out without a room
                // panel. Its room_type is 1.
                Assert.Contains(server.Received, p => p.Cmd == 100 && (int)p.Fields["game_type"] == 13 && (int)p.Fields["room_type"] == 1);

                EldatoHallManager.Instance.SendExitGame();   // what a game's exit button calls
                Harness.RunUntil(() => SceneManager.GetActiveScene().name == "Hall", 5, "the hall again");
                // Leaving sends 915 and then 902, and the hall scene loads again.
                Assert.Contains(server.Received, p => p.Cmd == 915);
                Assert.Contains(server.Received, p => p.Cmd == 902);
            }
        }

        [Fact]
        public void RoomNeedingMoreGoldOffersTheTopUpAndSendsNoEnter()
        {
            using (var server = Serve())
            {
                Lobby(server);
                OpenGame(server, "17", "ddz");   // two rooms: the room panel
                // The extra wait lets the room items finish setting up before a join button is
                // pressed.
                Harness.RunUntil(() => UnityEngine.Object.FindObjectsOfType<RoomItem>().Length == 2, 5, "the two rooms");
                Harness.Run(0.5f);
                // FindObjectsOfType gives no order that the test relies on. Sorting by sibling
                // index gives the on-screen order, so the last item is the 1000 yuan room.
                UnityEngine.Object.FindObjectsOfType<RoomItem>().OrderBy(r => r.transform.GetSiblingIndex()).Last().BtnJoin.onClick.Invoke();   // the 1000 yuan room
                Harness.Shows("当前房间需要1000元才可进入，是否立刻充值？");
                // The client offers a top-up instead of sending the enter request (100).
                Assert.DoesNotContain(server.Received, p => p.Cmd == 100);
            }
        }

        [Fact]
        public void UnreadableCategoryListOffersARetry()
        {
            // The big-category request now gets a body that is not a list.
            using (var server = Serve(s => s.Http.First(r => r.Path == "/api/gamelist/get_game_list_big").Json = "not a list"))
            {
                Lobby(server, false);
                Harness.Shows("解析大类数据失败，请重试");
                // No category button is built when the list can't be read.
                Assert.Null(Harness.Find("panelLeftPanel/5"));
            }
        }

        [Fact]
        public void EnterRefusedByTheServerShowsItsErrorAndStaysInTheHall()
        {
            // The reply to the enter request (100) gets code 500 and an error text. The test
            // expects the client to show that text as it stands.
            using (var server = Serve(s => { var f = s.Tcp.First(r => r.Matches(100)).Send[0].Fields; f["code"] = 500; f["error"] = "房间已满"; }))
            {
                Lobby(server);
                OpenGame(server, "13", "lhd");
                Harness.Shows("房间已满");
                Assert.Equal("Hall", SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void PersonalInfoShowsTheRoleAndRenameSendsTheNewNick()
        {
            using (var server = Serve())
            {
                Lobby(server);
                Harness.Do("click TopLeft/PersonalBtn");
                Harness.RunUntil(() => (Harness.Text("PersonalInfoPanel/UserIdText") ?? "") != "", 3, "the personal info");
                Assert.Equal("10001", Harness.Text("PersonalInfoPanel/UserIdText"));
                Assert.Equal("100.00", Harness.Text("PersonalInfoPanel/GoldText"));
                Harness.Do("click PersonalInfoPanel/CopyIdBtn");
                // The copy button puts the user id on the system clipboard.
                Assert.Equal("10001", UnityEngine.GUIUtility.systemCopyBuffer);
                Harness.Do("click EditorNameButton");
                Harness.Run(0.5f);
                Harness.Do("click RenamePanel/submitButton");   // nothing typed yet
                Harness.Shows("请输入昵称");
                Harness.Do("type nameInputField 新名字");
                Harness.Do("click RenamePanel/submitButton");
                Harness.RunUntil(() => Harness.Text("PersonalInfoPanel/UserNameText") == "新名字", 3, "the new nick");
                // Exactly one 106 went out, so the empty submit sent nothing.
                Assert.Single(server.Received, p => p.Cmd == 106);
                Assert.Contains(server.Received, p => p.Cmd == 106 && (string)p.Fields["newName"] == "新名字");
            }
        }

        [Fact]
        public void BindPhoneAsksForACodeAndSendsTheNumber()
        {
            using (var server = Serve())
            {
                Lobby(server);
                Harness.Do("click TopLeft/PersonalBtn");
                Harness.Run(0.5f);
                Harness.Do("click RegisteredButton");
                Harness.Run(0.5f);
                Harness.Do("type PhoneNoText 1381234");
                Harness.Do("click VerificationCodeButton");
                // A 7-digit number is rejected on the client. The later single-request check shows
                // that this attempt made no smscaptcha call.
                Harness.Shows("手机号格式不对，请重新输入！");
                Harness.Do("type PhoneNoText 13812345678");
                Harness.Do("click VerificationCodeButton");
                Harness.Shows("验证码已发送");
                Assert.True(Harness.Asked(server, "/api/platform/smscaptcha?mobile=13812345678&"));
                // Only the 11-digit number reached the server.
                Assert.Single(server.HttpRequests, r => r.Contains("smscaptcha"));
                Harness.Do("type VerificationCodeText 1234");
                Harness.Do("type PasswordText abc123");
                Harness.Do("type PasswordAgainText abc123");
                Harness.Do("click RegisterButton");
                Harness.Shows("绑定成功");
                // The bind goes over TCP as 103 with the phone and the password. After it
                // succeeds, the register button is removed from personal info.
                Assert.Contains(server.Received, p => p.Cmd == 103 && (string)p.Fields["phone"] == "13812345678" && (string)p.Fields["password"] == "abc123");
                Assert.Null(Harness.Find("PersonalInfoPanel/RegisteredButton"));
            }
        }

        [Fact]
        public void AvatarPickedIsSentOnCloseAndTheLobbyShowsIt()
        {
            using (var server = Serve())
            {
                Lobby(server);
                Harness.Do("click TopLeft/PersonalBtn");
                Harness.Run(0.5f);
                Harness.Do("click PersonalInfoPanel/HeadButton");
                Harness.Run(0.5f);
                var heads = UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Module.EldatoPersonInfo.Ui.HeadFrameItem>()
                    .Where(h => h.transform.parent.parent.name == "HeadScrollView").OrderBy(h => h.transform.GetSiblingIndex()).ToList();
                heads[3].GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
                Harness.Do("click ChangeHeadImagePanel/Btn_X");
                // The lobby's avatar is expected to change to icon_3 once the panel closes.
                Harness.RunUntil(() => Harness.Find("TopLeft/HeadImage").GetComponent<UnityEngine.UI.Image>().sprite.name == "icon_3", 3, "the new avatar");
                // Convert.ToInt32 accepts whatever numeric type the packet field is boxed as.
                Assert.Contains(server.Received, p => p.Cmd == 909 && Convert.ToInt32(p.Fields["#1"]) == 3 && Convert.ToInt32(p.Fields["#2"]) == 0);   // PBPairInt {key: head, value: frame}
            }
        }

        [Fact]
        public void VipTableOpensFromPersonalInfoWithTheNextLevelsNeed()
        {
            using (var server = Serve())
            {
                Lobby(server);
                Harness.Do("click TopLeft/PersonalBtn");
                Harness.Run(0.5f);
                Harness.Do("click PersonalInfoPanel/VipButton");
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Module.EldatoPersonInfo.Ui.VipPanel>() != null, 3, "the VIP panel");
                var vip = Harness.Component<Assets.Scripts.Module.EldatoPersonInfo.Ui.VipPanel>();
                Harness.Run(0.5f);
                // At vip 0 with nothing topped up, the next level needs 30, shown as "0/30".
                Assert.Equal("30", Harness.Text("VipPanel/vipMoeny"));   // vip 0, nothing topped up
                Assert.Equal("0/30", Harness.Text("VipPanel/expText"));
                // The table is expected to hold six level rows.
                Assert.Equal(6, vip.VipScrollView.MyGrid.childCount);
            }
        }

        [Fact]
        public void ResetPasswordChecksTheRepeatThenResetsAndLogsInAgain()
        {
            using (var server = Serve())
            {
                Lobby(server);
                EldatoHallManager.Instance.JumpRePasswordPanel();   // the login's account panel "forgot password"
                Harness.Run(0.5f);
                Harness.Do("type PhoneNoText 13812345678");
                Harness.Do("type VerificationCodeText 1234");
                Harness.Do("type PasswordText abc123");
                Harness.Do("type PasswordAgainText abc124");
                Harness.Do("click RePasswordButton");
                // The repeated password differs in its last character, so no reset request goes
                // out. The later single-request check on resetpwd confirms this.
                Harness.Shows("两次输入的密码不一致");
                Harness.Do("type PasswordAgainText abc123");
                Harness.Do("click RePasswordButton");
                // After the reset succeeds, the client logs in again (102) with the phone and the
                // new password.
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 102), 5, "the login with the new password");
                Harness.Shows("更改密码成功！");
                Assert.Single(server.HttpRequests, r => r.Contains("/api/user/resetpwd?mobile=13812345678&captcha=1234&pwd=abc123&"));
                Assert.Contains(server.Received, p => p.Cmd == 102 && (string)p.Fields["phone"] == "13812345678" && (string)p.Fields["password"] == "abc123");
            }
        }

        [Fact]
        public void PhoneAndPasswordLoginAsksForThePasswordThenLogsIn()
        {
            using (var server = Serve())
            {
                Lobby(server);
                Assets.Scripts.Module.Login.Mananger.LoginManager.Instance.OpenLoginByPhone();
                Harness.Run(0.5f);
                Harness.Do("type LoginByPhone/PhoneNoText 13812345678");
                Harness.Do("click LoginByPhone/LoginButton");
                // A phone number without a password is stopped on the client before any 102.
                Harness.Shows("请输入密码！");
                Harness.Do("type LoginByPhone/PasswordText abc123");
                Harness.Do("click LoginByPhone/LoginButton");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 102), 5, "the phone login");
                Assert.Contains(server.Received, p => p.Cmd == 102 && (string)p.Fields["phone"] == "13812345678" && (string)p.Fields["password"] == "abc123");
            }
        }

        [Fact]
        public void MailListClaimsARewardAndFeedbackIsSent()
        {
            using (var server = Serve())
            {
                Lobby(server);
                Harness.Do("click EldatoTopRight/GongGao");
                Harness.Shows("红包活动奖励");
                Harness.Run(0.3f);
                Harness.Shows("欢迎邮件");
                // The scenario's mail list has an unclaimed reward, so the dot is lit at login.
                Assert.NotNull(Harness.Find("EldatoTopRight/MailDot"));   // an unclaimed reward lights the dot
                var first = UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Module.EldatoGongGao.Ui.GongGaoItem>().OrderBy(i => i.transform.GetSiblingIndex()).First();
                first.BtnClickAll.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                Harness.Run(0.5f);
                // The reward of 5000 shows as "5.00". Claiming it takes the lobby gold from 100.00
                // to 105.00.
                Assert.Equal("5.00", Harness.Text("GongGaoErJiPanel/TexgMoney"));
                Harness.Do("click GongGaoErJiPanel/BtnLingQu");
                Harness.RunUntil(() => Harness.Text("EldatoTopRight/TextMoeney") == "105.00", 3, "the claimed gold");
                // Both packets carry mail id 2 as a long. The cast to long would throw on any
                // other boxed type.
                Assert.Contains(server.Received, p => p.Cmd == 906 && (long)p.Fields["#1"] == 2);   // PBLong: read
                Assert.Contains(server.Received, p => p.Cmd == 907 && (long)p.Fields["#1"] == 2);   // claim
                Assert.NotNull(Harness.Component<Assets.Scripts.Module.Hall.Ui.JiangLiPanel>());

                Harness.Do("click EldatoGongGaoPanel/LeftKeFu");
                Harness.Do("click EldatoGongGaoPanel/BtnKeFu");
                // An empty feedback is refused before any request.
                Harness.Shows("输入内容不能为空");
                Harness.Do("type InputKeFu 充值没到账");
                // The feedback address is built from ChatUrl, which comes from /api/ip/info.
                // Submitting before it arrives would not reach /chat.
                Harness.RunUntil(() => !string.IsNullOrEmpty(Assets.Scripts.Manager.AppConfig.ChatUrl), 3, "the chat address from /api/ip/info");
                Harness.Do("click EldatoGongGaoPanel/BtnKeFu");
                Harness.Shows("提交成功");
                // Exactly one submit request went out, so the empty attempt sent none.
                Assert.Single(server.HttpRequests, r => r.Contains("/chat/api.php/feedback/submit?uid=10001&content="));
            }
        }

        [Fact]
        public void ActivityTabsSwitchThePicture()
        {
            using (var server = Serve())
            {
                Lobby(server);
                Harness.Do("click EldatoTopRight/Activity");
                Harness.Run(0.5f);
                var activity = Harness.Component<Assets.Scripts.Module.EldatoActivity.Ui.ActivityPanel>();
                Harness.Do("click ActivityPanel/btnList2");
                // Tab 2 gets its pressed sprite and tab 0 goes back to normal. Only tab 2's
                // content is present.
                Assert.Equal("btnPressedSpriteList2", activity.btnList[2].image.sprite.name);
                Assert.Equal("btnNorSpriteList0", activity.btnList[0].image.sprite.name);
                Assert.NotNull(Harness.Find("ActivityPanel/contentList2"));
                Assert.Null(Harness.Find("ActivityPanel/contentList0"));
            }
        }

        [Fact]
        public void RedPacketTaskListsClaimsAndTheRewardPushShowsItsPopup()
        {
            using (var server = Serve())
            {
                Lobby(server);
                AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.Task);   // the lobby's task button
                Harness.Shows("龙虎大战");
                Harness.Run(0.3f);
                var row = Harness.Find("TaskScrollView/MyGrid/ViewItem(Clone)").GetComponent<TaskItem>();
                Assert.Equal("5.00", row.TextMoney.text);
                // The row shows 5.00 to claim and a 5/5 helper count.
                Assert.Equal("5/5", row.TextPross.text);   // five helpers: ready to claim
                Harness.Do("click TaskPanel/BtnHelp");   // help a friend's red packet with their code
                Harness.Run(0.3f);
                Harness.Do("type TaskZhuLiPanel/FriendInputField 4321");
                Harness.Do("click TaskZhuLiPanel/BtnStart");
                // The help request is sent with the code. The server's refusal text is shown.
                Harness.Shows("助力码不存在");
                Assert.True(Harness.Asked(server, "/api/redpacket/help?uid=10001&code=4321&"));
                // The help panel is expected to close only on code 200, so after the error it
                // stays open until BtnX is clicked.
                Assert.NotNull(Harness.Component<Assets.Scripts.Module.Task.Ui.TaskZhuLiPanel>());   // stays open unless 200
                Harness.Do("click TaskZhuLiPanel/BtnX");
                Harness.Do("click TaskScrollView/MyGrid/ViewItem(Clone)/BtnLingQu");
                Harness.Shows("领取成功");
                // Claiming the row asks the server to draw red packet 7.
                Assert.True(Harness.Asked(server, "/api/redpacket/draw?uid=10001&rid=7&"));

                server.Push(36101, "PBLong", Newtonsoft.Json.Linq.JObject.Parse("{\"value\": 2500}"));
                // The pushed value 2500 shows as "2.50元" in the TaskGameShow popup.
                Harness.Shows("2.50元");
                Assert.NotNull(Harness.Component<Assets.Scripts.Module.Task.Ui.TaskGameShow>());
            }
        }

        [Fact]
        public void ThirdPartyGameShowsItsPageInTheH5SceneAndLeavesAfterTheWait()
        {
            using (var server = Serve())
            {
                Lobby(server);
                Harness.Do("click panelLeftPanel/3");
                Harness.RunUntil(() => Harness.Find("MyGrid/3_301/ImageBg") != null, 5, "the third-party game");
                Harness.Do("click MyGrid/3_301/ImageBg");
                // The wait ends once the game panel's web view has a URL. The ?. operators let the
                // check run before the panel or the view exists.
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Module.GameH5.GameH5Panel>()?.webView?.Url != null, 5, "the game's page");
                Assert.Equal("H5", SceneManager.GetActiveScene().name);
                var web = Harness.Component<Assets.Scripts.Module.GameH5.GameH5Panel>().webView;
                // The page address comes from the scenario and points back at this server's port.
                Assert.Equal("http://127.0.0.1:" + server.Port + "/h5/slot.html", web.Url);
                Assert.True(web.Visible);
                Assert.True(Harness.Asked(server, "/api/game/login_third_games?") && Harness.Asked(server, "game_type=3&game_code=301"));
                // The client stores the last sub-game in PlayerPrefs, and the value must contain
                // its code 301.
                Assert.Contains("301", UnityEngine.PlayerPrefs.GetString("lastSubGame"));

                Harness.Run(0.3f);
                Harness.Do("click GameH5Panel/back");   // too soon after entering
                // Within enterGameCD of entering, back only shows the wait message.
                Harness.Shows("后才能退出");
                // After a run of enterGameCD, back is allowed and the client logs out of the game.
                Harness.Run(Assets.Scripts.Module.GameH5.GameH5Manager.Instance.enterGameCD);
                Harness.Do("click GameH5Panel/back");
                Harness.RunUntil(() => SceneManager.GetActiveScene().name == "Hall", 5, "the hall again");
                // The logout request carries the same game_type and game_code as the login.
                Assert.True(Harness.Asked(server, "/api/game/login_out_third_games?") && server.HttpRequests.Last(r => r.Contains("login_out")).Contains("game_type=3&game_code=301"));
            }
        }

        [Fact]
        public void ThirdPartyGameWithNoGoldOffersTheTopUpInstead()
        {
            // The login reply's role now has 0 gold.
            using (var server = Serve(s => s.Tcp.First(r => r.Matches(901)).Send[0].Fields["role"]["gold"] = 0))
            {
                Lobby(server);
                Harness.Do("click panelLeftPanel/3");
                Harness.RunUntil(() => Harness.Find("MyGrid/3_301/ImageBg") != null, 5, "the third-party game");
                Harness.Do("click MyGrid/3_301/ImageBg");
                Harness.Shows("当前金币为0，是否立刻充值？");
                // With 0 gold the client offers a top-up and never asks the server to log into the
                // game.
                Assert.False(Harness.Asked(server, "login_third_games"));
            }
        }

        [Fact]
        public void RulePageOpensInTheWebPanelAndCloses()
        {
            using (var server = Serve())
            {
                Lobby(server);
                AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.Task);
                Harness.Run(0.3f);
                Harness.Do("click TaskPanel/Rule");
                Harness.Run(0.3f);
                var page = Harness.Component<Assets.Scripts.Module.H5Panel>();
                // The task panel's rule opens hb.html from this server in H5Panel's web view.
                // Closing the panel removes it.
                Assert.Equal("http://127.0.0.1:" + server.Port + "/game/rule/hb.html", page._webView.Url);
                Assert.True(page._webView.Visible);
                Harness.Do("click H5Panel/BtnX");
                Harness.Run(0.5f);
                Assert.Null(Harness.Component<Assets.Scripts.Module.H5Panel>());
            }
        }

        [Fact]
        public void LobbyHandlesTheServersPushes()
        {
            // Removing the second mail from the 905 reply leaves only read mail, so the dot starts
            // off.
            using (var server = Serve(s => ((Newtonsoft.Json.Linq.JArray)s.Tcp.First(r => r.Matches(905)).Send[0].Fields["MailList"]).RemoveAt(1)))   // only read mail
            {
                Lobby(server);
                Assert.Null(Harness.Find("EldatoTopRight/MailDot"));   // nothing unread
                Push(server, 31900, "PBIntMail", "{value: 1}");
                Harness.RunUntil(() => Harness.Find("EldatoTopRight/MailDot") != null, 3, "the mail dot");

                // A bank move sets the gold to the key and the safe box to the value. Here 90000
                // shows as "90.00" and 10000 as "10.00".
                Push(server, 30914, "PBPairLong", "{key: 90000, value: 10000}");   // bank: gold, safe box
                Harness.RunUntil(() => Harness.Text("EldatoTopRight/TextYinHang") == "10.00", 3, "the bank amount");
                Assert.Equal("90.00", Harness.Text("EldatoTopRight/TextMoeney"));
                Harness.Shows("请查看保险箱余额");

                // A top-up sets the gold to the key, 120000, shown as "120.00", and the reward
                // panel appears.
                Push(server, 31901, "PBPairLongToMoney", "{key: 120000, value: 30000}");   // top-up arrived
                Harness.RunUntil(() => Harness.Text("EldatoTopRight/TextMoeney") == "120.00", 3, "the topped-up gold");
                Assert.NotNull(Harness.Component<Assets.Scripts.Module.Hall.Ui.JiangLiPanel>());

                Push(server, 30909, "PBChangeHeadFream", "{headindex: 5, freamindex: 2}");
                // The push changes both the frame (frame_2) and the head (icon_5).
                Harness.RunUntil(() => Harness.Find("TopLeft/HeadFrame").GetComponent<UnityEngine.UI.Image>().sprite.name == "frame_2", 3, "the new frame");
                Assert.Equal("icon_5", Harness.Find("TopLeft/HeadImage").GetComponent<UnityEngine.UI.Image>().sprite.name);

                // With errorcode 500 the error text is shown and the register button stays.
                Push(server, 30103, "PBBindPhone", "{errorcode: 500, errorString: '验证码错误'}");
                Harness.Shows("验证码错误");
                Assert.NotNull(Harness.Find("EldatoTopRight/ZhuCe"));   // still offered
                // With errorcode 200, errorString carries the bound phone number. The client
                // stores that number in the user data.
                Push(server, 30103, "PBBindPhone", "{errorcode: 200, errorString: '13812345678'}");
                Harness.Shows("绑定成功");
                Assert.Null(Harness.Find("EldatoTopRight/ZhuCe"));
                Assert.Equal("13812345678", Assets.Scripts.Module.Common.Manager.CommonManager.UserData.phoneNo);
            }
        }

        /// <summary>
        /// Newtonsoft's JObject.Parse accepts unquoted keys and single quotes, which the pushes in
        /// this class use.
        /// </summary>
        static void Push(StandInServer server, int cmd, string packet, string fields) { server.Push(cmd, packet, Newtonsoft.Json.Linq.JObject.Parse(fields)); }

        [Fact]
        public void LostNetworkAsksAndConnectsAgain()
        {
            using (var server = Serve())
            {
                Lobby(server);
                // A finally block restores reachability even when the prompt check fails, so later
                // tests don't start offline.
                UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.NotReachable;
                try { Harness.Shows("网络连接失败，是否尝试重新连接？"); }
                finally { UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork; }
                Harness.Do("click MessagePanel/BtnOk");
                // The "tcp#2" prefix means a second TCP connection. It must send the lobby login
                // (901) again after OK is clicked.
                Harness.RunUntil(() => server.Log.Any(l => l.StartsWith("tcp#2 <- 901")), 6, "the lobby connection again");   // after the client's 2 s wait
            }
        }

        [Fact]
        public void MailTitleFollowsTheMailTypeAndFallsBackOnShortText()
        {
            // For mail type 2 the amount in TextString goes into the recharge text.
            var recharge = Assets.Scripts.Module.EldatoGongGao.Mananger.EldatoGongGaoMananger.GetTitleAndText(new Assets.Scripts.PacketMail { MailId = 2, TextString = "50" });
            Assert.Equal(new[] { "充值到账", "您充值50元已经到账，祝你游戏愉快" }, recharge);
            // For mail type 4 with this text, both the title and the body are expected to fall
            // back to the two failure texts.
            var custom = Assets.Scripts.Module.EldatoGongGao.Mananger.EldatoGongGaoMananger.GetTitleAndText(new Assets.Scripts.PacketMail { MailId = 4, TextString = "only a title" });
            Assert.Equal(new[] { "邮件标题获取失败", "邮件数据获取失败" }, custom);
        }

        /// <summary>A new guest (first login, vip 0, 0.05 in gold) gets the guide: its first hint, whose close shows the second;
        /// the first game click (two rooms) then shows the room hint and stores step 2.</summary>
        [Fact]
        public void NewGuestsGuideLeadsFromTheFirstHintToTheRoomHint()
        {
            // The login reply now marks a first login and sets the gold to 50, shown as 0.05.
            using (var server = Serve(s => { var f = s.Tcp.First(r => r.Matches(901)).Send[0].Fields; f["fristLogin"] = 1; f["role"]["gold"] = 50; }))
            {
                Lobby(server);
                Harness.RunUntil(() => Harness.Find("YinDaoPanel/BtnX") != null, 3, "the guide's first hint");
                // The short run lets the first hint finish opening before its close button is
                // clicked.
                Harness.Run(0.2f);
                Harness.Do("click YinDaoPanel/BtnX");
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Module.EldatoYueRuBaiWan.Ui.YinDaoPanel2>() != null, 3, "the game hint");
                Harness.Do("click MyGrid/17/ImageBg");
                // This is the same download-then-click as OpenGame, here for ddz, whose two rooms
                // open the room panel.
                Harness.RunUntil(() => Harness.Asked(server, "/update/game/ddz/stand-in.txt"), 5, "the ddz download");
                Harness.Run(0.5f);
                Harness.Do("click MyGrid/17/ImageBg");
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Module.EldatoYueRuBaiWan.Ui.YinDaoPanel3>() != null, 3, "the room hint");
                Assert.NotNull(Harness.Component<EldatoHalErJiPanel>());
                // The guide step stored in PlayerPrefs is 2 once the room hint is shown.
                Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt(Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger.YueRuMananger.MyYinDaoStateKey));
                Harness.Run(0.2f);
                // By now the game hint has closed.
                Assert.Null(Harness.Component<Assets.Scripts.Module.EldatoYueRuBaiWan.Ui.YinDaoPanel2>());
            }
        }
    }
}
