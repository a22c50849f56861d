/*
 * Wraps Unity's WWW to fetch a URL on a coroutine hosted by UpdateService.GetLoaderUnity. Results
 * are reported through the base Loaders events plus its own OnError. LoadAsync fetches any URL.
 * LoadHeadImage fetches a per-user image, reading a file under persistentDataPath/Images when it
 * already exists and otherwise saving the downloaded bytes there. Both paths end in ModelsError,
 * or in ModelsProgress followed by ModelsCompleted, and either ending clears IsLaoding. GetAsset
 * then exposes the finished WWW as bytes, texture, asset bundle or text.
 */
using System;
using System.Collections;
using System.IO;
using Assets.Loader.Scripts.Logic;
using UnityEngine;

namespace Assets.Scripts.Core.Loader.Scriptes.Logic
{
    /// <summary>
    /// WWW加载器
    /// </summary>
    public class LoaderWWW : Loaders
    {
        private WWW _www;

        /// <summary>
        /// 加载错误
        /// </summary>
        public event Action<LoaderErrorArgs> OnError;

        /// <summary>
        /// WWW对象
        /// </summary>
        public WWW Www
        {
            get { return _www; }
            private set { _www = value; }
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="url"></param>
        public override void LoadAsync(string url)
        {
            base.LoadAsync(url);
            Url = url;
            if (string.IsNullOrEmpty(Url))
            {
                ModelsError();
                return;
            }
            UpdateService.GetLoaderUnity.StartCoroutine(StartDownload(Url));
        }
		/// <summary>
		/// Unlike LoadAsync, this skips base.LoadAsync; LoadHeadImage sets IsCanelLoad and
		/// IsLaoding itself.
		/// </summary>
		public void LoadHeadAsync(string url, int userId) {
			Url = url;
			if (string.IsNullOrEmpty(Url)) {
				ModelsError();
				return;
			}
			UpdateService.GetLoaderUnity.StartCoroutine(LoadHeadImage(Url, userId));
		}

		/// <summary>
		/// The type match is exact. GetAsset&lt;Texture2D&gt;() returns the texture, and any type
		/// other than byte[], Texture2D or AssetBundle, such as string, gets the text. The result
		/// is object, so the caller casts it.
		/// </summary>
		public object GetAsset<T>() where T : class
        {
            Type type = typeof(T);
            Type type1 = typeof(Texture2D);
            Type type2 = typeof(byte[]);
            Type type3 = typeof(AssetBundle);
            if (_www == null || !string.IsNullOrEmpty(_www.error))
                throw new Exception("WWW数据错误，无法获取资源");
            if (type == type2)
                return _www.bytes;
            if (type == type1)
                return _www.texture;
            if (type == type3)
                return _www.assetBundle;
            return _www.text;
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _www = null;
            // Assigning null detaches every OnError subscriber at once.
            OnError = null;
        }

        /// <summary>
        /// 开始下载
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private IEnumerator StartDownload(string url)
        {
            IenumertorStart();
            ModelsProgress();
            _www = new WWW(url);
            yield return _www;
            // Dispose sets _www to null while the request is pending, and in that case the
            // coroutine ends here without raising any event.
            if (_www == null)
                yield break;
            // The text is logged before the error check, so it is logged for failed requests too.
            GameDebug.Log("StartDownload url: " + url + " \r\n " + _www.text);
            if (!string.IsNullOrEmpty(_www.error))
            {
                ModelsError();
            }
            else
            {
                // A second progress report after the wait carries the final byte counts before
                // completion fires.
                ModelsProgress();
                ModelsCompleted();
            }
        }

		public IEnumerator LoadHeadImage(string url, int userId) {
			var isCache = false;
			IsCanelLoad = false;
			IsLaoding = true;
			// The cache file name depends only on userId, so for example user 42 always maps to
			// Images/42.png, whatever the URL.
			isCache = Exits(url, userId);
			if(isCache) {
				url = "file:///" + Path(url, userId);
			}
			_www = new WWW(url);
			yield return _www;
			if (_www == null)
				yield break;
			if(!string.IsNullOrEmpty(_www.error)) {
				ModelsError();
			} else {
				// Only network downloads are written to the cache; a cache hit is not rewritten.
				if(!isCache) {
					Save(_www, userId);
				}
				ModelsProgress();
				ModelsCompleted();
			}
		}

        private string BasePath
        {
            get { return Application.persistentDataPath + "/Images/"; }
        }

        private string Path(string url, int userId)
        {
            return BasePath + userId + ".png";
        }

		/// <summary>
		/// 本地是否存在文件
		/// </summary>
		/// <returns>The exits.</returns>
		/// <param name="url">URL.</param>
		private bool Exits(string url, int userId) {
			return File.Exists(Path(url, userId));
		}

        /// <summary>
        /// Write failures are logged and swallowed, so a failed save still lets the load report
        /// completion.
        /// </summary>
        private void Save(WWW www, int userId)
        {
            try {
                if (!Directory.Exists(BasePath))
                {
                    Directory.CreateDirectory(BasePath);
                }
                File.WriteAllBytes(Path(www.url, userId), www.bytes);
            } catch (Exception ex) {
                Debug.Log(ex.GetBaseException());
            }
        }

        protected void ModelsProgress()
        {
            float bytesLoaded = 0;
            float bytesTotal = 1;
            if (_www != null && string.IsNullOrEmpty(_www.error))
            {
                bytesLoaded = _www.bytesDownloaded;
                // The total size is estimated as downloaded divided by progress, so 500 bytes at
                // progress 0.25 gives 2000. Zero progress yields 0 instead of dividing by zero,
                // and an errored or missing WWW leaves the defaults 0 and 1.
                bytesTotal = Math.Abs(_www.progress) <= 0 ? 0 : _www.bytesDownloaded/_www.progress;
            }
            var value = new LoaderProgressArgs { Name = Name, Url = Url, BytesLoaded = bytesLoaded, BytesTotal = bytesTotal };
            LoaderProgress(value);
        }

        protected void ModelsCompleted()
        {
            // Clearing IsLaoding is what lets PhpLoader.SendPhpUrl start another request on this
            // loader.
            IsLaoding = false;
            LoaderCompleted();
        }

        protected void ModelsError()
        {
            IsLaoding = false;
            // When no WWW exists yet, as with an empty URL, the message falls back to the fixed
            // text instead of the WWW error.
            var value = new LoaderErrorArgs { Name = Name, Url = Url, Message = _www != null ? _www.error : "Url为空" };
            if (OnError != null) 
            {
                OnError(value);
            }
        }
    }
}
