/*
 * Lets the player pick a portrait and a head frame, previewing the choice and passing it on when
 * the panel closes. OnInit fills both scroll views from the shared headdata and frame lists held
 * by EldatoHallManager and subscribes to the "HeadSelect" and "FreamSelect" events. HeadFrameItem
 * cells raise those events with their list index. The panel then moves the select flag in the
 * shared list, redraws that list and swaps the preview sprite. BtnXClick closes the panel and
 * sends the pair only if it differs from the stored user data.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.EldatoPersonalInfo.Ui;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoPersonInfo.Ui
{
    public class ChangeHeadImagePanel : NBasePanel
    {
        public Image HeadImage;
        public Image HeadFrame;

        public BaseScrollView FrameScrollView;
        public BaseScrollView HeadScrollView;

        public Toggle headToggle;
        public Toggle FrameToggle;
        public Button Btn_X;

        /// <summary>
        /// headindex and Frameindex start as the user's stored portrait and frame values and are
        /// then overwritten with the list index of each new pick; BtnXClick compares them against
        /// the stored values.
        /// </summary>
        private int headindex;
        private int Frameindex;

        protected override void OnStart()
        {
            // 关闭
            Btn_X.onClick.AddListener(() => BtnXClick());
            // 头像
            headToggle.onValueChanged.AddListener((value) =>
            {
                HeadToggleClick(headToggle, value);
            });

            // 头像框
            FrameToggle.onValueChanged.AddListener((value) =>
            {
                FrameToggleClick(FrameToggle, value);
            });
        }
        protected override void OnInit()
        {
            // 开启等待动画
            BaseNDoTween.StartScaleAnimaton(null, false);

            // Seeding from user data makes the preview show the current look, and gives BtnXClick
            // its baseline for detecting a change.
            headindex = CommonManager.UserData.portrait;
            Frameindex = CommonManager.UserData.headFrame;
            // The path is built from the stored value, e.g. portrait 3 loads
            // "Common/Lobby/Image/Person/icon_3".
            HeadImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + headindex.ToString());
            HeadFrame.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + Frameindex.ToString());

            // 头像
            FrameScrollView.gameObject.SetActive(false);
            HeadScrollView.gameObject.SetActive(true);
            HeadScrollView.RefreshPrefabs<headfemedata>(EldatoHallManager.Instance.headdata, false);
            // 头像框
            FrameScrollView.RefreshPrefabs<headfemedata>(EldatoHallManager.Instance.frame, false);

            // The event names must match the strings HeadFrameItem dispatches, including the
            // "FreamSelect" spelling; each registration here is paired with a removal in OnRemove.
            EldatoHallManager.Instance.addEventListener("HeadSelect", OnHeadSelect);
            EldatoHallManager.Instance.addEventListener("FreamSelect", OnFrameSelect);
        }

        protected override void OnRemove()
        {
            EldatoHallManager.Instance.removeEventListener("HeadSelect", OnHeadSelect);
            EldatoHallManager.Instance.removeEventListener("FreamSelect", OnFrameSelect);
        }

        private void OnHeadSelect(EventX obj)
        {
            // mData carries the ViewItemIndex of the tapped cell, and picking the current entry
            // again returns before any refresh.
            int index = (int)obj.mData;
            if (index == headindex) return;
            // The flags are set before RefreshPrefabs, because cells draw their highlight from
            // select, so the highlight moves to the new entry.
            EldatoHallManager.Instance.headdata[index].select = true;
            EldatoHallManager.Instance.headdata[headindex].select = false;
            headindex = index;
            HeadScrollView.RefreshPrefabs<headfemedata>(EldatoHallManager.Instance.headdata, false);
            // The preview uses the entry's headid rather than the list index.
            HeadImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + EldatoHallManager.Instance.headdata[headindex].headid.ToString());
        }
        private void OnFrameSelect(EventX obj)
        {
            int index = (int)obj.mData;
            if (index == Frameindex) return;
            EldatoHallManager.Instance.frame[index].select = true;
            EldatoHallManager.Instance.frame[Frameindex].select = false;
            Frameindex = index;
            FrameScrollView.RefreshPrefabs<headfemedata>(EldatoHallManager.Instance.frame, false);
            HeadFrame.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + EldatoHallManager.Instance.frame[Frameindex].frameid.ToString());
        }
        /// <summary>
        /// Each toggle only shows or hides its own list on its value.
        /// </summary>
        private void HeadToggleClick(Toggle toggle, bool value)
        {
            HeadScrollView.gameObject.SetActive(value);
        }
        private void FrameToggleClick(Toggle toggle, bool value)
        {
            FrameScrollView.gameObject.SetActive(value);
        }

        /// <summary>
        /// 关闭页面
        /// </summary>
        private void BtnXClick()
        {
            // Because of this comparison, closing without a change sends nothing to
            // EldatoHallManager.
            RemoveStaticPanel();
            if (headindex != CommonManager.UserData.portrait || Frameindex != CommonManager.UserData.headFrame)
            {
                EldatoHallManager.Instance.SendChangeHeadFream(headindex, Frameindex);
            }
        }
    }
}
