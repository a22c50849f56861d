/*
 * Shows one hall game entry in a scroll list. RefreshChildData stores the Game record, and
 * RefreshImage, only in the Hall scene, loads the icon and picks the button's click handler from
 * the game's status, network mode and sub-game version. Except for status 99, each refresh clears
 * the join button's listeners before adding one, so handlers don't pile up. A click enters the
 * game's second-level room through EldatoHallManager, shows a tip, or starts a hotfix download
 * whose progress fills UpdateCD and UpdateTxt and whose end runs RefreshImage again.
 */
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Mananger;
using Assets.Scripts.Module.EldatoYueRuBaiWan.Ui;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Module.EldatoHall.Ui
{
    using Game = global::Game;
    public class GameItem : ViewItem
    {
        /// <summary>
        /// Set by RefreshChildData and read later by the click handlers and the hotfix callback, so
        /// they act on the game this item showed most recently.
        /// </summary>
        public Game MyGameData;
        public Image ImageBg;
        public Image UpdateIcon;
        public GameObject UpdateObj;
        public Image UpdateCD;
        public Text UpdateTxt;
        /// <summary>
        /// Fetched lazily from ImageBg by SetjoinButton; stays null if ImageBg is unset or has no
        /// Button.
        /// </summary>
        private Button _joinButton;

        public override void OnReceived(bool isMine)
        {

        }

        protected override void OnStart()
        {

        }

        private void SetjoinButton()
        {
            // Runs on every refresh but looks the Button up only while the cached reference is
            // still null.
            if (_joinButton == null && ImageBg != null) _joinButton = ImageBg.GetComponent<Button>();
        }

        protected override void OnInit()
        {

        }

        protected override void OnRemove()
        {

        }

        protected override void RefreshChildData(object data)
        {
            // A direct cast, so data of any other type throws instead of being skipped.
            MyGameData = (Game)data;
            RefreshImage();
        }

        private void RefreshImage()
        {
            var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            // Outside the scene named Hall nothing is loaded or bound, and the item keeps whatever
            // it showed before.
            if (scene.name != "Hall") return;

            SetjoinButton();

            // Sprites are looked up by game id; for id 5 the path ends in Image/5.
            Sprite _spr = ResourceManager.LoadABSprite("Common/Module/EldatoHall/Image/" + MyGameData.id.ToString());
            // In external-network mode the icon comes from the Image2 folder instead, and the
            // background is reset to unit scale and a fixed 345 by 460 size.
            if (LuaFramework.AppConst.GetExternalNetwork)
            {
                ImageBg.transform.localScale = new Vector3(1, 1, 1);
                ImageBg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(345f, 460f);
                _spr = ResourceManager.LoadABSprite("Common/Module/EldatoHall/Image2/" + MyGameData.id.ToString());
            }
            // A missing sprite falls back to the asset named 999 in the Image folder and logs the
            // failing id.
            if (_spr == null)
            {
                _spr = ResourceManager.LoadABSprite("Common/Module/EldatoHall/Image/" + 999);
                print(_spr);
                GameDebug.LogError("生成Id:" + MyGameData.id.ToString() + "游戏列表失败");
                ImageBg.sprite = _spr;
            }
            else
                ImageBg.sprite = _spr;
            // Progress text and fill are cleared so a finished or abandoned update leaves no stale
            // percentage.
            UpdateTxt.text = "";
            UpdateCD.fillAmount = 0;

            // Statuses 10 through 20 grey the item and turn the click into a tip message instead
            // of entering the game.
            if (MyGameData.status >= 10 && MyGameData.status <= 20)
            {
                UpdateObj.SetActive(false);
                Tool.ThisTool.SetGrey(ImageBg, true);
                UpdateIcon.gameObject.SetActive(false);
                _joinButton.onClick.RemoveAllListeners();

                string _Tip = "近期开放";
                // The tip is chosen at click time from the current status; 10, 11 and 12 each set
                // their own text, and 13 to 20 keep the initial one.
                _joinButton.onClick.AddListener(delegate
                {
                    if (MyGameData.status == 10)
                    {
                        _Tip = "正在维护";
                    }
                    else if (MyGameData.status == 11)
                    {
                        _Tip = "敬请期待";
                    }
                    else if (MyGameData.status == 12)
                    {
                        _Tip = "近期开放";
                    }

                    Assets.Scripts.Module.Tool.UGUITool.ShowSingleMessage(_Tip);
                }
                );
            }
            else if (MyGameData.status == 99)
            {
                // Status 99 hides the item and leaves its earlier listeners in place.
                transform.setActive(false);
            }
            else
            {
                _joinButton.onClick.RemoveAllListeners();
                // External-network mode binds entry directly, skipping the offline and version
                // checks below.
                if (AppConst.GetExternalNetwork)
                {
                    _joinButton.onClick.AddListener(OnJoinClick);
                    UpdateObj.SetActive(false);
                    Tool.ThisTool.SetGrey(ImageBg, false);
                    UpdateIcon.gameObject.SetActive(false);
                    return;
                }
                var _version = AppFacade.Instance.GetManager<VersionManager>("Version");
                // Offline, a version of -1 for this game makes the click show an error tip and
                // greys the item; any other version allows entry.
                if (_version.IsOffline)
                {
                    if (_version.GetSubGameVersion(MyGameData.id) == -1)
                    {
                        _joinButton.onClick.AddListener(delegate { Tool.UGUITool.ShowSingleMessage("数据丢失，请重新启动！"); });
                        Tool.ThisTool.SetGrey(ImageBg, true);
                    }
                    else
                    {
                        _joinButton.onClick.AddListener(OnJoinClick);
                        Tool.ThisTool.SetGrey(ImageBg, false);
                        if (ImageBg.gameObject.GetComponent<Tool.iOSTool.UGUIScale>() == null)
                        {
                            ImageBg.gameObject.AddComponent<Tool.iOSTool.UGUIScale>();
                        }
                    }
                    UpdateObj.SetActive(false);
                    UpdateIcon.gameObject.SetActive(false);
                    return;
                }
                // Online, the UGUIScale component is added once, before choosing between entering
                // and updating.
                if (ImageBg.gameObject.GetComponent<Tool.iOSTool.UGUIScale>() == null)
                {
                    ImageBg.gameObject.AddComponent<Tool.iOSTool.UGUIScale>();
                }
                // An up-to-date game enters on click; otherwise the update icon shows and the
                // click starts a hotfix.
                if (_version.IsUpToDate(MyGameData.id))
                {
                    _joinButton.onClick.AddListener(OnJoinClick);
                    Tool.ThisTool.SetGrey(ImageBg, false);
                    UpdateObj.SetActive(false);
                    UpdateIcon.gameObject.SetActive(false);
                }
                else
                {
                    //有红点
                    _joinButton.onClick.AddListener(OnUpDate);
                    Tool.ThisTool.SetGrey(ImageBg, false);
                    UpdateObj.SetActive(false);
                    UpdateIcon.gameObject.SetActive(true);
                }
            }
        }

        void OnJoinClick()
        {
            // In guide state 1 the jump also advances the guide to state 2, saves that under
            // MyYinDaoStateKey in PlayerPrefs so it survives a restart, and replaces YinDaoPanel2
            // with YinDaoPanel3.
            if (AlwaySingle<YueRuMananger>.Instance.MyYinDaoState == 1)        //进入二级页面进入技巧点击房间
            {
                AlwaySingle<EldatoHallManager>.Instance.JumpHallErJiRoom(MyGameData);

                AlwaySingle<YueRuMananger>.Instance.MyYinDaoState = 2;

                PlayerPrefs.SetInt("MyYinDaoStateKey", 2);
                PlayerPrefs.Save();
                YinDaoPanel2 _YinDaoPanel2 = AlwaySingle<NuiManager>.Instance.GetStaticPanel<YinDaoPanel2>(typeof(YinDaoPanel2));
                _YinDaoPanel2.RemoveStaticPanel();

                AlwaySingle<NuiManager>.Instance.AddStaticPanel<YinDaoPanel3>(typeof(YinDaoPanel3), 0, 0, 0, null);

                Debug.Log("引导Step： " + AlwaySingle<YueRuMananger>.Instance.MyYinDaoState);
            }
            else
            {
                AlwaySingle<EldatoHallManager>.Instance.JumpHallErJiRoom(MyGameData);  //进入二级页面普通点击房间
            }
        }

        void OnUpDate()
        {
            // Listeners are removed first so repeated taps can't start the same download again
            // while it runs.
            UpdateTxt.text = "";
            UpdateCD.fillAmount = 0;
            _joinButton.onClick.RemoveAllListeners();
            UpdateObj.SetActive(true);
            AppFacade.Instance.GetManager<HotfixManager>("HotfixManager").StartHotfix(MyGameData.id, delegate (float _progress)
            {
                // The null check skips updates once the UI object is gone; otherwise progress
                // 0.427 gives a 42.7% fill and the text 42%.
                if (UpdateTxt != null)
                {
                    UpdateTxt.text = ((int)(_progress * 100)).ToString() + "%";
                    UpdateCD.fillAmount = _progress;
                }
            }, delegate (bool _bool)
            {
                // On success the fetched version data is written as the local version, so the
                // following RefreshImage can find the game up to date.
                if (_bool)
                {
                    var _version = AppFacade.Instance.GetManager<HotfixManager>("HotfixManager").GetVersionData(MyGameData.id);
                    AppFacade.Instance.GetManager<HotfixManager>("HotfixManager").SetLocalVersion(_version, _version.Version);
                }
                // RefreshImage then rebinds the button from the current version state, whether the
                // download succeeded or not.
                if (UpdateTxt != null)
                    RefreshImage();
            });
        }
    }
}
