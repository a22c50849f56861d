/*
 * Keeps a horizontally scrolling hall grid's left and right arrows, and the HallLeftPanel beside
 * it, in step with the grid. Awake decides whether the grid is wider than its viewport. If it is
 * not, both arrows are hidden and Update only repositions the panel. Otherwise, each frame flips
 * which arrow shows once the grid passes either end. Arrow clicks and the manager's
 * "SetHallMoveLeft" event tween the grid toward one end. That event listener is registered in
 * Awake and removed in OnDestroy.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoHall.Mananger;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Module.EldatoHall.HallUi
{
    public class HallScrollViewShow : MonoBehaviour,IBeginDragHandler, IEndDragHandler
    {
        public BaseScrollView MyBaseScrollView;
        public GameObject ArrowLeft;
        public GameObject ArrowRight;

        private RectTransform _myRectTransform;
        private RectTransform _gridTransform;

        /// <summary>
        /// 辅助框
        /// </summary>
        public GameObject HallLeftPanel;

        private bool IsAllowMove;
        /// <summary>
        /// True shows the right arrow. It starts true because the grid begins at its left end with
        /// more content to the right.
        /// </summary>
        private bool IsRight = true;

        /// <summary>
        /// HallLeftPanel's starting offset. SetPanel adds it to the grid's anchored position so the
        /// panel scrolls with the grid.
        /// </summary>
        private Vector2 leftPanelVector2;

        public void Awake()
        {
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("SetHallMoveLeft", SetHallMoveLeft);
            UGUIEventTriggerListener.Get(ArrowLeft).onClick += OnArrowLeft;
            UGUIEventTriggerListener.Get(ArrowRight).onClick += OnArrowRight;
            _myRectTransform = GetComponent<RectTransform>();
            _gridTransform = MyBaseScrollView.MyGrid.GetComponent<RectTransform>();

            // Arrows are set from IsRight first. IsMove may then hide both when no scrolling is
            // needed.
            SetArrow();
            ArrowLeft.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.65f).SetLoops(-1, LoopType.Yoyo);
            ArrowRight.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.65f).SetLoops(-1, LoopType.Yoyo);
            IsAllowMove = IsMove();
            var myRectTransform = HallLeftPanel.GetComponent<RectTransform>();
            // This is read in Awake, before the first Update calls SetPanel, so it holds the
            // panel's own offset and not one already shifted by the grid.
            leftPanelVector2 = myRectTransform.anchoredPosition;
        }

        private void OnDestroy()
        {
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("SetHallMoveLeft", SetHallMoveLeft);
        }

        /// <summary>
        /// 再次检查是否允许拖动(主要是给 appendPrefab做用)
        /// </summary>
        public void CheckWhetherAllowMove()
        {
            IsAllowMove = IsMove();
        }

        void Update()
        {
            CheckDirect();
        }

        private bool IsMove()
        {
            var myRectTransform = _myRectTransform.rect;

            // 判断是否需要拖动功能
            if (myRectTransform.width - _gridTransform.sizeDelta.x >= 0)
            {
                ArrowLeft.SetActive(false);
                ArrowRight.SetActive(false);
                return false;
            }
            return true;

        }

        private void CheckDirect()
        {
            // The panel follows the grid even when moving is disallowed, because this runs before
            // the early return.
            SetPanel();
            var x = _gridTransform.transform.localPosition.x;

            var myRectTransform = _myRectTransform.rect;
            var myw = myRectTransform.width;

            if (IsAllowMove == false) return;
        
            // With the 800/1200 example the limit is -400. Passing it means the right end was
            // reached, so the left arrow shows. Between the two ends, IsRight keeps its last
            // value.
            if (x < myw - _gridTransform.sizeDelta.x)
            {
                IsRight = false;
            }

            
            if (x > 0)
            {
                IsRight = true;
            }

            SetArrow();
            SetPanel();
        }

        private void SetArrow()
        {
            ArrowLeft.SetActive(!IsRight);
            ArrowRight.SetActive(IsRight);
        }

        private void SetPanel()
        {
            var myRectTransform = HallLeftPanel.GetComponent<RectTransform>();
            myRectTransform.anchoredPosition = new Vector2(_gridTransform.anchoredPosition.x + leftPanelVector2.x, _gridTransform.anchoredPosition.y + leftPanelVector2.y);
        }

        void OnArrowLeft(GameObject obj)
        {
            // Targets x = 10, just past the left limit of 0, so CheckDirect sees x > 0 and
            // switches to the right arrow.
            _gridTransform.transform.DOLocalMoveX(10, 0.5f);
        }
        private void SetHallMoveLeft(foundation.EventX obj)
        {
            // Same move as the left arrow. The left arrow is hidden explicitly once the tween
            // completes.
            _gridTransform.transform.DOLocalMoveX(10, 0.5f).onComplete = () =>
            {
                ArrowLeft.SetActive(false);
            }; 

        }

        void OnArrowRight(GameObject obj)
        {
            var myRectTransform = _myRectTransform.rect;
            var x = myRectTransform.width - _gridTransform.sizeDelta.x;

            Debug.Log("移动到：" + x.ToString());
            // Overshoots the right limit by 10. With the 800/1200 example the target is -410,
            // below -400, so CheckDirect switches IsRight to false.
            _gridTransform.transform.DOLocalMoveX(x-10, 0.5f);
        }

        /// <summary>
        /// These drag callbacks are empty. Dragging changes arrows only through CheckDirect in
        /// Update.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        { 
        }
    }
}
