/*
 * Drives the TGPD slot panel against scripted servers from tgpd-round.json and tgpd-free.json. The
 * tests cover a paid round, the stake check, the free rounds, auto play, and the rules and exit
 * controls. Enter opens a scenario and waits for TGPanel. The tests then click buttons by path and
 * check label texts, panels and the received packets. Command 221 is counted as the round start,
 * and 915 as the leave request.
 */
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;
using Assets.Scripts.Game.TGPD.View;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TGPDTests
    {
        /// <summary>
        /// Waits up to 5 for TGPanel to exist, then runs 0.3 more so its buttons and labels are in
        /// place before any click.
        /// </summary>
        static StandInServer Enter(string scenario)
        {
            var server = Harness.Enter(scenario, 45);
            Harness.RunUntil(() => NuiManager.Instance.GetStaticPanel<TGPanel>(typeof(TGPanel)) != null, 5, "the TGPD panel");
            Harness.Run(0.3f);
            return server;
        }

        /// <summary>
        /// Counts every TGView in the scene, so the count is the number of candies on the board.
        /// The 4x4 board gives 16.
        /// </summary>
        static int Candies() { return Object.FindObjectsOfType<TGView>().Length; }

        [Fact]
        public void APaidRoundPlaysTheBoardItsClearAndTheWin()
        {
            using (var server = Enter("tgpd-round.json"))
            {
                Harness.Do("click TGPanel/BtnStart");
                Harness.RunUntil(() => Candies() == 16, 5, "the 4x4 board");
                // The round request carries the stake in field #1, and 1000 is the stake in place
                // when no stake button has been pressed.
                Assert.Contains(server.Received, p => p.Cmd == 221 && (long)p.Fields["#1"] == 1000);
                Harness.RunUntil(() => Harness.Text("Left/XiaoHuiText") == "X3", 5, "the cleared wave");
                Assert.Equal("2", Harness.Text("Left/AddFen"));
                // After the cleared wave shows X3 and a gain of 2, the round ends with 2.50 as
                // wealth and 2 as the win. No free-round panel opens in this scenario.
                Harness.RunUntil(() => Harness.Text("Right/TextCf") == "2.50", 6, "the wealth after the round");
                Assert.Equal("2", Harness.Text("Right/TextWin"));
                Assert.Null(NuiManager.Instance.GetStaticPanel<TGFreePanel>(typeof(TGFreePanel)));
            }
        }

        [Fact]
        public void AStakeAboveTheGoldHeldIsRefused()
        {
            using (var server = Enter("tgpd-round.json"))
            {
                // Two clicks raise the stake label to 3000. Starting then must show the refusal
                // text and send no 221.
                Harness.Do("click Right/LeftTouZhu");
                Harness.Do("click Right/LeftTouZhu");
                Assert.Equal("3000", Harness.Text("Right/TextNumber"));
                Harness.Do("click TGPanel/BtnStart");
                Harness.Run(0.5f);
                Assert.Contains("财富不足", Harness.Screen());
                Assert.DoesNotContain(server.Received, p => p.Cmd == 221);
            }
        }

        [Fact]
        public void ClearingAFreeCandyOpensTheFreeRounds()
        {
            using (var server = Enter("tgpd-free.json"))
            {
                Harness.Do("click TGPanel/BtnStart");
                Harness.RunUntil(() => NuiManager.Instance.GetStaticPanel<TGFreePanel>(typeof(TGFreePanel)) != null, 8, "the free-round panel");
                Assert.Equal("1", NuiManager.Instance.GetStaticPanel<TGFreePanel>(typeof(TGFreePanel)).ShuZiText.text);
                var panel = NuiManager.Instance.GetStaticPanel<TGPanel>(typeof(TGPanel));
                Harness.RunUntil(() => panel.FreeNumber.text == "1" && panel.FreeNumber.gameObject.activeInHierarchy, 5, "the free-round count");
            }
        }

        [Fact]
        public void AutoPlayStartsRoundAfterRoundUntilStopped()
        {
            using (var server = Enter("tgpd-round.json"))
            {
                Harness.Do("click TGPanel/BtnGjNormal");
                // Auto play is started once and must send a second 221 by itself within 9.
                Harness.RunUntil(() => server.Received.Count(p => p.Cmd == 221) == 2, 9, "the second automatic round");
                Harness.Do("click TGPanel/BtnGjing");
                Harness.Run(6);
                // Running 6 after the stop click must add no third round request.
                Assert.Equal(2, server.Received.Count(p => p.Cmd == 221));
            }
        }

        [Fact]
        public void TheRulesOpenAndLeavingAsksFirst()
        {
            using (var server = Enter("tgpd-round.json"))
            {
                Harness.Do("click TGPanel/Help");
                Harness.Run(0.3f);
                Assert.NotNull(NuiManager.Instance.GetStaticPanel<TGRulePanel>(typeof(TGRulePanel)));
                // The exit click only raises the confirmation text. The leave packet 915 is sent
                // only after MessagePanel/BtnOk.
                Harness.Do("click TGPanel/OutBack");
                Harness.Run(0.3f);
                Assert.Contains("确定退出吗", Harness.Screen());
                Assert.DoesNotContain(server.Received, p => p.Cmd == 915);
                Harness.Do("click MessagePanel/BtnOk");
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 915), 3, "the leave request");
            }
        }
    }
}
