/*
 * Sets up the BRNN game scene when its singleton initialises. It registers each UI panel type with
 * NuiManager under a prefab path, then registers the chip, UI and player managers and restarts the
 * UI manager. It keeps the screen awake and loads the shared chip config, which becomes the chip
 * panel's bet options.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.BRNN.UI;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Game.BRNN.Ui
{
    /// <summary>
    /// 百人牛牛游戏初始化
    /// </summary>
    public class BRNNMain : GameSingle<BRNNMain>
    {
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {

            //注册面板 
            AlwaySingle<NuiManager>.Instance.RegisterPanel<PlayerPanel>(typeof(PlayerPanel), "Game/BRNN/Prefabs/PlayerPanel");
            // Each call maps a panel type to the prefab loaded for it. The other-player, settings
            // and ChongZhi panels use shared prefabs under Common instead of Game/BRNN, and the
            // settings screen reuses the LHDSettingPanel type.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<CardPanel>(typeof(CardPanel), "Game/BRNN/Prefabs/CardPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<DeskPanel>(typeof(DeskPanel), "Game/BRNN/Prefabs/DeskPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BROtherPlayerPanel>(typeof(BROtherPlayerPanel), "Common/Lobby/Prefab/OtherPlayerPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ChipPanel>(typeof(ChipPanel), "Game/BRNN/Prefabs/ChipPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BRNNRulePanel>(typeof(BRNNRulePanel), "Game/BRNN/Prefabs/BRNNRulePanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BRNNRecordPanel>(typeof(BRNNRecordPanel), "Game/BRNN/Prefabs/BRNNRecordPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BRNNVictoryPanel>(typeof(BRNNVictoryPanel), "Game/BRNN/Prefabs/BRNNVictoryPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<BRNNWin_LosePanel>(typeof(BRNNWin_LosePanel), "Game/BRNN/Prefabs/BRNNWin_LosePanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TexiaoPanel>(typeof(TexiaoPanel), "Game/BRNN/Prefabs/TexiaoPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<ChongZhiPanel>(typeof(ChongZhiPanel), "Common/Module/ChongZhi/ChongZhiPanel");

            //注册管理器

            GameSingle<BRChipManger>.Instance.Register();
            // The three managers register only after every panel is registered. Restart runs
            // before the chip config step, which reaches the chip panel through GameUIManager.
            GameSingle<GameUIManager>.Instance.Register();
            GameSingle<BRPlayerManager>.Instance.Register();
            GameSingle<GameUIManager>.Instance.Restart();
            //屏幕永不休眠
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            //读取筹码
            TextAsset data = ResourceManager.LoadABTextAsset("Common/Chip/Config/Chip");

            // LitJson maps the config text to a ConfigJson array, which becomes the chip panel's
            // bet items. data.text is read with no null check, so a TextAsset must exist at that
            // path.
            GameSingle<GameUIManager>.Instance.chipPanel.SetBetsItem(JsonMapper.ToObject<ConfigJson[]>(data.text));


        }

        /// <summary>
        /// 重置
        /// </summary>
        protected override void OnReset()
        {
        }
    }
}
