/*
 * Each frame, pressing Escape (the Android back button) outside the scene named Game opens a
 * confirmation dialog whose confirm action quits the application.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using XLua;

namespace Assets.Scripts.Manager.Control.Manager
{
    [Hotfix]
    public class InputManager : AlwaySingle<InputManager>
    {
        /// <summary>
        /// 是否显示日志信息
        /// </summary>
        public bool IsLogMsg = false;

        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        protected override void Update()
        {
            base.Update();
            // Application.loadedLevelName is the active scene's name; inside Game, Escape does
            // nothing here.
            if (Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName != "Game")
            {
                UGUITool.ShowDoubleMessage("是否退出游戏？", () => { Application.Quit(); });
            }
        }
    }

}
