/*
 * Sets up the BlackJack game when its singleton initialises. It registers the four BlackJack panel
 * prefabs and the shared settings panel with the UI manager, then registers the BlackJack manager,
 * keeps the screen awake and starts the BlackJack music loop.
 */
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack
{
    public class BlackJackMain : GameSingle<BlackJackMain>
    {
        protected override void Init()
        {
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BlackJackPlayerPanel>(typeof(BlackJackPlayerPanel), "Game/BlackJack/Prefabs/BlackJackPlayerPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BlackJackDeskPanel>(typeof(BlackJackDeskPanel), "Game/BlackJack/Prefabs/BlackJackDeskPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BlackJackCardPanel>(typeof(BlackJackCardPanel), "Game/BlackJack/Prefabs/BlackJackCardPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BlackJackButtonPanel>(typeof(BlackJackButtonPanel), "Game/BlackJack/Prefabs/BlackJackButtonPanel", null);
            // The settings panel type comes from the LongHuDou namespace and uses the common lobby
            // prefab path.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel>(typeof(Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel", null);

            GameSingle<BlackJackManager>.Instance.Register();

            // -1 is Unity's never-sleep value, so the display stays on while the game runs.
            Screen.sleepTimeout = -1;
            AlwaySingle<Assets.Scripts.Manager.Audio.AudioManager>.Instance.PlayMusicLoop(Assets.Scripts.Manager.Audio.AudioEnum.BlackJack);
        }

        protected override void OnReset()
        {
        }
    }
}
