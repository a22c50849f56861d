/*
 * Switches Unity scenes either directly or through an async load. The async path smooths progress
 * for display and holds activation until the smoothed value reaches 1. LoadAsyncScene maps a
 * SceneType to a scene name and sets IsLoading to block further requests; for Logo, Login and Hall
 * it first shows LoadCommonPanel. The coroutine only starts the operation. Update polls it each
 * frame and advances AsyncProgess; once that reaches 1, Update allows activation, frees unused
 * memory and raises LoadAcion, so subscribers run from Update after the switch is released.
 */
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using Assets.Scripts.Manager.Loading.Ui;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;
using XLua;

namespace Assets.Scripts.Manager.Loading.Mananger
{
    [Hotfix]
    public class LoadManager : AlwaySingle<LoadManager>
    {
        /// <summary>
        /// 总载入进度
        /// </summary>
        public float AsyncProgess { get; private set; }

        /// <summary>
        /// Pending async load; null when idle, set by AsyncLoading and cleared by Update when the
        /// switch completes.
        /// </summary>
        private AsyncOperation _loadAsyncOperation;
        /// <summary>
        /// Raw target progress read from the operation, with Unity's 0.9 ceiling mapped to 1.
        /// </summary>
        private float _asyncProgess;
        /// <summary>
        /// Largest step AsyncProgess takes per frame: going from 0 to 1 needs 25 frames, so the bar
        /// keeps moving at least that long even when the load itself is instant.
        /// </summary>
        private const float MoveTargetTimer = 0.04f;

        /// <summary>
        /// Backing delegate for LoadAcion; it is not cleared after being invoked, so handlers fire
        /// on every later async switch until removed.
        /// </summary>
        private System.Action _loadAcion;

        public bool IsLoading { get; private set; }

        protected override bool MyDontDestroyOnLoad
        {
            get { return false; }
        }

        public event System.Action LoadAcion
        {
            // Add and remove retry with CompareExchange until no other thread has changed the
            // delegate between the read and the swap, so concurrent subscriptions are not lost.
            add
            {
                Action loadAcionTmp;
                Action orgLoadAcion;
                do
                {
                    orgLoadAcion = _loadAcion;
                    loadAcionTmp = orgLoadAcion + value;
                } while (System.Threading.Interlocked.CompareExchange(ref _loadAcion, loadAcionTmp, orgLoadAcion) !=
                         (object)orgLoadAcion);
            }
            remove
            {
                Action loadAcionTmp;
                Action orgLoadAcion;
                do
                {
                    orgLoadAcion = _loadAcion;
                    // Delegate subtraction removes the last matching handler; removing one that is
                    // not subscribed leaves the delegate unchanged.
                    loadAcionTmp = orgLoadAcion - value;
                } while (System.Threading.Interlocked.CompareExchange(ref _loadAcion, loadAcionTmp, orgLoadAcion) !=
                         (object)orgLoadAcion);
            }
        }

        public override void Restart()
        {
        }

