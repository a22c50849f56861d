/*
 * Owns the single xLua environment for the app. InitStart runs the Lua entry module through it,
 * then registers the C# session managers and sends the device request, while Update ticks the
 * environment every frame. Lua modules are read through a custom loader that pulls text assets
 * from hot-update bundles.
 */
using UnityEngine;
using System.Text;
using XLua;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core.Register;
using Assets.Scripts.Module.Login.Mananger;

namespace LuaFramework {
    public class LuaManager : Manager {
        /// <summary>
        /// Static, so every LuaManager instance and every GetLuaEnv caller share one environment.
        /// </summary>
        public static XLua.LuaEnv luaenv;
        public void InitStart() {
            GameDebug.Log("[note] 從 LuaManager 這裡調用 Lua");

            // GetLuaEnv creates the environment and attaches the loader on first use, so
            // require('main') resolves through CustomLoaderMethod.
            GetLuaEnv().DoString("require('main')");

            AlwaySingle<ModuleControl>.Instance.Register();
            AlwaySingle<LoginManager>.Instance.Register();
            // The launcher goes to the hall without the Login scene, so the session managers LoginMain registers are made here too.
            AlwaySingle<Assets.Scripts.Manager.Control.Manager.InputManager>.Instance.Register();
            AlwaySingle<Assets.Scripts.Module.Common.Manager.HallBigHornManager>.Instance.Register();

            AlwaySingle<LoginManager>.Instance.CCSDKSequest(Assets.Scripts.Manager.AppConfig.device);
        }

        /// <summary>
        /// 建立並取得 lua 环境變數
        /// </summary>
        public static XLua.LuaEnv GetLuaEnv()
        {
            if (luaenv == null)
            {
                GameDebug.Log("[note] 建立一個 LuaEnv 實例，熱更都是這個類");
                luaenv = new LuaEnv(); 
                XLua.LuaEnv.CustomLoader loader = CustomLoaderMethod;
                luaenv.AddLoader(loader);
            }
            return luaenv;
        }
         
        void Update()
        {
            if (luaenv != null)
            {
                luaenv.Tick();
            }
        }
        #region 自定义load方法支持lua  ---自定义加载器

        static byte[] CustomLoaderMethod(ref string fileName)
        {

            GameDebug.Log("[note] 开始加载 Lua 腳本："+ fileName);

            TextAsset _text = ResourceManager.LoadABHotFixTextAsset(fileName);
            if (_text == null)
            {    
                Debug.LogError("[error][note] 开始加载 Lua 腳本失敗："+ fileName);

                // Returning null tells xLua this loader found nothing for the name.
                return null;
            }

            // The asset text is re-encoded as UTF-8 bytes, the form the loader returns to xLua.
            return System.Text.Encoding.UTF8.GetBytes(_text.text);
        }

         
        #endregion
    }

}
