using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Module.Common.Ui.BaseScrollView
{
    /// <summary>
    /// 滑动列表: one copy of the ViewItem template per data element, under MyGrid, in data order.
    /// A refresh replaces the rows; ListData holds them and a row's ViewItemIndex is its position.
    /// </summary>
    public class BaseScrollView : MonoBehaviour
    {
        /// <summary>
        /// 子项模板, carrying a ViewItem component
        /// </summary>
        public GameObject ViewItem;

        /// <summary>
        /// 子项父节点
        /// </summary>
        public Transform MyGrid;

        /// <summary>
        /// 当前数据, a copy of what the last refresh was given
        /// </summary>
        public ArrayList objectsDataArr = new ArrayList();

        /// <summary>
        /// 当前子项, in data order
        /// </summary>
        public List<ViewItem> ListData = new List<ViewItem>();

        /// <summary>
        /// 刷新列表: removes the old rows and builds one row per element, each given its element
        /// before this returns.
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="reset">true moves the grid back to its start; false keeps the scroll position</param>
        public void RefreshPrefabs<T>(IList<T> data, bool reset = true)
        {
            DeleteAllItem();
            objectsDataArr = new ArrayList();
            foreach (T element in data)
            {
                objectsDataArr.Add(element);
            }
            if (reset)
            {
                MyGrid.localPosition = Vector3.zero;
            }
            for (int i = 0; i < objectsDataArr.Count; i++)
            {
                GameObject go = Instantiate(ViewItem, MyGrid);
                go.SetActive(true);
                ViewItem item = go.GetComponent<ViewItem>();
                ListData.Add(item);
                item.SetViewItemData(this, i, objectsDataArr[i]);
            }
        }

        /// <summary>
        /// 清空列表
        /// </summary>
        public void Init()
        {
            DeleteAllItem();
        }

        /// <summary>
        /// 删除所有子项
        /// </summary>
        public void DeleteAllItem()
        {
            foreach (ViewItem item in ListData)
            {
                if (item != null)
                {
                    Destroy(item.gameObject);
                }
            }
            ListData.Clear();
        }
    }
}
