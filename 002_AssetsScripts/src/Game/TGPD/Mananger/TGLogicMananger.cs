/*
 * Registers this game's panels with NuiManager, then acts as a relay between game logic and the
 * views. Most methods do no work of their own and forward their data under a named event through
 * simpleDispatch, for listeners to handle. The others open a registered panel through
 * AddStaticPanel, which depends on Init having registered that type. A few public fields hold
 * state across rounds: IsGuaJi controls whether RestJieSuYiLun fires, and SetZiDongHuiHeNumber
 * stores MaxHuiHeNumber.
 */
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.View;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
using UnityEngine;

namespace Assets.Scripts.Game.TGPD.Mananger
{
    public class TGLogicMananger : GameSingle<TGLogicMananger>
    {


        /// <summary>
        /// Holds 25 ascending values, from 500 up to 3000000.
        /// </summary>
        public int[] MoneyCostTable = new[] { 500, 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 20000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 500000, 1000000, 1500000, 2000000 ,3000000};
        public int NowTouZhuBeiLv = 1;

        /// <summary>
        /// Written only by SetZiDongHuiHeNumber in this class.
        /// </summary>
        public int MaxHuiHeNumber = 0;
        /// <summary>
        /// While true, RestJieSuYiLun dispatches nothing.
        /// </summary>
        public bool IsGuaJi = false;

        private int _testIndex = 0;



        /// <summary>
        /// Each panel type is tied to its prefab path here, and the AddStaticPanel calls below
        /// depend on that. LHDSettingPanel is registered with the shared lobby SettingPanel prefab
        /// rather than a TGPD one.
        /// </summary>
        protected override void Init()
        {
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TGPanel>(typeof(TGPanel), "Game/TGPD/Prefabs/Game/TGPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TGHuiHePanel>(typeof(TGHuiHePanel), "Game/TGPD/Prefabs/Game/TGHuiHePanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TGExitPanel>(typeof(TGExitPanel), "Game/TGPD/Prefabs/Game/TGExitPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TGRulePanel>(typeof(TGRulePanel), "Game/TGPD/Prefabs/Game/TGRulePanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TGEndTxPanel>(typeof(TGEndTxPanel), "Game/TGPD/Prefabs/Game/TGEndTxPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TgSetPanel>(typeof(TgSetPanel), "Game/TGPD/Prefabs/Game/TgSetPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TGFreePanel>(typeof(TGFreePanel), "Game/TGPD/Prefabs/Game/TGFreePanel");
        }

        protected override void OnReset()
        {
            
        }

        protected override void Update()
        {
            base.Update();
        }


        public void SetBackStart()
        {
            // The BackStart event goes out first, and the start sound is played after it.
            simpleDispatch("BackStart");
            GameSingle<TGAudioMananger>.Instance.TgAudio(TgAudioEnum.Start);
        }


        //设置下次停下的坐标
        public void SetNextTgNumber(int step)
        {
            // The step is split into a line and a position on that line, with 15 positions per
            // line. For example, step 37 gives Now 37 % 15 = 7 and Type TopLine + 37 / 15 =
            // TopLine + 2. This relies on the TgNumberType values following TopLine in order.
            SetNextTgNumberData data = new SetNextTgNumberData
            {
                Max = 15,
                Now = step % 15,
                Type = TgNumberType.TopLine + step / 15
            };
            simpleDispatch("SetNextTgNumber", data);
        }
        public void SetNextTgNumberWall(int step)
        {
            // Uses the same step-to-line mapping as SetNextTgNumber, but raises the
            // SetNextTgNumberWall event instead.
            SetNextTgNumberData data = new SetNextTgNumberData
            {
                Max = 15,
                Now = step % 15,
                Type = TgNumberType.TopLine + step / 15
            };
            simpleDispatch("SetNextTgNumberWall", data);
        }

        public void SetLeftYingText(SetLeftYingText data)
        {
            simpleDispatch("SetLeftYingText", data);
        }

        public void RestJieSuYiLun()
        {
            if (IsGuaJi == false)
            {
                simpleDispatch("RestJieSuYiLun");
            }
        }

        public void SetZiDongHuiHeNumber(int number)
        {
            // The field is stored before dispatching, so it already holds the new count when
            // listeners run.
            MaxHuiHeNumber = number;
            simpleDispatch("SetZiDongHuiHeNumber", number);
        }

        public void SetTgUpJiFen(float jf)
        {
            simpleDispatch("SetTgUpJiFen", jf);
        }

        public void SetCf(TgSetLanmelinFu cf)
        {
            simpleDispatch("SetLanmelinFu", cf);
        }
        public void SetYingQuCf(TgSetLanmelinFu cf)
        {
            simpleDispatch("SetYingQuLanmelinFu", cf);
        }

        public void SetFreeGameNumber(int number)
        {
            simpleDispatch("SetFreeGameNumber", number);
        }

        public void SetFreeGameLostNumber(int number)
        {
            simpleDispatch("SetFreeGameLostNumber", number);
        }

        public void SetTgEndTxPanel(float jf)
        {
            // AddStaticPanel returns the panel instance, and the score is passed to it so it can
            // animate the number.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<TGEndTxPanel>(typeof(TGEndTxPanel)).SetNumberAnim(jf);
        }


        public void SetRuleOpen()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<TGRulePanel>(typeof(TGRulePanel));
        }

        public void SetSettingOpen()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<TgSetPanel>(typeof(TgSetPanel));
        }

        public void SetExitGameOpen()
        {
            // The exit request goes out only if the player confirms the two-button dialog.
            // Declining does nothing.
            UGUITool.ShowDoubleMessage("退出房间后当前游戏进度将被清除，确定退出吗？", () => {
                AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            });
        }

        public void SetFreePanel(int number,Action completed)
        {
            // Hands the completion callback to the free panel along with the number, leaving the
            // panel to decide when to invoke it.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<TGFreePanel>(typeof(TGFreePanel)).SetTextNumber(number, completed);
        }
    }
}
