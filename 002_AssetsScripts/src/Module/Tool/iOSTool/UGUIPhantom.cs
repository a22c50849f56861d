/// <summary>
/// UGUI移动拖影
/// </summary>
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.Tool.iOSTool
{
    /// <summary>
    /// Leaves fading afterimages behind a moving UGUI Image. FixedUpdate compares the world
    /// position with the previous tick. Once it has changed, the coroutine waits CreateTimer
    /// seconds and copies the object at its position at that moment. _isCreate allows only one
    /// pending copy, so copies come at most once per wait.
    /// </summary>
    public class UGUIPhantom : MonoBehaviour
    { 
        /// <summary>
        /// 创建时间
        /// </summary>
        public float CreateTimer = 0.05f;

        private Vector3 _eaualVector3;
        private bool _startCreate;
        private bool _isCreate;

        public void Start()
        {
            StartCoroutine(CreateImage());
        }

        public void FixedUpdate()
        {
            PositionEqual();
            StartCoroutine(CreateImage());
        }

        /// <summary>
        /// 判断发生改变
        /// </summary>
        public void PositionEqual()
        {
            if (_eaualVector3 != this.transform.position)
            {
                _startCreate = true;
            }
            _eaualVector3 = this.transform.position;
        }

        /// <summary>
        /// 拖影延迟创建
        /// </summary>
        /// <returns></returns>
        public IEnumerator CreateImage()
        {
            if (_startCreate && !_isCreate)
            {
                _startCreate = false;
                _isCreate = true;
                yield return new WaitForSeconds(CreateTimer);
                _isCreate = false;
                var goclo = Instantiate(this.gameObject);
                var uiMove = goclo.GetComponent<UGUIPhantom>();
                // The copy loses this component so it does not spawn afterimages of its own.
                if (uiMove != null)
                    Destroy(uiMove);
                goclo.transform.SetParent(this.gameObject.transform.parent);
                goclo.transform.position = this.gameObject.transform.position;
                goclo.transform.localScale = Vector3.one;
                // Taking the original's sibling index pushes the original one place later, so the
                // copy is drawn behind it.
                goclo.transform.SetSiblingIndex(this.gameObject.transform.GetSiblingIndex());
                // Needs an Image on the object; the copy fades to transparent black over 0.75 s
                // and is destroyed after 1 s.
                goclo.GetComponent<Image>().DOColor(new Color(0, 0, 0, 0), 0.75f);
                Destroy(goclo, 1);
            }
        }
    }
}
