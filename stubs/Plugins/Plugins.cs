// Stand-ins for the Unity plug-ins the game names, which need a device or a host app that is not here:
// OpenInstall (install attribution: no install data), NativeGallery (a device gallery: saves into the
// persistent data folder), UniWebView and Vuplex WebView (native web views: they keep the URL they were
// asked to load and raise nothing), the UFPS vp_Timer (runs callbacks on the engine's frame loop) and
// QRCoder's Unity renderer (paints QRCoder's module matrix into a Texture2D).
using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace io.openinstall.unity
{
    public class OpenInstallData
    {
        public string channelCode;
        public string bindData;
    }
    /// <summary>Install attribution needs the OpenInstall service: here no install or wake-up data ever arrives.</summary>
    public class OpenInstall : MonoBehaviour
    {
        public void Init() { }
        public void RegisterWakeupHandler(Action<OpenInstallData> wakeupFinish) { }
        public void GetInstall(int seconds, Action<OpenInstallData> installFinish) { installFinish?.Invoke(null); }
    }
}

public static class NativeGallery
{
    public enum Permission { Denied, Granted, ShouldAsk }
    public delegate void MediaSaveCallback(bool success, string path);
    /// <summary>No device gallery: the image goes to a folder under persistentDataPath.</summary>
    public static Permission SaveImageToGallery(Texture2D image, string album, string filename, MediaSaveCallback callback = null)
    {
        var dir = Path.Combine(Application.persistentDataPath, "Gallery", album ?? "");
        Directory.CreateDirectory(dir);
        var path = Path.Combine(dir, filename);
        File.WriteAllBytes(path, image.EncodeToPNG());
        callback?.Invoke(true, path);
        return Permission.Granted;
    }
}

public struct UniWebViewMessage
{
}
public class UniWebViewNativeResultPayload { public string resultCode = "0"; public string data = ""; }
public class UniWebViewEmbeddedToolbar
{
    public void SetButtonTextColor(Color c) { }
    public void SetGoBackButtonText(string t) { }
    public void SetGoForwardButtonText(string t) { }
    public void SetTitleTextColor(Color c) { }
    public void SetBackgroundColor(Color c) { }
    public void SetDoneButtonText(string t) { }
    public void SetTitleText(string t) { }
}
/// <summary>A native web view needs a device: this one keeps the URL and frame it is given and raises no page events.</summary>
public class UniWebView : MonoBehaviour
{
    public delegate void PageStartedDelegate(UniWebView webView, string url);
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool ShouldCloseDelegate(UniWebView webView);
    public delegate void OrientationChangedDelegate(UniWebView webView, ScreenOrientation orientation);
    public event PageStartedDelegate OnPageStarted;
    public event PageFinishedDelegate OnPageFinished;
    public event MessageReceivedDelegate OnMessageReceived;
    public event ShouldCloseDelegate OnShouldClose;
    public event OrientationChangedDelegate OnOrientationChanged;
    public Rect Frame { get; set; }
    public string Url { get; private set; }
    public bool Visible { get; private set; }
    public UniWebViewEmbeddedToolbar EmbeddedToolbar { get; } = new UniWebViewEmbeddedToolbar();
    public void Load(string url, bool skipEncoding = false, string readAccessURL = null) { Url = url; Debug.Log("UniWebView.Load " + url); }
    public bool Show(bool fade = false, int edge = 0, float duration = 0.4f, Action completionHandler = null) { Visible = true; completionHandler?.Invoke(); return true; }
    public bool Hide(bool fade = false, int edge = 0, float duration = 0.4f, Action completionHandler = null) { Visible = false; completionHandler?.Invoke(); return true; }
    public void Stop() { }
    public void CleanCache() { }
    public void EvaluateJavaScript(string jsString, Action<UniWebViewNativeResultPayload> completionHandler = null) { completionHandler?.Invoke(new UniWebViewNativeResultPayload()); }
}

namespace Vuplex.WebView
{
    public class EventArgs<T> : EventArgs { public readonly T Value; public EventArgs(T value) { Value = value; } }
    public class LoadFailedEventArgs : EventArgs { public readonly string Url; public LoadFailedEventArgs(string url) { Url = url; } }
    public interface IWebView
    {
        bool IsInitialized { get; }
        string Url { get; }
        event EventHandler<LoadFailedEventArgs> LoadFailed;
        event EventHandler<EventArgs<string>> MessageEmitted;
        void LoadUrl(string url);
        Task WaitForNextPageLoadToFinish();
        void SetDefaultBackgroundEnabled(bool enabled);
    }
    /// <summary>A web view that keeps the URL it is asked to load; no page is rendered, so no page load ever finishes.</summary>
    public class StandInWebView : IWebView
    {
        public bool IsInitialized { get { return true; } }
        public string Url { get; private set; }
        public event EventHandler<LoadFailedEventArgs> LoadFailed;
        public event EventHandler<EventArgs<string>> MessageEmitted;
        public void LoadUrl(string url) { Url = url; Debug.Log("WebView.LoadUrl " + url); }
        public Task WaitForNextPageLoadToFinish() { return new TaskCompletionSource<bool>().Task; }
        public void SetDefaultBackgroundEnabled(bool enabled) { }
    }
    public class AndroidWebView : StandInWebView { public void SetFullscreenEnabled(bool enabled) { } }
    public class CanvasWebViewPrefab : MonoBehaviour
    {
        readonly StandInWebView _view = new StandInWebView();
        public IWebView WebView { get { return _view; } }
        public bool Visible { get; set; } = true;
        public event EventHandler Initialized;
        public Task WaitUntilInitialized() { return Task.FromResult(true); }
    }
}

/// <summary>The UFPS timer: runs a callback after a delay, on the engine's frame loop.</summary>
public class vp_Timer
{
    public delegate void Callback();
    public class Handle
    {
        internal bool Cancelled;
        public bool Active { get; internal set; }
    }
    class Runner : MonoBehaviour { }
    static Runner _runner;
    public static void In(float delayInSeconds, Callback callback, Handle timerHandle = null)
    {
        if (_runner == null)
        {
            var go = new GameObject("vp_Timer");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<Runner>();
        }
        var h = timerHandle ?? new Handle();
        h.Active = true; h.Cancelled = false;
        _runner.StartCoroutine(Wait(delayInSeconds, callback, h));
    }
    static System.Collections.IEnumerator Wait(float delay, Callback callback, Handle h)
    {
        yield return new WaitForSeconds(delay);
        if (h.Cancelled) yield break;
        h.Active = false;
        callback();
    }
}

namespace QRCoder
{
    /// <summary>QRCoder's Unity renderer: paints the QR module matrix into a Texture2D.</summary>
    public class UnityQRCode : AbstractQRCode
    {
        public UnityQRCode(QRCodeData data) : base(data) { }
        public Texture2D GetGraphic(int pixelsPerModule) { return GetGraphic(pixelsPerModule, Color.black, Color.white); }
        public Texture2D GetGraphic(int pixelsPerModule, Color darkColor, Color lightColor)
        {
            var m = QrCodeData.ModuleMatrix;
            int size = m.Count * pixelsPerModule;
            var tex = new Texture2D(size, size);
            for (int y = 0; y < size; y++)
                for (int x = 0; x < size; x++)
                    tex.SetPixel(x, size - 1 - y, m[y / pixelsPerModule][x / pixelsPerModule] ? darkColor : lightColor);
            tex.Apply();
            return tex;
        }
    }
}
