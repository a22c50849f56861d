/*
 * Signal is a QueueHandle<EventX> that inserts Action<EventX> listeners in order of priority,
 * highest first, and hands removal to the inherited removeHandle. It works directly on the
 * inherited map, node pool, dispatching flag, list ends and count, and uses the same active-flag
 * values as QueueAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace foundation
{
    /// <summary>
    /// 信号
    /// </summary>
    public class Signal : QueueHandle<EventX>
    {
        /// <summary>
        /// 添加监听器
        /// </summary>
        /// <param name="value">监听方法.</param>
        /// <param name="priority">优先级.</param>
        public bool add(System.Action<EventX> value, int priority = 0)
        {
            if (maping == null) {
				maping = new Dictionary<System.Action<EventX>, SignalNode<EventX>>();
			}
			SignalNode<EventX> node = null;
			// A node flagged 0 is revived: to 2 while dispatching, otherwise to 1. It keeps its
			// old priority and position, and a live node makes add return false.
			if (maping.TryGetValue(value, out node)) {
				if(node.active == 0) {
					if (dispatching) {
						node.active = 2;
					} else {
						node.active = 1;
					}
					return true;
				} else {
					return false;
				}
			}

			node = getSignalNode();
			node.action = value;
            node.priority = priority;
            // The indexer sets the entry, whereas Dictionary.Add would throw on a repeated key.
            maping[value] = node;

			if (dispatching) {
				node.active = 2;
			}

            // For an empty list the node becomes both ends and the count restarts at 1.
            if (firstNode == null)
            {
                len = 1;
                lastNode = firstNode = node;
                return true;
            }

            SignalNode<EventX> n = null;
            // The list is walked only when the new priority beats the tail's priority. The node
            // goes before the first node with a strictly lower priority, so equal priorities keep
            // insertion order. Example: with 5, 3, 0 a new 3 gives 5, 3, new 3, 0, while a new 0
            // skips the walk and is appended.
            if (priority > lastNode.priority)
            {
                var current = firstNode;
                while (current != null)
                {
                    if (priority > current.priority)
                    {
                        var pre = current.pre;
                        node.next = current;
                        current.pre = node;

                        if (pre != null)
                        {
                            pre.next = node;
                            node.pre = pre;
                        }
                        else
                        {
                            firstNode = node;
                        }
                        n = current;
                        break;
                    }
                    current = current.next;
                }
            }

            // When no node has a lower priority, the node is appended at the tail.
            if (n == null)
            {
                lastNode.next = node;
                node.pre = lastNode;
                lastNode = node;
            }

            len++;
			return true;
        }

		/// <summary>
		/// 删除某个监听方法
		/// </summary>
        public bool remove(System.Action<EventX> value)
		{
			return removeHandle(value);
		}
    }

    /// <summary>
    /// 信号节点, 即信号派发器的数据节点
    /// </summary>
    /// <remarks>主要用于派发器内的双向链表,对外统一赋值方法</remarks>
    public class SignalNode<T>
    {
        /// <summary>
        /// 下一个
        /// </summary>
        public SignalNode<T> next;

        /// <summary>
        /// 前一个
        /// </summary>
        public SignalNode<T> pre;

        /// <summary>
        /// 监听方法
        /// </summary>
        public System.Action<T> action;

        /// <summary>
        /// 优先级, 数字越大越优先先执行
        /// </summary>
        public int priority;

        /// <summary>
        /// Starts at 1. Signal.add sets 2 on nodes added while dispatching and revives 0 to 1 or 2.
        /// </summary>
        internal int active = 1;
    }
}
