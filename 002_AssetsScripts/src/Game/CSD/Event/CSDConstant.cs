/*
 * Holds compile-time constants for the CSD game: timing values for reel scrolling and result
 * display, and resource paths for prefabs and audio clips under Game/CSD. Because they are const,
 * each value is copied into callers when they compile, so a change needs those callers rebuilt.
 */
using Assets.Scripts.Core.foundation;

namespace Assets.Scripts.Game.CSD.Event
{
    public class CSDConstant
    {
        /// <summary>
        /// Reel scroll duration and the shorter bounce duration that goes with it.
        /// </summary>
        public const float ScroolMoveTime = 2f;
        public const float ScroolBonce = 0.3f;
        public const float WaitForResultShow = 1.5f;
        /// <summary>
        /// At 6.0 this is one more than WinBigMoneyTime (5), so a wait of this length outlasts the
        /// big-win animation.
        /// </summary>
        public const float WaitForBigResultShow = 6.0f;

        /// <summary>
        /// 大赢动画时间
        /// </summary>
        public const float WinBigMoneyTime = 5f;
        /// <summary>
        /// Prefab paths are resource keys without file extensions.
        /// </summary>
        public const string WinMoney = "Game/CSD/Prefabs/CSDWinMoney";
        public const string WinBigMoney = "Game/CSD/Prefabs/CSDWinBigMoney";
        public const string IconAnimation = "Game/CSD/Prefabs/GameIcon";


        /// <summary>
        /// CSDGameMain instantiates this prefab under RootPanel at startup.
        /// </summary>
        public const string CSDGameRoot = "Game/CSD/Prefabs/CSDGameRoot";

        /// <summary>
        /// Audio clip paths, also keys without extensions.
        /// </summary>
        public const string GameStart = "Game/CSD/Audio/btn_start";
        public const string Laughing= "Game/CSD/Audio/csd_laughing";
        public const string Laughing2 = "Game/CSD/Audio/csd_laughing2";
        public const string Sml1 = "Game/CSD/Audio/sml_1";
        public const string Sml2 = "Game/CSD/Audio/sml_2";
        public const string Sml3 = "Game/CSD/Audio/sml_3";
        public const string Roll = "Game/CSD/Audio/roll";
        public const string Cloud = "Game/CSD/Audio/csd_clouds";
        public const string FreeGame = "Game/CSD/Audio/csd_ling";
        public const string ScrollEnd = "Game/CSD/Audio/csd_note";
        public const string LuoAudio = "Game/CSD/Audio/csd_gong";
        public const string WinBigMoneyStart = "Game/CSD/Audio/big_start";
        public const string WinBigMoneyEnd = "Game/CSD/Audio/big_end";
    }
}
