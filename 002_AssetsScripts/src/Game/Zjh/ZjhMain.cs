/*
 * When this component starts, it registers the module control, then the game, game logic and audio
 * managers, and stops the screen from sleeping.
 */
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Zjh.Mananger;
using UnityEngine;

namespace Assets.Scripts.Game.Zjh
{
    public class ZjhMain : MonoBehaviour
    {
        void Start()
        {
            AlwaySingle<ModuleControl>.Instance.Register();
            GameSingle<GameMananger>.Instance.Register();
            GameSingle<GameLogicMananger>.Instance.Register();
            GameSingle<ZjhAudioMananger>.Instance.Register();

            // The setting is global and stays in force after this component is gone.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }


    }
}
