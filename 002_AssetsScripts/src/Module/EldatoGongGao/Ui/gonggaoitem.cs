/*
 * One row of the mail list. RefreshChildData receives a PacketMail, keeps it in MyPacketMail, and
 * sets the title, date, sender, state buttons and amount from it. Clicking the row, its state
 * button or its claim button runs OnLookAt. OnLookAt stores the mail as the manager's
 * LastClickMail and opens GongGaoErJiPanel, which reads that field when it initialises.
 */
namespace Assets.Scripts.Module.EldatoGongGao.Ui
{
    using Assets.Scripts.Core.Common;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Module.Common.Ui.BaseScrollView;
    using Assets.Scripts.Module.EldatoGongGao.Mananger;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class GongGaoItem : ViewItem
    {
        public Text TextTitle;
        public Text TextTime;
        public Text TextName;
        public GameObject BtnStateClick;
        public GameObject BtnClickAll;
        public GameObject BtnStateLook;
        public GameObject BtnStateLingQu;
        public GameObject BtnStateHaveLingQu;
        public GameObject StateBg;
        public GameObject StateBgLingQu;
        public Text StateLingText;
        public PacketMail MyPacketMail;

        public override void OnReceived(bool isMine)
        {
        }

        protected override void OnStart()
        {
            // All three buttons share one handler, so each of them opens the same detail panel.
            this.BtnStateClick.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnLookAt));
            this.BtnClickAll.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnLookAt));
            this.BtnStateLingQu.GetComponent<Button>().onClick.AddListener(new UnityAction(this.OnLookAt));
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
        }

        protected override void RefreshChildData(object data)
        {
            this.MyPacketMail = (PacketMail) data;
            this.TextTitle.text = EldatoGongGaoMananger.GetTitleAndText(this.MyPacketMail)[0];
            // CreateTime is converted by TimeHelp and shown as year/month/day only.
            this.TextTime.text = TimeHelp.ConvertStringToDateTime(this.MyPacketMail.CreateTime).ToString("yyyy/MM/dd");
            this.TextName.text = "发件人:" + this.MyPacketMail.SendName;
            // For states 1 to 5 exactly one state button is active: Click for 1, Look for 2,
            // LingQu for 3 or 4, HaveLingQu for 5. Any other state hides all four.
            this.BtnStateClick.SetActive(this.MyPacketMail.State == 1);
            this.BtnStateLook.SetActive(this.MyPacketMail.State == 2);
            this.BtnStateLingQu.SetActive((this.MyPacketMail.State == 3) || (this.MyPacketMail.State == 4));
            this.BtnStateHaveLingQu.SetActive(this.MyPacketMail.State == 5);
            this.StateBg.SetActive((this.MyPacketMail.State == 1) || (this.MyPacketMail.State == 2));
            this.StateBgLingQu.SetActive(((this.MyPacketMail.State == 3) || (this.MyPacketMail.State == 4)) || (this.MyPacketMail.State == 5));
            string[] textStrings = EldatoGongGaoMananger.GetTextStrings(this.MyPacketMail);
            if ((textStrings != null) && (textStrings.Length > 2))
            {
                // Uses the same conversion as the detail panel, so "25000" shows "25.00". With
                // fewer pieces the previous text stays.
                this.StateLingText.text = ((long.Parse(textStrings[2]) / 1000f)).ToString("f2");
            }
        }

        private void OnLookAt()
        {
            // The field must be set before AddStaticPanel, because the new panel reads it in
            // OnInit.
            AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail = this.MyPacketMail;
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<GongGaoErJiPanel>(typeof(GongGaoErJiPanel), 0, 0, 0, null);
        }
    }
}
