/*
 * Relays device battery and Wi-Fi readings to subscribers through two events. On Android, Init
 * takes the current activity from UnityPlayer; Init then starts a coroutine that calls the
 * activity's GetBatteryLevel once a second and raises UpdateBatteryEvent with the returned string.
 * For Wi-Fi, GetWIFI invokes GetWIFILevel every three seconds without reading a result, and the
 * public UpdateWIFI raises UpdateWIFIEvent with a level passed to it.
 */
using System;
using System.Collections;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using UnityEngine;

namespace Assets.Scripts.Module.PhoneState
{
    public class PhoneStateManager : GameSingle<PhoneStateManager>
    {
        public delegate void UpdateBatteryHandler(string battery);

        public event UpdateBatteryHandler UpdateBatteryEvent;

        public delegate void UpdateWIFIHandler(string sign);

        public event UpdateWIFIHandler UpdateWIFIEvent;

        /// <summary>
        /// Both Java handles stay null off Android; only Init assigns them.
        /// </summary>
        private AndroidJavaClass jc;

        private AndroidJavaObject jo;

        protected override void Init()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // 先获取声明的 Activity UnityPlayer 文件
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                // 用此文件内部的静态对象 currentActivity 拿到上下文对象
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            StartCoroutine(GetBattery());
        }

        protected override void OnReset()
        {

        }

        private IEnumerator GetBattery()
        {
            while (true)
            {
                try
                {
                    GameDebug.Log("PhoneStateManager::GetBattery");
                    UpdateBattery(jo.Call<string>("GetBatteryLevel"));
                }
                catch (Exception e)
                {
                }
                yield return new WaitForSeconds(1);
            }
        }

        public void UpdateBattery(string level)
        {
            // The null check avoids invoking the event when nothing has subscribed.
            if (UpdateBatteryEvent != null)
            {
                UpdateBatteryEvent(level);
            }
        }

        private IEnumerator GetWIFI()
        {
            while (true)
            {
                jo.Call("GetWIFILevel");
                yield return new WaitForSeconds(3);
            }
        }

        public void UpdateWIFI(string level)
        {
            if (UpdateWIFIEvent != null)
            {
                UpdateWIFIEvent(level);
            }
        }
    }
}
