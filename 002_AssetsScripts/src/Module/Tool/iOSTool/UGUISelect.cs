/*
 * Makes sibling images act as a single-choice group. Clicking one first restores every sibling
 * that has this component to its original sprite and clears its flag, then swaps the clicked one
 * to MySpriteChange and marks it selected. Each instance records its starting sprite in Awake, and
 * an instance with Root set starts out selected. The group is every child of the same parent
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Assets.Scripts.Module.Tool.iOSTool
{
    public class UGUISelect : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// 属性
        /// </summary>
        bool m_IsSelect;
        /// <summary>
        /// When true, InitMyTempSprite selects this object at once without resetting its siblings.
        /// </summary>
        public bool Root = false;
        

        /// <summary>
        /// 改变后的材质球
        /// </summary>
        public Sprite MySpriteChange;
        /// <summary>
        /// The Image's sprite at initialisation, put back whenever another member of the group is
        /// selected.
        /// </summary>
        Sprite myTempSprite;
        /// <summary>
        /// 判断状态
        /// </summary>
        public bool IsSelect
        {
            get
            {
                return m_IsSelect;
            }
            private set
            {

                m_IsSelect = value;

            }
        }
        Image image;
        void Awake()
        {
            InitMyTempSprite();
        }
        void Start()
        {

        }

        public void InitMyTempSprite()
        {
            image = GetComponent<Image>();
            // Without an Image nothing is recorded, and OnImgClick later returns at once for this
            // object.
            if (image == null) { return; }
            myTempSprite = image.sprite;
            if (Root) {
                image.sprite = MySpriteChange;
                IsSelect = true;
            }
        }

        /// <summary>
        /// 这里用来监听点击事件，当被点击的时候状态变为true，材质球改变
        /// </summary>
        public void OnImgClick(GameObject obj)
        {
            if (image == null) { return; }
            // The reset also covers this object, so after the next two lines it is the only
            // selected member.
            ResetOther();
            image.sprite = MySpriteChange;
            IsSelect = true;
        }

        /// <summary>
        /// 给其他所有点击的UI的输入类设为默认（false）,材质球换回原材质球
        /// </summary>
        public void ResetOther()
        {
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                UGUISelect gUGUISelect = transform.parent.GetChild(i).GetComponent<UGUISelect>();
                if (gUGUISelect != null)
                {
                    // A sibling whose Awake has not run yet is initialised here, so its original
                    // sprite is recorded before being overwritten.
                    if (gUGUISelect.image == null) {
                        gUGUISelect.InitMyTempSprite();
                    }
                    gUGUISelect.image.sprite = gUGUISelect.myTempSprite;
                    gUGUISelect.IsSelect = false;
                }
            }
        }


        /// <summary>
        /// 继承IPointClick之后，需要重新写出一个OnPointerClick方法，这样就达到在点击时调用方法了
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerClick(PointerEventData eventData)
        {
            // Pointer clicks from the EventSystem go through the same path as a direct OnImgClick
            // call.
            OnImgClick(gameObject);

        }
    }


}
