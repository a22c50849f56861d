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
                    seat.PosIndex = i < 6 ? i + 1 : i == 6 ? 0 : -1;
                    return seat;
                }).ToArray();
            });
            // BRNN's four areas are named by their number (DeskPanel.Bets parses the name).
            Prefab<Assets.Scripts.Game.BRNN.Ui.DeskPanel>(p => p.BetsRegion = Enumerable.Range(1, 4).Select(i => Part<RectTransform>(p, i.ToString()).gameObject).ToList());
            // Baccarat's five areas (pos 1..5).
            Prefab<Assets.Scripts.Game.BJL.UI.DeskPanel>(p => p.BetsRegion = Enumerable.Range(1, 5).Select(i => Part<RectTransform>(p, "Area" + i).gameObject).ToList());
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

        static void Column(Component c)
        {
            foreach (var f in c.GetType().GetFields().Where(f => f.FieldType.IsArray))
            {
                var t = f.FieldType.GetElementType();
                var cells = Array.CreateInstance(t, c.GetType().Name == "DyzYyXlItem" ? 12 : 6);
                for (int i = 0; i < cells.Length; i++) cells.SetValue(c.transform.Find(f.Name + i).gameObject.GetComponent(t), i);
                f.SetValue(c, cells);
            }
        }
    }
}
