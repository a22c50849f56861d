/*
 * Registers the task panels with the UI manager, subscribes handlers for incoming task messages,
 * and sends task requests to the server. Each request is a packet holding a command code and, for
 * some requests, one value. Replies reach the handlers registered in Init for their message type.
 * A task list reply is stored in TaskList before TaskEvent.BackPBTaskList is dispatched. A PBLong
 * reply opens TaskGameShow and passes it the reply's value divided by 1000.
 */
using UnityEngine;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.Module.Task.Ui;
using Assets.Scripts.Module.Task.Event;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using System;
using foundation;

namespace Assets.Scripts.Module.Task.Manager
{
    public class TaskManager : AlwaySingle<TaskManager>
    {
        #region 集合数据
        /// <summary>
        /// Set by BackPBTaskList on each list reply, replacing the previous list as a whole.
        /// </summary>
        public PBTaskList TaskList;
        #endregion
        protected override void Init()
        {
            // Each panel type is registered with its resource path here; OpenTaskZhuLiPanel and
            // ShowTask later open two of these panels by type.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TaskZhuLiPanel>(typeof(TaskZhuLiPanel), "Common/Module/Task/TaskZhuLiPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TaskShow>(typeof(TaskShow), "Common/Module/Task/TaskShow");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TaskGameShow>(typeof(TaskGameShow), "Common/Module/Task/TaskGameShow");
            #region 添加监听
            // Each listener is bound to the message type in its generic argument, and every PBLong
            // message opens the reward panel through ShowTask.
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBTaskList>(BackPBTaskList);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<TaskPBLong>(BackTaskPBLong);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<TaskPBInt>(BackTaskPBInt);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<TaskPBString>(BackTaskPBString);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBTask>(BackPBTask);
            AlwaySingle<EventManager>.Instance.AddVoEventListener<PBLong>(ShowTask);
            #endregion

        }
        protected override void OnReset()
        {
            
        }
        /// <summary>
        /// 取得任务集合
        /// </summary>
        public  void SendTaskList()
        {
            // The list request carries no payload, only its command code.
            CPacket packet = new CPacket();
            packet.cmd = 421;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        /// <summary>
        /// 任务领取
        /// </summary>
        public void SendTaskLingQu(int id)
        {
            PBLong packet = new PBLong();
            // The task id goes in the packet's value field, next to the command code.
            packet.value =id;
            packet.cmd = 423;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        /// <summary>
        /// 任务分享
        /// </summary>
        public void SendTaskShare(string text)
        {
            PBString packet = new PBString();
            // The share text is sent as given; nothing here checks it for null or empty.
            packet.value =text;
            packet.cmd = 424;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        /// <summary>
        /// 任务分享记录请求
        /// </summary>
        public void SendGetShare()
        {
            CPacket packet = new CPacket();
            packet.cmd = 425;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(packet);
        }
        /// <summary>
        /// 返回获取
        /// </summary>
        /// <param name="obj"></param>
        void BackPBTaskList(EventX obj)
        {
            // The cast throws if the payload is not a PBTaskList, so this handler relies on being
            // registered only for that type.
            PBTaskList data = (PBTaskList)obj.mData;
            // Stored before the dispatch, so listeners of BackPBTaskList can read TaskList from
            // their handler.
            TaskList = data;
            //获取成功发送事件
            this.simpleDispatch(TaskEvent.BackPBTaskList);
        }



        void BackTaskPBLong(EventX obj) 
        {
            TaskPBLong data = (TaskPBLong)obj.mData;


        }
        void BackTaskPBInt(EventX obj)
        {
            TaskPBInt data = (TaskPBInt)obj.mData;

        }
        void BackTaskPBString(EventX obj) 
        {
            TaskPBString data = (TaskPBString)obj.mData;

        }

        void BackPBTask(EventX obj)
        {
            PBTask PBTask = (PBTask)obj.mData;

        }



        #region 做一个掉用接口测试
        public void OpenTaskZhuLiPanel() {
            // Opens the assist panel without passing it any data; the panel reads the friend code
            // from its own input field.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<TaskZhuLiPanel>(typeof(TaskZhuLiPanel));
        }
        #endregion

        #region 活动时间
        #region o场次赛时间获取
        public long GetCurrentTime()
        {
            DateTime nowTime = DateTime.Now;
            // Elapsed time is measured from this fixed point eight hours after the epoch, using
            // local DateTime.Now.
            DateTime dt = new DateTime(1970,1,1,8,0,0);
            TimeSpan ts = nowTime - dt;
            // Seconds are rounded to a whole number by Convert.ToInt32 before scaling to
            // milliseconds, so 1.6 s past the base gives 2000.
            return Convert.ToInt32(ts.TotalSeconds) * 1000L;
        }
        #endregion

        public void ShowTask(EventX obj)
        {
            PBLong data = (PBLong)obj.mData;
            // The value is converted to float and divided by 1000 before display, so a value of
            // 1500 reaches SetData as 1.5 and is shown as 1.50.
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<TaskGameShow>(typeof(TaskGameShow)).SetData((float)data.value/1000);
            
        }

        #endregion
    }
}
