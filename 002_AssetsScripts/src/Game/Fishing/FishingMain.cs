/*
 * Sets up the fishing game scene when its object wakes. It registers the input, game, fish and
 * root managers and a module controller, then registers six panel prefabs by resource path and
 * opens the player and totals panels. It then starts room-specific background music and finally
 * calls ReConectRoom on the game manager. Start then keeps the device screen from sleeping.
 */
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.Game.Fishing.Manager;
using Assets.Scripts.Game.Fishing.Player;
using Assets.Scripts.Game.Fishing.Player.UI;
using Assets.Scripts.Game.Fishing.Ui;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoPersonInfo.Ui;
using UnityEngine;

namespace Assets.Scripts.Game.Fishing
{
    public class FishingMain : MonoBehaviour
    {
        void Awake()
        {
            GameSingle<InputManager>.Instance.Register();
            GameSingle<FishGameManager>.Instance.Register();
            GameSingle<FishMananger>.Instance.Register();
            AlwaySingle<ModuleControl>.Instance.Register();
            GameSingle<FishRootManager>.Instance.Register();

            // Pairs each panel type with its prefab path. Later AddStaticPanel calls, such as the
            // two below and ChangeGunPanel opening VipPanel, name panels only by type. The setting
            // and VIP prefabs come from the shared lobby folder.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ChangeGunPanel>(typeof(ChangeGunPanel),"Game/Fishing/Prefab/UI/ChangeGunPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<PlayerPanel>(typeof(PlayerPanel), "Game/Fishing/Prefab/UI/PlayerPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<GameTotalPanel>(typeof(GameTotalPanel), "Game/Fishing/Prefab/UI/GameTotalPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<FishTypePanel>(typeof(FishTypePanel), "Game/Fishing/Prefab/UI/FishTypePanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<VipPanel>(typeof(VipPanel), "Common/Lobby/Prefab/VipPanel");

            // Opened right after registration, so PlayerPanel and GameTotalPanel are on screen
            // from the start of the scene.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<PlayerPanel>(typeof(PlayerPanel));
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<GameTotalPanel>(typeof(GameTotalPanel));

            
            // Room types 51 to 54 each pick one looping track; for example, 53 plays FishGameBgm3.
            // Any other type starts no music here.
            int room = AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.roomType;
            switch (room)
            {
                case 51:
                    AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.FishGameBgm1);
                    break;
                case 52:
                    AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.FishGameBgm2);
                    break;
                case 53:
                    AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.FishGameBgm3);
                    break;
                case 54:
                    AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.FishGameBgm4);
                    break;
                default:
                    break;
            }

            // Called last, once every manager and panel above has been registered.
            GameSingle<FishGameManager>.Instance.ReConectRoom();
        }

        
        void Start()
        {
            // NeverSleep stops the device from dimming or locking the screen while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

    }
}
