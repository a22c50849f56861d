/*
 * Drives the main game panel: OnStart wires the button clicks and subscribes to events from the
 * TGLogicMananger and TGMananger singletons, and OnRemove unsubscribes those same six handlers.
 * Event handlers update the start button's grey state, the free-game counters and the background
 * sprites for the current type, while button handlers forward to the manager singletons or open
 * other panels. Auto mode calls SendNewGameStart repeatedly through InvokeRepeating until it is
 * cancelled. Grow turns a press into either a start or the TGHuiHePanel, depending on how long the
 * button is held.
 */
using Assets.Loader.Scripts.UI;
using System.Collections;
using Assets.Scripts.Game.TGPD.Mananger;

namespace Assets.Scripts.Game.TGPD.View
{
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
    using Assets.Scripts.Module.EldatoChongZhi.Ui;
    using Assets.Scripts.Module.Tool;
    using Assets.Scripts.Module.Tool.iOSTool;
    using DG.Tweening;
    using foundation;
    using UnityEngine;
    using UnityEngine.UI;

    public class TGPanel : NBasePanel
    {
        public Image TextCeng;

        public Image TextCengBg;

        public GameObject Setting;

        public GameObject Help;

        public GameObject OutBack;

        public Image BtnStart;

        public GameObject BtnGjNormal;
        public GameObject BtnGjing;

        public Text FreeNumber;
        public GameObject TxFree;
        public GameObject FreeNumberText;

        public Image ImgMapBg;
        public Image ImgBg;
        public Image ImgGuang;

        public GameObject TxCeng;

        public GameObject Cz;

        /// <summary>
        /// Set by OnBtnStartUp and polled each frame by Grow to detect the release.
        /// </summary>
        private bool _isUp;

        /// <summary>
        /// Seconds the start button has been held, reset at the beginning of each Grow run.
        /// </summary>
        private float _btnStartTimer;

        /// <summary>
        /// The running Grow coroutine, kept so that a new press can stop the previous run before
        /// starting another.
        /// </summary>
        public IEnumerator GrowIeEnumerator;

        /// <summary>
        /// Type from the last accepted SetNextTgNumberWall event; starting at 101 means a first
        /// event of type 101 does not trigger the flash.
        /// </summary>
        private int _lastType = 101;

        /// <summary>
        /// Hold time in seconds after which Grow opens TGHuiHePanel instead of starting a round.
        /// </summary>
        public float StartMaxTimer = 0.75f;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(Setting).onClick += OnSetting;
            UGUIEventTriggerListener.Get(Help).onClick += OnHelp;
            UGUIEventTriggerListener.Get(OutBack).onClick += OnOutBack;
            UGUIEventTriggerListener.Get(BtnStart.gameObject).onClick += OnBtnStartClick;
            UGUIEventTriggerListener.Get(BtnGjNormal).onClick += OnBtnGjNormal;
            UGUIEventTriggerListener.Get(BtnGjing).onClick += OnBtnGjing;
            UGUIEventTriggerListener.Get(this.Cz).onClick += OnBtnCz;



            GameSingle<TGLogicMananger>.Instance.
                addEventListener("RestJieSuYiLun", RestJieSuYiLun);
            GameSingle<TGLogicMananger>.Instance.
                addEventListener("BackStart", BackStart);
            GameSingle<TGLogicMananger>.Instance.
                addEventListener("SetFreeGameNumber", BackSetFreeGameNumber);
            GameSingle<TGMananger>.Instance.
                addEventListener("SetFreeStartOrClose", BackSetFreeStartOrClose);
            GameSingle<TGLogicMananger>.Instance.
                addEventListener("SetFreeGameLostNumber", SetFreeGameLostNumber);
            GameSingle<TGLogicMananger>.Instance.
                addEventListener("SetNextTgNumberWall", SetNextTgNumberWall);
            InitYunRootSpeed();
        }



