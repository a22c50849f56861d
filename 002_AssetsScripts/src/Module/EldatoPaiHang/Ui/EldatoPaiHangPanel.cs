/*
 * Shows a commission ranking with Today and Yesterday tabs in one scroll view. OnInit requests the
 * ranking over HTTP, and the callback fills commissionRankList, sorts both lists by rank and then
 * shows the today list. The tab buttons read that shared field and repaint the scroll view through
 * RefreshBankList. Until the response arrives the field is null, so tab clicks do nothing. The
 * RefreshRankList listener added in OnStart is removed again in OnRemove.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Tools;
using foundation;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoPaiHang.Ui
{
    public class EldatoPaiHangPanel : NBasePanel
    {
        public GameObject BtnToday;
        public GameObject BtnYesterday;
        public BaseScrollView RightScrollView;
        public PaiHangRightItem PaiHangMe;
        public GameObject BtnX;

        protected override void OnStart()
        {
            AlwaySingle<EldatoPaiHangMananger>.Instance.addEventListener("RefreshRankList", this.OnRefreshRankList, 0);
            UGUIEventTriggerListener.Get(this.BtnToday).onClick += this.OnBtnToday;
            UGUIEventTriggerListener.Get(this.BtnYesterday).onClick += this.OnBtnYesterday;
            UGUIEventTriggerListener.Get(this.BtnX).onClick += this.OnBtnX;
        }
        protected override void OnInit()
        {
            BaseNDoTween.StartScaleAnimaton(null, false);
            // The callback's order matters: the sort has to run before OnBtnToday so the first
            // view is already ordered.
            AlwaySingle<HttpManager>.Instance.GetCommissionRank((msg) => 
            {
                GameDebug.Log("GetCommissionRank " + msg);
                // Each response replaces the earlier list. If the text deserializes to null,
                // SortRank and both tab handlers skip their work.
                commissionRankList = Newtonsoft.Json.JsonConvert.DeserializeObject<CommissionRankList>(msg);
                SortRank(); 
                
                HelpUtils.HttpErrorTip(msg, null);

                // Passing null is harmless because the tab handler never reads its sender.
                OnBtnToday(null);

            }, null);
        }
        protected override void OnRemove()
        {
            AlwaySingle<EldatoPaiHangMananger>.Instance.removeEventListener("RefreshRankList", this.OnRefreshRankList);
        }
        CommissionRankList commissionRankList;
        void SortRank()
        {
            // Either list may be missing from the response, so each one is checked on its own.
            if (commissionRankList == null) return;
            if (commissionRankList.yesterdayCommission != null)
                commissionRankList.yesterdayCommission.Sort(this.SortFunc);
            if (commissionRankList.todayCommission != null)
                commissionRankList.todayCommission.Sort(this.SortFunc);
        }
        int SortFunc(PBRank a, PBRank b)
        {
            // Sorts ascending by rank, for example ranks 3, 1, 2 become 1, 2, 3.
            return a.rank.CompareTo(b.rank);
        }
        public GameObject WuRenDengBang;
        void RefreshBankList(List<PBRank> ranks)
        {            
            // The empty-state object shows for both a null and an empty list. An empty list still
            // goes through the refresh below and clears the old rows.
            WuRenDengBang.SetActive(ranks == null || ranks.Count == 0);
            if (ranks != null)
            {
                // Moves the grid back to its origin so a newly chosen list does not open at the
                // old scroll offset.
                RightScrollView.MyGrid.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                // The tab handlers turn inertia off before calling here, and it is turned back on
                // only after the reset. A null list leaves it off.
                RightScrollView.GetComponent<ScrollRect>().inertia = true;
                RightScrollView.objectsDataArr = new ArrayList(ranks);
                RightScrollView.RefreshPrefabs<PBRank>(ranks, false);
            }
        }
        void OnRefreshRankList(EventX obj)
        {
            
        }

        IEnumerator Test()
        {            
            yield return new WaitForSeconds(1);
            RightScrollView.GetComponent<ScrollRect>().vertical = true;

        }
        private void OnBtnX(GameObject obj)
        {
            // Closing only removes the panel, and the event listener is released in OnRemove.
            RemoveStaticPanel(null, 0);
        }
        private void OnBtnToday(GameObject obj)
        {
            RightScrollView.GetComponent<ScrollRect>().inertia = false;
            if (commissionRankList != null)
                RefreshBankList(commissionRankList.todayCommission);
        }
        private void OnBtnYesterday(GameObject obj)
        {
            RightScrollView.GetComponent<ScrollRect>().inertia = false;
            if (commissionRankList != null)            
                RefreshBankList(commissionRankList.yesterdayCommission);            
        }
        private void OnBtnTimer(GameObject obj)
        {
            RightScrollView.GetComponent<ScrollRect>().inertia = false;
        }
    }
}
