/*
 * Keeps the listeners of one event as a doubly linked list of SignalNode<T>, with a dictionary
 * from each Action<T> to its node for removal. Each node's active flag decides what dispatch does:
 * 1 is called, 0 is unlinked after the walk, and 2 is skipped this time and set to 1 afterwards.
 * Removals while dispatching only set active to 0, so the list being walked stays intact. Nodes
 * and temporary node lists come from static pools shared by every QueueHandle with the same T.
 */
using System.Collections.Generic;

namespace foundation
{
    /// <summary>
    /// 监听器队列, 与 QueueAction 同结构, 监听方法为 System.Action&lt;T&gt;
    /// </summary>
    public class QueueHandle<T>
    {
        /// <summary>
        /// 节点池
        /// </summary>
        static Stack<SignalNode<T>> nodePool = new Stack<SignalNode<T>>();
        /// <summary>
        /// 节点数组池
        /// </summary>
        protected static Stack<List<SignalNode<T>>> signalNodeListPool = new Stack<List<SignalNode<T>>>();
        /// <summary>
        /// 最大缓存数
        /// </summary>
        static int MAX = 1000;

        /// <summary>
        /// 第一个节点
        /// </summary>
        protected SignalNode<T> firstNode;
        /// <summary>
        /// 最后一个节点
        /// </summary>
        protected SignalNode<T> lastNode;
        /// <summary>
        /// 映射
        /// </summary>
        protected Dictionary<System.Action<T>, SignalNode<T>> maping;
        /// <summary>
        /// Counts linked nodes, including ones marked 0 but not yet unlinked during a dispatch.
        /// </summary>
        protected int len = 0;

        /// <summary>
        /// 是否派发中, 在派发了之后会影响 add 和 remove 的调用
        /// </summary>
        protected bool dispatching = false;

        /// <summary>
        /// 长度
        /// </summary>
        public int length
        {
            get
            {
                return len;
            }
        }

        protected static List<SignalNode<T>> getSignalNodeList()
        {
            if (signalNodeListPool.Count > 0) {
                var list = signalNodeListPool.Pop();
                list.Clear();
                return list;
            }
            return new List<SignalNode<T>>();
        }

        protected static void recycle(List<SignalNode<T>> node)
        {
            // Lists beyond 300 in the pool are not kept.
            if (signalNodeListPool.Count < 300) {
                signalNodeListPool.Push(node);
            }
        }

        /// <summary>
        /// 派发, 按链表顺序调用每个有效的监听方法
        /// </summary>
        public void dispatch(T e)
        {
            if (len <= 0) {
                return;
            }
            dispatching = true;
            var node = firstNode;
            var list = getSignalNodeList();
            while (node != null) {
                if (node.active == 1) {
                    node.action(e);
                }
                // Every visited node is recorded, since the removals made during the walk are
                // applied after it.
                list.Add(node);
                node = node.next;
            }
            dispatching = false;
            var lens = list.Count;
            for (int i = 0; i < lens; i++) {
                var item = list[i];
                if (item.active == 0) {
                    _remove(item, item.action);
                } else if (item.active == 2) {
                    item.active = 1;
                }
            }
            recycle(list);
        }

        /// <summary>
        /// 获取新的节点, 此节点是从内存池取的, 如果存在则会使用, 不存在则会new
        /// </summary>
        protected SignalNode<T> getSignalNode()
        {
            SignalNode<T> n;
            if (nodePool.Count > 0) {
                n = nodePool.Pop();
                n.next = n.pre = null;
                n.active = 1;
            } else {
                n = new SignalNode<T>();
            }
            return n;
        }

        /// <summary>
        /// 删除某个监听方法
        /// </summary>
        protected bool removeHandle(System.Action<T> value)
        {
            if (lastNode == null || maping == null) {
                return false;
            }
            SignalNode<T> n = null;
            // A node already marked removed counts as not found, so removing the same listener
            // twice returns false the second time.
            if (!maping.TryGetValue(value, out n) || n.active == 0) {
                return false;
            }
            // Unlinking now would break the walk in dispatch, which follows node.next; the node is
            // unlinked once the walk ends.
            if (dispatching) {
                n.active = 0;
                return true;
            }
            return _remove(n, value);
        }

        protected bool _remove(SignalNode<T> t, System.Action<T> value)
        {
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
            maping.Remove(value);
            // The action is cleared before the node is pooled, so a pooled node holds no listener.
            if (nodePool.Count < MAX) {
                t.action = null;
                nodePool.Push(t);
            }
            len--;
            return true;
        }
    }
}
