/*
 * Hosts an H5 game in one of two embedded web views and manages leaving it. ShowUrl records the
 * entry time, sets the screen orientation for the game and loads the URL into UniWebView or the
 * Vuplex prefab. The back button and the Android back key must first pass an entry cooldown. Then
 * a logout request races a seven-second timer, and ExitGame restores orientation, loads the Hall
 * scene and hides the view.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Loading.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Tools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuplex.WebView;

namespace Assets.Scripts.Module.GameH5
{
    public class GameH5Panel : NBasePanel
    {
        public GameObject back;

        /// <summary>
        /// ShowUrl activates exactly one of these two views: UniWebView when the item's is3DWeb is
        /// false, and webViewPrefab (Vuplex) when it is true.
        /// </summary>
        public UniWebView webView;
        public CanvasWebViewPrefab webViewPrefab;

        /// <summary>
        /// Set by the first Initialized callback. After that, ShowUrl loads straight into the
        /// existing Vuplex view.
        /// </summary>
        bool isWebInitialized;
        bool isVuplexView;
        /// <summary>
        /// True only for an item whose gameId is "5". It selects delayed auto-rotation instead of a
        /// fixed portrait orientation.
        /// </summary>
        bool isAutoRotation;

        protected override void OnAwake()
        {
            base.OnAwake();
        }

        protected override void OnStart()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            UGUIEventTriggerListener.Get(back).onClick += OnBtnExitClick;

            webView.OnPageFinished += OnPageFinished;
            webView.OnShouldClose += OnShouldClose;

            // A rotation changes the screen size, so the UniWebView frame is re-fit to the new
            // Screen size for about one second.
            webView.OnOrientationChanged += (view, orientation) =>
            {
                GameDebug.Log($"GameH5Panel 发生旋转 {orientation}");
                StartCoroutine(DelaySetWebViewFrame());
            };

            Color buttonTextColor;
            ColorUtility.TryParseHtmlString("#ededef", out buttonTextColor);
            webView.EmbeddedToolbar.SetButtonTextColor(buttonTextColor);
            webView.EmbeddedToolbar.SetGoBackButtonText("后退");
            webView.EmbeddedToolbar.SetGoForwardButtonText("前进");
            Color title;
            ColorUtility.TryParseHtmlString("#e8e6e9", out title);
            webView.EmbeddedToolbar.SetTitleTextColor(title);
            Color backColor;
            ColorUtility.TryParseHtmlString("#2a343d", out backColor);
            webView.EmbeddedToolbar.SetBackgroundColor(backColor);
            webView.EmbeddedToolbar.SetDoneButtonText("关闭");
        }

        /// <summary>
        /// Re-applies the full-screen frame on every frame until one second of deltaTime has
        /// accumulated. The timer check follows the set, so at least one frame is applied; at 60
        /// fps about 60 are.
        /// </summary>
        IEnumerator DelaySetWebViewFrame()
        {
            float timer = 0;
            while (true)
            {
                timer += Time.deltaTime;
                if (webView)
                {
                    webView.Frame = new Rect(0, 0, Screen.width, Screen.height);
                }
                if (timer >= 1f)
                    yield break;
                yield return null;
            }
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {

        }

        /// <summary>
        /// Every game starts in forced portrait. A landscape game (isAutoRotation) switches to
        /// AutoRotation after four seconds. A portrait game clears both portrait auto-rotate flags
        /// while its orientation stays fixed at Portrait.
        /// </summary>
        void SetAutoRotation()
        {
            Screen.autorotateToPortrait = true;
            Screen.orientation = ScreenOrientation.Portrait;

            if (isAutoRotation) // 横屏游戏
            {
                StartCoroutine(DelayAutoRotation());
            }
            else // 竖屏游戏
            {
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;
            }
        }

        /// <summary>
        /// Used on exit: forces LandscapeLeft, disables both portrait auto-rotate targets, then
        /// enables AutoRotation, so auto-rotation excludes the portrait orientations.
        /// </summary>
        void ResetAutoRotation()
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.orientation = ScreenOrientation.AutoRotation;
        }

        IEnumerator DelayAutoRotation()
        {
            yield return new WaitForSeconds(4f);
            Screen.orientation = ScreenOrientation.AutoRotation;
        }

        public void ShowUrl(string url, ThirdGameItem gameItem)
        {
            // Start time for the exit cooldown checked in OnBtnExitClick; it stays 0 until a game
            // is shown.
            _lastEnterGame = Time.time;
            isAutoRotation = gameItem.gameId == 5.ToString();

            GameDebug.Log($"GameH5Panel.ShowUrl {url} is3DWeb:{gameItem.is3DWeb} isAutoRotation:{isAutoRotation}");
            isVuplexView = gameItem.is3DWeb;
            // 设置游戏方向
            SetAutoRotation();

            if (isVuplexView)// Vuplex展示
            {
                webViewPrefab.gameObject.SetActive(true);
                webView.gameObject.SetActive(false);

                // Before the first initialization, loading is deferred to the Initialized event.
                // The lambda captures this call's url.
                if (isWebInitialized)
                {
                    webViewPrefab.WebView.LoadUrl(url);
                }
                else
                {
                    webViewPrefab.Initialized += (sender, args) =>
                    {
                        webViewPrefab.WebView.LoadUrl(url);
                        isWebInitialized = true;
                        // Fullscreen is enabled on the Android view only for the auto-rotating
                        // game.
                        var androidWebView = webViewPrefab.WebView as AndroidWebView;
                        androidWebView.SetFullscreenEnabled(isAutoRotation);
                    };
                }
            }
            else // UniWebView展示
            {
                // UniWebView path: the toolbar shows the game's name, then the page loads and the
                // view is shown.
                webView.EmbeddedToolbar.SetTitleText(gameItem.subGameName);
                webViewPrefab.gameObject.SetActive(false);
                webView.gameObject.SetActive(true);
                webView.Load(url);
                webView.Show();
            }

            GameDebug.Log("GameH5Panel url:" + url + Screen.width + "x" + Screen.height);
        }

        //铺满了，有下面的Home虚拟按键。所以稍微等一下，刷新一下View大小
        IEnumerator DelayShowWeb()
        {
            Debug.Log("GameH5Panel ScreenOrientation1:" + Screen.orientation);
            Screen.orientation = ScreenOrientation.Portrait;

            yield return new WaitForSeconds(.5f);

            Debug.Log("GameH5Panel ScreenOrientation3:" + Screen.orientation);

            Debug.Log("GameH5Panel2 " + Screen.width + "x" + Screen.height);
            if (!isVuplexView)
            {
                webView.Frame = new Rect(0, 100, Screen.width, Screen.height - 100);

                webView.Show();
            }
        }

        /// <summary>
        /// Does nothing when GameH5Manager has no LastGameItem. Otherwise a logout reply stops the
        /// timer and exits, and if no reply arrives the timer exits after seven seconds.
        /// </summary>
        void ReqeustExitGame()
        {
            var item = AlwaySingle<GameH5Manager>.Instance.LastGameItem;

            if(item != null)
            {
                // 7秒无返回强制退出游戏
                UGUITool.ShowTimeWaiting(300, 7);
                // Started by name so that StopCoroutine("ForceExitGame") in LogoutCalblack can
                // cancel it.
                StartCoroutine("ForceExitGame");

                // The success and failure callbacks both leave the game, so a failed logout still
                // returns to the hall.
                AlwaySingle<HttpManager>.Instance.LogoutThirdGames(item.gameId, item.subGameId, () =>
                {
                    LogoutCalblack();
                },()=> 
                {
                    LogoutCalblack();
                });
            }
           
        }

        void LogoutCalblack()
        {
            StopCoroutine("ForceExitGame");
            ExitGame();
        }

        IEnumerator ForceExitGame()
        {
            yield return new WaitForSeconds(7f);
            ExitGame();
        }

        void ExitGame()
        {
            ResetAutoRotation();
            AlwaySingle<LoadManager>.Instance.LoadAsyncScene(SceneType.Hall, false);
            if (isVuplexView)
            {
                webViewPrefab.Visible = false;
            }
            else
            {
                webView.Hide();
            }
        }

        /// <summary>
        /// Runs after each UniWebView page load. It injects a script that replaces the fullscreen
        /// request functions on the document element and on every element with functions that only
        /// log. It also overrides the click handlers of elements whose onclick attribute contains
        /// "fullscreen".
        /// </summary>
        private void OnPageFinished(UniWebView webView, int statusCode, string url)
        {
            string javascript = @"
                (function() {
                    // 覆盖 requestFullscreen 方法
                    document.documentElement.requestFullscreen = function() { console.log('Fullscreen disabled'); };
                    document.documentElement.webkitRequestFullscreen = function() { console.log('Fullscreen disabled'); };
                    document.documentElement.msRequestFullscreen = function() { console.log('Fullscreen disabled'); };
                    
                    // 覆盖元素的 requestFullscreen 方法
                    Element.prototype.requestFullscreen = function() { console.log('Fullscreen disabled'); };
                    Element.prototype.webkitRequestFullscreen = function() { console.log('Fullscreen disabled'); };
                    Element.prototype.msRequestFullscreen = function() { console.log('Fullscreen disabled'); };

                    // 禁用全屏按钮（如果有的话）
                    var fullscreenButtons = document.querySelectorAll('[onclick*=""fullscreen""]');
                    fullscreenButtons.forEach(function(btn) {
                        btn.onclick = function(event) {
                            event.preventDefault();
                            console.log('Fullscreen attempt blocked');
                        };
                    });
                })();
            ";
            webView.EvaluateJavaScript(javascript, (result) =>
            {
                // A resultCode of "0" is treated as success; any other code is logged as an error.
                if (result.resultCode == "0")
                {
                    Debug.Log("JavaScript注入成功");
                }
                else
                {
                    Debug.LogError("JavaScript注入失败: " + result.resultCode);
                }
            });
        }

        /// <summary>
        /// 安卓返回键
        /// </summary>
        private bool OnShouldClose(UniWebView webView)
        {
            OnBtnExitClick(null);//窗口嵌到不同的页面里了

            return false;
        }

        private float _lastEnterGame;
        void OnBtnExitClick(GameObject go)
        {
            var enterGameCD = AlwaySingle<GameH5Manager>.Instance.enterGameCD;
            GameDebug.Log($"GameH5Panel OnBtnExitClick time:{Time.time} _lastEnterGame:{_lastEnterGame}");
            // Exit is refused during the cooldown after entering. Example: enterGameCD 10 and
            // entry at 100 s. A click at 105 s (5 ≤ 10) is refused, and one at 111 s proceeds. A
            // cooldown of 0 or less never blocks.
            if ( enterGameCD > 0 && Time.time - _lastEnterGame <= enterGameCD)
            {
                UGUITool.ShowMessageLog($"游戏里{enterGameCD}后才能退出", false);
                return;
            }

            ReqeustExitGame();
        }

    }


}
