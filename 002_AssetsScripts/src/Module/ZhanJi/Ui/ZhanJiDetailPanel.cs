/*
 * Detail panel listing every round of one record. On start it subscribes to the manager's
 * RefreshZhanJiDetail event, and each event reloads the scroll view from ZhanJiDetailManager's
 * record list and rewrites the title with the time span and round count. Closing removes the panel
 * and clears the manager's data, and OnRemove drops the event subscription.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Common.Ui.Tool;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.ZhanJi.Mananger;
using foundation;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Assets.Scripts.Module.Common.Ui.Tween.TweenPanel;

namespace Assets.Scripts.Module.ZhanJi.Ui
{
    public class ZhanJiDetailPanel : NBasePanel
    {
        public GameObject BtnX;

        public BaseScrollView ZhanJiDetailView;


        public Text titleLabel;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += this.OnBtnX;

            AlwaySingle<ZhanJiDetailManager>.Instance.addEventListener("RefreshZhanJiDetail", OnRefreshZhanJiDetail, 0);
        }



        protected override void OnInit()
        {
            // Plays the entry tween in the UpInDown direction when the panel initializes.
            BaseNDoTween.StartPositionAnimaton(StartPositionEnum.UpInDown, null);
        }


        protected override void OnRemove()
        {
            AlwaySingle<ZhanJiDetailManager>.Instance.removeEventListener("RefreshZhanJiDetail", OnRefreshZhanJiDetail);
        }


        private void OnBtnFuZhi(GameObject obj)
        {

        }





        private void OnRefreshZhanJiDetail(EventX obj)
        {

            List<MSG_GP_GetDetailRecordSheetRes> getDetailRecordSheetResList=AlwaySingle<ZhanJiDetailManager>.Instance.getDetailRecordSheetResList;
            // objectsDataArr gets its own ArrayList copy of the list before RefreshPrefabs builds
            // the rows from the same list.
            ZhanJiDetailView.objectsDataArr = new System.Collections.ArrayList(getDetailRecordSheetResList);
            ZhanJiDetailView.RefreshPrefabs<MSG_GP_GetDetailRecordSheetRes>(getDetailRecordSheetResList, false);

            setTitileTime(getDetailRecordSheetResList);

        }


        /// <summary>
        /// Treats the first entry as the start and the last as the end of the span, so the list
        /// must hold at least one record.
        /// </summary>
        private void setTitileTime(List<MSG_GP_GetDetailRecordSheetRes> getDetailRecordSheetResList)
        {
            int count = getDetailRecordSheetResList.Count;
            string startTime = getDetailRecordSheetResList[0].i64PlayTime.ToString();
            string endTime = getDetailRecordSheetResList[count-1].i64PlayTime.ToString();
            DateTime timeStart = TimeStampTool.GetDateTime(startTime);
            DateTime timeEnd = TimeStampTool.GetDateTime(endTime);

            startTime = timeStart.ToString("MM月dd日HH:mm");
            endTime = timeEnd.ToString("MM月dd日HH:mm");
            // With five rounds the text reads like 03月01日14:05  -  03月01日16:20   5盘详细战绩.
            titleLabel.text = startTime+"  -  "+ endTime+"   "+count.ToString()+ "盘详细战绩";

        }




        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            base.RemoveStaticPanel(null, 0);
            // Clearing runs after RemoveStaticPanel, so the manager's list is emptied once the
            // panel is gone.
            AlwaySingle<ZhanJiDetailManager>.Instance.clearData();
        }
    }
}
