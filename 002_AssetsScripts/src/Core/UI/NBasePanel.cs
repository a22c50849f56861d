/*
 * Forms the base for UI panels. It links each panel to a mask and a tween helper and sends every
 * removal through the tween's playback first. Unity's Awake, Start and OnDestroy are private here
 * and forward to OnAwake, then OnStart followed by OnInit, and then OnRemove. If SetInitPanel
 * never ran, BaseNDoTween is null and removals run at once with no animation.
 */
namespace Assets.Scripts.Core.UI
{
    using Assets.Scripts.Module.Common.Ui.BasePanel;
    using Assets.Scripts.Module.Common.Ui.Tween;
    using UnityEngine;

    public abstract class NBasePanel : MonoBehaviour
    {
        /// <summary>
        /// 屏蔽脚本
        /// </summary>
        [HideInInspector]
        public MaskCollider BaseNMaskCollider;

        /// <summary>
        /// 动画脚本
        /// </summary>
        [HideInInspector]
        public TweenPanel BaseNDoTween;

        /// <summary>
        /// 初始化
        /// </summary>
        protected abstract void OnStart();

        /// <summary>
        /// 取消预设
        /// </summary>
        protected abstract void OnInit();

        /// <summary>
        /// 销毁预设
        /// </summary>
        protected abstract void OnRemove();


        /// <summary>
        /// 提前执行脚本预设
        /// </summary>
        protected virtual void OnAwake()
        {
        }

        /// <summary>
        /// 设置本体预设
        /// </summary>
        /// <param name="mask"></param>
        /// <param name="tween"></param>
        public void SetInitPanel(MaskCollider mask, TweenPanel tween)
        {
            BaseNMaskCollider = mask;
            BaseNDoTween = tween;
            // The tween must be non-null here, unlike in PlayBack, which checks for null.
            BaseNDoTween.SetInit(this);
        }

        /// <summary>
        /// 移除动态栈
        /// </summary>
        public void RemoveDestroyPanel()
        {
            PlayBack(() => {
                // Destroys the parent GameObject, which removes this panel along with it.
                Destroy(transform.parent.gameObject);
            });
        }
        /// <summary>
        /// 移除静态栈
        /// </summary>
        /// <param name="action"></param>
        /// <param name="key"></param>
        public void RemoveStaticPanel(System.Action action = null, int key = 0)
        {
            PlayBack(() =>
            {
                // The key is the object name plus the number. For example, a panel named "Shop"
                // with key 2 removes "Shop2", and the default key gives "Shop0".
                NuiManager.Instance.RemoveStaticPanel(name + key);
                action?.Invoke();
            });
        }
        /// <summary>
        /// 移除静态栈
        /// </summary>
        /// <param name="action"></param>
        /// <param name="key"></param>
        public void RemoveStaticPanelKey(string key,System.Action action=null)
        {
            PlayBack(() =>
            {
                // Uses the given string as the whole key, with no name prepended.
                NuiManager.Instance.RemoveStaticPanel(key);
                action?.Invoke();
            });
        }

        /// <summary>
        /// 回退栈
        /// </summary>
        public void Pop()
        {
            NuiManager.Instance.Pop();
        }

        //*********************************重写继承方法

        private void Awake()
        {
            OnAwake();
        }

        private void Start()
        {
            OnStart();
            // Runs right after OnStart, inside the same Start call.
            OnInit();
        }

        private void OnDestroy()
        {
            OnRemove();
        }

        private void PlayBack(System.Action action)
        {
            if (BaseNDoTween != null)
            {
                // The removal runs inside the tween's completion callback, so it waits for the
                // closing animation.
                BaseNDoTween.Playback(()=> {
                    action?.Invoke();
                });
            }
            else
            {
                action?.Invoke();
            }
        }
    }
}
