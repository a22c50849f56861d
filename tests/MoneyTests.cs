using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Hall money: bank, cash-out, agent, ranking, top-up with its support chat, payment notice.</summary>
    public class MoneyTests
    {
        /// <summary>Boots to the hall against scenarios/money-hall.json, changed first by edit.</summary>
        static StandInServer Hall(Action<Scenario> edit = null)
        {
            // As under Unity's own context: xunit's would hold the test until every async void
            // (the agent panel's web-view loads, whose page never finishes here) has ended.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            // The scenario is a fresh object read from disk for each test, so edits made by one
            // test do not carry into another.
            var scenario = Scenario.Load(Path.Combine("scenarios", "money-hall.json"));
            edit?.Invoke(scenario);
            var server = new StandInServer(scenario);
            server.Start();
            Harness.Boot(server);
            // The wait is on the Rank button because it is part of the finished hall. The half
            // second after it lets the hall's first requests settle before a test clicks.
            Harness.RunUntil(() => Harness.Find("EldatoRightDown/Rank") != null, 30, "the hall");
            Harness.Run(0.5f);
            // The caller disposes the returned server in its using block.
            return server;
        }

        /// <summary>
        /// Inserting at index 0 places the rule before any rule the scenario file already lists for
        /// that path.
        /// </summary>
        static void Answer(Scenario s, string path, string json) { s.Http.Insert(0, new HttpRule { Path = path, Json = JToken.Parse(json) }); }

        /// <summary>
        /// This returns the live "role" object in the first send of the 901 rule, so writes to it
        /// change what the client receives at login.
        /// </summary>
        static JObject Role(Scenario s) { return (JObject)s.Tcp.First(r => r.Matches(901)).Send[0].Fields["role"]; }

        static void Type(string path, string text) { Harness.Do("type " + path + " " + text); }

        [Fact]
        public void BankDepositsAndWithdrawsOverTcp()
        {
            using (var server = Hall())
            {
                Harness.Do("click EldatoRightDown/BaoXianXiang");
                // The transfer tab only exists once the bank settings enable it, so waiting for it
                // also waits for that reply.
                Harness.RunUntil(() => Harness.Find("YinHangPanel/BtnZhuanZhang") != null, 5, "the transfer tab (ifshow_transfer)");
                Assert.Equal("500", Harness.Text("YinHangPanel/TextSy"));
                Assert.StartsWith("00:59:", Harness.Text("YinHangPanel/TextTime"));
                Type("YinHangPanel/MyField", "50");
                Harness.Do("click YinHangPanel/StartGameObject");
                Harness.Shows("请查看保险箱余额");
                // The amount typed as 50 goes out as 50000, so TCP amounts are in thousandths; the
                // display shows 50.00.
                Assert.Contains(server.Received, p => p.Cmd == 913 && Convert.ToInt64(p.Fields["#1"]) == 50000);
                Assert.Equal("50.00", Harness.Text("YinHangPanel/textSafeBox"));
                Assert.Equal("50.00", Harness.Text("EldatoTopRight/TextYinHang"));
                Harness.Do("click YinHangPanel/TiXian");
                Harness.Shows("提取到银行成功");
                // The safe box rises from 50.00 to 50.50 after the collect button.
                Assert.Equal("50.50", Harness.Text("YinHangPanel/textSafeBox"));
                Harness.Do("click YinHangPanel/BtnQuKuan");
                Type("YinHangPanel/MyField", "50");
                Harness.Do("click YinHangPanel/StartGameObject");
                Harness.RunUntil(() => Harness.Text("YinHangPanel/textSafeBox") == "0.00", 5, "the withdrawal");
                Assert.Contains(server.Received, p => p.Cmd == 914 && Convert.ToInt64(p.Fields["#1"]) == 50000);
                // The wallet starts at 100.00 (see the cap in the next test), drops to 50 after
                // the deposit, and is back to 100.00 after the withdrawal.
                Assert.Equal("100.00", Harness.Text("EldatoTopRight/TextMoeney"));
            }
        }

        [Fact]
        public void BankRefusesAnEmptyAmountAndCapsAtTheWallet()
        {
            using (var server = Hall())
            {
                Harness.Do("click EldatoRightDown/BaoXianXiang");
                Harness.Run(0.5f);
                Harness.Do("click YinHangPanel/StartGameObject");
                // An empty field is refused locally with a notice.
                Harness.Shows("存取金额过小");
                Type("YinHangPanel/MyField", "999");
                // Typing 999 is clamped to the wallet's 100.00 in the field itself, before
                // anything is sent.
                Assert.Equal("100.00", Harness.Find("YinHangPanel/MyField").GetComponent<InputField>().text);
                Harness.Run(0.5f);
                Assert.DoesNotContain(server.Received, p => p.Cmd == 913);
            }
        }

        [Fact]
        public void BankTransferSendsThePasswordAndShowsTheRefusal()
        {
            using (var server = Hall(s =>
            {
                // The role's bank value is set before boot so the transfer tab opens with that
                // balance.
                Role(s)["bank"] = 50000;
                Answer(s, "/api/transfer/bank_transfer", "{'code':403,'msg':'银行密码错误'}");
            }))
            {
                Harness.Do("click EldatoRightDown/BaoXianXiang");
                Harness.RunUntil(() => Harness.Find("YinHangPanel/BtnZhuanZhang") != null, 5, "the transfer tab");
                Harness.Do("click YinHangPanel/BtnZhuanZhang");
                Type("YinHangPanel/inputToID", "20002");
                Type("YinHangPanel/inputPassword", "111111");
                Type("YinHangPanel/inputToAmount", "50");
                Harness.Do("click YinHangPanel/btnStartZZ");
                // The 50 is refused locally, with no request sent. Only the 20 reaches the server,
                // which is why the single-request check below holds.
                Harness.Shows("转出金币数不能大于保险箱金币数");
                Type("YinHangPanel/inputToAmount", "20");
                Harness.Do("click YinHangPanel/btnStartZZ");
                // The 403 answer's msg is shown to the user as it came.
                Harness.Shows("银行密码错误");
                // The query carries the plain amount 20, not thousandths as the TCP commands do,
                // and the password in clear.
                Assert.True(Harness.Asked(server, "/api/transfer/bank_transfer?uid=10001&system=ios&tag=com.game.client&v=100&password=111111&target_uid=20002&transfer_amount=20&"));
                Assert.Single(server.HttpRequests, r => r.Contains("bank_transfer"));
            }
        }

        [Fact]
        public void BankPasswordChangeNeedsBothFields()
        {
            using (var server = Hall())
            {
                Harness.Do("click EldatoRightDown/BaoXianXiang");
                Harness.Run(0.3f);
                Harness.Do("click YinHangPanel/BtnXiuGai");
                Harness.Do("click modifyBankPasswordPanel/BtnSure");
                // With both fields empty the dialog stops at a notice before any request.
                Harness.Shows("密码不能为空");
                Type("modifyBankPasswordPanel/InputOldPassword", "111111");
                Type("modifyBankPasswordPanel/InputNewPassword", "222222");
                Harness.Do("click modifyBankPasswordPanel/BtnSure");
                Harness.Shows("修改成功");
                Assert.True(Harness.Asked(server, "old_password=111111&new_password=222222"));
                // A successful change removes the password dialog from the bank panel.
                Assert.Null(Harness.Find("YinHangPanel/modifyBankPasswordPanel"));
            }
        }

        [Fact]
        public void CashOutBindsAnAccountAndWithdraws()
        {
            using (var server = Hall())
            {
                Harness.Do("click EldatoRightDown/YueHuan");
                // The channel rows come from the bindquery reply, so the wait covers that request.
                Harness.RunUntil(() => Harness.Find("YueHuanPanel/alipay") != null, 5, "the channels (bindquery)");
                Assert.Equal("80.00", Harness.Text("YueHuanPanel/txtAvailable"));
                Assert.Equal("支付宝账号:", Harness.Text("AccountRow/Label"));
                Harness.Do("click YueHuanPanel/btnBindAccount");
                Type("yueHuanBind/InputAccount", "a@b.c");
                Type("yueHuanBind/NameRow/InputName", "ZhangSan");
                Harness.Do("click yueHuanBind/BtnSure");
                Harness.Shows("绑定成功");
                Assert.True(Harness.Asked(server, "/api/extractnew2/bind?uid=10001&system=ios&tag=com.game.client&v=100&type=alipay&accounts=a@b.c&name=ZhangSan"));
                Assert.Equal("a@b.c", Harness.Find("AccountRow/inputAccount").GetComponent<InputField>().text);
                // After binding, the bind button is removed and the bound account fills the row.
                Assert.Null(Harness.Find("YueHuanPanel/btnBindAccount"));
                Type("YueHuanPanel/inputAmount", "50");
                Harness.Do("click YueHuanPanel/BtnStart");
                Harness.Shows("提现申请已提交");
                // cash=50 is the amount as typed, with no scaling.
                Assert.True(Harness.Asked(server, "/api/extractnew2/daifu?uid=10001&cash=50&payment=alipay&"));
            }
        }

        [Fact]
        public void CashOutKeepsTheChannelMinimumAndSixInTheWallet()
        {
            using (var server = Hall())
            {
                Harness.Do("click EldatoRightDown/YueHuan");
                Harness.RunUntil(() => Harness.Find("YueHuanPanel/alipay") != null, 5, "the channels");
                Type("YueHuanPanel/inputAmount", "5");
                Harness.Do("click YueHuanPanel/BtnStart");
                Harness.Shows("提现最小金额不足10元");
                Type("YueHuanPanel/inputAmount", "95");
                Harness.Do("click YueHuanPanel/BtnStart");
                // With a 100.00 wallet, 95 would leave 5, under the 6 the panel keeps back, while
                // 5 is under the channel's minimum of 10. Both are refused locally.
                Harness.Shows("提现后剩余金额不能少于6元");
                Assert.False(Harness.Asked(server, "daifu"));
            }
        }

        [Fact]
        public void BindDialogFromThePersonalPanelSendsTheAccountAndCloses()
        {
            // The role is given a phone number before the hall boots.
            using (var server = Hall(s => Role(s)["phoneNo"] = "13800000000"))
            {
                Harness.Do("click TopLeft/PersonalBtn");
                Harness.Run(0.3f);
                Harness.Do("click PersonalInfoPanel/AlipayBindBtn");
                Harness.Run(0.3f);
                Assert.Equal("绑定支付宝", Harness.Text("DuiHuanBdPanel/TextTitle"));
                Type("DuiHuanBdPanel/FieldRight1", "a@b.c");
                Type("DuiHuanBdPanel/FieldRight2", "ZhangSan");
                Harness.Do("click DuiHuanBdPanel/BtnSure");
                Harness.Shows("绑定成功");
                // This dialog uses the /api/extract/bind path with type=1, not the extractnew2
                // path the cash-out panel uses.
                Assert.True(Harness.Asked(server, "/api/extract/bind?uid=10001&type=1&accounts=a@b.c&name=ZhangSan"));
                Harness.RunUntil(() => Harness.Find("DuiHuanBdPanel/TextTitle") == null, 5, "the dialog to close");
                // Closing the dialog makes the hall re-read the bound accounts with bindquery.
                Harness.RunUntil(() => Harness.Asked(server, "/api/extractnew2/bindquery"), 5, "the bound accounts re-read");
            }
        }

        [Fact]
        public void AgentPanelShowsTheTeamTurnsPagesClaimsAndBindsASuperior()
        {
            using (var server = Hall())
            {
                Harness.Do("click EldatoLeftDown/YueRuBaiWan");
                Harness.RunUntil(() => Harness.Text("YueRuBaiWanPanel/txt_page_index") == "1 / 3", 5, "the performance pages");
                Assert.Equal("10001", Harness.Text("YueRuBaiWanPanel/txt_myID"));
                Assert.Equal("12.50", Harness.Text("YueRuBaiWanPanel/txt_yesterdayCommission"));
                // The manager keeps the page's team list, and the scenario's first page lists two
                // members.
                Assert.Equal(2, AlwaySingle<YueRuMananger>.Instance.MyList.list.Length);
                Harness.Do("click YueRuBaiWanPanel/btnPrevPage");
                // The wait is on the request for page 2 going out, after which the page label is
                // checked.
                Harness.RunUntil(() => Harness.Asked(server, "cur_page=2&"), 5, "page 2");
                Assert.Equal("2 / 3", Harness.Text("YueRuBaiWanPanel/txt_page_index"));
                Harness.Do("click YueRuBaiWanPanel/btn_getCommision");
                Harness.Shows("佣金已领取");
                Harness.Do("click YueRuBaiWanPanel/btnShowBindPanel");
                Type("YueRuBaiWanPanel/inputParentId", "777");
                Type("YueRuBaiWanPanel/inputParentIdConfirm", "778");
                Harness.Do("click YueRuBaiWanPanel/btnBindParent");
                // Mismatched IDs are caught locally, so no superior request goes out.
                Harness.Shows("两次输入的上级id不一致");
                Assert.False(Harness.Asked(server, "get_bind_superior"));
                Type("YueRuBaiWanPanel/inputParentIdConfirm", "777");
                Harness.Do("click YueRuBaiWanPanel/btnBindParent");
                Harness.Shows("绑定上级成功");
                Assert.True(Harness.Asked(server, "/api/unlimited7/get_bind_superior?superiorid=777&"));
                Assert.Equal("777", Harness.Text("YueRuBaiWanPanel/txt_superiorRecommendationID"));
                // Once a superior is bound, the button that shows the bind form is removed.
                Assert.Null(Harness.Find("YueRuBaiWanPanel/btnShowBindPanel"));
            }
        }

        [Fact]
        public void DividendsAfterTheRecordsShowTheDividendsPageAgain()
        {
            using (var server = Hall(s =>
            {
                Answer(s, "/api/unlimited6/get_dividends", "{'code':200,'url':'http://127.0.0.1:1/dividends'}");
                Answer(s, "/api/unlimited5/get_withdraw_record", "{'code':200,'url':'http://127.0.0.1:1/records'}");
            }))
            {
                Harness.Do("click EldatoLeftDown/YueRuBaiWan");
                Harness.RunUntil(() => Harness.Text("YueRuBaiWanPanel/txt_page_index") == "1 / 3", 5, "the performance pages");
                // The same web view serves both pages, so its Url tells which page was loaded
                // last.
                var view = Harness.Component<Assets.Scripts.Module.EldatoYueRuBaiWan.Ui.YueRuBaiWanPanel>().vuplexViwDividends.WebView;
                Harness.Do("click YueRuBaiWanPanel/btnDividends");
                // The "?" in the prefix requires a query string to be appended to the URL from the
                // reply.
                Harness.RunUntil(() => (view.Url ?? "").StartsWith("http://127.0.0.1:1/dividends?"), 5, "the dividends page");
                Harness.Do("click YueRuBaiWanPanel/btn_record");
                Harness.RunUntil(() => (view.Url ?? "").StartsWith("http://127.0.0.1:1/records?"), 5, "the records page");
                Harness.Do("click YueRuBaiWanPanel/btnDividends");
                // The third wait checks that pressing dividends after records loads the dividends
                // page again.
                Harness.RunUntil(() => (view.Url ?? "").StartsWith("http://127.0.0.1:1/dividends?"), 5, "the dividends page again");
            }
        }

        [Fact]
        public void NewGuestIsAskedToRegisterWhenTheHallOpensAgain()
        {
            using (var server = Hall(s =>
            {
                Role(s)["gold"] = 50;
                // The login reply is marked as a first login, and the gold is set to 50, before
                // boot.
                s.Tcp.First(r => r.Matches(901)).Send[0].Fields["fristLogin"] = 1;
            }))
            {
                Harness.Run(0.5f);
                Assert.Null(Harness.Find("ZhuCePanel/BtnStartZhuCe"));
                // The first pass through the hall stores 1 under the guide-state key without
                // showing the register panel.
                Assert.Equal(1, PlayerPrefs.GetInt(YueRuMananger.MyYinDaoStateKey));
                // Calling JumpToModule re-enters the hall, and this time the register panel
                // appears.
                AlwaySingle<EldatoHallManager>.Instance.JumpToModule();
                Harness.Run(0.5f);
                Assert.NotNull(Harness.Find("ZhuCePanel/BtnStartZhuCe"));
            }
        }

        [Fact]
        public void RankingListsTodayAndYesterdayInRankOrder()
        {
            using (var server = Hall())
            {
                Harness.Do("click EldatoRightDown/Rank");
                Harness.RunUntil(() => Harness.Find("RightScrollView/MyGrid/ViewItem(Clone)/TextId") != null, 5, "a ranking row");
                Assert.Equal("丙", Harness.Text("RightScrollView/MyGrid/ViewItem(Clone)/TextId"));
                Assert.Equal("12.35", Harness.Text("RightScrollView/MyGrid/ViewItem(Clone)/TextValue"));
                Harness.Do("click EldatoPaiHangPanel/BtnYesterday");
                Harness.Run(0.2f);
                // Only active rows are read, so rows left inactive in the grid do not show up in
                // the expected list.
                var rows = Harness.Find("RightScrollView/MyGrid").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
                    .Select(t => t.Find("RankText").GetComponent<Text>().text + t.Find("TextId").GetComponent<Text>().text + t.Find("TextValue").GetComponent<Text>().text);
                Assert.Equal(new[] { "a甲90.00", "b乙50.00" }, rows);
            }
        }

        [Fact]
        public void TopUpOpensThePayPageAndGoldArrivesOnlyWithThePush()
        {
            using (var server = Hall())
            {
                var opened = new System.Collections.Generic.List<string>();
                var sink = UnityEngine.Debug.Sink;
                // The sink is wrapped rather than replaced, so normal logging still runs while
                // lines for Application.OpenURL are collected.
                UnityEngine.Debug.Sink = (t, s) => { if (s.StartsWith("Application.OpenURL ")) opened.Add(s); sink(t, s); };
                var logging = Debug.unityLogger.logEnabled;
                // Logging is switched on because the URL is only seen through the log. Both
                // changes are undone in the finally.
                Debug.unityLogger.logEnabled = true;
                try
                {
                    Harness.Do("click EldatoRightDown/ChongZhi");
                    Harness.RunUntil(() => Harness.Find("ChongZhiPanel/alipay") != null, 5, "the pay types (goodsnew2)");
                    Harness.Do("click ChongZhiPanel/btnSecondEmptyJumpThird");
                    Assert.Equal("10元 - 5000元", Harness.Text("LimitsRow/txtThirdAmountLimits"));
                    Harness.Do("click ChongZhiPanel/btnStart2");
                    Harness.Shows("错误的支付金额");
                    // An empty amount shows a notice and opens no URL.
                    Assert.Empty(opened);
                    Type("ChongZhiPanel/thirdMoneyInput", "100");
                    Harness.Do("click ChongZhiPanel/btnStart2");
                    // Assert.Single requires exactly one opened URL, which must hold the order
                    // request with the channel and amount.
                    Assert.Contains("/api/rechargenew2/ordernew2?uid=10001&system=ios&tag=com.game.client&v=100&type=alipay&channel=3&channelName=ali3&anyMoney=100&", Assert.Single(opened));
                    Harness.Run(0.5f);
                    // Opening the pay page does not change the gold, which stays at 100.00 until
                    // the push below.
                    Assert.Equal("100.00", Harness.Text("EldatoTopRight/TextMoeney"));
                    server.Push(31901, "PBPairLongToMoney", JObject.Parse("{'key':200000,'value':100000}"));
                    // The push's key of 200000 shows as 200.00 in the wallet, and its value of
                    // 100000 shows as 100.00 on the reward panel.
                    Harness.RunUntil(() => Harness.Text("EldatoTopRight/TextMoeney") == "200.00", 5, "the gold push");
                    Assert.Equal("100.00", Harness.Text("JiangLiPanel/TextMoney"));
                }
                finally { UnityEngine.Debug.Sink = sink; Debug.unityLogger.logEnabled = logging; }
            }
        }

        [Fact]
        public void SupportChatOpensARecentRoomAndSendsText()
        {
            using (var server = Hall())
            {
                Harness.Do("click EldatoRightDown/ChongZhi");
                Harness.Run(0.3f);
                Harness.Do("click ChongZhiPanel/BtnChat");
                // The contact rows come from the 40040 reply. The short run before the click lets
                // the row finish building.
                Harness.RunUntil(() => Harness.Find("TaskScrollView/MyGrid/ViewItem(Clone)/BtnClick") != null, 5, "the recent contacts (40040)");
                Assert.Equal("客服小美", Harness.Text("TaskScrollView/MyGrid/ViewItem(Clone)/ChatName"));
                Harness.Run(0.3f);
                Harness.Do("click TaskScrollView/MyGrid/ViewItem(Clone)/BtnClick");
                Harness.RunUntil(() => Harness.Find("Content/LeftFont(Clone)/TextTxt") != null, 5, "the history (40010)");
                Assert.Equal("您好，请问充值多少？", Harness.Text("Content/LeftFont(Clone)/TextTxt"));
                Harness.Do("click Content/LeftImg(Clone)");
                Harness.RunUntil(() => Harness.Find("ReceivablesPanel/QRcode_img") != null, 5, "the pay card");
                Assert.NotNull(Harness.Find("ReceivablesPanel/QRcode_img").GetComponent<RawImage>().texture);
                var card = Harness.Component<Assets.Scripts.Module.EldatoChongZhi.ChatUi.ReceivablesPanel>();
                // These two checks require the Alipay QR section to be shown and the card section
                // to be hidden.
                Assert.True(card.ZhifubaoEr_obj.activeSelf);     // type 5: the Alipay QR section, and no other
                Assert.False(card.Xingyongka_obj.activeSelf);
                Harness.Do("click ChongZhiChatPanel/ObSend");
                // An empty message is refused with a notice before anything is sent.
                Harness.Shows("不能发送空的消息");
                Type("ChongZhiChatPanel/FieldText", "充值100");
                Harness.Do("click ChongZhiChatPanel/ObSend");
                Harness.RunUntil(() => Harness.Find("Content/RightFont(Clone)/TextTxt") != null, 5, "the echo (40020)");
                // The sent packet must carry the text and the room ID of the chat that was opened.
                Assert.Contains(server.Received, p => p.Cmd == 20020 && (string)p.Fields["body"] == "充值100" && (string)p.Fields["chatRoomId"] == "room1");
                Assert.Equal("", Harness.Find("ChongZhiChatPanel/FieldText").GetComponent<InputField>().text);
                // a message from someone not in the room is skipped, and the box is still cleared
                Type("ChongZhiChatPanel/FieldText", "还在吗");
                server.Push(40020, "PBChatSendMsg", JObject.Parse("{'chatRoomId':'room1','type':0,'body':'转接中','senderId':9002,'sendTime':1700000002000,'no':3}"));
                // The wait relies on the pushed echo, not on a send, to clear the box.
                Harness.RunUntil(() => Harness.Find("ChongZhiChatPanel/FieldText").GetComponent<InputField>().text == "", 5, "the box cleared by the echo");
                Harness.Do("click ChongZhiChatPanel/BtnX");
                // Closing the chat sends 20060.
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 20060), 5, "the leave (20060)");
            }
        }

        [Fact]
        public void PaymentNoticeShowsTheCoinsAndEchoesOnlyWhenPaid()
        {
            using (var server = Hall())
            {
                var notice = new Assets.Scripts.User_Payment_Info_ret { uType = 6, userId = 10001, UsrDiamond = 150000, diamond = 50000, paystatus = 9, orderId = "A1" };
                // The currency manager is taken up front so its Money can be checked after the
                // notice.
                var currency = Assets.Scripts.Module.Common.Manager.CurrencyManager.Instance;
                new PacketListener().didReach(notice);
                Harness.Run(0.3f);
                // With paystatus 9, no coin panel appears.
                Assert.Null(Harness.Find("CurrencyChangePanel/TextNumber"));
                notice.paystatus = 3;
                new PacketListener().didReach(notice);
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 171), 5, "the echo (171)");
                // The panel shows diamond as it is, 50000, with no scaling, and the status 3
                // notice is answered with 171.
                Assert.Equal("50000 金币", Harness.Text("CurrencyChangePanel/TextNumber"));
                Assert.NotNull(Harness.Find("CurrencyChangePanel/Moeny"));
                // Money takes UsrDiamond, 150000, rather than adding the 50000 to the earlier
                // amount.
                Assert.Equal(150000L, currency.Money);
            }
        }
    }
}
