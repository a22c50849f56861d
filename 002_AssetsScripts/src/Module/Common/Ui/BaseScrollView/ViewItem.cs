using UnityEngine;

namespace Assets.Scripts.Module.Common.Ui.BaseScrollView
{
    /// <summary>
    /// 滑动列表子项. BaseScrollView hands each row its element through RefreshChildData when it
    /// builds the row; Start then runs OnStart and OnInit, and OnDestroy runs OnRemove.
    /// </summary>
    public abstract class ViewItem : MonoBehaviour
    {
        /// <summary>
        /// 子项序号, the row's position in its list
        /// </summary>
        [HideInInspector]
        public int ViewItemIndex;

        private BaseScrollView _baseScrollView;

        /// <summary>
        /// 接收通知; isMine is true on the row that sent it
        /// </summary>
        public abstract void OnReceived(bool isMine);

        /// <summary>
        /// 被创建之后先执行
        /// </summary>
        protected abstract void OnStart();

        /// <summary>
        /// 初始化, after OnStart
        /// </summary>
        protected abstract void OnInit();

        /// <summary>
        /// 被移除之后执行
        /// </summary>
        protected abstract void OnRemove();

        /// <summary>
        /// 刷新子节点数据
        /// </summary>
        protected abstract void RefreshChildData(object data);

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetViewItemData(BaseScrollView baseScrollView, int index, object data)
        {
            _baseScrollView = baseScrollView;
            ViewItemIndex = index;
            RefreshChildData(data);
        }

        /// <summary>
        /// 通知所有子项: OnReceived(true) on this row, OnReceived(false) on the other rows of its list.
        /// </summary>
        protected void SendAllViewItem()
        {
            foreach (ViewItem item in _baseScrollView.ListData)
            {
                if (item != null)
                {
                    item.OnReceived(item == this);
                }
            }
        }

        private void Start()
        {
            OnStart();
            OnInit();
        }

        private void OnDestroy()
        {
            OnRemove();
        }
    }
}
