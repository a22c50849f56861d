/*
 * Turns a horizontal ScrollRect into paged snapping. Start sizes the content to one viewport width
 * per child and stores each page's normalized scroll position in posList. Buttons and drag ends
 * change pageNumber and call setpageNumber, which clamps the value, updates button visibility and
 * sets targethorizontal. Update then eases the scroll position toward that target until the easing
 * time runs out. While a drag is in progress, isDrag keeps Update from moving the view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace Assets.Scripts.Module.EldatoPersonInfo.Ui
{
    /// <summary>
    /// vip滚动视图
    /// </summary>
    public class vipScrollView : MonoBehaviour, IBeginDragHandler,IEndDragHandler
    {


        /// <summary>
        /// The horizontalNormalizedPosition of each page, one entry per content child, running from
        /// 0 for the first page to 1 for the last.
        /// </summary>
        private List<float> posList = new List<float>();                  //每个item的标准位置   

        private ScrollRect rect;

        private int currentPageIndex = -1;

        /// <summary>
        /// While false, Update keeps easing toward targethorizontal; setpageNumber sets it false
        /// and Update sets it true once the ease finishes.
        /// </summary>
        private bool stopMove = true;       //停止控制  

        /// <summary>
        /// Multiplies elapsed time in the ease: at 1 a move completes after about one second, at 2
        /// after about half a second.
        /// </summary>
        public float smooting = 1;       //移动速度  

        private float targethorizontal = 0;        //目标位置  

        private bool isDrag = false;                   //是否拖拽中  

        public Action<int> OnPageChanged;                  //注册委托  

        public float sensitivity = 1000;                   //手势识别灵敏度     

        public RectTransform content;                      //scrollView的content            

        private float startTime;                           //开始时间  

        private float startDragHorizontal;                 //开始拖拽的位置  

        private int pages;

        /** 下一页按钮 */
        public Button nextPageBtn;

        /** 上一页按钮 */
        public Button onPageBtn;

        /** 当前页 */
        private int pageNumber;

        private void Start()
        {
            rect = transform.GetComponent<ScrollRect>();            //获得ScrollRect组件 

            RectTransform rt = GetComponent<RectTransform>();       //获得控件的RectTransform  

            //为ScrollView的Content动态设置长度  
            float contentwidth = content.transform.childCount * rt.rect.width;
            // Content width is the child count times the viewport width; for example, 6 children
            // in an 800-wide viewport give 4800.
            content.sizeDelta = new Vector2(contentwidth, rt.rect.height);
            
            var rect1 = content.rect;
            var width = rect1.width - rt.rect.width;
            // Page i sits at i viewport widths divided by the scrollable width (content minus
            // viewport). With 4800 and 800 the scrollable width is 4000, so the pages land at 0,
            // 0.2, 0.4, 0.6, 0.8 and 1.
            for (int i = 0; i < rect.content.transform.childCount; i++)
            {
                //为标准列表赋值位置
                posList.Add(rt.rect.width * i / width);
            }

            // Applies the starting pageNumber, which is 0 unless vipPageNumber set it earlier, and
            // starts the ease toward it.
            setpageNumber();
            // 给下一页按钮添加功能
            nextPageBtn.onClick.AddListener(nextPageBtnXClick);
            // 给上一页按钮添加功能
            onPageBtn.onClick.AddListener(onPageBtnClick);

        }
        /// <summary>
        /// 下一页按钮
        /// </summary>
        private void nextPageBtnXClick()
        {
            pageNumber += 1;
            setpageNumber();
        }

        /// <summary>
        /// 上一页按钮
        /// </summary>
        private void onPageBtnClick()
        {
            pageNumber -= 1;
            setpageNumber();
        }

        /// <summary>
        /// 设置每页滑动多少
        /// </summary>
        private void setpageNumber()
        {
            // Clamps pageNumber into 0..posList.Count-1. The previous button hides on the first
            // page, the next button hides on the last, and both show on the pages in between.
            if (pageNumber <= 0)
            {
                pageNumber = 0;
                onPageBtn.gameObject.SetActive(false);
            }
            else if (pageNumber >= posList.Count - 1)
            {
                pageNumber = posList.Count - 1;
                nextPageBtn.gameObject.SetActive(false);
            }
            else
            {
                onPageBtn.gameObject.SetActive(true);
                nextPageBtn.gameObject.SetActive(true);
            }
            // Resetting startTime restarts the ease from the current position, and clearing
            // stopMove lets Update run it.
            isDrag = false;
            stopMove = false;
            startTime = 0;
            targethorizontal = posList[pageNumber];
        }

        /// <summary>
        /// 跳到第几页
        /// </summary>
        /// <param name="page"></param>
        public void vipPageNumber(int page)
        {
            Debug.Log("传进来的page---" + page);
            // Only stores the page; nothing moves until setpageNumber next runs, so a call made
            // before Start takes effect there.
            pageNumber = page;
        }
        private void Update()
        {
            //按一定的时间和速度平滑的移动pos位置  
            if (!isDrag && !stopMove)
            {
                startTime += Time.deltaTime;
                float t = startTime * smooting;
                // Lerps from the current position with a growing t, so each frame covers a larger
                // share of the remaining gap. Once t reaches 1, Lerp returns the target exactly
                // and the move stops.
                rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal, t);
                if (t >= 1)
                    stopMove = true;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Stops Update's ease so it does not fight the finger, and records where the drag
            // began.
            isDrag = true;
            startDragHorizontal = rect.horizontalNormalizedPosition;
            Debug.Log("拖拽开始");

        }

        public void OnEndDrag(PointerEventData eventData)
        {
            Debug.Log("拖拽结束");
            //获得拖拽结束和开始方向差 是否大于零 判断向左或向右拖拽 并使index自增或自减  
            float dragMovedDistance = rect.horizontalNormalizedPosition - startDragHorizontal;
            // A change above 0.01 in normalized position counts as a page turn; with six pages
            // spaced 0.2 apart, that is a twentieth of one page step. Smaller drags keep the
            // current page and snap back to it.
            if (dragMovedDistance >0.01)
            {
                pageNumber += 1;
            }
            else if (dragMovedDistance < -0.01)
            {
                pageNumber -= 1;
            }
            setpageNumber();

        }

    }
}
