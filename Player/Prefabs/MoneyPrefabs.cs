/*
 * Applies fix-ups to the hall money panels' prefabs. Each Prefab call takes one panel type's
 * fix-up, InRow moves a field's object under a named row child of the panel, and each Row call
 * pairs a list panel with its row type. The fix-ups hide sub-dialogs and buttons so each panel
 * opens on its main view, and place fields into the rows that the code reaches through
 * field.transform.parent.
 */
using Assets.Scripts.Module.EldatoChongZhi.ChatUi;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoYinHang.Ui;
using Assets.Scripts.Module.EldatoYueHuan.Ui;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Ui;
using UnityEngine;

namespace Player
{
    public static partial class PlaceholderParts
    {
        /// <summary>Hall money panels (bank, cash-out, agent, top-up, support chat): rows the code hides or
        /// labels through field.transform.parent, sub-dialogs that start hidden, and list rows.</summary>
        static void MoneyPrefabs()
        {
            Prefab<YinHangPanel>(p =>
            {
                // The password-change sub-dialog starts hidden, as does the transfer button.
                p.modifyBankPasswordPanel.gameObject.SetActive(false);
                p.BtnZhuanZhang.gameObject.SetActive(false);
            });
            Prefab<YueHuanPanel>(p =>
            {
                // Each input goes into its own row, so hiding or labelling the field's parent acts
                // on that row and not on the whole panel.
                InRow(p, p.inputAccount, "AccountRow");
                InRow(p, p.inputAddress, "AddressRow");
                InRow(p, p.txtDownload, "DownloadRow");
                // The bind dialog is a separate prefab with its own fix-up below, so it only needs
                // to start hidden here.
                p.yueHuanBind.gameObject.SetActive(false);
            });
            Prefab<YueHuanBind>(p => InRow(p, p.InputName, "NameRow"));
            Prefab<YueRuBaiWanPanel>(p =>
            {
                // The reset button stands for the search row, so the row follows its transform.
                InRow(p, p.btn_reset.transform, "SearchRow");
                p.panelBindParent.SetActive(false);
            });
            Prefab<ChongZhiPanel>(p =>
            {
                // The record button and the limits label each get their own row.
                InRow(p, p.BtnChongzhiRecord.transform, "RecordRow");
                InRow(p, p.txtThirdAmountLimits, "LimitsRow");
            });
            // ChongZhiPanel also gets a list row type, on top of its own fix-up above.
            Row<ChongZhiPanel, CzItem>();
            Row<ChongZhiChatPanel, ChatExpressLane>();
            Row<ChatRecordPanel, ChatRecordItem>();
            Prefab<ChatInGroup>(p =>
            {
                // Both text bubbles and the left image start hidden.
                p.LeftFont.gameObject.SetActive(false);
                p.RightFont.gameObject.SetActive(false);
                p.LeftImg.gameObject.SetActive(false);
            });
        }

        /// <summary>Puts a field's object in its own row (a label first, as the prefab rows have).</summary>
        static void InRow(Component owner, Component field, string row)
        {
            // With a plain name, Transform.Find looks only among the owner's direct children, so
            // the row must sit right under the panel.
            var r = owner.transform.Find(row);
            r.Find("Label");
            // Passing false keeps the field's local placement, so it lies inside the row as laid
            // out, not where it was in world space.
            field.transform.SetParent(r, false);
        }
    }
}
