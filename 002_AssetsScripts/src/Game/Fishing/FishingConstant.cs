/*
 * Holds the fishing game's tuning numbers and the resource paths for its prefabs and audio clips.
 * Other classes read these constants: MoneyPanel serves as a pool key, Light and LightStar feed
 * the lightning effect, and LightAudio and GetGoldAudio are used as sound names.
 */
namespace Assets.Scripts.Game.Fishing
{
    using UnityEngine;

    public class FishingConstant
    {
        public const float FishGetGoldTextSpeed = 1f;
        public const float BulletMoveSpeed = 150f;
        public const float InputSpaceTime = 0.15f;
        /// <summary>
        /// Folder prefixes end in a slash so that a name can be appended to them. Fire is
        /// BulletRootPath plus "Fire".
        /// </summary>
        public const string BulletRootPath = "Game/Fishing/Prefab/Bullet/";
        public const string Fire = "Game/Fishing/Prefab/Bullet/Fire";
        public const string FishRootPath = "Game/Fishing/Prefab/Fish/";
        public const string FishRouteRootPath = "Game/Fishing/Prefab/FishRoute/";
        public const string FishNetRootPath = "Game/Fishing/Prefab/FishNet/";

        /// <summary>
        /// This path is written out in full rather than built from FishNetRootPath, so changing
        /// that prefix does not move it.
        /// </summary>
        public const string FishGetGoldText = "Game/Fishing/Prefab/FishNet/FishGetGoldText";

        public const string BigFishGetGoldEffect = "Game/Fishing/Prefab/Money/BigFishGetGoldEffect";
        public const string PlayerGetGoldEffect = "Game/Fishing/Prefab/Money/PlayerGetGoldEffect";

        public const string BomTx = "Game/Fishing/Prefab/Tx/BomTx";
        /// <summary>
        /// Light is the stretched bar and LightStar the spark that CreateTwoPointGameObject spawns
        /// for each lightning segment.
        /// </summary>
        public const string Light = "Game/Fishing/Prefab/Tx/Light";
        public const string LightStar = "Game/Fishing/Prefab/Tx/LightStar";
        public const string FishCircleEffect = "Game/Fishing/Prefab/Tx/FishCircleEffect";
        public const string BossComingEffect = "Game/Fishing/Prefab/Tx/BossComingEffect";
        public const string BossComingNotice = "Game/Fishing/Prefab/Tx/BossComingNotice";
        public const string FishExplosive = "Game/Fishing/Prefab/Tx/FishExplosive";

        public const string BulletCostEffect = "Game/Fishing/Prefab/UI/BulletCostEffect";
        public const string FirstInArrow = "Game/Fishing/Prefab/UI/FirstInArrow";
        /// <summary>
        /// GameToolMananger.CreateUiMoneyList uses this path as the key for taking a MoneyListPanel
        /// from GamePoolManager.
        /// </summary>
        public const string MoneyPanel = "Game/Fishing/Prefab/UI/MoneyPanel";
        public const string FishDeathUI = "Game/Fishing/Prefab/UI/FishDeathUI";
        public const string FishYuChaoPanel = "Game/Fishing/Prefab/UI/FishYuChaoPanel";

        /// <summary>
        /// Audio paths carry no file extension. AudioManager.PlayAloneSound receives them as names,
        /// as LightAudio and GetGoldAudio show.
        /// </summary>
        public const string GameStartAudio = "Game/Fishing/Audio/gamestart";
        public const string FishDeathAudio = "Game/Fishing/Audio/fishdead";

        public const string FireAudio = "Game/Fishing/Audio/fire";

        public const string GetGoldAudio = "Game/Fishing/Audio/getgold";
        public const string LightAudio = "Game/Fishing/Audio/lightaudio";

        public const string FishDeathVoice = "Game/Fishing/Audio/fishdeathaudio";

        public const string FishDeathCircleAudio = "Game/Fishing/Audio/fishdeathcircle";
        public const string BigFishGetGoldAudio = "Game/Fishing/Audio/bigfishgetgold";
        public const string PlayerBulletCostAudio = "Game/Fishing/Audio/bulletscost";
        public const string BossComingAudio = "Game/Fishing/Audio/bosscoming";
        public const string FishAttackedAudio = "Game/Fishing/Audio/fishattacked";
    }
}
