/*
 * Keeps two rows of result cells in step with the round history delivered by LHDManger events. The
 * settlement event and the room-info event both feed a history array, which is cut to its last 20
 * entries for the win/lose row and its last 7 for the result row. Arrays shorter than that are
 * padded with -1, and each cell is told whether it holds a real entry. The button opens the
 * history record panel.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.NetWork.LHDAndHH.HH;
using foundation;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



namespace Assets.Scripts.Game.LongHuDou.UI.LHDHistroy
{
    public class HHHistroyScrollPanel : NBasePanel
    {
        public GameObject Result;
        public GameObject WinOrLose;
        public GameObject OpenHistroy_Btn;

        public List<HHResult> m_ResultDic;
        public List<HHWinOrLose> m_HHWinOrLoseDic;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(OpenHistroy_Btn).onClick += OnOpenHistroy_Btn;

            GameSingle<LHDManger>.Instance.addEventListener("RefreshZoushi", OnRefreshHHSettlement);
            GameSingle<LHDManger>.Instance.addEventListener("RefreshHistroyData", OnRefreshHistroyData);
        }

        protected override void OnInit()
        {
           
        }
        protected override void OnRemove()
        {
        }

        //结算刷新走势
        public void OnRefreshHHSettlement(EventX x)
        {
            // The settlement payload keeps its history inside calc_base, while the room-info
            // payload below holds it directly.
            var resData = (PBRedBlackResult)x.mData;
            if (resData != null)
            {
                SetWinOrLose(GetLastData(resData.calc_base.result_history, 20));
                SetResult(GetLastData(resData.calc_base.result_history, 7));
            }
        }

        //玩家进入刷新走势
        public void OnRefreshHistroyData(EventX x)
        {
            var resData = (Assets.Scripts.NetWork.LHDAndHH.LHD.PBBankerRoomInfo)x.mData;
            if (resData != null)
            {
                SetWinOrLose(GetLastData(resData.result_history, 20));
                SetResult(GetLastData(resData.result_history, 7));
            }
        }

        /// <summary>
        /// m_HHWinOrLoseDic needs at least as many cells as _data has entries (20 here), or the
        /// index goes out of range; padded -1 entries are flagged false.
        /// </summary>
        void SetWinOrLose(int[] _data)
        {
            for (int i = 0; i < _data.Length; i++)
            {
                m_HHWinOrLoseDic[i].SetData(_data[i], _data[i] != -1 ? true : false);
            }
        }


        /// <summary>
        /// m_ResultDic needs at least 7 cells for the arrays passed in here.
        /// </summary>
        void SetResult(int[] _data)
        {
            for (int i = 0; i < _data.Length; i++)
            {
                m_ResultDic[i].SetData(_data[i], false, _data[i] != -1 ? true : false);
            }
        }

        /// <summary>
        /// Takes the last _count entries. For example, 25 entries with _count 7 copies indices 18
        /// to 24, and 3 entries [a, b, c] with _count 7 gives [a, b, c, -1, -1, -1, -1]. An array
        /// of exactly _count entries goes to the else branch and is copied whole without padding.
        /// </summary>
        int[] GetLastData(int[] _data, int _count)
        {
            int[] _data2 = new int[_count];
            if (_data.Length > _count)
            {
                for (int i = 0; i < _count; i++)
                {
                    _data2[i] = _data[_data.Length - _count + i];
                }

            }
            else
            {
                for (int i = 0; i < _data.Length; i++)
                {
                    _data2[i] = _data[i];
                }
                for (int i = _data.Length; i < _count; i++)
                {
                    _data2[i] = -1;
                }
            }

            return _data2;
        }


        private void OnOpenHistroy_Btn(GameObject obj)
        {
            GameSingle<LHDManger>.Instance.OpenPanel(LHDType.HistroyRecord);
        }

    }

}
