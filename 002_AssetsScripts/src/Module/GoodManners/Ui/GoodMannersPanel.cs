/*
 * Hosts the gift-exchange window. OnInit plays the entry tween, requests the gift list, greys the
 * share button, shows the customer-service WeChat id and hooks the WeiXinMananger share callbacks
 * to the manager. OnRemove undoes those hooks and the two event listeners added in OnStart; these
 * must stay paired, or a closed panel would keep receiving them. Sharing is allowed only when a
 * gift is chosen and its coupons suffice, and RefreshShareBtn re-greys the button from
 * LastLqEnough.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Common.Ui.Tween;
using Assets.Scripts.Module.GoodManners.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.GoodManners.Ui
{
    public class GoodMannersPanel : NBasePanel
    {
        public BaseScrollView GoodScrollView;
        public Text TextKeFuText;
        public GameObject BtnCopy;

        public Text MyText;
        public Text NeedText;
        public GameObject BtnShare;
        public Image BtnShareImage;
        public GameObject BtnX;

        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnCopy).onClick += OnOnClick;
            UGUIEventTriggerListener.Get(BtnShare).onClick += OnBtnShare;
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            AlwaySingle<GoodMannersMananger>.Instance.addEventListener("RefreshGoodManners", RefreshGoodManners);
            AlwaySingle<GoodMannersMananger>.Instance.addEventListener("RefreshShareBtn", RefreshShareBtn);
        }

        private void OnOnClick(GameObject go)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);

            // Copies the service WeChat id to the clipboard and shows a success message.
            AlwaySingle<WeiXinMananger>.Instance.CopyToPhone(AlwaySingle<WeiXinMananger>.Instance.WeiXinKeFu, "复制成功！！");
        }

        protected override void OnInit()
        {
            BaseNDoTween.StartPositionAnimaton(TweenPanel.StartPositionEnum.UpInDown, null);
            AlwaySingle<GoodMannersMananger>.Instance.SendGoodManners();
            NeedText.text = "0";
            TextKeFuText.text = "";
            // The button object and its image both start grey until a selection with enough
            // coupons arrives.
            ThisTool.SetGrey(BtnShare, true);
            ThisTool.SetGrey(BtnShareImage, true);
            TextKeFuText.text = AlwaySingle<WeiXinMananger>.Instance.WeiXinKeFu;
            // Subscribing the manager's instance methods lets OnRemove detach exactly the same
            // delegates.
            AlwaySingle<WeiXinMananger>.Instance.OnCompleted += AlwaySingle<GoodMannersMananger>.Instance.InstanceOnOnCompleted;
            AlwaySingle<WeiXinMananger>.Instance.OnCanel += AlwaySingle<GoodMannersMananger>.Instance.InstanceOnOnCanel;
            AlwaySingle<WeiXinMananger>.Instance.OnError += AlwaySingle<GoodMannersMananger>.Instance.InstanceOnOnError;
        }

        protected override void OnRemove()
        {
            AlwaySingle<GoodMannersMananger>.Instance.removeEventListener("RefreshGoodManners", RefreshGoodManners);
            AlwaySingle<GoodMannersMananger>.Instance.removeEventListener("RefreshShareBtn", RefreshShareBtn);
            AlwaySingle<WeiXinMananger>.Instance.OnCompleted -= AlwaySingle<GoodMannersMananger>.Instance.InstanceOnOnCompleted;
            AlwaySingle<WeiXinMananger>.Instance.OnCanel -= AlwaySingle<GoodMannersMananger>.Instance.InstanceOnOnCanel;
            AlwaySingle<WeiXinMananger>.Instance.OnError -= AlwaySingle<GoodMannersMananger>.Instance.InstanceOnOnError;
        }

        private void RefreshGoodManners(foundation.EventX obj)
        {
        }

        private void OnBtnShare(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            GoodMannersItemData singleManners = AlwaySingle<GoodMannersMananger>.Instance.LastGoodManners;

            // An id of "0" counts as no selection, the same as null; each failed check shows its
            // own numbered message and returns before sharing.
            if (singleManners == null || singleManners.Id.Equals("0"))
            {
                UGUITool.ShowMessageLog(302);
                return;
            }

            // Coupon sufficiency is checked second, so a missing gift reports 302 before any 301.
            if (!AlwaySingle<GoodMannersMananger>.Instance.LastLqEnough)
            {
                UGUITool.ShowMessageLog(301);
                return;
            }
            AlwaySingle<GoodMannersMananger>.Instance.SendShareUrl();
        }

        private void OnBtnX(GameObject obj)
        {
            AlwaySingle<AudioManager>.Instance.PlaySound(AudioEnum.Click);
            RemoveStaticPanel();
        }

        private void RefreshShareBtn(foundation.EventX obj)
        {
            // The event data must be a GoodMannersItemData; any other payload throws on the cast.
            GoodMannersItemData data = (GoodMannersItemData)obj.mData;

            try
            {
                int myLiquan = int.Parse(data.LiQuan);
            }
            catch (System.Exception)
            {
            }

            // The button is grey whenever LastLqEnough is false, e.g. after InitValue resets it,
            // so it looks disabled exactly when OnBtnShare would refuse for lack of coupons.
            ThisTool.SetGrey(BtnShare, !AlwaySingle<GoodMannersMananger>.Instance.LastLqEnough);
            ThisTool.SetGrey(BtnShareImage, !AlwaySingle<GoodMannersMananger>.Instance.LastLqEnough);
        }

        private void RefreshLiQuan(foundation.EventX obj)
        {
        }
    }
}
