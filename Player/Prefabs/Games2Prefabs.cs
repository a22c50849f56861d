using System.Linq;
using System.Reflection;
using Assets.Scripts.Game.Common.DDZPDK;
using Assets.Scripts.Game.DDZPDKCommon;
using Assets.Scripts.Game.DZPK.UI;
using Assets.Scripts.Game.ERMJ;
using Assets.Scripts.Game.Zjh.View;
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
    public static partial class PlaceholderParts
    {
        /// <summary>Card tables (DDZ, PDK, Zjh, DZPK, ERMJ): the list rows, seat data, nesting and parts that start hidden.</summary>
        static void Games2Prefabs()
        {
            // PDK's button row is the shared DDZ/PDK slot.
            Row<Assets.Scripts.Game.PDK.TimerPanel, TimerItem>();
            // The hold'em table has six seats (GamePosToSeat); seat 0 is the local player, the others show when taken.
            Prefab<DZPKPlayerPanel>(p =>
            {
                p.PlayerItems = Keep(p.PlayerItems, 6);
                p.PlayerItems[0].IsLocalPlayer = true;
                foreach (var s in p.PlayerItems.Skip(1)) s.gameObject.SetActive(false);
            });
            // The turn's action buttons sit in their row, the pre-select toggles in theirs; both rows start hidden.
            var ui = typeof(DZPKPlayerPanel).Assembly.GetType("Assets.Scripts.Game.DZPK.UI.DZPKGameUiPanel");
            _layouts[ui] = p =>
            {
                Nest(p, "DownButtonMyTurnGameObject", "AddCoinButton", "FollowCoinButton", "RangCoinButton", "AllInButton", "DropButton", "MangCoin3Button", "MangCoin4Button", "PoolCoinButton");
                Nest(p, "DownButtonOhtersTurnGameObject", "AutoDropOrRangButton", "AutoRangButton", "AutoFollowButton", "AutoFloowAnyButton");
            };
            // Zjh's turn rings are named by their view seat (a compare pick reads the name).
            Prefab<ZjhMoneyPanel>(p => { for (int i = 0; i < p.NodeImagesTimer.Length; i++) p.NodeImagesTimer[i].gameObject.name = i.ToString(); });
            // Each Zjh card seat knows its view seat; its bet label sits in a box of its own (SetMoneyValue(0) hides the box).
            var seat = typeof(CardPlayer).GetField("_mySeatIndex", BindingFlags.NonPublic | BindingFlags.Instance);
            Prefab<ZjhCardPlayerPanel>(p => { for (int i = 0; i < p.MyCardPlayers.Length; i++) seat.SetValue(p.MyCardPlayers[i], i); });
            Prefab<CardPlayer>(c => Box(c.TextMoney));
            // The DDZ/PDK/Zjh seat effects (不出, 不叫, 1分…, the auto-play overlay) and DDZ's multiplier breakdown start hidden.
            Prefab<ShowEffectItem>(e => { foreach (var f in typeof(ShowEffectItem).GetFields().Where(f => f.FieldType == typeof(GameObject))) ((GameObject)f.GetValue(e)).SetActive(false); });
            Prefab<Assets.Scripts.Game.DDZ.UI.SettlementPanel>(p => p.BeishuPanel.SetActive(false));
            // ERMJ binds each public field to the child of its name (UIBase.AutoInject): its prefabs hold those children
            // and no other. A seat's tile templates are child 0 of their holders, hidden; its tile lists start empty, its
            // ready-hand and double marks hidden.
            Prefab<SeatMine>(Seat);
            Prefab<SeatOther>(Seat);
            Prefab<PlayerItemInfo>(p => Host.LayOut(p.gameObject));
            Prefab<GameTip>(t =>
            {
                Host.LayOut(t.gameObject);
                foreach (var g in new[] { t.ting_tip, t.select_bg, t.select_chi, t.select_gang, t.chi.gameObject, t.gang.gameObject }) g.SetActive(false);
            });
            // The action buttons show on the server's offer; the auto-play cancel sits on the auto-play overlay.
            Prefab<GameState>(s =>
            {
                Host.LayOut(s.gameObject);
                foreach (var b in new[] { s.btn_hu, s.btn_double, s.btn_gang, s.btn_peng, s.btn_chi, s.btn_guo, s.btn_cancel, s.btn_ting }) b.gameObject.SetActive(false);
                s.btn_cancel_auto.transform.SetParent(s.auto_bg.transform, false);
                s.auto_bg.SetActive(false);
            });
        }

        /// <summary>Puts the named fields' objects into the row the container field names, and hides the row.</summary>
        static void Nest(Component owner, string container, params string[] parts)
        {
            var row = (GameObject)owner.GetType().GetField(container).GetValue(owner);
            foreach (var n in parts) ((Component)owner.GetType().GetField(n).GetValue(owner)).transform.SetParent(row.transform, false);
            row.SetActive(false);
        }

        static void Seat(SeatBase s)
        {
            Host.LayOut(s.gameObject);
            foreach (var l in new System.Collections.IList[] { s.handCardList, s.hisCardList, s.heapCardList })
                foreach (Component c in l) Object.DestroyImmediate(c.gameObject);
            Template(s.handCard, s.handHolder);
            Template(s.heapCard, s.heapHolder);
            Template(s.hisCard, s.hisHolder);
            Template(s.tingCard, s.tingStateBg);
            foreach (var g in new[] { s.tingFlag, s.tingStateBg.gameObject, s.btnTingBg.gameObject, s.double_Bg }) g.SetActive(false);
        }

        static void Template(Component template, Transform holder)
        {
            template.transform.SetParent(holder, false);
            template.transform.SetAsFirstSibling();
            template.gameObject.SetActive(false);
        }
    }
}