        private void InitYunRootSpeed()
        {
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        protected override void OnInit()
        {
            BaseNMaskCollider.IsColor = false;
            // Resets the free-game number to 0 and shows the normal auto button, so the panel
            // opens outside auto mode.
            GameSingle<TGLogicMananger>.Instance.SetFreeGameNumber(0);
            this.SetGjState(false);
        }

        /// <summary>
        /// 面板移除
        /// </summary>
        protected override void OnRemove()
        {
            GameSingle<TGLogicMananger>.Instance.
                removeEventListener("RestJieSuYiLun", RestJieSuYiLun);
            GameSingle<TGLogicMananger>.Instance.
                removeEventListener("BackStart", BackStart);
            GameSingle<TGLogicMananger>.Instance.
                removeEventListener("SetFreeGameNumber", BackSetFreeGameNumber);
            GameSingle<TGMananger>.Instance.
                removeEventListener("SetFreeStartOrClose", BackSetFreeStartOrClose);
            GameSingle<TGLogicMananger>.Instance.
                removeEventListener("SetFreeGameLostNumber", SetFreeGameLostNumber);
            GameSingle<TGLogicMananger>.Instance.
                removeEventListener("SetNextTgNumberWall", SetNextTgNumberWall);
        }

        private void RestJieSuYiLun(EventX obj)
        {
            BtnStart.SetGrey(false);
            BtnStart.GetComponent<UGUIScale>().FindImage();
        }

        private void BackStart(EventX obj)
        {
            BtnStart.SetGrey(true);
        }

        /// <summary>
        /// 免费游戏的值
        /// </summary>
        /// <param name="obj"></param>
        private void BackSetFreeGameNumber(EventX obj)
        {
            // The cast runs before the null check, so a non-int payload throws even when
            // FreeNumber is unset; the counter's parent is shown only for counts above 0, so 3
            // shows it and 0 hides it.
            int number = (int)obj.mData;
            if (FreeNumber == null)
            {
                return;
            }
            FreeNumber.transform.parent.gameObject.SetActive(number > 0);
            FreeNumber.text = number.ToString();
        }

        /// <summary>
        /// 免费游戏开启或关闭
        /// </summary>
        /// <param name="obj"></param>
        private void BackSetFreeStartOrClose(EventX obj)
        {
            bool isClose = (bool)obj.mData;
            this.TxFree.SetActive(isClose);
        }

        private void SetFreeGameLostNumber(EventX obj)
        {
            int number = (int)obj.mData;
            this.FreeNumberText.SetActive(true);
            FreeNumberText.GetComponent<Text>().text = number.ToString();
            // Each event adds another UGUIBigShallow component to FreeNumberText, and its
            // Completed callback hides the text again.
            UGUIBigShallow scale = FreeNumberText.AddComponent<UGUIBigShallow>();
            scale.ScaleVector3 = 2f;
            scale.ScaleTimer = 1f;
            scale.IsPlayer = true;
            scale.IsOnce = true;
            scale.Count = 1;
            scale.IsAlpha = false;
            scale.Completed = () =>
            {
                FreeNumberText.SetActive(false);
            };
        }

        private void SetNextTgNumberWall(EventX obj)
        {
            SetNextTgNumberData data = (SetNextTgNumberData)obj.mData;
            GameDebug.Log("当前关卡：" + data.Now + "当前类型：" + data.Type);
            // The flash and the TxCeng restart happen only when the type differs from _lastType
            // and is not 101; a switch to 101 neither flashes nor updates _lastType.
            if (this._lastType!=data.Type)
            {
                if(data.Type!=101)
                {
                    // Fades ImgGuang to alpha 1 over 0.5 seconds, and on completion starts a
                    // second 0.5-second fade back to alpha 0.
                    var tween = ImgGuang.DOColor(new Color(255, 255, 255, 1), 0.5f);
                    tween.onComplete = () =>
                    {
                        tween = ImgGuang.DOColor(new Color(255, 255, 255, 0), 0.5f);
                    };
                    this._lastType = data.Type;
                    // Deactivating then reactivating TxCeng makes Unity run its OnDisable and
                    // OnEnable again, even if it was already active.
                    this.TxCeng.SetActive(false);
                    this.TxCeng.SetActive(true);
                }
            }
            switch (data.Type)
            {
                case 101:
                    {
                        ImgMapBg.sprite= ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/MapBg1");
                        ImgBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Bg1");
                    }
                    break;
                case 102:
                    {
                        ImgMapBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/MapBg2");
                        ImgBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Bg2");
                    }
                    break;
                case 103:
                    {
                        ImgMapBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/MapBg3");
                        ImgBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Bg3");
                    }
                    break;
                // Type 104 reuses the first map and background sprites, and unlisted types leave
                // the current sprites unchanged.
                case 104:
                    {
                        ImgMapBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/MapBg1");
                        ImgBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Bg1");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clamps now to the range 1 to 3 before appending it to the four sprite paths, so 0 loads
        /// the sprites numbered 1 and 5 loads those numbered 3.
        /// </summary>
        public void SetCeng(int now)
        {
            if (now < 1)
            {
                now = 1;
            }
            if (now > 3)
            {
                now = 3;
            }
            this.TextCeng.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ceng" + now);
            this.TextCengBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ding" + now);
            this.ImgMapBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/MapBg" + now);
            this.ImgBg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Bg" + now);
        }

        public void SetGjState(bool state)
        {
            BtnGjNormal.SetActive(!state);
            BtnGjing.SetActive(state);
        }

        /// <summary>
        /// Called by name from the InvokeRepeating set up in OnBtnGjNormal.
        /// </summary>
        private void ZiDongGuaJi()
        {
            GameSingle<TGMananger>.Instance.SendNewGameStart();
        }

        private void OnSetting(GameObject obj)
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), true);
        }

        private void OnBtnStartClick(GameObject obj)
        {
            GameSingle<TGMananger>.Instance.SendNewGameStart();
        }

        private void OnOutBack(GameObject obj)
        {
            GameSingle<TGLogicMananger>.Instance.SetExitGameOpen();
        }

        private void OnHelp(GameObject obj)
        {
            GameSingle<TGLogicMananger>.Instance.SetRuleOpen();
        }

        public void OnBtnGjNormal(GameObject obj)
        {
            GameSingle<TGLogicMananger>.Instance.IsGuaJi = true;
            this.SetGjState(true);
            // After 0.1 seconds, ZiDongGuaJi runs every 0.2 seconds and sends a new game start
            // each time until OnBtnGjing cancels it; the method is looked up by this string, so
            // renaming ZiDongGuaJi stops auto mode from firing.
            this.InvokeRepeating("ZiDongGuaJi", 0.1f, 0.2f);
        }

        public void OnBtnGjing(GameObject obj)
        {
            GameSingle<TGLogicMananger>.Instance.IsGuaJi = false;
            this.SetGjState(false);
            // CancelInvoke with no arguments cancels every pending Invoke and InvokeRepeating on
            // this component, not only ZiDongGuaJi.
            this.CancelInvoke();

        }

        private void OnBtnCz(GameObject obj)
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel), true);
        }

        private void OnBtnStart(GameObject obj)
        {
            GameSingle<TGMananger>.Instance.SendNewGameStart();
        }

        private void OnBtnStartDown(GameObject obj)
        {
            // Passes 0 to SetZiDongHuiHeNumber, then restarts Grow, stopping any earlier run so
            // that two timers never tick at once.
            GameSingle<TGLogicMananger>.Instance.SetZiDongHuiHeNumber(0);
            this._isUp = false;
            if (GrowIeEnumerator != null)
            {
                StopCoroutine(GrowIeEnumerator);
            }
            GrowIeEnumerator = this.Grow();
            StartCoroutine(GrowIeEnumerator);
        }

        private void OnBtnStartUp(GameObject obj)
        {
            this._isUp = true;
        }

        /// <summary>
        /// 开始倒计时
        /// </summary>
        /// <returns></returns>
        private IEnumerator Grow()
        {
            this._btnStartTimer = 0;
            // This loop works as a single check: if TGMananger is already starting, the coroutine
            // ends at once and the press does nothing.
            while (GameSingle<TGMananger>.Instance.IsStarting)
            {
                yield break;
            }
            while (true)
            {
                // Polled once per frame: a release before StartMaxTimer starts a round, while
                // holding for StartMaxTimer or longer opens TGHuiHePanel; with the default of 0.75
                // seconds at 60 frames per second, that is about 45 frames.
                if (this._isUp)
                {
                    this.OnBtnStart(null);
                    yield break;
                }
                this._btnStartTimer += Time.deltaTime;
                if (this._btnStartTimer >= this.StartMaxTimer)
                {
                    AlwaySingle<NuiManager>.Instance.AddStaticPanel<TGHuiHePanel>(typeof(TGHuiHePanel)
                        );
                    yield break;
                }

                // WaitForEndOfFrame resumes once per frame, so the added Time.deltaTime values sum
                // to the real time the button is held.
                yield return new WaitForEndOfFrame();
            }
        }

    }
}
