// Stand-in for the Unity engine's WWW and UnityWebRequest: real HTTP requests (HttpWebRequest on a worker
// thread), polled by coroutines. Textures, clips and bundles from a download are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine.StandIn;

namespace UnityEngine.StandIn
{
    /// <summary>One HTTP exchange run on a worker thread.</summary>
    public sealed class HttpJob
    {
        public volatile bool Done;
        public string Error;
        public long Status;
        public byte[] Body = new byte[0];
        public Dictionary<string, string> Headers = new Dictionary<string, string>();
        /// <summary>
        /// Progress jumps from 0 to 1 when the job ends, unlike Unity, which reports fractional
        /// download progress.
        /// </summary>
        public float Progress { get { return Done ? 1f : 0f; } }

        public static HttpJob Start(string url, string method, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
        {
            var job = new HttpJob();
            ThreadPool.QueueUserWorkItem(_ => job.Run(url, method, body, headers, timeoutSeconds));
            return job;
        }

        void Run(string url, string method, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || (!url.Contains("://") && File.Exists(url)))
                {
                    var path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
                    if (File.Exists(path)) { Body = File.ReadAllBytes(path); Status = 200; }
                    else Error = "Cannot open file " + path;
                    return;
                }
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = method;
                req.Proxy = null;
                // A timeout of 0 becomes 100 seconds here, whereas in Unity a UnityWebRequest
                // timeout of 0 means no timeout.
                req.Timeout = timeoutSeconds > 0 ? timeoutSeconds * 1000 : 100000;
                req.ReadWriteTimeout = req.Timeout;
                if (headers != null)
                    foreach (var kv in headers)
                    {
                        if (string.Equals(kv.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) req.ContentType = kv.Value;
                        else if (string.Equals(kv.Key, "User-Agent", StringComparison.OrdinalIgnoreCase)) req.UserAgent = kv.Value;
                        else req.Headers[kv.Key] = kv.Value;
                    }
                if (body != null && method != "GET")
                {
                    if (req.ContentType == null) req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = body.Length;
                    using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);
                }
                HttpWebResponse resp;
                try { resp = (HttpWebResponse)req.GetResponse(); }
                catch (WebException we) when (we.Response is HttpWebResponse)
                {
                    resp = (HttpWebResponse)we.Response;
                    Error = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.StatusDescription;
                }
                using (resp)
                using (var ms = new MemoryStream())
                {
                    Status = (long)resp.StatusCode;
                    foreach (string k in resp.Headers.Keys) Headers[k.ToUpperInvariant()] = resp.Headers[k];
                    resp.GetResponseStream().CopyTo(ms);
                    Body = ms.ToArray();
                }
            }
            catch (Exception e) { Error = e is WebException we2 && we2.Status == WebExceptionStatus.Timeout ? "Request timeout" : e.Message; }
            finally { Done = true; }
        }
    }
}

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var kv in _fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly HttpJob _job;
        readonly string _url;
        Texture2D _texture;
        AssetBundle _bundle;
        public WWW(string url) { _url = url; _job = HttpJob.Start(url, "GET", null, null, 0); }
        public WWW(string url, WWWForm form) { _url = url; _job = HttpJob.Start(url, "POST", form.data, form.headers, 0); }
        public WWW(string url, byte[] postData) { _url = url; _job = HttpJob.Start(url, postData == null ? "GET" : "POST", postData, null, 0); }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) { _url = url; _job = HttpJob.Start(url, postData == null ? "GET" : "POST", postData, headers, 0); }
        public override bool keepWaiting { get { return !_job.Done; } }
        public bool isDone { get { return _job.Done; } }
        public string url { get { return _url; } }
        public float progress { get { return _job.Progress; } }
        public int bytesDownloaded { get { return _job.Done ? _job.Body.Length : 0; } }
        public string error { get { return _job.Done ? _job.Error : null; } }
        public byte[] bytes { get { return _job.Done ? _job.Body : new byte[0]; } }
        public string text { get { return _job.Done ? Encoding.UTF8.GetString(_job.Body) : ""; } }
        public Texture2D texture { get { if (_texture == null) { _texture = new Texture2D(2, 2); _texture.LoadImage(bytes); } return _texture; } }
        /// <summary>
        /// The bundle is loaded with the URL as a file path, not from the downloaded bytes as
        /// Unity's WWW does.
        /// </summary>
        public AssetBundle assetBundle { get { return _bundle ?? (_bundle = AssetBundle.LoadFromFile(_url)); } }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal HttpJob Job;
        public virtual byte[] data { get { return Job != null && Job.Done ? Job.Body : null; } }
        public virtual string text { get { var d = data; return d == null ? null : Encoding.UTF8.GetString(d); } }
        public void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string _path;
        public DownloadHandlerFile(string path) { _path = path; }
        internal void Save() { if (Job.Body != null && Job.Error == null) { Directory.CreateDirectory(Path.GetDirectoryName(_path)); File.WriteAllBytes(_path, Job.Body); } }
    }
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly string _url;
        /// <summary>
        /// The crc is ignored, unlike Unity, which checks the bundle against it when it is not
        /// zero.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { _url = url; }
    }
    public class UploadHandler : IDisposable { internal byte[] Data; public byte[] data { get { return Data; } } public void Dispose() { } }
    public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { Data = data; } }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        /// <summary>
        /// There is no SetRequestHeader in this stub, so this dictionary stays empty and no custom
        /// headers are sent, unlike Unity.
        /// </summary>
        readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
        HttpJob _job;
        public string url;
        public string method = "GET";
        public int timeout;
        public DownloadHandler downloadHandler;
        public UploadHandler uploadHandler;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler dh, UploadHandler uh) { this.url = url; this.method = method; downloadHandler = dh; uploadHandler = uh; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (downloadHandler == null) downloadHandler = new DownloadHandlerBuffer();
            _job = HttpJob.Start(url, method, uploadHandler?.Data, _headers, timeout);
            downloadHandler.Job = _job;
            var op = new UnityWebRequestAsyncOperation { webRequest = this, allowSceneActivation = true };
            op.ProgressSource = () => _job.Done ? 0.95f : 0f;
            op.Activate = () => (downloadHandler as DownloadHandlerFile)?.Save();
            Host.Operations.Add(op);
            return op;
        }
        public string error { get { return _job != null && _job.Done ? _job.Error : null; } }
        public Result result
        {
            get
            {
                if (_job == null || !_job.Done) return Result.InProgress;
                if (_job.Status >= 400) return Result.ProtocolError;
                if (_job.Error != null) return Result.ConnectionError;
                return Result.Success;
            }
        }
        public void Dispose() { }
    }
}
