/*
 * On initialization, switches the UI to the login flow's Logo module and keeps the screen awake;
 * reset does nothing.
 */
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Main
{
    public class LogoMain : AlwaySingle<LogoMain>
    {
        #region 基类方法

        protected override bool MyDontDestroyOnLoad => false;

        protected override void Init()
        {
            AlwaySingle<ModuleControl>.Instance.JumpModule(LoginModuleType.Logo);
            Screen.sleepTimeout = -1;
        }

        protected override void OnReset()
        {

        }

        #endregion
    }
}
