/*
 * Payloads for loader events. Loaders.LoaderProgress passes a progress payload to the OnProgress
 * handlers only while the load has not been cancelled.
 */
namespace Assets.Loader.Scripts.Logic
{
    /// <summary>
    /// 加载进度
    /// </summary>
    public class LoaderProgressArgs
    {
        public string Name;
        public string Url;
        public float BytesLoaded;
        public float BytesTotal;
    }

    /// <summary>
    /// 加载错误
    /// </summary>
    public class LoaderErrorArgs
    {
        public string Name;
        public string Url;
        public string Message;
    }
}
