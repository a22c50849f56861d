// Stand-in for the Unity engine's Android bridge (a device stand-in): the classes construct without throwing
// and do nothing but answer the battery level, the device id and the clipboard; other calls return the default.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        /// <summary>The device's own answers: battery level, device id, clipboard; any other call does nothing.</summary>
        object Answer(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "GetBatteryLevel": return ((int)(SystemInfo.batteryLevel * 100)).ToString();
                case "GetDeviceId": return SystemInfo.deviceUniqueIdentifier;
                case "Clipboard": if (args.Length > 0) GUIUtility.systemCopyBuffer = args[0] as string; return null;
            }
            return null;
        }
        public void Call(string methodName, params object[] args) { Answer(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { var r = Answer(methodName, args); return r is T t ? t : default(T); }
        public void CallStatic(string methodName, params object[] args) { Answer(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { var r = Answer(methodName, args); return r is T t ? t : default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        /// <summary>On a device the current activity is never null.</summary>
        public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T); }
        public void SetStatic<T>(string fieldName, T val) { }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
    public static class Handheld
    {
        public static void Vibrate() { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }
    public static class GUIUtility
    {
        public static string systemCopyBuffer = "";
    }
}
