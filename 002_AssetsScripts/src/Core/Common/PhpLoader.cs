/*
 * Starts an HTTP request through a LoaderWWW as soon as it is constructed. The returned text is
 * deserialized into T with Newtonsoft.Json, and the caller's completion callback runs afterwards.
 * With detection on, a waiting indicator with a timeout callback runs alongside the request. The
 * trimmed raw text is kept so callers can read it again as a string or as another type via
 * LitJson. On failure, the optional callbacks and the pop flag decide whether an error action
 * runs, a message appears or the top NuiManager view is popped.
 */
using System;
using Assets.Loader.Scripts.Logic;
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Tool;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Core.Common
{
	/// <summary>
	/// 封包器
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class PhpLoader<T>
	{
        private T _phpLoaderData;

		private string _myPhpUrl;

		private readonly LoaderWWW _phpLoaderWww;

		private readonly bool _timeoutDetection;

		private readonly bool _pop;

		private bool _isLater;

        private readonly Action _completed;

        private readonly Action _jsonErrror;

        private readonly Action _loaderError;

        private string _lastPhpValue;

        public T PhpLoaderData
        {
            get { return _phpLoaderData; }
            private set { _phpLoaderData = value; }
        }

        public string MyPhpUrl
        {
			get { return _myPhpUrl ; }
	        set
	        {
		        _myPhpUrl = value;
	        }
        }

        public PhpLoader(string url, Action completed, bool detection = false, bool pop = false, Action errorAction = null, Action loaderErrorAction = null)
        {
            _phpLoaderWww = new LoaderWWW();
			MyPhpUrl = url;
            _completed = completed;
            _timeoutDetection = detection;
            _pop = pop;
            _jsonErrror = errorAction;
            _loaderError = loaderErrorAction;
            _isLater = false;
            // Every field is assigned before this call, because SendPhpUrl and its handlers read
            // the flags and callbacks.
            SendPhpUrl();
		}

        /// <summary>
        /// 发送
        /// </summary>
		public void SendPhpUrl()
        {
            // A call made while a load is still in flight is ignored rather than starting a second
            // request.
            if (_phpLoaderWww.IsLaoding)
            {
				return;
            }
			Debug.Log("[note] PhpUrl 連結送出: " + MyPhpUrl);
			_phpLoaderWww.LoadAsync(MyPhpUrl);
            _phpLoaderWww.OnCompleted += PhpLoaderWwwOnOnCompleted;
            _phpLoaderWww.OnError += PhpLoaderWwwOnOnError;
            if (_timeoutDetection)
            {
				// This lambda is the timed-out path, as its log line and message show. It sets
				// _isLater so that a load error arriving afterwards is dropped by
				// PhpLoaderWwwOnOnError.
				UGUITool.ShowTimeWaiting(202, 5f, () => {
                    _isLater = true;
                    if (_loaderError != null)
                    {
                        _loaderError();
                    }
					Debug.Log("[error][note] PhpUrl 連結逾時: " + MyPhpUrl);
					UGUITool.ShowSingleMessage("获取数据超时，操作失败");

					UGUITool.StopWaiting();
					if (_pop)
					{
						AlwaySingle<NuiManager>.Instance.Pop();
					}

				});
			}
        }

        /// <summary>
        /// 得到数据
        /// </summary>
        /// <typeparam name="TMyT"></typeparam>
        /// <returns></returns>
        public TMyT GetJosnMyT<TMyT>()
        {
			// Parses the stored raw text, so it only has data once the completion handler has run.
			return LitJson.JsonMapper.ToObject<TMyT>(_lastPhpValue);
        }

	    public string GetJson()
	    {
		    return _lastPhpValue;
	    }

        /// <summary>
        /// 完成
        /// </summary>
        private void PhpLoaderWwwOnOnCompleted()
        {
            _phpLoaderWww.OnCompleted -= PhpLoaderWwwOnOnCompleted;
            // The raw text is trimmed by HelpUtils.TrimZWNBSP before it is stored. Both the typed
            // data and the GetJson/GetJosnMyT getters therefore see the trimmed text.
            _lastPhpValue = HelpUtils.TrimZWNBSP(_phpLoaderWww.Www.text);

	        try {
			    Debug.Log("[note] PhpUrl 連結 下載完成: " + MyPhpUrl + ", Data: " + _lastPhpValue);
		        PhpLoaderData = JsonConvert.DeserializeObject<T>(_lastPhpValue);
	        }
	        catch (Exception) {
		        UGUITool.StopWaiting();
				if (_jsonErrror != null)
                {
                    _jsonErrror();
                }
		        else {
			        AlwaySingle<NuiManager>.Instance.Pop();
					Debug.Log("[note] PhpUrl 連結 加載失敗: " + MyPhpUrl + ", Data: " + _lastPhpValue);
					UGUITool.ShowSingleMessage("加载失败");
		        }
		        // Returning here keeps _completed from running when PhpLoaderData could not be
		        // built.
		        return;
	        }
	        
	        // StopWaiting is only needed when SendPhpUrl showed the indicator.
	        if (_timeoutDetection)
	        {
		        UGUITool.StopWaiting();
	        }

            if (_completed != null)
            {
                _completed();
            }
        }

        /// <summary>
        /// 错误
        /// </summary>
        private void PhpLoaderWwwOnOnError(LoaderErrorArgs loaderErrorArgs)
        {
            _phpLoaderWww.OnError -= PhpLoaderWwwOnOnError;
            // Once the timeout has already reported the failure, this returns early so the loader
            // error action does not run a second time.
            if (_isLater)
            {
                return;
            }
            if (_timeoutDetection)
            {
				UGUITool.StopWaiting();
            }
            if (_loaderError != null)
            {
                _loaderError();
            }
            if (_pop)
            {
				GameDebug.LogError("[note] PhpUrl 連結 失敗: " + MyPhpUrl + ", Msg: " + loaderErrorArgs.Message);
				// The pop happens inside the message's callback rather than immediately.
				UGUITool.ShowSingleMessage("访问服务器地址失败",
					() => {
						AlwaySingle<NuiManager>.Instance.Pop();
					});
            }
        }
    }
}
