/*
 * Singleton for the logo scene that holds the text LogoPanel displays and, one second after Init,
 * asks LoadManager to load the Login scene asynchronously.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Loading.Mananger;

namespace Assets.Scripts.Module.Logo.Manager
{
    public class LogoMananger : AlwaySingle<LogoMananger>
    {
        protected override bool MyDontDestroyOnLoad => false;
        public string LogoString = "本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以本游戏适合15岁以";

        protected override void Init()
        {
            // Invoke finds the method by its name string, so renaming LoadLogin would stop the
            // scene switch without any compile error.
            Invoke("LoadLogin", 1);

        }

        protected override void OnReset()
        {
            
        }

        private void LoadLogin()
        {
            ResourceManager.AddDebugTxt("切换登录场景");
            LoadManager.Instance.LoadAsyncScene(SceneType.Login, true);
        }

      
    }
}
