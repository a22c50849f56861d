/*
 * Manages the ranking board. SendRankData builds the rank-list URL from AppConfig.WebUrl and
 * starts a PhpLoader kept in m_PhpPaihangbangDataList. On success it dispatches RefreshList; on a
 * parse or download failure it shows a message that is given the caller's action.
 * CreatePaiHangBangItem and SetMyRank read that loader's data, so they belong after the refresh
 * event. The other methods jump to the ranking module or open a user info panel for one entry.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Paihangbang.Event;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.UserInfo.Ui;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Paihangbang.Manager
{
    public class PaihangbangManager : AlwaySingle<PaihangbangManager>
    {
        //排行榜数据
        public PhpLoader<PhpPaihangbangDataList> m_PhpPaihangbangDataList;

        protected override void Init()
        {
            
        }

        protected override void OnReset()
        {
            
        }

        public void GoToPaiHangBang()
        {
            ModuleControl hallModuleControl = ModuleControl.Instance;
            //跳转排行榜
            hallModuleControl.JumpModule(HallModuleType.PaiHangBang);
            
        }

        public void GoToPaiHangBangUserInfoPanel(PhpPaihangbangSingleData _data)
        {
            // Opens the shared user info panel for a single ranking entry, marked with isGame
            // before the entry is passed in.
            UserInfoPanel _panel = NuiManager.Instance.AddStaticPanel<UserInfoPanel>(typeof(UserInfoPanel));
            _panel.isGame = true;
            _panel.InitSingle(_data);
        }

        public void SendRankData( Action _Action )
        {
            string _url = AppConfig.WebUrl + "/api/rank/rank_list";
            PhpUrl _phpUrl = new PhpUrl(_url);
            
            _url = _phpUrl.GetPhpUrl();
            // Each call replaces the stored loader, so later reads see the data of the newest
            // request.
            m_PhpPaihangbangDataList = new PhpLoader<PhpPaihangbangDataList>(_url,
                () => {
                    simpleDispatch(PaihangbangEvent.RefreshList);
                }, true, false, () => {
                    UGUITool.ShowSingleMessage("解析错误", _Action);
                }, () => {
                    UGUITool.ShowSingleMessage("下载错误", _Action);
                });
        }

        /// <summary>
        /// Copies the array into a list, sorts it by coin in descending order, then writes 1-based
        /// ranks into the entries themselves, overwriting any rank they carried.
        /// </summary>
        private List<PhpPaihangbangSingleData> PaihangbangSingleSort(PhpPaihangbangSingleData[] _array)
        {
            List<PhpPaihangbangSingleData> _list = new List<PhpPaihangbangSingleData>();

            foreach (PhpPaihangbangSingleData _data in _array)
            {
                _list.Add(_data);
            }

            // coin is parsed as a long, so a non-numeric string throws FormatException; for
            // example, coins "100", "300" and "200" sort to 300, 200, 100 and get ranks 1, 2 and
            // 3.
            _list.Sort((x, y) => long.Parse(x.coin) >= long.Parse(y.coin) ? x.coin != y.coin ? -1 : 0 : 1);

            for (int i = 0; i < _list.Count; i++)
            {
                PhpPaihangbangSingleData _data = _list[i];
                _data.rank = i+1;
            }
            
            return _list;
        }

        public void CreatePaiHangBangItem(PaiHangBangType _PaiHangBangType , BaseScrollView _BaseScrollView )
        {
            List<PhpPaihangbangSingleData> _array = null;
            // Any type other than Wealth or Profit leaves _array null, and that null is passed to
            // the scroll view.
            switch (_PaiHangBangType)
            {
                case PaiHangBangType.Wealth:
                    _array = PaihangbangSingleSort(m_PhpPaihangbangDataList.PhpLoaderData.data.wealth);
                    break;
                case PaiHangBangType.Profit:
                    _array = PaihangbangSingleSort(m_PhpPaihangbangDataList.PhpLoaderData.data.profit);
                    break;
            }

            _BaseScrollView.RefreshPrefabs<PhpPaihangbangSingleData>(_array, false);
        }

        public void SetMyRank(Text _txt, PaiHangBangType _PaiHangBangType)
        {
            // -1 marks "not ranked" and stays when the type matches neither case or the server
            // sends -1; a rank_wealth of 5 instead shows "我的排行：5".
            int _rank = -1;
            switch (_PaiHangBangType)
            {
                case PaiHangBangType.Wealth:
                    _rank = m_PhpPaihangbangDataList.PhpLoaderData.data.rank_wealth;
                    break;
                case PaiHangBangType.Profit:
                    _rank = m_PhpPaihangbangDataList.PhpLoaderData.data.rank_profit;
                    break;
            }

            if (_rank == -1)
            {
                _txt.text = "我的排行：未上榜";
            }
            else
            {
                _txt.text = "我的排行："+ _rank;
            }
        }
    }
}
