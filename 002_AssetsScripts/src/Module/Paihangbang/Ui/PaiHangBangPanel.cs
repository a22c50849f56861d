/*
 * Leaderboard panel with two tabs, wealth and profit. On init it plays an entry tween and then
 * asks PaihangbangManager for rank data. The manager's "RefreshList" event, subscribed in OnStart
 * and removed in OnRemove, fills both scroll views and selects the wealth tab. Tab buttons switch
 * which scroll view and tab icon are visible and have the manager write the player's rank for that
 * list into MyRank. The recharge button jumps to the recharge screen, and the close button removes
 * the panel.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Common.Ui.Tween;
using Assets.Scripts.Module.Paihangbang.Manager;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Paihangbang.Ui
{
    public class PaiHangBangPanel : NBasePanel
    {
        public BaseScrollView WealthScrollView;
        public GameObject WealthListBut;
        public GameObject WealthListIcon;
        public BaseScrollView ProfitScrollView;
        public GameObject ProfitListBut;
        public GameObject ProfitListIcon;
        

        public Text MyRank;
        public GameObject RapidBut;
        public GameObject Btn_X;

        protected override void OnStart()
        {
            // The listener is registered on a singleton that outlives the panel, so OnRemove must
            // remove it or the manager would keep calling into a removed panel.
            AlwaySingle<PaihangbangManager>.Instance.addEventListener("RefreshList", RefreshInterface);
            UGUIEventTriggerListener.Get(WealthListBut).onClick += WealthList_onClick;
            UGUIEventTriggerListener.Get(ProfitListBut).onClick += ProfitListBut_onClick;
            UGUIEventTriggerListener.Get(RapidBut).onClick += RapidBut_onClick;
            UGUIEventTriggerListener.Get(Btn_X).onClick += Btn_X_onClick;
        }

        protected override void OnInit()
        {
            // Rank data is requested only after the entry animation completes; the callback handed
            // to SendRankData closes the panel.
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown,()=>
            {
                AlwaySingle<PaihangbangManager>.Instance.SendRankData(() =>
                {
                    Close();
                });
            });
        }

        protected override void OnRemove()
        {
            AlwaySingle<PaihangbangManager>.Instance.removeEventListener("RefreshList", RefreshInterface);
        }

        private void RefreshInterface(EventX obj)
        {
            // Both lists are built at once, so switching tabs later only toggles visibility.
            AlwaySingle<PaihangbangManager>.Instance.CreatePaiHangBangItem(PaiHangBangType.Wealth, WealthScrollView);
            AlwaySingle<PaihangbangManager>.Instance.CreatePaiHangBangItem(PaiHangBangType.Profit, ProfitScrollView);
            // Every refresh selects the wealth tab, whichever tab was open before.
            SetShowPanel(PaiHangBangType.Wealth);
        }

        private void WealthList_onClick(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            SetShowPanel(PaiHangBangType.Wealth);
            AlwaySingle<PaihangbangManager>.Instance.SetMyRank(MyRank, PaiHangBangType.Wealth);
        }

        private void ProfitListBut_onClick(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            SetShowPanel(PaiHangBangType.Profit);
            // The profit rank is written only here, because SetShowPanel updates MyRank for the
            // wealth list alone.
            AlwaySingle<PaihangbangManager>.Instance.SetMyRank(MyRank, PaiHangBangType.Profit);
        }

        private void RapidBut_onClick(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<CurrencyManager>.Instance.JumpInRecharge();
        }

        private void SetShowPanel(PaiHangBangType _PaiHangBangType)
        {
            // Only the wealth case updates MyRank, so the refresh path shows the wealth rank by
            // default.
            if (_PaiHangBangType== PaiHangBangType.Wealth)
            {
                AlwaySingle<PaihangbangManager>.Instance.SetMyRank(MyRank, PaiHangBangType.Wealth);
            }
            // Each list shares one condition with its tab icon, so for Wealth or Profit exactly
            // one list-and-icon pair is active.
            WealthScrollView.transform.gameObject.SetActive(_PaiHangBangType==PaiHangBangType.Wealth);
            WealthListIcon.transform.gameObject.SetActive(_PaiHangBangType == PaiHangBangType.Wealth);
            ProfitScrollView.transform.gameObject.SetActive(_PaiHangBangType == PaiHangBangType.Profit);
            ProfitListIcon.transform.gameObject.SetActive(_PaiHangBangType == PaiHangBangType.Profit);
        }

        private void Btn_X_onClick(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            RemoveStaticPanel();
        }

        /// <summary>
        /// Public wrapper so callbacks such as the one in OnInit can remove the panel without
        /// playing a click sound.
        /// </summary>
        public void Close()
        {
            RemoveStaticPanel();
        }
    }
}
