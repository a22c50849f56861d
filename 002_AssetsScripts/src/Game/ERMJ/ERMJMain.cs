/*
 * Sets up a mahjong game scene when its object wakes. It registers the UI panels and the game
 * manager, starts loading card sprites, animations and audio in a coroutine, and shows the desk,
 * game and player panels. Only after every pool has loaded does the client report readiness to the
 * server.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ
{
    public class ERMJMain : MonoBehaviour
    {
        void Awake()
        {
            // Each panel type is tied to its prefab path before the AddStaticPanel calls below use
            // it.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<DeskPanel>(typeof(DeskPanel), "Game/ERMJ/Prefab/UI/DeskPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<PlayerPanel>(typeof(PlayerPanel), "Game/ERMJ/Prefab/UI/PlayerPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<GamePanel>(typeof(GamePanel), "Game/ERMJ/Prefab/UI/GamePanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ResultPanel>(typeof(ResultPanel), "Game/ERMJ/Prefab/UI/ResultPanel", null);

            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel", null);

            GameSingle<GameManager>.Instance.Register();

            // StartCoroutine runs only up to the first yield, so the static panels are added
            // before the pools finish loading.
            StartCoroutine(PreloadResource());

            AlwaySingle<NuiManager>.Instance.AddStaticPanel<DeskPanel>(typeof(DeskPanel), 0, 0, 0, null);
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<GamePanel>(typeof(GamePanel), 0, 0, 0, null);
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<PlayerPanel>(typeof(PlayerPanel), 0, 0, 0, null);
        }
        IEnumerator PreloadResource()
        {
            // Each yield waits for one pool's Init to complete before the next one starts.
            yield return CardSpritePool.Instance.Init();
            yield return AnimPool.Instance.Init();
            yield return AudioPool.Instance.Init();
            MJConst.InitHuType();
            // The server is told the client is ready only after all three pools and the hu types
            // are set up.
            GameSingle<GameManager>.Instance.ClientReadyToServer();
        }
        private void OnDestroy()
        {
        }
        void Start()
        {
            // NeverSleep stops the device screen from dimming or sleeping while the scene runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }
}
