/*
 * Keeps a doubly linked list of parameterless callbacks, each paired with a data value, and
 * invokes them in insertion order. A dictionary maps each delegate to its node, so a delegate is
 * linked at most once. Each node has an active flag: 1 is live, 0 is removed, and 2 is added
 * during the running dispatch. While dispatch runs, add and remove only change this flag, and
 * dispatch unlinks or revives the flagged nodes after its walk. Removed nodes (up to MAX) and
 * dispatch's temporary lists (up to 300) go into static pools shared by every instance with the
 * same T.
 */
using System.Collections.Generic;
using UnityEngine;

namespace foundation
{
	/// <summary>
	/// QueueAction的ActionNode的数据节点
	/// </summary>
	public class ActionNode<T>
	{
		/// <summary>
		/// 后置节点
		/// </summary>
		public ActionNode<T> next;

		/// <summary>
		/// 前置节点
		/// </summary>
		public ActionNode<T> pre;

		/// <summary>
		/// 事件监听器
		/// </summary>
		public System.Action action;

		/// <summary>
		/// 数据
		/// </summary>
		public T data;

		/// <summary>
		/// 优先级, 数字越大越优先先执行
		/// </summary>
		public int priority;

		/// <summary>
		/// 1 means dispatch invokes the node. 0 means it is removed and waits to be unlinked. 2
		/// means it was added during a dispatch and is skipped until that dispatch ends.
		/// </summary>
		internal int active = 1;
	}

    /// <summary>
    /// 队列动作
    /// </summary>
    public class QueueAction<T>
    {
        /// <summary>
        /// 节点池
        /// </summary>
        static Stack<ActionNode<T>> nodePool = new Stack<ActionNode<T>>();
        /// <summary>
        /// 节点数组池
        /// </summary>
        protected static Stack<List<ActionNode<T>>> signalNodeListPool = new Stack<List<ActionNode<T>>>();
        /// <summary>
        /// 最大缓存数
        /// </summary>
        static int MAX = 1000;

        /// <summary>
        /// 第一个ActionNode
        /// </summary>
        internal ActionNode<T> firstNode;
        /// <summary>
        /// 最后一个ActionNode
        /// </summary>
        internal ActionNode<T> lastNode;
        /// <summary>
        /// 映射
        /// </summary>
        protected Dictionary<System.Action, ActionNode<T>> maping;
        /// <summary>
        /// Counts linked nodes, including nodes flagged 0 that a running dispatch has not yet
        /// unlinked.
        /// </summary>
        protected int len = 0;

        /// <summary>
        /// 是否派发中, 在派发了之后会影响 add 和 remove 的调用
        /// </summary>
        internal bool dispatching = false;

        public QueueAction()
        {
        }

        /// <summary>
        /// 长度
        /// </summary>
        /// <value>The length.</value>
        public int length
        {
            get
            {
                return len;
            }
        }

		/// <summary>
		/// Reuses a pooled list after clearing it, or allocates a new list when the pool is empty.
		/// </summary>
		protected static List<ActionNode<T>> getSignalNodeList()
		{
			if (signalNodeListPool.Count >0) {
				var list = signalNodeListPool.Pop();
				list.Clear();
				return list;
			}
			return new List<ActionNode<T>>();
		}

		/// <summary>
		/// Once 300 lists are pooled, further lists are not kept.
		/// </summary>
		protected static void recycle(List<ActionNode<T>> node)
		{
			if (signalNodeListPool.Count < 300) {
				signalNodeListPool.Push(node);
			}
		}

		/// <summary>
		/// 派发
		/// </summary>
		public void dispatch()
		{
			// With no nodes the method returns early, and dispatching stays false.
			if (len <= 0) {
				return;
			}
			dispatching = true;
			// Every node reached is recorded whether it runs or not, and unlinking waits until the
			// walk is over. Example: with A, B and C linked, A's callback removes B. B is flagged
			// 0, skipped when the walk reaches it, and unlinked in the second loop, while C still
			// runs.
			var node = firstNode;
			var list = getSignalNodeList();
			while (node != null) {
				if (node.active == 1) {
					// A node added in this pass is appended, so the walk reaches it, but its flag
					// of 2 keeps it from being invoked until the next dispatch.
					node.action.Invoke();
				}
				list.Add(node);
				node = node.next;
			}
			dispatching = false;

			// Second pass: nodes flagged 0 are unlinked and pooled, and nodes flagged 2 become
			// live.
			var lens = list.Count;
			for (int i = 0; i < lens; i++) {
				var item = list[i];
				if (item.active == 0) {
					_remove(item, item.action);
				} else if(item.active == 2) {
					item.active = 1;
				}
			}
			recycle(list);
		}

