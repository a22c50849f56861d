using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.QHB.Manager;
using Assets.Scripts.Game.QHB.UI;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class QHBTests
    {
        /// <summary>
        /// Waits up to 5 for the player panel to exist, then runs 0.2 more so the panel has settled
        /// before a test clicks on it.
        /// </summary>
        static StandInServer Enter()
        {
            var server = Harness.Enter("qhb-round.json", 43);
            Harness.RunUntil(() => Panel() != null, 5, "the player panel");
            Harness.Run(0.2f);
            return server;
        }

        static QHBPlayerPanel Panel() { return NuiManager.Instance.GetStaticPanel<QHBPlayerPanel>(typeof(QHBPlayerPanel)); }

        [Fact]
        public void ARoundStakesOnceAndCreditsTheWinOnce()
        {
            using (var server = Enter())
            {
                Harness.RunUntil(() => QHBGameController.Instance.GameState == GameStateEnum.Playing, 5, "the round's start");
                Harness.Do("click QHBPlayerPanel/AddCoinButton");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 750), 3, "the stake");
                Assert.Equal(1000L, System.Convert.ToInt64(server.Received.First(p => p.Cmd == 750).Fields["money"]));
                Harness.RunUntil(() => Panel().PlayerItems[0].GoldText.text == "99.00", 3, "the gold after the stake");
                // The test first waits for the 99.00 after the stake to change at all, and only
                // then checks for the exact 99.50. A wrong payout therefore fails on the value
                // rather than as a timeout.
                Harness.RunUntil(() => Panel().PlayerItems[0].GoldText.text != "99.00", 10, "the win");
                Assert.Equal("99.50", Panel().PlayerItems[0].GoldText.text);
            }
        }
    
        [Fact]
        public void TheOnlineListShowsThePlayersTheServerSends()
        {
            using (var server = Enter())
            {
                Harness.Do("click QHBPlayerPanel/OnliieButton");
                Harness.Shows("[OnlineItem]");
                Assert.Contains(server.Received, p => p.Cmd == 409);
                // Only the text from the [OnlinePanel] marker onward is searched, so both names
                // must appear in the online list itself.
                var list = Harness.Screen().Substring(Harness.Screen().IndexOf("[OnlinePanel]"));
                Assert.Contains("NameText [Text \"玩家10001\"]", list);
                Assert.Contains("NameText [Text \"对手\"]", list);
            }
        }

        [Fact]
        public void AStakeOutsideARoundIsRefused()
        {
            using (var server = Enter())
            {
                // Right after Enter the round has not started, so the stake click is made in the
                // Wait state.
                Assert.Equal(GameStateEnum.Wait, QHBGameController.Instance.GameState);
                Harness.Do("click QHBPlayerPanel/AddCoinButton");
                Harness.Run(0.3f);
                Assert.Contains("非下注时间", Harness.Screen());
                Assert.DoesNotContain(server.Received, p => p.Cmd == 750);
            }
        }
    }
}
