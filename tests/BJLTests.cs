using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class BJLTests
    {
        /// <summary>Desk list (520 → 30520, 523 → 30523), a desk (216 → 30521), a bet (522 → 30522) and the settlement (20521) with its road.</summary>
        [Fact(Skip = LongHuDouTests.NeedsRuntime)]
        public void BaccaratRound()
        {
            using (var server = LongHuDouTests.Serve("bjl-round.json"))
            {
                LongHuDouTests.Boot(server);
                LongHuDouTests.EnterFromHall(23);
                Harness.RunUntil(() => Harness.Find("Roomitem_/RoomID_Text") != null, 10, "the desk list");
                Assert.Equal("无咪牌7", LongHuDouTests.Text("Roomitem_/RoomID_Text"));
                Assert.Equal("庄 3", LongHuDouTests.Text("Roomitem_/m_Txts0"));
                Harness.Run(0.5f);
                Harness.Do("click Roomitem_/BtnGame");
                Harness.RunUntil(() => Harness.Find("DeskPanel/Btnzhuang")?.GetComponent<Assets.Loader.Scripts.UI.UGUIEventTriggerListener>() != null, 5, "the desk");
                Harness.Run(1);
                Harness.Do("click ChipParent/New Game Object[2]/10");
                Harness.Do("click DeskPanel/Btnzhuang");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 522), 3, "the bet");
                Assert.Equal(new[] { 7, 1, 3 }, server.Received.First(p => p.Cmd == 522).Fields.Values.Select(Convert.ToInt32));
                Harness.RunUntil(() => LongHuDouTests.Text("DeskPanel/This_zhuang") == "下注10", 3, "the own bet");
                Harness.RunUntil(() => LongHuDouTests.Text("player4/coin") == "109.50", 8, "the settlement");
                Harness.RunUntil(() => LongHuDouTests.Text("DeskPanel/roomitem_/m_Txts0") == "庄 4", 5, "the road");
            }
        }
    }
}
