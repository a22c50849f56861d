/*
 * Startup component. Start sets runtime options, keeps its GameObject across scene loads and
 * registers the framework managers with AppFacade; recvRemoteChannel accepts channel settings from
 * native code.
 */
using UnityEngine;
using LuaFramework;
using System;
using Newtonsoft.Json;
using UnityEngine.Networking;

namespace LuaFramework
{
    // 整个游戏的初始化，和配置  
    public class Main : MonoBehaviour
    {     
        AndroidJavaClass jc;  
        AndroidJavaObject jo;  
        void Awake()  
        {
             
        }  
        void Start()
        {
            //真机运行因性能问题建议关闭日志打印  
            Debug.unityLogger.logEnabled = false;
            // 该函数设置为永不休眠模式
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // 游戏帧率
            Application.targetFrameRate = 60;
            // 声明，游戏对象切换场景的时候不会被销毁
            DontDestroyOnLoad(gameObject); 
            GameDebug.Log("persistentDataPath:" + Application.persistentDataPath);
              
            //-----------------------LuaFramework---------------------------  
            AppFacade.Instance.AddManager<LuaManager>("LuaManager");
            // These string keys must match the ones the Manager base class passes to GetManager;
            // VersionManager is registered as "Version", and Manager.VersionManager looks it up by
            // that same key.
            AppFacade.Instance.AddManager<ResManager>("ResManager");
            AppFacade.Instance.AddManager<VersionManager>("Version");
            AppFacade.Instance.AddManager<HotfixManager>("HotfixManager");
            AppFacade.Instance.AddManager<PollingManager>("PollingManager");
            AppFacade.Instance.AddManager<ViewManager>("ViewManager"); 
        }
        /// <summary>
        /// 供原生调用
        /// 接受来自安卓的参数回调。渠道ID，推广ID，合作商ID
        /// </summary>
        public void recvRemoteChannel(string param)
        {
            // Expects "channel|promotion|partner", so "12|345|6" sets ChannelId 12, PromotionId
            // 345 and PartnerId 6. Fewer than three fields or a non-number throws before any value
            // is stored.
            string[] split = param.Split('|');
            int channelId = int.Parse(split[0]);
            int promotionId = int.Parse(split[1]);
            int partnerId = int.Parse(split[2]);
            Assets.Scripts.Manager.AppConfig.ChannelId = channelId;
            Assets.Scripts.Manager.AppConfig.PromotionId = promotionId;
            Assets.Scripts.Manager.AppConfig.PartnerId = partnerId;
        }
    }
}
