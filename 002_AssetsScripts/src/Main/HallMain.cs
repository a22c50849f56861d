/*
 * When its singleton initializes, sets up the hall: the network manager's socket type becomes
 * Lobby, the UI switches to the hall module, the background music loops, the YueRu list is
 * requested and the task, CzChat and activity managers are registered; reset stops the background
 * music.
 */
using Assets.Scripts.Core.Register;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoActivity.Manager;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger;
using Assets.Scripts.Module.Task.Manager;
using UnityEngine;

namespace Assets.Scripts.Main
{
    public class HallMain : AlwaySingle<HallMain>
    {
        #region 基类方法

        protected override bool MyDontDestroyOnLoad => false;

        protected override void Init()
        {
            // -1 is Unity's SleepTimeout.NeverSleep, so the screen stays on while the hall is
            // open.
            Screen.sleepTimeout = -1;
            AlwaySingle<NetWorkManager>.Instance.socketType = SocketType.Lobby;
            AlwaySingle<ModuleControl>.Instance.JumpModule(HallModuleType.EldatoHall);
            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.Bgm);
            AlwaySingle<YueRuMananger>.Instance.SendYueRuList();
            AlwaySingle<TaskManager>.Instance.Register();
            AlwaySingle<CzChatMananger>.Instance.Register();
            AlwaySingle<ActivityMananger>.Instance.Register();
            
        }

        protected override void OnReset()
        {
            AlwaySingle<AudioManager>.Instance.StopBgm();
        }

        #endregion
    }
}
