/*
 * Shows a paged list of game records in a scroll view, using state kept on the ZhanJiManager
 * singleton. OnInit resets the page to 1, plays an entry animation and requests that page once the
 * animation completes. OnStart starts a 15-second waiting indicator, wires the buttons and the
 * club toggle, and subscribes to the manager's "RefreshZhanJi" event. When that event fires, the
 * view is filled from the club list (club id set and toggle on) or from the dictionary entry for
 * the current page, or the tip is shown if that source is empty. Page buttons change the manager's
 * Page and request again; OnRemove clears the manager's results and unsubscribes.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.ZhanJi.Mananger;
using Assets.Scripts.Tool;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Tool;
using DG.Tweening;
using foundation;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.ZhanJi.Ui
{
    /// <summary>
    /// 战绩界面
    /// </summary>
    public class ZhanJiPanel : NBasePanel
    {
        public GameObject BtnX;

        public BaseScrollView ZhanJiView;

        /// <summary>
        /// 当不存在战绩时，提示不存在战绩
        /// </summary>
        public GameObject tip;

        /// <summary>
        /// 查看他人回放
        /// </summary>

        public GameObject LookOtherBut;
        /// <summary>
        /// 上一页
        /// </summary>
        public GameObject LastPaget;
        /// <summary>
        /// 下一页
        /// </summary>
        public GameObject NextPage;

        /// <summary>
        /// 当前第几页
        /// </summary>

        public Text Textpage;

        /// <summary>
        /// Mirrors ClubZhanJiToggle's value; together with a nonzero _clubId it selects
        /// ClubRecordSheetResList over the per-page dictionary as the data source.
        /// </summary>
        private bool _isAdministratorZhanji;
        public Toggle ClubZhanJiToggle;

        protected override void OnStart()
        {
            //玩家玩家战绩数据网络请求失败 15秒后退出战绩界面
            UGUITool.ShowTimeWaiting(203, 15f,
                () =>
                {
                    UGUITool.ShowSingleMessage("无法获取数据", (() =>
                    {
                        RemoveStaticPanel();
                    }));
                });
            AlwaySingle<ZhanJiManager>.Instance.TotalRecordSheetResCount = 0;
            UGUIEventTriggerListener.Get(LookOtherBut).onClick += OnLookOtherBut;
            UGUIEventTriggerListener.Get(LastPaget).onClick += OnLastPaget;
            UGUIEventTriggerListener.Get(NextPage).onClick += OnNextPage;
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            // The manager singleton keeps this handler until OnRemove takes it off, so the two
            // calls must stay paired.
            AlwaySingle<ZhanJiManager>.Instance.addEventListener("RefreshZhanJi", OnRefreshZhanJi);
            ClubZhanJiToggle.onValueChanged.AddListener((value) => { OnToggleClick(ClubZhanJiToggle,value); });
        }

        /// <summary>
        /// Rebinds the scroll view from data already held by the manager without sending a request;
        /// unlike OnRefreshZhanJi it neither checks for an empty source nor changes the tip.
        /// </summary>
        private void OnToggleClick(Toggle toggle,bool value)
        {
            _isAdministratorZhanji = value;
            if (AlwaySingle<ZhanJiManager>.Instance._clubId!=0&&_isAdministratorZhanji)
            {
                
                ZhanJiView.objectsDataArr = new ArrayList(AlwaySingle<ZhanJiManager>.Instance.ClubRecordSheetResList);
                ZhanJiView.RefreshPrefabs(AlwaySingle<ZhanJiManager>.Instance.ClubRecordSheetResList);
            }
            else
            {
                // Indexing by Page needs the manager to already hold an entry for the current page
                // in TotalRecordSheetResDictionary.
                ZhanJiView.objectsDataArr = new ArrayList(AlwaySingle<ZhanJiManager>.Instance.TotalRecordSheetResDictionary[AlwaySingle<ZhanJiManager>.Instance.Page]);
                ZhanJiView.RefreshPrefabs(AlwaySingle<ZhanJiManager>.Instance.TotalRecordSheetResDictionary[AlwaySingle<ZhanJiManager>.Instance.Page]);
            }


        }
        protected override void OnInit()
        {
            // Pages count from 1; OnLastPaget refuses to step below this value.
            AlwaySingle<ZhanJiManager>.Instance.Page = 1;
            Textpage.text = AlwaySingle<ZhanJiManager>.Instance.Page.ToString();
            // The first data request is sent only after the entry animation finishes.
            BaseNDoTween.StartPositionAnimaton(Assets.Scripts.Module.Common.Ui.Tween.TweenPanel.StartPositionEnum.UpInDown, () =>
            {
                AlwaySingle<ZhanJiManager>.Instance.SendZhanJiData(AlwaySingle<ZhanJiManager>.Instance.Page);
            });
            // The club toggle is offered only when a club id is set and the manager's _isMaster
            // flag is true.
            ClubZhanJiToggle.gameObject.SetActive(AlwaySingle<ZhanJiManager>.Instance._clubId != 0 && AlwaySingle<ZhanJiManager>.Instance._isMaster);
        }


        protected override void OnRemove()
        {
            AlwaySingle<ZhanJiManager>.Instance.TotalRecordSheetResDictionaryClear();
            AlwaySingle<ZhanJiManager>.Instance.removeEventListener("RefreshZhanJi", OnRefreshZhanJi);

        }



        private void OnBtnFuZhi(GameObject obj)
        {


        }

        /// <summary>
        /// Example: club id 0 and Page 3 reads dictionary entry 3; if it has 0 items the tip is
        /// shown and the waiting indicator stops, leaving the previous list in the view.
        /// </summary>
        private void OnRefreshZhanJi(EventX obj)
        {
            Textpage.text = AlwaySingle<ZhanJiManager>.Instance.Page.ToString();//将页面信息显示出来
            if ((AlwaySingle<ZhanJiManager>.Instance._clubId != 0 && _isAdministratorZhanji
                    ? AlwaySingle<ZhanJiManager>.Instance.ClubRecordSheetResList.Count
                    : AlwaySingle<ZhanJiManager>.Instance.TotalRecordSheetResDictionary[AlwaySingle<ZhanJiManager>.Instance.Page].Count) == 0)
            {
                tip.SetActive(true);
                UGUITool.StopWaiting();
                return;
            }
            if (AlwaySingle<ZhanJiManager>.Instance._clubId != 0&&_isAdministratorZhanji)
            {

                ZhanJiView.objectsDataArr = new ArrayList(AlwaySingle<ZhanJiManager>.Instance.ClubRecordSheetResList);
                ZhanJiView.RefreshPrefabs(AlwaySingle<ZhanJiManager>.Instance.ClubRecordSheetResList);
            }
            else
            {
                ZhanJiView.objectsDataArr = new ArrayList(AlwaySingle<ZhanJiManager>.Instance.TotalRecordSheetResDictionary[AlwaySingle<ZhanJiManager>.Instance.Page]);
                ZhanJiView.RefreshPrefabs(AlwaySingle<ZhanJiManager>.Instance.TotalRecordSheetResDictionary[AlwaySingle<ZhanJiManager>.Instance.Page]);
            }

            tip.SetActive(false);
            UGUITool.StopWaiting();
        }

        /// <summary>
        /// 查看他人回放
        /// </summary>
        /// <param name="obj"></param>
        private void OnLookOtherBut(GameObject obj)
        {

            AlwaySingle<NuiManager>.Instance.AddStaticPanel<HuiFangPanel>(typeof(HuiFangPanel));

        }

        /// <summary>
        /// Example: on Page 1 only a message is shown and nothing is sent; on Page 3 the page
        /// becomes 2 and page 2 is requested.
        /// </summary>
        private void OnLastPaget(GameObject obj)//上一页按钮，页码需要判断
        {

            if (AlwaySingle<ZhanJiManager>.Instance.Page != 1)
            {
                AlwaySingle<ZhanJiManager>.Instance.Page--;
                AlwaySingle<ZhanJiManager>.Instance.SendZhanJiData(AlwaySingle<ZhanJiManager>.Instance.Page);
            }
            else
            {
                UGUITool.ShowMessageLog("没有上一页");
            }

        }

        private void OnNextPage(GameObject obj)
        {

            // No upper bound is checked here; the result arrives through RefreshZhanJi, which
            // updates Textpage and shows the tip if the page has no records.
            AlwaySingle<ZhanJiManager>.Instance.Page++;
            AlwaySingle<ZhanJiManager>.Instance.SendZhanJiData(AlwaySingle<ZhanJiManager>.Instance.Page);
        }

        private void OnBtnX(GameObject obj)
        {
            // The click sound is played before the panel is removed.
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            RemoveStaticPanel();
        }
    }
}
