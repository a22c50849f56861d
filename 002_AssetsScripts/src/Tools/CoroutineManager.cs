/*
 * Runs coroutines on this singleton component. The start method returns Unity's Coroutine handle,
 * which the stop method needs, and stop-all ends every coroutine started on this component.
 */
using System.Collections;
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Tools
{
    /// <summary>
    /// 协程管理
    /// </summary>
    public class CoroutineManager : AlwaySingle<CoroutineManager>
    {
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        public Coroutine StartManagedCoroutine(IEnumerator coroutine)
        {
            return StartCoroutine(coroutine);
        }

        public void StopManagedCoroutine(Coroutine coroutine)
        {
            // A null handle is logged in yellow and is not passed to StopCoroutine.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            else
            {
                GameDebug.LogYellow("Attempted to stop a null coroutine.");
            }
        }

        /// <summary>
        /// 停止所有协程
        /// </summary>
        public void StopAllManagedCoroutines()
        {
            StopAllCoroutines();
        }
    }
}
