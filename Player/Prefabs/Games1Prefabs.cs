using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Game.LongHuDou.UI.LongHuDouBG;
using Assets.Scripts.Game.LongHuDou.UI.LHDPlayer;

namespace Player
{
    public static partial class PlaceholderParts
    {
        /// <summary>The hundred-player tables (LHD/HH, BRNN) and Baccarat: bet areas, seats, area labels, road columns.</summary>
        static void Games1Prefabs()
        {
            // Bet areas are indexed by ChipType (1 dragon, 2 tie, 3 tiger; 0 unused), named as Bets() reads them.
            Prefab<LongHuDouBGPanel>(p =>
            {
                p.BetsRegion = new[] { "Bg", "Long", "He", "Hu" }.Select(n => { var g = Part<Image>(p, n).gameObject; g.GetComponent<Animation>(); return g; }).ToList();
                p.ChipMoneyText = Labels(p, "Sum"); p.H_ChipMoneyText = Labels(p, "HSum");
            });
            // Eight seats, seat i under a parent named "i"; seat 6 is the shared "others" seat (no balance, opens the
            // online list: PosIndex 0), seat 7 the player's own (PosIndex -1).
            Prefab<LHDPlayerPanel>(p =>
            {
                p.ChipMoneyText = Labels(p, "Own"); p.H_ChipMoneyText = Labels(p, "HOwn");
                foreach (var old in p.m_LHDPlayerInfo) UnityEngine.Object.DestroyImmediate(old.gameObject);
                p.m_LHDPlayerInfo = Enumerable.Range(0, 8).Select(i =>
                {
                    var seat = Part<LHDPlayerInfo>(p, i + "/Seat" + i);
                    if (i == 6) seat.Money = null;
                    UnityEngine.Object.DestroyImmediate(seat.PlayerInfo);   // the seat's info card is set at run time
                    seat.PlayerInfo = null;
                    seat.PosIndex = i < 6 ? i + 1 : i == 6 ? 0 : -1;
                    return seat;
                }).ToArray();
            });
            // Red-Black's strip: the last 20 results as dots and the last 7 hand types.
            Prefab<Assets.Scripts.Game.LongHuDou.UI.LHDHistroy.HHHistroyScrollPanel>(p =>
            {
                foreach (var old in p.m_HHWinOrLoseDic) UnityEngine.Object.DestroyImmediate(old.gameObject);
                foreach (var old in p.m_ResultDic) UnityEngine.Object.DestroyImmediate(old.gameObject);
                p.m_HHWinOrLoseDic = Enumerable.Range(0, 20).Select(i => Part<Assets.Scripts.Game.LongHuDou.HHWinOrLose>(p, "WinOrLose/" + i)).ToList();
                p.m_ResultDic = Enumerable.Range(0, 7).Select(i => Part<Assets.Scripts.Game.LongHuDou.HHResult>(p, "Result/" + i)).ToList();
            });
            // BRNN's own seat (player[1], after the banker's) is the one named MyPlayerItem.
            Prefab<Assets.Scripts.Game.BRNN.Ui.PlayerPanel>(p => p.player[1].gameObject.name = "MyPlayerItem");
            // BRNN's four areas are named by their number (DeskPanel.Bets parses the name).
            Prefab<Assets.Scripts.Game.BRNN.Ui.DeskPanel>(p => p.BetsRegion = Enumerable.Range(1, 4).Select(i => Part<RectTransform>(p, i.ToString()).gameObject).ToList());
            // BRNN's win/lose record: six rows of four areas.
            Prefab<Assets.Scripts.Game.BRNN.Ui.BRNNRecordPanel>(p => p.BRNNRecordItem = Keep(p.BRNNRecordItem, 6));
            Prefab<Assets.Scripts.Game.BRNN.Ui.BRNNRecordItem>(p => p.Images = Keep(p.Images, 4));
            // Baccarat's five areas (pos 1..5).
            Prefab<Assets.Scripts.Game.BJL.UI.DeskPanel>(p => p.BetsRegion = Enumerable.Range(1, 5).Select(i => Part<RectTransform>(p, "Area" + i).gameObject).ToList());
            // A batch card: its own-bet labels sit in boxes of their own (InitText hides the box), its five bet
            // buttons are named by area (1 banker, 2 tie, 3 player, 4 player pair, 5 banker pair).
            Prefab<Assets.Scripts.Game.BJL.UI.Piliangitem>(p =>
            {
                foreach (var t in new[] { p.this_xiandui_text, p.this_xian_text, p.this_he_text, p.this_zhuangdui_text, p.this_zhuang_text }) Box(t);
                p.Buttons = Enumerable.Range(1, 5).Select(i => Part<RectTransform>(p, i.ToString()).gameObject).ToArray();
            });
            // The chip buttons are made at run time.
            Prefab<Assets.Scripts.Game.BRNN.Ui.ChipPanel>(p => p.Chiplist = NoChips(p.Chiplist));
            Prefab<Assets.Scripts.Game.BJL.UI.ChipPanel>(p => p.Chiplist = NoChips(p.Chiplist));
            // The card totals are a Text child of each total image.
            Prefab<Assets.Scripts.Game.BJL.UI.Settlementitem>(p => { Part<Text>(p.xianimg, "Text"); Part<Text>(p.zhuangimg, "Text"); });
            // A road column is six cells (the derived roads two rows of six).
            Prefab<Assets.Scripts.Game.LongHuDou.DLitem>(Column);
            Prefab<Assets.Scripts.Game.LongHuDou.PZLitem>(Column);
            Prefab<Assets.Scripts.Game.LongHuDou.DyzYyXlItem>(Column);
            Prefab<Assets.Scripts.Game.BJL.UI.DLitem>(Column);
            Prefab<Assets.Scripts.Game.BJL.UI.ZPLitem>(Column);
            Prefab<Assets.Scripts.Game.BJL.UI.DyzYyXlItem>(Column);
        }

        /// <summary>Three area labels, each a Text in a holder of its own.</summary>
        static System.Collections.Generic.List<Text> Labels(Component owner, string name)
        {
            return Enumerable.Range(0, 3).Select(i => Part<Text>(owner, name + i + "/Text")).ToList();
        }

        static System.Collections.Generic.List<BetItem> NoChips(System.Collections.Generic.List<BetItem> filled)
        {
            foreach (var old in filled) UnityEngine.Object.DestroyImmediate(old.gameObject);
            return new System.Collections.Generic.List<BetItem>();
        }

        /// <summary>The first n of the filled parts; the rest are not in the prefab.</summary>
        static T[] Keep<T>(T[] filled, int n) where T : Component
        {
            foreach (var extra in filled.Skip(n)) UnityEngine.Object.DestroyImmediate(extra.gameObject);
            return filled.Take(n).ToArray();
        }

        static void Column(Component c)
        {
            foreach (var f in c.GetType().GetFields().Where(f => f.FieldType.IsArray))
            {
                var t = f.FieldType.GetElementType();
                var filled = (Array)f.GetValue(c);
                var cells = Array.CreateInstance(t, c.GetType().Name == "DyzYyXlItem" ? 12 : 6);
                for (int i = 0; i < cells.Length; i++) cells.SetValue(c.transform.Find(f.Name + i).gameObject.GetComponent(t), i);
                for (int i = cells.Length; i < filled.Length; i++) UnityEngine.Object.DestroyImmediate(((Component)filled.GetValue(i)).gameObject);
                f.SetValue(c, cells);
            }
        }
    }
}
