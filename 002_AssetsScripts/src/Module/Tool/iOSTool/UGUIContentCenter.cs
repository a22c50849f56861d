/// <summary>
/// UGUI滑动
/// </summary>
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Tool.iOSTool
{
    /// <summary>
    /// Pages a horizontal GridLayoutGroup row one cell at a time by moving its local x, where 0
    /// shows the first cell and -(cell width × (childCount − 1)) the last. Update records the
    /// pointer x on press. On release it resumes paused tweens if the pointer did not move, and
    /// otherwise snaps the row to a cell boundary. PopLeftMove and NextRightMove step one cell from
    /// the current boundary, and _isPlaying blocks a new step while one is running.
    /// </summary>
    public class UGUIContentCenter : MonoBehaviour
    {
        /// <summary>
        /// 自动触发偏移距离
        /// </summary>
        const float MaxMoveNext = 350;
        /// <summary>
        /// 补充移动时间
        /// </summary>
        const float MoveSpeed = 0.6f;

        private float _cellSizeX;
        private float _moveDistance;
        private bool _isPlaying;
        private Tween _tween;
        private GridLayoutGroup _myGridLayout;

        void Awake()
        {
            _myGridLayout = this.gameObject.GetComponent<GridLayoutGroup>();
            _cellSizeX = _myGridLayout.cellSize.x;
        }

        void Start() { }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (!_isPlaying)
                    this.transform.DOPause();
                _moveDistance = Input.mousePosition.x;
            }
            if (Input.GetMouseButtonUp(0))
            {
                // Only an exactly unchanged pointer x counts as a tap; any movement at all leads
                // to the snap.
                if (Mathf.Abs(_moveDistance - Input.mousePosition.x) <= 0)
                {
                    this.transform.DOPlay();
                    return;
                }
                SetGridCenterX_LeftToRight();
            }
        }

        /// <summary>
        /// 左向右轮换
        /// </summary>
        public void PopLeftMove()
        {
            var toX = BackMoveTarget() + _cellSizeX;
            if (toX > 0)
                return;
            if (_isPlaying)
                return;
            _isPlaying = true;
            _tween = this.transform.DOLocalMoveX(toX, MoveSpeed);
            _tween.onComplete = () =>
            {
                _isPlaying = false;
                this.transform.DOKill();
            };
        }

        /// <summary>
        /// 右向左轮换
        /// </summary>
        public void NextRightMove()
        {
            int childCount = this.gameObject.transform.childCount;
            float toX = BackMoveTarget() - _cellSizeX;
            float maxX = _cellSizeX * (childCount - 1);
            // With four 200-wide cells maxX is 600, so from -400 the target -600 is allowed, but
            // from -600 the target -800 is rejected.
            if (toX < -maxX)
                return;
            if (_isPlaying)
                return;
            _isPlaying = true;
            _tween = this.transform.DOLocalMoveX(toX, MoveSpeed);
            _tween.onComplete = () =>
            {
                _isPlaying = false;
                this.transform.DOKill();
            };
        }

        /// <summary>
        /// 当前回归的目标位置
        /// </summary>
        private float BackMoveTarget()
        {
            // Floors the offset to whole cells: with 200-wide cells and x = -450, bit is 2 and the
            // result is -400.
            int bit = (int)(Mathf.Abs(this.transform.localPosition.x) / _cellSizeX);
            return -(_cellSizeX * bit);
        }

        /// <summary>
        /// 继续移动补足
        /// </summary>
        private void SetGridCenterX_LeftToRight()
        {
            int childCount = this.gameObject.transform.childCount;
            float treX = this.transform.localPosition.x;
            if (treX > 0)
                treX = 0;
            float maxX = -_cellSizeX * (childCount - 1);
            if (treX < maxX)
                treX = maxX;
            float abstX = Mathf.Abs(treX);
            int bit = (int)(abstX / _cellSizeX);
            float surplus = abstX % _cellSizeX;
            float halfValue = _cellSizeX / 2;
            float toX = 0;                                         //需要移动的【目标】
            toX = -(_cellSizeX * bit);
            float channelX = _moveDistance - Input.mousePosition.x;
            float absChannelX = Mathf.Abs(channelX);
            // Nothing happens if the row already rests on a boundary inside its range, the pointer
            // did not move, or a step tween is running.
            if ((Math.Abs(surplus) <= 0 && treX == this.transform.localPosition.x) || absChannelX <= 0 || _isPlaying)
                return;
            if (absChannelX > MaxMoveNext)
            {
                // Drags longer than MaxMoveNext screen pixels choose the page by direction. A
                // rightward drag (channelX negative) keeps the floored page, showing the earlier
                // cell. A leftward drag forces half a cell of surplus, which rounds to the next
                // cell.
                if (channelX < 0)
                    surplus = 0;
                else
                    surplus = halfValue;
            }
            // Otherwise the row rounds to the nearest cell: at x = -530 with 200-wide cells, the
            // surplus of 130 passes the half of 100, so the target becomes -600, clamped to the
            // last cell.
            if (surplus < halfValue)
                toX = toX;
            else
            {
                toX -= _cellSizeX;
                if (toX < maxX)
                    toX = maxX;
            }
            this.transform.DOKill();
            this.transform.DOLocalMoveX(toX, MoveSpeed);
        }

    }
}
