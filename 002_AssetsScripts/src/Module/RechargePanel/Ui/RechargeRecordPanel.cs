/*
 * Paged recharge-record panel driven by RechargeRecordManager. OnInit resets the manager to page 1
 * and requests that page. The manager answers with RefreshRecord, which refills the list and the
 * page label, or with NotRecord, which toggles the empty-state text. The left and right buttons
 * only ask the manager for the previous or next page. OnRemove removes both subscriptions that
 * OnStart added.
 */
namespace Assets.Scripts.Module.RechargePanel.Ui
{
    using Assets.Loader.Scripts.UI;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Manager.Audio;
    using Assets.Scripts.Module.Common.Ui.BaseScrollView;
    using Assets.Scripts.Module.Common.Ui.Tween;
    using Assets.Scripts.Module.RechargePanel.Mananger;
    using foundation;
    using UnityEngine;
    using UnityEngine.UI;
    using XLua;

    [LuaCallCSharp]
    public class RechargeRecordPanel : NBasePanel
    {
        public BaseScrollView RechargeRecordView;

        public GameObject BtnX;

        public GameObject ShowText;

        public GameObject BtnLeft;
        public GameObject BtnRight;

        public Text PageText;

        protected override void OnStart()
        {

            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(BtnLeft).onClick += OnBtnLeft;
            UGUIEventTriggerListener.Get(BtnRight).onClick += OnBtnRight;

            AlwaySingle<RechargeRecordManager>.Instance.addEventListener("RefreshRecord",
                RefreshRecord);

            AlwaySingle<RechargeRecordManager>.Instance.addEventListener("NotRecord", NotRecord);
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown);
            // PageIndex lives in the singleton manager and outlasts the panel, so it is reset here
            // on each init before page 1 is requested.
            AlwaySingle<RechargeRecordManager>.Instance.PageIndex = 1;
            AlwaySingle<RechargeRecordManager>.Instance.SendPhpLoaderRecordList(1);
        }

        protected override void OnRemove()
        {
            AlwaySingle<RechargeRecordManager>.Instance.removeEventListener("RefreshRecord",
                RefreshRecord);

            AlwaySingle<RechargeRecordManager>.Instance.removeEventListener("NotRecord", NotRecord);
        }

        private void RefreshRecord(EventX obj)
        {
            RechargeRecordView.RefreshPrefabs(AlwaySingle<RechargeRecordManager>.Instance.GetRechargeRecordItemDataList(), false);
            // Shows the current page over the total, so PageIndex 2 and PageMaxCount 5 give "2/5".
            PageText.text = AlwaySingle<RechargeRecordManager>.Instance.PageIndex.ToString() + "/" + AlwaySingle<RechargeRecordManager>.Instance.PageMaxCount.ToString();
        }

        /// <summary>
        /// The payload must be a boxed bool; true shows ShowText, false hides it.
        /// </summary>
        private void NotRecord(EventX obj)
        {
            ShowText.SetActive((bool)obj.mData);
        }
        
        
        /// <summary>
        /// The panel keeps no page state of its own; SendLastPage and SendNextPage decide which
        /// page is requested.
        /// </summary>
        private void OnBtnLeft(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<RechargeRecordManager>.Instance.SendLastPage();
        }

        private void OnBtnRight(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            AlwaySingle<RechargeRecordManager>.Instance.SendNextPage();
        }

        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            RemoveStaticPanel();
        }
    }
}
