using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Module.Common.Ui.BasePanel;
using Assets.Scripts.Module.Common.Ui.Tween;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.UI
{
    public class NuiManager : AlwaySingle<NuiManager>
    {
        public const int MaxStaticDepth = 888;
        /// <summary>
        /// Backing field for NuiRoot, written only through its private setter.
        /// </summary>
        private Transform dnu;

        /// <summary>
        /// Maps a panel type's simple Name (no namespace) to its prefab path; RegisterPanel fills
        /// it and CreatePanel refuses any type not in it.
        /// </summary>
        private readonly Dictionary<string, string>
            _panelPath = new Dictionary<string, string>();

        /// <summary>
        /// Values used as sibling indices of the panel holders: static panels start at 200 and max
        /// panels at 500, each spaced by 5 per tracked static panel.
        /// </summary>
        private const int StaticDepth = 200;
        private const int MaxDepth = 500;
        private const int DepthOffect = 5;

        /// <summary>
        /// Tracked panels keyed by type name plus index text, e.g. type Foo with index 2 gives
        /// "Foo2"; AddSiblingPanel uses the bare type name.
        /// </summary>
        private readonly Dictionary<string, NBasePanel>
            _staticPanel = new Dictionary<string, NBasePanel>();

        /// <summary>
        /// Insertion sequence for each key, taken from _staticCounter, which only grows; Pop relies
        /// on it to find the newest panel.
        /// </summary>
        private readonly Dictionary<string, int> _staticOrder = new Dictionary<string, int>();
        private int _staticCounter;

        /// <summary>
        /// Parent used instead of NuiRoot when a panel is created as a sibling panel.
        /// </summary>
        private Transform _lastPanel;

        /// <summary>
        /// Resolves NuiRoot and _lastPanel only when they are still null, so repeated calls (one
        /// per CreatePanel) are cheap; a scene object named Canvas/RootPanel is preferred over
        /// instantiating the canvas prefab.
        /// </summary>
        public void ResetRoot()
        {
            if (NuiRoot == null)
            {
                var go = GameObject.Find("Canvas/RootPanel");
                GameObject.Find("Canvas/LastPanel");
                if (go != null)
                {
                    // Returning here leaves _lastPanel unresolved for this call; it gets resolved
                    // on the next call, when NuiRoot is already set and this block is skipped.
                    NuiRoot = go.transform;
                    return;
                }

                // With no RootPanel in the scene, the canvas prefab is instantiated with no parent
                // and its RootPanel child becomes the root.
                var root = NuiTool.InstancePrefabs(
                    "Common/Module/Demo/Demo3/Canvas", null).transform;
                NuiRoot = root.transform.Find("RootPanel");

                var eventSystemParent = GameObject.Find("EventSystem");
                if (eventSystemParent != null)
                {
                    // The scene's own EventSystem object is switched off only on this prefab path,
                    // not when a scene root was found.
                    eventSystemParent.SetActive(false);
                }
            }

            if (_lastPanel == null)
            {
                var go = GameObject.Find("Canvas/LastPanel");
                if (go != null)
                {
                    _lastPanel = go.transform;
                    return;
                }

                // Without a LastPanel object, sibling panels are parented under the main root like
                // any other panel.
                _lastPanel = NuiRoot;
            }
        }

        /// <summary>
        /// 新增panel的引用路径
        /// </summary>
        /// <param name="_t"></param>
        /// <param name="path"></param>
        /// <param name="_type"></param>
        /// <typeparam name="T"></typeparam>
        public void RegisterPanel<T>(Type _t, string path, T _type = null)
            where T : NBasePanel
        {
            var t = _t.Name;
            // A later registration for the same type name replaces the earlier path.
            _panelPath[t] = path;
        }

        /// <summary>
        ///  打开最大不透明的界面，在1~500之间
        /// </summary>
        /// <param name="_t"></param>
        /// <param name="canvasDepth"></param>
        /// <param name="max"></param>
        /// <param name="_type"></param>
        /// <typeparam name="T"></typeparam>
        public T AddMaxPanel<T>(Type _t, int canvasDepth = 0, bool max = true, T _type = null)
            where T : NBasePanel
        {
            // Max panels are not stored in _staticPanel, so each call creates a new instance; the
            // max flag is passed on as the sibling flag.
            var panelBase = CreatePanel<T>(_t, canvasDepth, max);
            // With two tracked static panels the holder is moved to sibling index 500 + 2*5 = 510.
            SetDepth(panelBase.gameObject, MaxDepth + _staticPanel.Count * DepthOffect);
            return panelBase as T;
        }

        /// <summary>
        /// 打开静态界面，在0~199层之间
        /// </summary>
        /// <param name="_t"></param>
        /// <param name="index"></param>
        /// <param name="boolSibling"> 是否需要创建兄弟组件 </param>
        /// <param name="canvasDepth"></param>
        /// <param name="_type"></param>
        /// <typeparam name="T"></typeparam>
        public T AddStaticPanelSetParent<T>(Type _t, int index = 0, bool boolSibling = false, int canvasDepth = 0,
            T _type = null)
            where T : NBasePanel
        {
            var name = _t.Name + index.ToString();
            // An existing panel is returned as is; a destroyed Unity object compares equal to null
            // here, so a destroyed entry is rebuilt.
            if (_staticPanel.ContainsKey(name) && (_staticPanel[name] != null))
            {
                return _staticPanel[name] as T;
            }

            var panelBase = CreatePanel<T>(_t, canvasDepth, boolSibling);
            _staticPanel[name] = panelBase;
            _staticOrder[name] = ++_staticCounter;

            // The count is read after the new entry is added, so the first static panel gets 200 +
            // 1*5 = 205.
            SetDepth(panelBase.gameObject, StaticDepth + _staticPanel.Count * DepthOffect);
            return panelBase as T;
        }


        /// <summary>
        /// 打开静态界面，在0~199层之间
        /// </summary>
        /// <param name="depth">如果自定义，会传入该参数</param>
        /// <param name="canvasDepth"></param>
        /// <param name="index"></param>
        /// <param name="_type"></param>
        /// <typeparam name="T"></typeparam>
        public T AddStaticPanel<T>(Type _t = null, int index = 0,
            int depth = 0, int canvasDepth = 0, T _type = null)
            where T : NBasePanel
        {
            // Callers that pass no type mean T itself.
            _t = _t ?? typeof(T);
            var name = _t.Name + index.ToString();
            if (_staticPanel.ContainsKey(name) && (_staticPanel[name] != null))
            {
                return _staticPanel[name] as T;
            }

            var panelBase = CreatePanel<T>(_t, canvasDepth);
            _staticPanel[name] = panelBase;
            _staticOrder[name] = ++_staticCounter;

            // A nonzero depth is used directly as the sibling index instead of the computed slot.
            SetDepth(panelBase.gameObject,
                depth == 0 ? (StaticDepth + _staticPanel.Count * DepthOffect) : depth);
            return panelBase as T;
        }

        public T AddStaticPanel<T>(Type _t, bool boolSibling)
            where T : NBasePanel
        {
            // Always uses index 0, so it shares its key with the other static overloads called
            // with index 0.
            var name = _t.Name + 0.ToString();
            if (_staticPanel.ContainsKey(name) && (_staticPanel[name] != null))
            {
                return _staticPanel[name] as T;
            }

            var panelBase = CreatePanel<T>(_t, 0, boolSibling);
            _staticPanel[name] = panelBase;
            _staticOrder[name] = ++_staticCounter;

            SetDepth(panelBase.gameObject, StaticDepth + _staticPanel.Count * DepthOffect);
            return panelBase as T;
        }

        public T AddSiblingPanel<T>(Type _t, NBasePanel parentPanel,
            int canvasDepth = 0, T _type = null)
            where T : NBasePanel
        {
            var panelName = _t.Name;
            // Sibling panels are keyed by bare type name; reopening one moves its holder's parent
            // to index 500 rather than creating a new one.
            if (_staticPanel.ContainsKey(panelName) && (_staticPanel[panelName] != null))
            {
                SetDepth(_staticPanel[panelName].transform.parent.gameObject, MaxDepth);
                return _staticPanel[panelName] as T;
            }

            var parentSibling = parentPanel.transform.parent;
            // The sibling flag is on whenever the parent panel's holder has a parent, which places
            // the new holder under _lastPanel with an NBaseSibling component.
            var panelBase = CreatePanel<T>(_t, canvasDepth, parentSibling != null);
            _staticPanel[panelName] = panelBase;
            _staticOrder[panelName] = ++_staticCounter;

            //同兄弟节点其他面板全部关闭
            DestroyOtherNBaseSibling(panelBase.transform.parent.GetComponent<NBaseSibling>());
            // Unlike the static openers, no sibling index is set here.
            return panelBase as T;
        }

        /// <summary>
        /// Lookup only: nothing is created, and a missing or destroyed entry yields null.
        /// </summary>
        public T GetStaticPanel<T>(Type _t, int index = 0, T _type = null)
            where T : NBasePanel
        {
            var name = _t.Name + index.ToString();
            if (_staticPanel.ContainsKey(name) && (_staticPanel[name] != null))
            {
                return _staticPanel[name] as T;
            }

            return null;
        }

        /// <summary>
        /// 打开静态界面，在0~89层之间
        /// </summary>
        /// <param name="_t"></param>
        /// <param name="canvasDepth"></param>
        /// <param name="_type"></param>
        /// <typeparam name="T"></typeparam>
        public void AddStaticButtonPanel<T>(Type _t, int canvasDepth, T _type = null)
            where T : NBasePanel
        {
            // Not tracked, and its holder is moved to sibling index 0, so later siblings draw over
            // it.
            var panelBase = CreatePanel<T>(_t, canvasDepth);
            SetDepth(panelBase.gameObject, 0);
        }

        /// <summary>
        /// 关闭静态界面
        /// </summary>
        public void Pop()
        {
            if (_staticPanel.Count <= 0)
            {
                return;
            }

            // The most recently added entry is picked by its recorded insertion order, since the
            // dictionary's own order is not guaranteed once keys have been removed and reused.
            var item = _staticPanel.OrderBy(p =>
            {
                int order;
                _staticOrder.TryGetValue(p.Key, out order);
                return order;
            }).Last();
            // The pick is handed to the panel's own RemoveStaticPanel; Pop itself does not touch
            // the dictionaries.
            item.Value.RemoveStaticPanel();
        }

        /// <summary>
        ///移除静态界面
        /// </summary>
        /// <param name="key"></param>
        public void RemoveStaticPanel(string key)
        {
            if (_staticPanel.ContainsKey(key))
            {
                // Destroying the holder removes the mask and the panel prefab together; an unknown
                // key does nothing.
                RemovePanel(_staticPanel[key]);
                _staticPanel.Remove(key);
            }
        }

        public Transform NuiRoot
        {
            get { return dnu; }
            private set { dnu = value; }
        }

        public Dictionary<string, NBasePanel> StaticPanel
        {
            get { return _staticPanel; }
        }

        /// <summary>
        /// Builds a holder object named after the type, with a mask collider and the panel prefab
        /// inside it; returns null with an error log for unregistered types and throws if the
        /// prefab lacks a T component.
        /// </summary>
        private NBasePanel CreatePanel<T>(Type _t, int canvasDepth, bool boolSibling = false, T _type = null)
            where T : NBasePanel
        {
            var panelName = _t.Name;
            if (!_panelPath.ContainsKey(panelName))
            {
                Debug.LogError("找不到要显示的面板，该面板类型尚未注册" + panelName);
                return null;
            }

            var path = _panelPath[panelName];
            // The root must exist before the holder is parented to it.
            ResetRoot();
            var obj = new GameObject(panelName);
            var parentMask = NuiRoot;
            if (boolSibling && _lastPanel != null)
            {
                parentMask = _lastPanel;
            }

            obj.transform.SetParent(parentMask);
            //重设reRectTransActor
            NuiTool.RefreshRectTransFrom(obj, NuiRoot.gameObject);
            if (boolSibling)
            {
                obj.AddComponent<NBaseSibling>();
            }

            //遮盖
            NuiTool.InitPrefabs(obj);
            // Zero skips the nested Canvas, leaving the holder to draw in its parent canvas order.
            SetCanvasDepth(obj, canvasDepth);

            //根节点
            var go = NuiTool.InstanceNormalPrefabs(path, obj.transform);
            go.name = panelName;
            var panelBase = go.GetComponent<T>();
            if (panelBase == null)
            {
                throw new Exception("你的面板prefab没绑定NBasePanel");
            }

            var maskCollider = NuiTool.MaskCollider(obj.transform);
            maskCollider.SetInit(panelBase);
            // The mask is created after the prefab, then moved to index 0 so it sits behind the
            // panel content.
            SetDepth(maskCollider.gameObject, 0);

            var tween = panelBase.gameObject.AddComponent<TweenPanel>();
            // The panel receives its mask and tween here, so both exist before the caller gets it
            // back.
            panelBase.SetInitPanel(maskCollider, tween);
            return panelBase;
        }

        /// <summary>
        /// 设置同级节点中的UI层级关系
        /// </summary>
        /// <param name="next"></param>
        public void SetPanelDepthMove<T>(bool next)
            where T : NBasePanel
        {
            // Only the index-0 entry of T is moved, one step among its holder's siblings.
            var panel = GetStaticPanel<T>(typeof(T));
            if (panel == null)
            {
                Debug.LogError(typeof(T) + "面板无法设置显示层，因为没有RectTransform");
                return;
            }

            var parent = panel.transform.parent;
            var rectTransform = parent.GetComponent<RectTransform>();
            if (rectTransform == null)
            {
                Debug.LogError(parent.name + "面板无法设置显示层，因为没有RectTransform");
                return;
            }

            // Moving forward by one draws the holder above its next sibling; moving back draws it
            // below the previous one.
            rectTransform.SetSiblingIndex(rectTransform.GetSiblingIndex() + (next ? 1 : -1));
        }

        private void SetDepth(GameObject panel, int depth)
        {
            // Depth is applied to the holder's RectTransform; without one the call logs and leaves
            // the order unchanged.
            var rectTransform = panel.GetComponent<RectTransform>();
            if (rectTransform == null)
            {
                Debug.LogError(panel.name + "面板无法设置显示层，因为没有RectTransform");
                return;
            }

            rectTransform.SetSiblingIndex(depth);
        }

        public void SetCanvasDepth(GameObject panelRoot, int depth)
        {
            if (depth == 0)
            {
                return;
            }

            // Override sorting makes sortingOrder independent of the parent canvas, and the
            // GraphicRaycaster lets the nested canvas receive pointer events.
            var canvas = panelRoot.AddComponent<Canvas>();
            panelRoot.AddComponent<GraphicRaycaster>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = depth;
        }

        /// <summary>
        /// Removes at most one sibling panel per call: the first panel found under any NBaseSibling
        /// holder beside basePanel's holder gets the callback; if none is found the callback runs
        /// directly.
        /// </summary>
        public void DestroyAllNBaseSibling(NBasePanel basePanel, Action action)
        {
            var parent = basePanel.transform.parent;
            for (var index = 0; index < parent.childCount; index++)
            {
                var sibling = parent.transform.GetChild(index).GetComponent<NBaseSibling>();
                if (sibling != null)
                {
                    for (var j = 0; j < sibling.transform.childCount; j++)
                    {
                        var panel = sibling.transform.GetChild(j).GetComponent<NBasePanel>();
                        if (panel != null)
                        {
                            panel.RemoveStaticPanel(action);
                            return;
                        }
                    }
                }
            }

            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// Removes every panel inside the other NBaseSibling holders under the same parent,
        /// skipping the caller's own holder, so only one sibling panel stays open.
        /// </summary>
        private void DestroyOtherNBaseSibling(NBaseSibling mineSibling)
        {
            var parent = mineSibling.transform.parent;
            for (var index = 0; index < parent.transform.childCount; index++)
            {
                var sibling = parent.transform.GetChild(index).GetComponent<NBaseSibling>();
                if ((sibling == null) || sibling.Equals(mineSibling))
                {
                    continue;
                }

                for (var j = 0; j < sibling.transform.childCount; j++)
                {
                    var panel = sibling.transform.GetChild(j).GetComponent<NBasePanel>();
                    if (panel != null)
                    {
                        panel.RemoveStaticPanel();
                    }
                }
            }
        }

        private void RemovePanel(NBasePanel panel)
        {
            // The parent is the holder built by CreatePanel, so its mask goes with it.
            Destroy(panel.transform.parent.gameObject);
        }

        protected override void Init()
        {
            // The singleton resolves the UI root as soon as it starts, before any panel is opened.
            ResetRoot();
        }

        protected override void OnReset()
        {
        }
    }
}
