/*
 * A detail popup for the manager's LastClickMail, which GongGaoItem sets before it opens the
 * panel. OnInit fills the texts, sends SendLookAtMail and toggles sections by the mail's state.
 * The claim button calls SendMailLingQu. When the server answers, the manager dispatches
 * LingQuChengGong, which closes this panel and requests a fresh mail list.
 */
namespace Assets.Scripts.Module.EldatoGongGao.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Module.EldatoGongGao.Mananger;
    using foundation;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class GongGaoErJiPanel : NBasePanel
    {
        public GameObject BtnX;
        public Text TextString;
        public Text TextName;
        public GameObject State12;
        public GameObject State345;
        public Text TexgMoney;
        public Text TextName345;
        public GameObject BtnLingQu;
        public GameObject BtnHaveLingQu;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(this.BtnX).onClick += new Action<GameObject>(this.OnBtnX);
            // The listener added here is removed in OnRemove, so a closed panel no longer reacts
            // when the manager dispatches this event.
            AlwaySingle<EldatoGongGaoMananger>.Instance.addEventListener("LingQuChengGong", new Action<EventX>(this.LingQuChengGong), 0);
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartScaleAnimaton(null, false);
            string[] textStrings = EldatoGongGaoMananger.GetTextStrings(AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail);
            // Index 1 of GetTitleAndText is the body; the title at index 0 is not shown here.
            this.TextString.text = EldatoGongGaoMananger.GetTitleAndText(AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail)[1];
            this.TextName.text = AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.SendName;
            this.TextName345.text = AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.SendName;
            AlwaySingle<EldatoGongGaoMananger>.Instance.SendLookAtMail(AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.Id);
            // States 1 and 2 show State12, and states 3, 4 and 5 show State345. The claim button
            // appears for states 3 and 4, and BtnHaveLingQu appears only for state 5.
            this.State12.SetActive((AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.State == 1) || (AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.State == 2));
            this.State345.SetActive(((AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.State == 3) || (AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.State == 4)) || (AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.State == 5));
            if ((textStrings != null) && (textStrings.Length > 2))
            {
                // The third Award piece is divided by 1000 and shown with two decimals, so "1500"
                // becomes "1.50". With fewer than three pieces the text is left unchanged.
                this.TexgMoney.text = ((long.Parse(textStrings[2]) / 1000f)).ToString("f2");
            }
            this.BtnLingQu.SetActive((AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.State == 3) || (AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.State == 4));
            this.BtnHaveLingQu.SetActive(AlwaySingle<EldatoGongGaoMananger>.Instance.LastClickMail.State == 5);
            UGUIEventTriggerListener.Get(this.BtnLingQu).onClick += new Action<GameObject>(this.OnBtnLingQu);
        }

        protected override void OnRemove()
        {
            AlwaySingle<EldatoGongGaoMananger>.Instance.removeEventListener("LingQuChengGong", new Action<EventX>(this.LingQuChengGong));
        }

        private void LingQuChengGong(EventX obj)
        {
            // Requesting the list again after closing lets the list show the mail's new state.
            base.RemoveStaticPanel(null, 0);
            AlwaySingle<EldatoGongGaoMananger>.Instance.SendMailList();
        }

        private void OnBtnLingQu(GameObject obj)
        {
            AlwaySingle<EldatoGongGaoMananger>.Instance.SendMailLingQu();
        }

        private void OnBtnX(GameObject obj)
        {
            base.RemoveStaticPanel(null, 0);
            // Closing without claiming also refreshes the list, since OnInit may have sent a view
            // packet.
            AlwaySingle<EldatoGongGaoMananger>.Instance.SendMailList();
        }
    }
}
