/*
 * Tests of the legacy hall modules, the legacy C-struct packets and the Test scene. Most tests
 * call Hall to boot launcher, login and hall against legacy-hall.json, sometimes with one HTTP
 * answer put ahead of the scenario's rules by Answer. They then open panels through their managers
 * and check components, screen text, and the requests and packets the server recorded. Legacy
 * replies are built by writing fields into a ByteBuf over a MemoryStream, rewinding it, and
 * reading the bytes into the packet type. PacketListener.didReach then hands the packet on as if
 * it had come off the connection.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.BaoXianXiang.Manager;
using Assets.Scripts.Module.BaoXianXiang.Ui;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.Money;
using Assets.Scripts.Module.Common.Ui.Tool;
using Assets.Scripts.Tool;
using Assets.Scripts.Module.EldatoHall.Ui;
using Assets.Scripts.Module.GoodManners.Mananger;
using Assets.Scripts.Module.Paihangbang.Manager;
using Assets.Scripts.Module.Paihangbang.Ui;
using Assets.Scripts.Module.RechargePanel.Ui;
using Assets.Scripts.Module.Rule.Manager;
using Assets.Scripts.Module.Rule.Ui;
using Assets.Scripts.Module.Setting.Mananger;
using Assets.Scripts.Module.Setting.Ui;
using Assets.Scripts.Module.Share.Mananger;
using Assets.Scripts.Module.Share.Ui;
using Assets.Scripts.Module.Smrz.Ui;
using Assets.Scripts.Module.UserInfo.Ui;
using Assets.Scripts.Module.WeiXin;
using Assets.Scripts.Module.ZhanJi.Mananger;
using Assets.Scripts.Module.ZhanJi.Ui;
using Assets.Scripts.Module.ZhaoDaiLi.Manager;
using Assets.Scripts.Module.ZhaoDaiLi.Ui;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The older hall modules, the legacy C-struct packets and the test scene.</summary>
    public class LegacyTests
    {
        /// <summary>Boots launcher → login → hall against legacy-hall.json, edited first if asked.</summary>
        static StandInServer Hall(Action<Scenario> edit = null)
        {
            var scenario = Scenario.Load(Path.Combine("scenarios", "legacy-hall.json"));
            // The edit runs before the server is built, so its rules are in place from the first
            // request of the boot.
            if (edit != null) edit(scenario);
            var server = new StandInServer(scenario);
            server.Start();
            // Boots the Main scene against this server's host and port, resetting the game's
            // statics first.
            Harness.Boot(server);
            // Callers start only once an EldatoHallPanel exists, which can take up to 30 seconds
            // through launcher and login; the caller owns the returned server and disposes it with
            // using.
            Harness.RunUntil(() => Harness.Component<EldatoHallPanel>() != null, 30, "the hall");
            return server;
        }

        /// <summary>
        /// Inserted at index 0 so the answer comes before any rule for the same path that the
        /// scenario already holds.
        /// </summary>
        static void Answer(Scenario s, string path, string text) { s.Http.Insert(0, new HttpRule { Path = path, Text = text }); }

        /// <summary>The list rows on screen (clones under a scroll view's grid, not its template).</summary>
        static System.Collections.Generic.List<T> Rows<T>() where T : Component
        {
            // activeInHierarchy drops the inactive template row, and the parent-name check keeps
            // only clones placed under a grid named MyGrid.
            return UnityEngine.Object.FindObjectsOfType<T>().Where(i => i.gameObject.activeInHierarchy && i.transform.parent.name == "MyGrid").ToList();
        }

        static ByteBuf Buffer(MemoryStream ms)
        {
            var b = new ByteBuf();
            // The writer and reader share one stream, so a caller writes its fields, sets
            // ms.Position back to 0, and then reads the same bytes through this buffer.
            b.reset(new BWriter(ms), new BReader(ms));
            return b;
        }

        [Fact]
        public void OldHallPanelsOpenThroughJumpModuleAndTheirManagers()
        {
            using (Hall())
            {
                // Four managers and ModuleControl each open one panel; the half-second run lets
                // them instantiate before UserInfoPanel's real-name button is clicked.
                SettingMananger.Instance.GoToSettingPanel();
                RuleMananger.Instance.GoToRulePanel();
                ZhaoDaiLiManager.Instance.JumpInZhaoDaiLi();
                BaoXianXiangManager.Instance.GoToBaoXianXiang();
                ModuleControl.Instance.JumpModule(HallModuleType.UserInfo);
                Harness.Run(0.5f);
                Harness.Do("click UserInfoPanel/ButSMRZ");
                Assert.NotNull(Harness.Component<SettingPanel>());
                Assert.NotNull(Harness.Component<RulePanel>());
                Assert.NotNull(Harness.Component<ZhaoDaiLiPanel>());
                Assert.NotNull(Harness.Component<BaoXianXiangPanel>());
                Assert.NotNull(Harness.Component<UserInfoPanel>());
                Assert.NotNull(Harness.Component<SmrzPanel>());
                // The asserted text must appear somewhere in the tree dump of every root.
                Assert.Contains("公安一脚赖油", Harness.Screen());
            }
        }

        [Fact]
        public void SettingsSoundButtonMutesAndRestoresTheVolume()
        {
            using (Hall())
            {
                SettingMananger.Instance.GoToSettingPanel();
                Harness.Run(0.5f);
                var panel = Harness.Component<SettingPanel>();
                // The first click mutes: volume and slider both drop to 0 and the disabled image
                // is shown.
                Harness.Do("click SettingPanel/BtnSound");
                Assert.Equal(0f, AudioManager.Instance.SoundVolume);
                Assert.Equal(0f, panel.SliderSound.value);
                Assert.True(panel.BtnSoundDisable.gameObject.activeSelf);
                Harness.Do("click SettingPanel/BtnSound");
                // The second click must bring the volume back to 0.5, not merely unmute, and hide
                // the disabled image again.
                Assert.Equal(0.5f, AudioManager.Instance.SoundVolume);
                Assert.False(panel.BtnSoundDisable.gameObject.activeSelf);
            }
        }

        [Fact]
        public void RulesSwitchSectionsAndKeepTheHallPrefabAfterBjlRegistersItsRulePanel()
        {
            using (Hall())
            {
                // As BJLMain does on entering its scene.
                NuiManager.Instance.RegisterPanel<Assets.Scripts.Game.BJL.UI.RulePanel>(typeof(Assets.Scripts.Game.BJL.UI.RulePanel), ResourcePath.BJL.RulePanel);
                RuleMananger.Instance.GoToRulePanel();
                Harness.Run(0.5f);
                var paths = (System.Collections.Generic.Dictionary<string, string>)typeof(NuiManager)
                    .GetField("_panelPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(NuiManager.Instance);
                Assert.Equal("Common/Module/Rule/RulePanel", paths["RulePanel"]);
                var panel = Harness.Component<RulePanel>();
                // Invoking the item's button directly picks one section: its content turns on and
                // another section turns off.
                UnityEngine.Object.FindObjectsOfType<RuleItem>().First(i => i.SelectText.text == "戳虾子").BtnSelect.onClick.Invoke();
                Assert.True(panel.RuleCXZ.activeSelf);
                Assert.False(panel.RuleYJLY.activeSelf);
            }
        }

        [Fact]
        public void RankingsListTheServerRowsAndARowOpensThePlayerCard()
        {
            using (var server = Hall())
            {
                PaihangbangManager.Instance.GoToPaiHangBang();
                // Shows waits for the rank text that the server's reply produces, so the rows
                // exist afterward.
                Harness.Shows("我的排行：2");
                var rows = Rows<PaiHangBangItem>();
                // The two names come from the scenario's rank list, in its order; the first row
                // carries the crown.
                Assert.Equal(new[] { "甲", "乙" }, rows.Select(r => r.Name.text));
                Assert.True(rows[0].Crown.gameObject.activeSelf);
                // The profit list gives this player a different MyRank text. Clicking it again and
                // then the wealth tab returns to the list the rows were captured from.
                Harness.Do("click PaiHangBangPanel/ProfitListBut");
                Assert.Equal("我的排行：未上榜", Harness.Text("PaiHangBangPanel/MyRank"));
                Harness.Do("click PaiHangBangPanel/ProfitListBut");
                Harness.Do("click PaiHangBangPanel/WealthListBut");
                // Harness.Click waits a few frames and presses the row's icon object directly,
                // since every row shares one path.
                Harness.Click(rows[0].IconBut);
                Harness.Run(0.5f);
                // The card shows the first row's user id and name.
                Assert.Equal("10002", Harness.Text("UserInfoPanel/TextId"));
                Assert.Equal("甲", Harness.Text("UserInfoPanel/TextName"));
                Assert.Contains(server.HttpRequests, r => r.StartsWith("GET /api/rank/rank_list?"));
            }
        }

        [Fact]
        public void RankingsThatCannotBeParsedShowAnErrorAndCloseThePanel()
        {
            // A non-JSON body for the rank list makes the client's parse fail.
            using (Hall(s => Answer(s, "/api/rank/rank_list", "<html>busy</html>")))
            {
                PaihangbangManager.Instance.GoToPaiHangBang();
                Harness.Shows("解析错误");
                Harness.Do("click MessagePanel/BtnOk");
                // One second lets the panel be destroyed after OK; the Unity == null comparison is
                // true for a destroyed component, and the screen dump is the failure message.
                Harness.Run(1);
                Assert.True(Harness.Component<PaiHangBangPanel>() == null, Harness.Screen());
            }
        }

        [Fact]
        public void RealNameRejectsABadIdNumberAndWaitsOnAGoodOne()
        {
            using (Hall())
            {
                ModuleControl.Instance.JumpModule(HallModuleType.Smrz);
                Harness.Run(0.5f);
                Harness.Do("type SmrzPanel/RealName 张三");
                // A five-digit number is refused on the client before anything is sent.
                Harness.Do("type SmrzPanel/IDNumber 12345");
                Harness.Do("click SmrzPanel/SubmitButton");
                Harness.Shows("身份证输入不合法");
                // An 18-character number passes the check, and a WaitPanel is expected while the
                // reply is pending.
                Harness.Do("type SmrzPanel/IDNumber 110101199003071234");
                Harness.Do("click SmrzPanel/SubmitButton");
                Harness.Run(0.2f);
                Assert.NotNull(Harness.Component<WaitPanel>());
            }
        }

        [Fact]
        public void GiftExchangeShowsTheServerRefusalAndWantsAPrizeBeforeSharing()
        {
            using (var server = Hall())
            {
                GoodMannersMananger.Instance.GoToGoodPanel();
                // The scenario's gift reply is a refusal, and its message is shown as soon as the
                // panel opens.
                Harness.Shows("礼品维护中");
                Harness.Do("click MessagePanel/BtnOk");
                Harness.Do("click GoodMannersPanel/BtnShare");
                Harness.Run(0.3f);
                // Sharing without a won prize shows entry 302 of MessageBox's float-text table.
                Assert.Contains(MessageBox.Instance.MessageFloatText[302], Harness.Screen());
            }
        }

        [Fact]
        public void ShareTabsOpenTheInviteCodePanelWhichQueriesAndBinds()
        {
            using (var server = Hall())
            {
                ModuleControl.Instance.JumpModule(HallModuleType.Share);
                Harness.Run(0.5f);
                var tabs = UnityEngine.Object.FindObjectsOfType<ShareLeftItem>();
                // FindObjectsOfType has no fixed order, so the tab labels are sorted before being
                // compared.
                Assert.Equal(new[] { "分享好礼", "邀请有礼" }, tabs.Select(t => t.BtnText.text).OrderBy(t => t));
                Harness.Click(tabs.First(t => t.BtnText.text == "邀请有礼").BtnSelect);
                // Waits both for the invite panel and for its querycode request, so the bind
                // button's state comes from the server's answer.
                Harness.RunUntil(() => Harness.Component<Share_FXPanel>() != null && Harness.Asked(server, "/querycode/"), 8, "the invite-code query");
                Harness.Run(0.5f);
                var fx = Harness.Component<Share_FXPanel>();
                Assert.True(fx.BtnBangding.enabled);
                // A press with the input still empty only prompts for a code.
                fx.BtnBangding.onClick.Invoke();
                Harness.Shows("请输入邀请码");
                Harness.Do("type Share_FXPanel/BangdingInput 8866");
                fx.BtnBangding.onClick.Invoke();
                // The button turning disabled is the client's sign that the code is bound.
                Harness.RunUntil(() => !fx.BtnBangding.enabled, 8, "the bound state");
                Assert.Contains(server.HttpRequests, r => r.Contains("/api/distribution/bindcode/?") && r.Contains("invite_code=8866"));
            }
        }

        [Fact]
        public void InviteCodeTheServerDoesNotKnowIsReportedAndLeavesTheCodeUnbound()
        {
            // A code-400 answer to bindcode is the server's refusal of an unknown code.
            using (var server = Hall(s => Answer(s, "/api/distribution/bindcode/", "{\"code\":400,\"msg\":\"绑定的邀请码不存在\",\"data\":\"0\"}")))
            {
                // Opens the invite panel directly, without going through the share tabs.
                ShareMananger.Instance.GoToYaoQingYouLi();
                Harness.RunUntil(() => Harness.Asked(server, "/querycode/"), 8, "the invite-code query");
                Harness.Run(0.5f);
                Harness.Do("type Share_FXPanel/BangdingInput 1234");
                Harness.Component<Share_FXPanel>().BtnBangding.onClick.Invoke();
                Harness.Shows("邀请码错误");
                // After the refusal the button stays enabled, so another code can still be tried.
                Assert.True(Harness.Component<Share_FXPanel>().BtnBangding.enabled);
            }
        }

        [Fact]
        public void WeChatShareCallbackReportsTheShareAndShowsTheReward()
        {
            using (var server = Hall())
            {
                ShareMananger.Instance.GoToShare();
                Harness.Run(0.5f);
                // The Android activity calls back by name on "Manager: WeiXinMananger".
                WeiXinMananger.Instance.ShareCallBack("0");
                Harness.Shows("分享成功!");
                // Single fails if the report was sent more than once.
                var report = server.HttpRequests.Single(r => r.StartsWith("GET /api/Activity/wxShare?"));
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(report, "token="));   // signed once
                // "-2" is handled as a cancelled share.
                WeiXinMananger.Instance.ShareCallBack("-2");
                Harness.Shows("分享取消");
            }
        }

        [Fact]
        public void LuckyWheelDrawCreditsTheWonPrize()
        {
            using (var server = Hall())
            {
                var wheel = ZhuanPanMananger.Instance;
                wheel.SendZhuanPanList();
                // The award list must arrive before a draw, since the draw's result is matched
                // against it.
                Harness.RunUntil(() => wheel.ZhuanPanList.PhpLoaderData != null, 8, "the award list");
                bool drawn = false;
                // The manager raises ZhanPanChouJiang once the draw reply is handled; the test
                // waits on that instead of on the screen.
                wheel.addEventListener("ZhuanPanChouJiang", e => drawn = true);
                wheel.SendRequestForLottery();
                Harness.RunUntil(() => drawn, 8, "the draw");
                // Crediting the prize opens the currency-change panel; the amount shown comes from
                // the scenario's award.
                wheel.GetJiangPin();
                Harness.Run(0.5f);
                Assert.NotNull(Harness.Component<CurrencyChangePanel>());
                Assert.Contains("500", Harness.Screen());
            }
        }

        [Fact]
        public void LuckyWheelRefusedDrawShowsTheServerMessage()
        {
            // code 0 with a message is the server refusing the draw.
            using (Hall(s => Answer(s, "/api/Luckdraw/draw", "{\"code\":0,\"msg\":\"抽奖次数不足\",\"data\":{\"awardId\":0,\"chanceNum\":0}}")))
            {
                ZhuanPanMananger.Instance.SendRequestForLottery();
                Harness.Shows("抽奖次数不足");
                // The pending flag must be cleared after a refusal, or no further draw could be
                // requested.
                Assert.False(ZhuanPanMananger.Instance.IsChouJiangPending);
            }
        }

        /// <summary>A one-record 160/x reply in its fixed C layout: the MSG_Send_hdr, the count, then the record,
        /// which both record kinds open with (game id, name, desk, four nicks, ids, scores, play time).</summary>
        static ByteBuf OneRecord(MemoryStream ms, Action<ByteBuf> rest)
        {
            var b = Buffer(ms);
            // Seven ints of header and count, then the record's own fields. Each writeString pads
            // or cuts to the given width, so every field sits at its fixed C offset.
            foreach (var v in new[] { 0, 1, 10001, 0, 0, 1, 1 }) b.writeInt(v);
            b.writeInt(20171220); b.writeString("大楚晃晃", 20); b.writeString("123456", 20);
            // Four nick slots of 50 bytes, only the first one filled, and after them four ids and
            // four scores in the same slot order.
            b.writeString("玩家10001", 50); for (int i = 0; i < 3; i++) b.writeString("", 50);
            b.writeInt(10001); for (int i = 0; i < 3; i++) b.writeInt(0);
            b.writeInt(42); for (int i = 0; i < 3; i++) b.writeInt(0);
            b.writeLong(1797170000);
            // The caller writes the tail that differs between the record kinds, and then the
            // stream is rewound for reading.
            rest(b);
            ms.Position = 0;
            return b;
        }

        [Fact]
        public void MatchHistoryListsAPushedPageAndAsksForTheDetailOfARecord()
        {
            using (var server = Hall())
            {
                ZhanJiManager.Instance.GoToZhanJi();
                Harness.Run(1);
                // On the first page, going back only shows a message.
                Harness.Do("click ZhanJiPanel/LastPaget");
                Harness.Shows("没有上一页");
                var page = new MSG_GP_TotalRecordSheetRes();
                page.read(OneRecord(new MemoryStream(), b =>
                {
                    // The fields that MSG_GP_TotalRecordSheetRes reads after the shared opening,
                    // in its order.
                    b.writeInt(8); b.writeInt(8); b.writeInt(0); b.writeByte(0); b.writeByte(1); b.writeBoolean(false); b.writeInt(10001); b.writeInt(0);
                }));
                // Delivered as if received, so the manager fills the list from this one-record
                // page.
                new PacketListener().didReach(page);
                Harness.RunUntil(() => Rows<ZhanJiItem>().Any(), 5, "a record row");
                Harness.Run(0.2f);
                var row = Rows<ZhanJiItem>()[0];
                // The desk password written by OneRecord is what a row keeps and what the detail
                // request sends.
                Assert.Equal("123456", row._GetTotalRecordSheetRes.szDeskPassWord);
                row.DetailButton.onClick.Invoke();
                // The request's body is searched as ASCII for the password, as proof that the
                // row's record was asked for.
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 160 && System.Text.Encoding.ASCII.GetString(p.Body).Contains("123456")), 5, "the 160/2 detail request");
                Harness.Run(0.2f);
                var detail = new MSG_GP_DetailRecordSheetRes();
                detail.read(OneRecord(new MemoryStream(), b =>
                {
                    // The detail kind's tail includes the 128-byte log file name that the replay
                    // download later uses.
                    b.writeInt(0); b.writeByte(0); b.writeByte(1); b.writeString("123456_1.rec", 128); b.writeInt(77);
                }));
                new PacketListener().didReach(detail);
                Harness.Shows("1盘详细战绩");
                Assert.Equal("123456_1.rec", AlwaySingle<ZhanJiDetailManager>.Instance.getDetailRecordSheetResList[0].LogFileNM);
                // Opens the replay-code panel; the typed code must then appear in a further cmd
                // 160 request.
                Harness.Do("click ZhanJiPanel/LookOtherBut");
                Harness.Run(0.2f);
                Harness.Do("type HuiFangPanel/MyInputField 778899");
                Harness.Do("click HuiFangPanel/BtnSure");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 160 && System.Text.Encoding.ASCII.GetString(p.Body).Contains("778899")), 5, "the 160/5 replay-code lookup");
            }
        }

        [Fact]
        public void ReplayLookupReplyDownloadsTheRecordAndDecodesItsFramesThroughServerPackets()
        {
            // One replay frame: [len][cmd 30005][subcmd][handle][reserve] (ints) and an N body raceId = 4.
            string record = "\u0016\0\0\0" + "5u\0\0" + new string('\0', 12) + "\b\u0004";
            // The record is served at the same path that the replay reply's URL names.
            using (var server = Hall(s => Answer(s, "/replay/123456_1.rec", record)))
            {
                // Code 1 first, which must show the error text; then code 0, the reply that leads
                // to the download.
                foreach (var code in new[] { 1, 0 })
                {
                    var ms = new MemoryStream();
                    var b = Buffer(ms);
                    // User id, a second int, and the URL padded to 300 bytes, in the reply's read
                    // order.
                    b.writeByte(code); b.writeInt(10002); b.writeInt(77); b.writeString("http://" + server.Host + ":" + server.Port + "/replay/123456_1.rec", 300);
                    ms.Position = 0;
                    var reply = new MSG_GP_RET_SHARE_VIDEOFILEURL();
                    reply.read(b);
                    new PacketListener().didReach(reply);
                    if (code == 1) Harness.Shows("分享回放码错误");
                }
                Harness.RunUntil(() => server.HttpRequests.Any(r => r.StartsWith("GET /replay/123456_1.rec")), 5, "the record download");
                var packets = (System.Collections.Generic.List<CPacket>)typeof(ZhanJiDetailManager)
                    .GetField("packets", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ZhanJiDetailManager.Instance);
                Harness.RunUntil(() => packets.Count == 1, 5, "the decoded frame");
                Assert.IsType<PBSynNotice>(packets[0]);
                // The replay's user id is taken from the reply's id field.
                Assert.Equal(10002, ZhanJiDetailManager.Instance.ReplayUserId);
            }
        }

        [Fact]
        public void OldRechargeListsPackagesAndOrdersOne()
        {
            using (var server = Hall())
            {
                CurrencyManager.Instance.JumpInRecharge();
                // The scenario offers two packages; rows are counted only once both clones are
                // live.
                Harness.RunUntil(() => Rows<RechargetRightItem>().Count == 2, 8, "two packages");
                Harness.Run(0.2f);
                // The 6 RMB package must show 60000 coins, and the discount image must be on.
                var first = Rows<RechargetRightItem>().First(i => i._data.Rmb == 6);
                Assert.Equal("60000金币", first.Money.text);
                Assert.True(Harness.Find("RechargePanel/DiscountImg").activeSelf);
                first.BtnClick.GetComponent<Button>().onClick.Invoke();
                Harness.Run(0.3f);
                Assert.Equal("6元", Harness.Text("RechargeSubPanel/moneyText"));
                Harness.Do("click RechargeSubPanel/BtnWeiXin");
                // The WeiXin button places the order over HTTP; its query must carry the h5 type,
                // class 2 and the package's cash.
                Harness.RunUntil(() => Harness.Asked(server, "/api/recharge/createorder?"), 5, "the order");
                var order = server.HttpRequests.First(r => r.Contains("/api/recharge/createorder?"));
                Assert.Contains("type=w_h5", order);
                Assert.Contains("class=2", order);
                Assert.Contains("cash=6", order);
                Harness.Do("click RechargePanel/RecordBut");
                Harness.RunUntil(() => Rows<RechargeRecordItem>().Any(), 5, "the order history");
                // The history row shows the same coin amount that was ordered.
                Assert.Equal("60000金币", Rows<RechargeRecordItem>()[0].ChongZhiShuLiang.text);
            }
        }

        [Fact]
        public void OldRechargeOrderThatCannotBeParsedShowsAMessage()
        {
            // A body that is not JSON for createorder makes the order reply fail to parse.
            using (Hall(s => Answer(s, "/api/recharge/createorder", "busy")))
            {
                CurrencyManager.Instance.JumpInRecharge();
                Harness.RunUntil(() => Rows<RechargetRightItem>().Any(), 8, "a package");
                Harness.Run(0.2f);
                Rows<RechargetRightItem>()[0].BtnClick.GetComponent<Button>().onClick.Invoke();
                Harness.Run(0.3f);
                // Ordering through BtnZB also hits createorder and so gets the parse failure.
                Harness.Do("click RechargeSubPanel/BtnZB");
                Harness.Shows("数据解析失败");
            }
        }

        [Fact]
        public void RealNameAndJewelRepliesDecodeAndReachTheirListeners()
        {
            using (Hall())
            {
                ModuleControl.Instance.JumpModule(HallModuleType.Smrz);
                Harness.Run(0.3f);
                var ms = new MemoryStream();
                var b = Buffer(ms);
                // Both packets go into one stream back to back: real-name fields with 50-byte
                // strings, then four ints for the jewel reply.
                b.writeInt(10001); b.writeString("张三", 50); b.writeString("110101199003071234", 50); b.writeInt(5); b.writeShort(2);
                b.writeInt(10001); b.writeInt(10); b.writeInt(0); b.writeInt(1);
                ms.Position = 0;
                var realName = new MSG_GR_RealName();
                // Reads must follow the write order: realName consumes its bytes and leaves the
                // position at the jewel packet.
                realName.read(b);
                var jewels = new MSG_GR_JewelToMoney();
                jewels.read(b);
                Assert.Equal("110101199003071234", realName.zjNumber);
                new PacketListener().didReach(realName);
                // Each listener shows its own message; realName goes first because Shows waits for
                // its text before the jewel reply is delivered.
                Harness.Shows("认证成功...");
                new PacketListener().didReach(jewels);
                Harness.Shows("实际钻石数不够...");
            }
        }

        [Fact]
        public void TestSceneLoadsTheTableConnectsAndWalksTheDemoPanels()
        {
            using (var server = LoginTests.Serve("legacy-hall.json"))
            {
                // The Test scene is booted instead of Main, against the same hall scenario.
                Harness.Boot("Test", server.Host + ":" + server.Port);
                // The address MainManager copies when TestMain first touches it; alone, the scene has no config.
                Assets.Scripts.Manager.AppConfig.ServerUrl = server.Host;
                Assets.Scripts.Manager.AppConfig.PortInit = server.Port;
                // The connection shows up only in the server's log line, since no hall reply is
                // awaited.
                Harness.RunUntil(() => server.Log.Any(l => l.Contains("tcp#1 connected")), 5, "MainManager's connection");
                Assert.NotNull(TableManager.Instance.get<CareerChapterTable>(0));
                Assert.Null(TableManager.Instance.get<CareerChapterTable>(2));   // deleted="1"
                // Two chapter rows remain after the deleted one is left out, so the count and the
                // lookups agree.
                Assert.Equal(2, TableManager.Instance.GetCount<CareerChapterTable>());
                // BtnX opens DemoPanel2 with data passed in, shown in its DemoText.
                Harness.Do("click DemoPanel/BtnX");
                Harness.RunUntil(() => Harness.Component<Assets.Scripts.Module.Demo.Ui.Demo2Window1>() != null, 5, "DemoPanel2 and its first window");
                Assert.Equal("是我demo1打开了demo2，并通给你的界面初始化数据", Harness.Text("DemoPanel2/DemoText"));
                Harness.Do("click DemoPanel2/BtnSend");
                // BtnSend pushes a notice that replaces DemoText.
                Assert.Equal("是我通知你改变数据DemoPanel2", Harness.Text("DemoPanel2/DemoText"));
                var second = UnityEngine.Object.FindObjectsOfType<Assets.Scripts.Module.Demo.Ui.Demo2ViewItem>().First(i => i.BtnText.text == "切换子界面2");
                // The second view item is pressed through its image, since items share a path;
                // this must open the second window.
                Harness.Click(second.ImageBg.gameObject);
                Harness.Run(0.5f);
                Assert.NotNull(Harness.Component<Assets.Scripts.Module.Demo.Ui.Demo2Window2>());
            }
        }
    }
}
