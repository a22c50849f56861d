/*
 * Acts as the entry point of the DZPK scene and holds the plain data classes that carry a hand's
 * result to DZPKGameController.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.DZPK.UI;
using Assets.Scripts.Game.LongHuDou.UI;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Game.DZPK.Manager
{
    public class DZPKGameMain : MonoBehaviour
    {
        void Start()
        {
            Init();
        }

        /// <summary>
        /// A sleepTimeout of -1 keeps the device screen from sleeping during play. All four panels
        /// are registered by prefab path before the two game panels are added as static panels. The
        /// game-info request is sent last, after the music starts.
        /// </summary>
        private void Init()
        {
            Screen.sleepTimeout = -1;
            AlwaySingle<NuiManager>.Instance.RegisterPanel<DZPKGameUiPanel>(typeof(DZPKGameUiPanel), "Game/DZPK/Prefabs/DZPKGameUiPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<DZPKPlayerPanel>(typeof(DZPKPlayerPanel), "Game/DZPK/Prefabs/DZPKPlayerPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<DZPKQuitGameByServer>(typeof(DZPKQuitGameByServer), "Game/DZPK/Prefabs/DZPKQuitGameByServer");
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<DZPKGameUiPanel>(typeof(DZPKGameUiPanel));
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<DZPKPlayerPanel>(typeof(DZPKPlayerPanel));
            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.DZPK);
            GameSingle<DZPKGameManager>.Instance.SendGameInfo();
        }
    }
    public class WinResultData
    {
        /// <summary>
        /// Indexed by seat number in StartResult.
        /// </summary>
        public DZPKPlayerItem[] PlayerItems;
        public List<WinResultItem> SeatAndGold;
    }
    public class WinResultItem
    {
        /// <summary>
        /// gold is the seat's total winnings. winpoolsgold holds one amount per pool, and a value
        /// above zero marks the seat as a winner of that pool.
        /// </summary>
        public long seat;
        public long gold;
        public long[] winpoolsgold;
    }
    public class ChipPoolsWinPlayers
    {
        /// <summary>
        /// Seats that won this pool, in SeatAndGold order.
        /// </summary>
        public List<long> seatsid = new List<long>();
    }
}
