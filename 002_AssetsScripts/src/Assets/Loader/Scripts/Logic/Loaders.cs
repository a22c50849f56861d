using System;

namespace Assets.Loader.Scripts.Logic
{
    /// <summary>
    /// Base of the loaders: the url, the loading and cancel flags, and the progress and completion
    /// events. A cancelled load raises neither event.
    /// </summary>
    public class Loaders
    {
        public string Url { get; set; }

        public string Name { get; set; }

        public bool IsLaoding { get; set; }

        public bool IsCanelLoad { get; set; }

        public event Action<LoaderProgressArgs> OnProgress;

        public event Action OnCompleted;

        /// <summary>
        /// 加载
        /// </summary>
        public virtual void LoadAsync(string url)
        {
            Url = url;
            IsCanelLoad = false;
        }

        /// <summary>
        /// 取消, 之后不再派发进度和完成
        /// </summary>
        public void Cancel()
        {
            IsCanelLoad = true;
            IsLaoding = false;
        }

        /// <summary>
        /// 释放
        /// </summary>
        public virtual void Dispose()
        {
            IsLaoding = false;
            OnProgress = null;
            OnCompleted = null;
        }

        /// <summary>
        /// 协程开始加载
        /// </summary>
        protected void IenumertorStart()
        {
            IsCanelLoad = false;
            IsLaoding = true;
        }

        protected void LoaderProgress(LoaderProgressArgs args)
        {
            if (!IsCanelLoad && OnProgress != null)
                OnProgress(args);
        }

        protected void LoaderCompleted()
        {
            if (!IsCanelLoad && OnCompleted != null)
                OnCompleted();
        }
    }
}
