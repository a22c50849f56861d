/*
 * Plays NN rounds entered from the hall through Harness.Enter, game id 41 for the grab-banker
 * table and 40 for the open-card one. Choose and PlayRound drive a round as a player would, by
 * tapping multiples and the reveal button, and check the commands sent and the hands and scores
 * shown. Panels are reached through NuiManager's static panels. Two more tests cover joining a
 * table mid-grab and letting the grab clock run out.
 */
using System.Linq;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.NNCommon;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NNTests
    {
        /// <summary>Taps the multiple m on the open grab/bet panel once it is live.</summary>
        static void Choose(int m)
        {
            // Items without itemData are skipped, so only a live item with multiple m is picked.
            System.Func<MultipleItem> item = () => Object.FindObjectsOfType<MultipleItem>().FirstOrDefault(i => i.itemData != null && i.itemData.multiple == m);
            Harness.RunUntil(() => item() != null, 8, "the multiple " + m);
            Harness.Run(0.2f);
            // Clicking the object itself, since the multiple items share one path.
            Harness.Click(item().gameObject);
        }

        static T Panel<T>() where T : NBasePanel { return NuiManager.Instance.GetStaticPanel<T>(typeof(T)); }

        /// <summary>Grab 1, bet 10, reveal: the round both tables play, then the shown hands and the settlement.</summary>
        static void PlayRound(StandInServer server)
        {
            Choose(1);
            Choose(10);
            Harness.RunUntil(() => Panel<LiangPanel>() != null, 8, "the reveal panel");
            // My hand, CardView[0], holds five cards once the reveal panel is up.
            Assert.Equal(5, Panel<CardPanel>().CardView[0].ListData.Count);
            Harness.Shows("cardValue_1_5", 3);
            Harness.Shows("cardValue_1_1", 3);
            Harness.RunUntil(() => Panel<LiangPanel>().LiangButton.activeInHierarchy, 4, "the reveal button");
            Harness.Click(Panel<LiangPanel>().LiangButton);
            Harness.Shows("cow_10", 5);
            // Each 601, 602 or 603 becomes "cmd:#1", with nothing after the colon when "#1" is
            // absent: grab 1 sends "601:1", bet 10 sends "602:10", reveal sends "603:".
            var pushed = server.Received.Where(p => p.Cmd == 601 || p.Cmd == 602 || p.Cmd == 603).Select(p => p.Cmd + ":" + (p.Fields.ContainsKey("#1") ? p.Fields["#1"] : "")).ToArray();
            Assert.Equal(new[] { "601:1", "602:10", "603:" }, pushed);
            // The hand at CardView[5] shows all five of its cards.
            var cards = Panel<CardPanel>().CardView[5].GetComponentsInChildren<CardItem>();
            Assert.Equal(5, cards.Length);
            Assert.Contains("cow_7", Harness.Screen());
            // The scores must settle at 110 and 90.
            Harness.Shows("playerScore [Text \"110\"]", 6);
            Assert.Contains("playerScore [Text \"90\"]", Harness.Screen());
        }

        [Fact]
        public void GrabBankerRoundFromTheHall()
        {
            using (var server = Harness.Enter("nn-qznn.json", 41))
            {
                PlayRound(server);
            }
        }

        [Fact]
        public void OpenCardRoundDealsFourCardsThenTheFifth()
        {
            using (var server = Harness.Enter("nn-mpqz.json", 40))
            {
                // The open-card table deals four cards first; PlayRound then sees the fifth.
                Harness.RunUntil(() => Panel<CardPanel>() != null && Panel<CardPanel>().CardView[0].ListData.Count == 4, 8, "the four cards");
                PlayRound(server);
            }
        }

        /// <summary>Joining a table mid-grab (desk state 2, no banker yet, 8 s left): the grab panel opens on the rebuilt
        /// table with the time left, which keeps its card panel and the other seat's bid of 2.</summary>
        [Fact]
        public void JoiningMidGrabKeepsTheRebuiltTable()
        {
            using (var server = Harness.Enter("nn-qznn-join.json", 41))
            {
                Harness.RunUntil(() => Panel<XiaZhuPanel>() != null && Panel<XiaZhuPanel>().state == 0, 8, "the grab panel");
                Harness.Run(0.5f);
                // Eight seconds left on joining, so after half a second the clock must still be
                // above 5.
                Assert.True(Panel<XiaZhuPanel>().t > 5);
                Assert.NotNull(Panel<CardPanel>());
                Assert.Contains(Object.FindObjectsOfType<PlayerItem>(), p => p.multiple.gameObject.activeInHierarchy && p.multiple.sprite && p.multiple.sprite.name == "grab_multi_2");
            }
        }

        [Fact]
        public void NoTapOnTheGrabClockMeansNoGrab()
        {
            using (var server = Harness.Enter("nn-qznn.json", 41))
            {
                Harness.RunUntil(() => server.Received.Any(p => p.Cmd == 601), 10, "the grab clock's end");
                // With no tap, the 601 sent when the clock ends carries a multiple of 0.
                Assert.Equal(0L, System.Convert.ToInt64(server.Received.First(p => p.Cmd == 601).Fields["#1"]));
            }
        }
    }
}
