/*
 * One row of the detailed record list for a single round. RefreshChildData keeps the
 * MSG_GP_GetDetailRecordSheetRes and writes the round time and up to four player slots; the two
 * buttons later read that stored record. The play button asks ZhanJiDetailManager for playback
 * data by the record's log file name, and the share button sends the record's sheet ID to the same
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Loader.Scripts.UI;
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.ZhanJi.Ui;
using Assets.Scripts.Module.ZhanJi.Mananger;
using Assets.Scripts.Module.Tool;

namespace Assets.Scripts.Module.ZhanJi.Ui
{
    public class ZhanJiDetailItem : Assets.Scripts.Module.Common.Ui.BaseScrollView.ViewItem
    {


        public MSG_GP_GetDetailRecordSheetRes _GetDetailRecordSheetRes;

        public GridLayoutGroup PlayPanel;

        public playInfoSet[] playerS;



        public Text timeLabel;

        public GameObject PlayButton;
        public GameObject DetailButton;




        public override void OnReceived(bool isMine)
        {
            
        }



        protected override void OnStart()
        {
            // Both handlers use the record saved by RefreshChildData, so they act on whatever
            // record this row was last given.
            UGUIEventTriggerListener.Get(PlayButton).onClick += this.PlayButtonOnclick;
            UGUIEventTriggerListener.Get(DetailButton).onClick += this.PlayDetailButton;
        }

        /// <summary>
        /// 播放
        /// </summary>
        private void PlayButtonOnclick(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<ZhanJiDetailManager>.Instance.GetPlaybackData(_GetDetailRecordSheetRes.LogFileNM);
        }

        /// <summary>
        /// 分享
        /// </summary>
        private void PlayDetailButton(GameObject obj)
        {
            AlwaySingle<ZhanJiDetailManager>.Instance.SendShare(_GetDetailRecordSheetRes.uSheetID);
        }



        protected override void OnInit()
        {

        }


        protected override void OnRemove()
        {

        }


        protected override void RefreshChildData(object data)
        {
            _GetDetailRecordSheetRes = (MSG_GP_GetDetailRecordSheetRes)data;

            setTime(_GetDetailRecordSheetRes.i64PlayTime); 

            PlayPanel.gameObject.SetActive(false);
            // Walks exactly four seats, so playerS and the record's iUserID, szNickName and iScore
            // arrays each need at least four entries. A user ID of 0 marks an empty seat and hides
            // its slot.
            for (int i = 0; i < 4; i++)
            {
                if (_GetDetailRecordSheetRes.iUserID[i] == 0)
                {
                    playerS[i].gameObject.SetActive(false);
                }
                else
                {
                    playerS[i].gameObject.SetActive(true);
                    playerS[i].usertName = _GetDetailRecordSheetRes.szNickName[i];
                    playerS[i].userScore = _GetDetailRecordSheetRes.iScore[i].ToString();
                    playerS[i].imgURlID = _GetDetailRecordSheetRes.iUserID[i];
                }
            }
            // Re-enabling the grid makes Unity's layout group rebuild, so only the slots left
            // active are arranged.
            PlayPanel.gameObject.SetActive(true);

        }



        /// <summary>
        /// 设置时间
        /// </summary>
        /// <param name="timeStamp"></param>
        private void setTime(long timeStamp)
        {
            DateTime ZhanJiTime=TimeStampTool.GetDateTime(timeStamp.ToString());
            // Puts month-day on the first line and the time on the second; a stamp for 3 March
            // 14:05:09 shows as 03-03 then 14:05:09.
            string time = ZhanJiTime.ToString("MM-dd\nHH:mm:ss");
            timeLabel.text = time;
        }
    }
}
