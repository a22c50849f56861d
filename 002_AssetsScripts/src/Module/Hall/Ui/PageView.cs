/*
 * A three-slot endless carousel. action[0..2] show the previous, current and next sprite, and the
 * scroll rect rests at normalized 0.5 on the middle slot. A drag end or the five-second AutoFlip
 * first changes pagesIndex and updates the toggle, button, QR code and website text. Update then
 * lerps the position toward 1 or 0 and, on arrival, snaps back to 0.5 and calls setImage, so the
 * middle slot now shows the new page and the jump is not seen. The flags isDrag, stopMove and
 * isAutomatic choose which branch of Update runs, and both branches stay idle while stopMove is
 * true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using QRCoder;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.WeiXin;
using Assets.Scripts.Module.Tool;

namespace Assets.Scripts.Module.Hall.Ui
{
    /// <summary>
    /// 无限滚动的ScrollRect
    /// </summary>
    public class PageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        ScrollRect rect; //滚动视图组件
        public RectTransform content;
        private float startTime = 0f;
        private float startDragHorizontal = 0f;
        public Transform toggleList;
        private int pagesIndex = 0;
        public float smooting = 5f;
        public List<Image> action;
        public List<Sprite> imageLiset = new List<Sprite>();
        bool isDrag = false;
        bool isAutomatic = true;//判断是不是刚开始状态
        bool stopMove = true;//防止位置发生改变
        public Button btn;
        public UnityEngine.UI.Text webSiteText;
        public RawImage qrCodeimg;

        public List<Sprite> pressedSpriteList = new List<Sprite>();




        void Start()
        {
            //绑定btn
            btn.onClick.AddListener(jumpUrl);
            //拿到scrilRect组件
            rect = transform.GetComponent<ScrollRect>();
            RectTransform mRectTransform = GetComponent<RectTransform>();
            // The content is as wide as all its children side by side: for example 3 children in a
            // 600-wide view give 1800.
            float contentSize = content.transform.childCount * mRectTransform.rect.width;
            content.sizeDelta = new Vector2(contentSize, mRectTransform.rect.height);
            //一开始是在第一张图片的位置
            rect.horizontalNormalizedPosition = 0.5f;
            // These three lines need at least two sprites in imageLiset and three Images in
            // action; the left slot wraps to the last sprite.
            action[0].sprite = imageLiset[imageLiset.Count - 1];
            action[1].sprite = imageLiset[0];
            action[2].sprite = imageLiset[1];
            //btn
            setBtn();
            //网址
            webSiteText.text = AppConfig.WebSite;
            setWebSite();


            var width = qrCodeimg.rectTransform.rect.width;
            var url = AppConfig.ShareUrl;

            // The separator depends on whether the share URL already has a query: "…/s" becomes
            // "…/s?userId=42" and "…/s?a=1" becomes "…/s?a=1&userId=42".
            if (AppConfig.ShareUrl.IndexOf("?") != -1)
            {
                url = url + "&userId=" + CommonManager.UserId.ToString();
            }
            else
            {
                url = url + "?userId=" + CommonManager.UserId.ToString();
            }
            //设置二维码
            qrCodeimg.texture = CreateQRCode(url, (int)width, QRCodeGenerator.ECCLevel.M);
            // The QR code is built once here, and setQrCode only shows it while pagesIndex is 1.
            setQrCode();
            //轮播
            InvokeRepeating("AutoFlip", 5, 5);
        }
        Texture2D CreateQRCode(string data, int width, QRCodeGenerator.ECCLevel level = QRCodeGenerator.ECCLevel.M)
        {
            Texture2D ttttt;
            using (QRCodeGenerator generator = new QRCodeGenerator())
            {
                using (QRCodeData qrCodeData = generator.CreateQrCode(data, level, false))
                {
                    // Integer division floors the module size: a 300 px image and 29 modules give
                    // 10 px per module.
                    int pixelPerModule = width / qrCodeData.ModuleMatrix.Count;
                    var qrCode = new UnityQRCode(qrCodeData);
                    ttttt =  qrCode.GetGraphic(pixelPerModule);
                }
            }
            return ttttt;
        }

        //自动播放
        void Update()
        {
            // startTime counts from the last reset, and Mathf.Lerp clamps t at 1. With smooting 5,
            // t reaches 1 after 0.2 s, and the position then lands exactly on its target.
            startTime += Time.deltaTime;
            //差值
            float interpolation = startTime * smooting;
            //位置要求不介于0-1并且没有被拖拽
            if (!isDrag && !stopMove && !isAutomatic)
            {
                // startDragHorizontal holds the release position: above 0.5 means the user pulled
                // toward the next page, so the rect slides to the right end.
                if (startDragHorizontal > 0.5f)
                {
                    rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, 1, interpolation);
                }
                else
                {
                    rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, 0, interpolation);
                }
                //防止差值问题造成的位置发生变化
                if (rect.horizontalNormalizedPosition >= 0.9999f || rect.horizontalNormalizedPosition <= 0.001f)
                {
                    stopMove = true;
                    // Snapping to the middle and reloading the three sprites around the new
                    // pagesIndex happen together, so the picture on screen does not change.
                    rect.horizontalNormalizedPosition = 0.5f;
                    setImage();
                    // Because stopMove is now true, neither branch runs again until a drag ends or
                    // AutoFlip fires.
                    isAutomatic = true;
                }
            }
            if (!isDrag && isAutomatic && !stopMove)
            {
                // The automatic branch always moves toward 1, matching the nextPage call in
                // AutoFlip.
                rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, 1, interpolation);
                //防止差值问题造成的位置发生变化
                if (rect.horizontalNormalizedPosition >= 0.9999f || rect.horizontalNormalizedPosition <= 0.001f)
                {
                    startTime = 0f;
                    isAutomatic = false;
                    stopMove = true;
                    rect.horizontalNormalizedPosition = 0.5f;
                    setImage();
                }
            }
        }
        //开始拖拽
        public void OnBeginDrag(PointerEventData eventData)
        {
            isDrag = true;
            // Clearing isAutomatic keeps the automatic branch from fighting the drag.
            isAutomatic = false;
            //停止轮播
            CancelInvoke("AutoFlip");
        }
        //拖拽结束后（切换图片）
        public void OnEndDrag(PointerEventData eventData)
        {
            //拖拽后的位置
            if (rect.horizontalNormalizedPosition > 0.5f)
            {
                // The page index changes at release, before the slide animates, so the side
                // controls switch at once.
                nextPage();
            }
            else
            {
                onPage();
            }
            // Read after the page choice, and since both use the 0.5 threshold, the slide
            // direction always agrees with the new index.
            startDragHorizontal = rect.horizontalNormalizedPosition;
            setToggle();
            setBtn();
            setQrCode();
            setWebSite();
            isDrag = false;
            // Restarts the lerp time so the slide takes its full 0.2 s from here.
            startTime = 0f;
            //防止label已经标记好，不再重新标记
            stopMove = false;
            //再次启动轮播
            InvokeRepeating("AutoFlip", 5, 5);
        }

        void AutoFlip()
        {
            // A drag in progress wins over the timer.
            if (isDrag)
            {
                return;
            }
            startTime = 0f;
            //防止label已经标记好，不再重新标记
            stopMove = false;
            isAutomatic = true;
            // Kept just above 0.5 so that, if the drag branch ran instead, it would also head to
            // the next page.
            startDragHorizontal = 0.5001f;
            nextPage();
            setToggle();
            setBtn();
            setQrCode();
            setWebSite();
        }

        //左右设置图片
        void setImage()
        {
            // The index wraps at both ends: with 4 sprites, index 0 fills the slots with 3, 0, 1
            // and index 3 fills them with 2, 3, 0.
            action[1].sprite = imageLiset[pagesIndex];
            if (pagesIndex - 1 == -1)
            {
                action[0].sprite = imageLiset[imageLiset.Count - 1];
            }
            else
            {
                action[0].sprite = imageLiset[pagesIndex - 1];
            }
            if (pagesIndex + 1 == imageLiset.Count)
            {
                action[2].sprite = imageLiset[0];
            }
            else
            {
                action[2].sprite = imageLiset[pagesIndex + 1];
            }
        }


        //设置toggle
        public void setToggle()
        {
            // toggleList needs at least as many children as imageLiset has sprites, or GetChild
            // throws.
            toggleList.GetChild(pagesIndex).GetComponent<Toggle>().isOn = true;
        }

        void nextPage()
        {
            // Wraps forward: with 4 sprites, index 3 becomes 0.
            if (pagesIndex == imageLiset.Count - 1)
            {
                pagesIndex = 0;
            }
            else
            {
                pagesIndex += 1;
            }
        }

        void onPage()
        {
            if (pagesIndex == 0)
            {
                // Wraps backward: index 0 becomes the last index.
                pagesIndex = imageLiset.Count - 1;
            }
            else
            {
                pagesIndex -= 1;
            }
        }
        void jumpUrl()
        {
            // Only pages 0 and 2 do anything on click; page 1 shows the QR code instead.
            if (pagesIndex == 0)
            {
                Debug.Log("跳转网页");
                HelpUtils.OpenUrl(AppConfig.ForceUpdateUrl);
            }
            else if (pagesIndex == 2)
            {
                Debug.Log("copy url");
                AlwaySingle<WeiXinMananger>.Instance.CopyToPhone(AppConfig.ShareUrl, "官网地址已复制成功，欢迎推荐给您的好友。");
            }
        }

        //设置按钮
        void setBtn()
        {
            // A fresh SpriteState also clears any highlighted or disabled sprite. Pages 0 and 2
            // need pressedSpriteList to hold at least two entries.
            UnityEngine.UI.SpriteState state = new UnityEngine.UI.SpriteState();
            if (pagesIndex == 0)
            {

                state.pressedSprite = pressedSpriteList[0];
                btn.spriteState = state;
            }
            else if (pagesIndex == 2)
            {
                state.pressedSprite = pressedSpriteList[1];
                btn.spriteState = state;
            }
            else
            {
                state.pressedSprite = null;
                btn.spriteState = state;
            }
        }

        void setQrCode()
        {
            if (pagesIndex == 1)
            {
                qrCodeimg.gameObject.SetActive(true);
            }
            else
            {
                qrCodeimg.gameObject.SetActive(false);
            }
        }


        void setWebSite()
        {
            // The website text shows only on page 2, the same page where the button copies the
            // share URL.
            if (pagesIndex == 2)
            {
                webSiteText.gameObject.SetActive(true);
            }
            else
            {
                webSiteText.gameObject.SetActive(false);
            }
        }
    }
}
