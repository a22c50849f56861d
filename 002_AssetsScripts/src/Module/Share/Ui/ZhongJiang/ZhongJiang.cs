/*
 * Scrolls a ticker of recent prize winners. When the manager raises RefreshWinning, the rows are
 * filled from the winner list and then a self-repeating chain runs: RecursionRefreshWinning picks
 * an entry, EditorData writes it into a row, and MoveList slides every row up by 50. When the
 * first row's tween completes, InvokeRefreshWinning is scheduled one second later and starts the
 * next step, so each step takes about 1.5 s. _indexData picks the row to write and _numberData
 * picks the list entry; both keep growing and are reduced by modulo.
 */
using System;
using System.Collections.Generic;
using Assets.Loader.Scripts.Logic;
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Share.Mananger;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using foundation;

namespace Assets.Scripts.Module.Share.Ui.ZhongJiang
{
    public class ZhongJiang : MonoBehaviour
    {
        public List<ZhongJiangItem> LayoutItemList;

        /// <summary>
        /// Set while the rows are tweening; each row's completion callback clears it.
        /// </summary>
        private bool _isMoveing;
        /// <summary>
        /// Count of rows written so far; taken modulo the row count, it picks the row EditorData
        /// overwrites. Zero means the initial fill has not run yet.
        /// </summary>
        private int _indexData;

        //是否正在刷新
        private bool _isUpdate = false;

        /// <summary>
        /// 当前滚动到的数据下标
        /// </summary>
        private int _numberData;

        // Use this for initialization
        void Start()
        {
            ZhuanPanMananger.Instance.addEventListener("RefreshWinning", RefreshWinning); 

            ZhuanPanMananger.Instance.SendWinning();

        }

        private void OnDestroy()
        {
            ZhuanPanMananger.Instance.removeEventListener("RefreshWinning", RefreshWinning);
        }


        /// <summary>
        /// Only the first event starts the chain; later events are ignored while _isUpdate is set,
        /// since the chain re-reads the manager's list on every step anyway.
        /// </summary>
        private void RefreshWinning(EventX obj)
        {
            if (_isUpdate)
                return;

            _isUpdate = true;

            RecursionRefreshWinning();
        }


        /// <summary>
        /// 递归刷新获奖数据
        /// </summary>
        private void RecursionRefreshWinning()
        {
            if (ZhuanPanMananger.Instance.ZhuanPanWinning.PhpLoaderData == null)
                return;

            var list = ZhuanPanMananger.Instance.ZhuanPanWinning.PhpLoaderData.data.list;
            // An empty list ends the chain and clears _isUpdate so a later RefreshWinning event
            // can start it again.
            if (list == null || list.Length == 0)
            {
                _isUpdate = false;
                return;
            }

            //每一个都刷新一下
            if (_indexData == 0)
            {
                // The initial fill writes at most six rows directly, e.g. a 3-entry list fills
                // rows 0 to 2 and a 10-entry list fills rows 0 to 5.
                int count = list.Length;

                //优化5行先自己刷新
                if (list.Length >= 6)
                {
                    count = 6;
                }

                for (int i = 0; i < count; i++)
                {
                    LayoutItemList[i].MyText.text = list[i].userName + "<color=#fc2401>获得</color>" + list[i].awardDesc;
                }

                // The next written row is row 5, modulo the row count.
                _indexData = 5;

            }

            // Cycles through the list: with 4 entries, _numberData 5 picks entry 1.
            int itemNumber = _numberData % list.Length;
            _numberData++;

            //滚到某里面
            EditorData(list[itemNumber].userName + "<color=#fc2401>获得</color>" + list[itemNumber].awardDesc, () =>
            {
                // Runs once the first row's 0.5 s tween finishes, adding a 1 s pause before the
                // next step.
                Invoke("InvokeRefreshWinning", 1);
            });
        }
        //一秒后刷新
        private void InvokeRefreshWinning()
        {
            RecursionRefreshWinning();
        }


        /// <summary>
        /// A call made while the rows are still moving is dropped, and its action never runs.
        /// </summary>
        public void EditorData(string data, Action action)
        {
            if (_isMoveing)
                return;

            _isMoveing = true;

            //获得当前指针下标
            LayoutItemList[_indexData % LayoutItemList.Count].MyText.text = data;

            _indexData++;

            MoveList(action);
        }

        /// <summary>
        /// 按队列移动
        /// </summary>
        private void MoveList(Action action)
        {
            // Every row moves up 50 units over 0.5 s, starting from its current position.
            for (int i = 0; i < LayoutItemList.Count; i++)
            {
                var itemValue = LayoutItemList[i];

                // The callback runs once per row; only the first row in LayoutItemList fires
                // the action.
                itemValue.MyRectTransform.DOLocalMoveY(itemValue.MyRectTransform.localPosition.y + 50, 0.5f).onComplete = delegate
                {
                    _isMoveing = false;

                    if (action != null && itemValue == LayoutItemList[0])
                    {
                        action.Invoke();
                    }

                    // A row that ends at y 130 or higher wraps to -136 at the bottom, so the same
                    // rows keep cycling.
                    if (itemValue.MyRectTransform.localPosition.y >= 130)
                    {
                        itemValue.MyRectTransform.localPosition = new Vector3(0, -136, 0);
                    }
                };
            }
        }
    }
}
