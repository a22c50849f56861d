/*
 * Renders one leaderboard row in a scroll view. RefreshChildData receives a
 * PhpPaihangbangSingleData, stores it, and sets the name, the coin text and the rank visuals.
 * Clicking the icon plays the click sound and hands the stored entry to PaihangbangManager to open
 * the user info panel, so a click before any data arrives passes null.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Paihangbang.Manager;
using Assets.Scripts.Module.ZhanJi.Ui;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Paihangbang.Ui
{
    public class PaiHangBangItem : ViewItem
    {
        /// <summary>
        /// Set by RefreshChildData and read by the icon click handler; holds the entry this row
        /// last received.
        /// </summary>
        private PhpPaihangbangSingleData m_PhpPaihangbangSingleData;

        public Image RankFirst;
        public Image RankSecond;
        public Image RankThird;
        public Text Rankingtxt;
        public GameObject IconBut;
        public Image Crown;
        public Text Name;
        public Text Gold;
        public playInfoSet _playInfoSet;

        public override void OnReceived(bool isMine)
        {
           
        }

        protected override void OnStart()
        {
            // Subscribed once in OnStart; the handler reads the field at click time, so a reused
            // row opens whichever entry it was last given.
            UGUIEventTriggerListener.Get(IconBut).onClick += IconBut_onClick;
        }

        protected override void OnInit()
        {
          
        }

        protected override void OnRemove()
        {
        }

        protected override void RefreshChildData(object data)
        {
            m_PhpPaihangbangSingleData = (PhpPaihangbangSingleData)data;
            Name.text = m_PhpPaihangbangSingleData.nickname;
            Gold.text = m_PhpPaihangbangSingleData.coin.ToString();
            // Ranks 1, 2 and 3 each switch on one badge image; rank 5 shows none of them and
            // instead shows Rankingtxt with "5". A rank of 0 or below shows neither badges nor
            // text.
            RankFirst.transform.gameObject.SetActive(m_PhpPaihangbangSingleData.rank == 1);
            RankSecond.transform.gameObject.SetActive(m_PhpPaihangbangSingleData.rank == 2);
            RankThird.transform.gameObject.SetActive(m_PhpPaihangbangSingleData.rank == 3);
            
            Rankingtxt.transform.gameObject.SetActive(m_PhpPaihangbangSingleData.rank>3);
            if (m_PhpPaihangbangSingleData.rank > 3)
            {
                Rankingtxt.text = m_PhpPaihangbangSingleData.rank.ToString();
            }

            // The crown appears only together with the first-place badge.
            Crown.gameObject.SetActive(m_PhpPaihangbangSingleData.rank == 1);
        }

        private void IconBut_onClick(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<PaihangbangManager>.Instance.GoToPaiHangBangUserInfoPanel(m_PhpPaihangbangSingleData);
        }
    }
}
