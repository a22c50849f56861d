/*
 * Shows the scrolling "big horn" broadcast banner. It listens for "HornStart" and "HornEnding"
 * from HallBigHornManager, and skips subscribing when AppConst.GetExternalNetwork is true.
 * HornStart activates the panel, resets both scroll roots to the manager's IntPosX, chooses which
 * root will scroll, and fills in either a plain message or a templated win announcement. Update
 * then copies IntPosX onto the chosen root every frame, so the manager drives the scroll position
 * and the panel only mirrors it. HornEnding hides the panel again.
 */
using System;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using LuaFramework;
using UnityEngine;
using UnityEngine.UI;
using foundation;

namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallBigHornPanel : NBasePanel
    {
        public Text TextBigHorn;

        public GameObject MoveLayout;
        public GameObject MoveTextRoot;
        public Text TextVip;
        public Text TextName;
        public Text TextGame;
        public Text TextTitle;
        public Text TextMoney;
        public Text TextParam1;
        public Text TextParam2;
        public Text TextParam3;
        /// <summary>
        /// The transform that Update moves. It is set by OnInit, and then again on each HornStart.
        /// </summary>
        private RectTransform _textRectTransform;

        protected override void OnStart()
        {
            if (AppConst.GetExternalNetwork)
                return;
            
            AlwaySingle<HallBigHornManager>.Instance.addEventListener("HornStart", HornStart);
            AlwaySingle<HallBigHornManager>.Instance.addEventListener("HornEnding", HornEnding);
        }

        protected override void OnInit()
        {
            // Starts hidden. Unity does not run Update on an inactive object, so no scrolling
            // happens until HornStart activates the panel.
            this.gameObject.SetActive(false);
            _textRectTransform = MoveLayout.GetComponent<RectTransform>();
        }

        protected override void OnRemove()
        {
            AlwaySingle<HallBigHornManager>.Instance.removeEventListener("HornStart", HornStart);
            AlwaySingle<HallBigHornManager>.Instance.removeEventListener("HornEnding", HornEnding);
        }

        private void HornStart(EventX eventX)
        {
            PBSynNotice data = (PBSynNotice)eventX.mData;
            base.gameObject.SetActive(true);

            // The local names are crossed: moveLayout holds MoveTextRoot's transform, and moveText
            // holds MoveLayout's.
            RectTransform moveLayout = MoveTextRoot.GetComponent<RectTransform>();
            RectTransform moveText = MoveLayout.GetComponent<RectTransform>();

            moveLayout.anchoredPosition = new Vector3(HallBigHornManager.Instance.IntPosX, 0, 0);
            moveText.anchoredPosition = new Vector3(HallBigHornManager.Instance.IntPosX, 0, 0);

            // Race ids 4 and 5 are plain text messages: only param[0] is shown, and MoveTextRoot
            // is the root that scrolls.
            if (data.raceId == 4 || data.raceId == 5)
            {
                _textRectTransform = moveLayout;
                TextBigHorn.text = data.param[0];
            }
            else
            {
                _textRectTransform = moveText;

                // Ids 1 to 3 set the connector words between the dynamic fields. Any other id
                // leaves the connector words from the previous horn in place.
                switch (data.raceId)
                {
                    case 1:
                        TextParam1.text = "在";
                        TextParam2.text = "中拿到";
                        TextParam3.text = "，一把赢得";
                        break;
                    case 2:
                        TextParam1.text = "在";
                        TextParam2.text = "压中";
                        TextParam3.text = "，一把赢得";
                        break;
                    case 3:
                        TextParam1.text = "使用";
                        TextParam2.text = "炮击杀";
                        TextParam3.text = "获得";
                        break;
                    default:
                        break;
                }

                // Indices 0 to 4 fill VIP, name, game, title and money in that order. Extra params
                // are ignored. With fewer params, the remaining fields keep their previous text.
                for (int i = 0; i < data.param.Length; i++)
                {
                    if (i == 0)
                    {
                        TextVip.text = data.param[i];
                    }
                    if (i == 1)
                    {
                        TextName.text = data.param[i];
                    }
                    if (i == 2)
                    {
                        TextGame.text = data.param[i];
                    }
                    if (i == 3)
                    {
                        TextTitle.text = data.param[i];
                    }
                    if (i == 4)
                    {
                        try
                        {
                            // The amount is divided by 1000 and shown with two decimals: for
                            // example, "123456" becomes 123.456 and is shown as "123.46". Any
                            // parse failure shows the raw string instead.
                            var num = long.Parse(data.param[i]) / 1000f;
                            TextMoney.text = num.ToString("f2");
                        }
                        catch (Exception)
                        {
                            TextMoney.text = data.param[i];
                        }
                    }
                }
            }
        }


        private void HornEnding(EventX eventX)
        {
            base.gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs only while the panel is active, and takes its position from the manager every
        /// frame.
        /// </summary>
        private void Update()
        {
            _textRectTransform.anchoredPosition = new Vector3(HallBigHornManager.Instance.IntPosX, 0, 0);
        }
    }
}