        /// <summary>
        /// 添加监听器
        /// </summary>
        /// <param name="value">监听方法.</param>
        /// <param name="data">自定义数据.</param>
        protected bool addHandle(System.Action value, T data)
		{
			// The map is created on the first add.
			if (maping == null) {
				maping = new Dictionary<System.Action, ActionNode<T>>();
			}
			ActionNode<T> node = null;
			// A removed node that is still linked (flag 0) is revived in place with the new data
			// and keeps its position. A live node makes add return false and keeps its old data.
			if (maping.TryGetValue(value, out node)) {
				if(node.active == 0) {
					if (dispatching) {
						node.active = 2;
					} else {
						node.active = 1;
					}
					node.data = data;
					return true;
				} else {
					return false;
				}
			}

			node = getSignalNode();
			node.action = value;
			node.data = data;
			maping.Add(value, node);
			// New nodes go at the tail, and flag 2 keeps a running dispatch from invoking them.
			if (dispatching) {
				node.active = 2;
			}

			if (lastNode != null) {
				lastNode.next = node;
				node.pre = lastNode;
				lastNode = node;
			} else {
				firstNode = lastNode = node;
			}
			len++;
			return true;
		}

        /// <summary>
        /// 获取新的节点, 此节点是从内存池取的, 如果存在则会使用, 不存在则会new
        /// </summary>
        protected ActionNode<T> getSignalNode()
		{
			ActionNode<T> n;
			if (nodePool.Count > 0) {
				n = nodePool.Pop();
				// Pooled nodes still hold old links and the flag 0 set by _remove, so both are
				// reset. Data and priority are left for the caller to overwrite.
				n.next = n.pre = null;
				n.active = 1;
			} else {
				n = new ActionNode<T>();
			}
			return n;
		}

		/// <summary>
		/// 删除某个监听方法
		/// </summary>
		protected bool removeHandle(System.Action value)
		{
			if (lastNode == null || maping == null) {
				return false;
			}
			ActionNode<T> n = null;
			// Unknown delegates and nodes already flagged 0 give false, so a second remove in the
			// same dispatch fails.
			if (!maping.TryGetValue(value, out n) || n.active == 0) {
				return false;
			}
			// During dispatch the node is only flagged, and dispatch unlinks it after its walk.
			if (dispatching) {
				n.active = 0;
				return true;
			}

			return _remove(n, value);
		}

		public bool hasHandle(System.Action value)
		{
			if (maping == null) {
				return false;
			}
			ActionNode<T> n = null;
			// A node flagged 0 during a dispatch stays in the map, so it still counts here until
			// that dispatch unlinks it.
			return maping.TryGetValue(value, out n) && n != null;
		}

		protected bool _remove(ActionNode<T> t, System.Action value)
		{
			// Joins t's neighbours to each other and moves firstNode or lastNode when t was at an
			// end. t keeps its own pre and next, and getSignalNode clears them when the node is
			// reused.
			var pre = t.pre;
			var next = t.next;
			if (pre != null) {
				pre.next = next;
			} else {
				firstNode = next;
			}
			if (next != null) {
				next.pre = pre;
			} else {
				lastNode = pre;
			}
			t.active = 0;
			maping.Remove (value);
			// Once MAX (1000) nodes are pooled, the node is not kept. In both cases it has already
			// left the map and the list.
			if (nodePool.Count < MAX) {
				t.action = null;
				nodePool.Push (t);
			}
			len --;
			return true;
		}

        /// <summary>
        /// 清除监听器
        /// </summary>
        public void _clear()
		{
			if (firstNode == null) {
				return;
			}
			// Each node's action is cleared. When the pool reaches MAX the loop stops, and the
			// rest of the chain is left to the garbage collector, because the map and both ends
			// are reset below in any case.
			var node = firstNode;
			while (node != null) {
				node.action = null;
				if (nodePool.Count >= MAX) {
					break;
				}
				nodePool.Push(node);
				node = node.next;
			}
            maping = null;
			firstNode = lastNode = null;
			len = 0;
		}
    }
}