        /// <summary>
        /// 异步/非异步载入场景
        /// </summary>
        /// <param name="type">场景类别</param>
        /// <param name="async">载入方式</param>
        public void LoadAsyncScene(SceneType type, bool async = true)
        {
            // A request made while a switch is in progress is dropped, not queued.
            if (IsLoading)
            {
                return;
            }
            // Set before any loading starts; Update clears it after an async load completes.
            IsLoading = true;
            switch (type)
            {
                case SceneType.Logo:
                    if (async)
                    {
                        // Only Logo, Login and Hall add the shared loading panel before loading;
                        // the game scenes load without it.
                        NuiManager.Instance.AddStaticPanel<LoadCommonPanel>(typeof(LoadCommonPanel));
                        StartCoroutine(AsyncLoading("Logo"));
                    }
                    else
                        LoadingScene("Logo");
                    break;
                case SceneType.Login:
                    if (async)
                    {
                        NuiManager.Instance.AddStaticPanel<LoadCommonPanel>(typeof(LoadCommonPanel));
                        StartCoroutine(AsyncLoading("Login"));
                    }
                    else
                        LoadingScene("Login");
                    break;
                case SceneType.Hall:
                    if (async)
                    {
                        NuiManager.Instance.AddStaticPanel<LoadCommonPanel>(typeof(LoadCommonPanel));
                        StartCoroutine(AsyncLoading("Hall"));
                    }
                    else
                        LoadingScene("Hall");
                    break;
                case SceneType.Game:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("Game"));
                    }
                    else
                        LoadingScene("Game");
                    break;
                case SceneType.NormalGame:
                    // NormalGame loads the same scene as Game.
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("Game"));
                    }
                    else
                        LoadingScene("Game");
                    break;
                case SceneType.GameFishing:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("Fishing"));
                    }
                    else
                        LoadingScene("Fishing");
                    break;
                case SceneType.GameLHD:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("LHD"));
                    }
                    else
                        LoadingScene("LHD");
                    break;
                case SceneType.GameMPQZ:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("NN"));
                    }
                    else
                        LoadingScene("NN");
                    break;
                case SceneType.GameBRNN:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("BRNN"));
                    }
                    else
                        LoadingScene("BRNN");
                    break;
                case SceneType.GameQZNN:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("QZNN"));
                    }
                    else
                        LoadingScene("QZNN");
                    break;
                case SceneType.GameZjh:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("Zjh"));
                    }
                    else
                        LoadingScene("Zjh");
                    break;
                case SceneType.GameTGPD:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("TGPD"));
                    }
                    else
                        LoadingScene("TGPD");
                    break;
                case SceneType.GameDDZ:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("DDZ"));
                    }
                    else
                        LoadingScene("DDZ");
                    break;
                case SceneType.GamePDK:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("PDK"));
                    }
                    else
                        LoadingScene("PDK");
                    break;
                case SceneType.GameLanmelinShenDao:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("CSD"));
                    }
                    else
                        LoadingScene("CSD");
                    break;
                case SceneType.GameERMJ:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("ERMJ"));
                    }
                    else
                        LoadingScene("ERMJ");
                    break;
                case SceneType.GameQHB:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("QHB"));
                    }
                    else
                        LoadingScene("QHB");
                    break;
                case SceneType.BJL_Horizontal:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("BJL_Horizontal"));
                    }
                    else
                        LoadingScene("BJL_Horizontal");
                    break;
                case SceneType.BJL_Vertical:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("BJL_Vertical"));
                    }
                    else
                        LoadingScene("BJL_Vertical");
                    break;
                case SceneType.DZPK:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("DZPK"));
                    }
                    else
                        LoadingScene("DZPK");
                    break;
                case SceneType.BlackJack:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("BlackJack"));
                    }
                    else
                        LoadingScene("BlackJack");
                    break;
                case SceneType.GameH5:
                    if (async)
                    {
                        StartCoroutine(AsyncLoading("H5"));
                    }
                    else
                        LoadingScene("H5");
                    break;
            }
            // Logged after the load is started; a request refused by the IsLoading check returns
            // before reaching this.
            GameDebug.LogYellow("[note] 開始切換：" + type);
        }

        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        protected override void Update()
        {
            base.Update();
            if (_loadAsyncOperation == null)
                return;

            // Unity stops reporting progress at 0.9 while allowSceneActivation is false, so 0.9 is
            // treated as fully loaded; otherwise the target would never reach 1 and the switch
            // would wait forever.
            this._asyncProgess = _loadAsyncOperation.progress;

            if (_asyncProgess >= 0.9f)
            {
                _asyncProgess = 1;
            }

            // Tests the smoothed value rather than the raw one, so activation waits until the
            // displayed progress has reached 1.
            if (AsyncProgess >= 1)
            {
                // The operation is cleared after this, so this block runs once per switch.
                _loadAsyncOperation.allowSceneActivation = true;
                _loadAsyncOperation = null;

                // Cleanup and the callback run in the same frame that activation is allowed,
                // before the new scene has necessarily finished activating.
                IsLoading = false;
                DestroyResource();
                if (_loadAcion != null) _loadAcion();
                GameDebug.LogGame("场景切换完毕");
                return;
            }

            // Example: at AsyncProgess 0.3 with a target of 1, one frame moves it to 0.34;
            // MoveTowards never overshoots the target.
            AsyncProgess = Mathf.MoveTowards(AsyncProgess, _asyncProgess, MoveTargetTimer);
        }

        //卸载场景资源
        private void DestroyResource()
        {
            // Collecting managed garbage first drops references held only by dead objects, so the
            // unload that follows can treat those assets as unused.
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        }

        private IEnumerator AsyncLoading(string sceneName)
        {
            // Activation is held off right after starting, so Update, not Unity, decides when the
            // new scene replaces the old one.
            _loadAsyncOperation = SceneManager.LoadSceneAsync(sceneName);
            _loadAsyncOperation.allowSceneActivation = false;
            // The coroutine only waits for the operation to finish after Update releases
            // activation; it plays no other part in completing the switch.
            yield return _loadAsyncOperation;
        }

        /// <summary>
        /// Synchronous path: loads the scene at once, without the progress polling in Update.
        /// </summary>
        public void LoadingScene(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
