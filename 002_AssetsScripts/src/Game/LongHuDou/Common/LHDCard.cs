/*
 * Drives one playing card in the UI. An int code selects which face sprites to load through
 * ResourceManager, and DOTween moves, scales and rotates the card. The bits above the low byte
 * give the suit index and the low byte gives the rank. Private SetValue hides every face part,
 * shows only the parts that code needs, then hides the back. SetFlipping turns the card to -180
 * degrees on Y and stores the code. It then tweens the card back to zero and calls SetValue
 * halfway through that turn, so the face appears mid-flip.
 */
namespace Assets.Scripts.Game.LongHuDou.Common
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// SetValue and ShowBackGround use every one of these references directly, so each must be
    /// assigned before either is called.
    /// </summary>
    public class LHDCard : MonoBehaviour  
    {   
        /// <summary>
        /// SetValue turns this on at every redraw, and nothing in this class turns it off.
        /// </summary>
        public GameObject whiteBg;
        public Image CardValue;             //数字
        public Image CardCorolSmall;     //花色小
        public Image CardCorolbg;        //花色大
        /// <summary>
        /// Used both for ranks above 10 and for the king branch, each with its own sprite path.
        /// </summary>
        public Image CardHead_peron;          //人头
        public Image KingColor;                   //大小王花色

        //牌子的背面
        public GameObject BackGround;

        // 翻牌的时间
        private float m_FlippingTime = 0.5f;

        // 要缩放的大小
        private float m_Scale = 1.2f;
        // 要缩放的时间
        private float m_ScaleTime = 0.25f;

        // 该牌子的数值
        private int m_CAedValue;

        /// <summary>
        /// 设置数据
        /// </summary>
        private void SetValue()
        {
            // 先刷新回正背面
            whiteBg.gameObject.SetActive(true);

            // 把设置给关了
            CardValue.gameObject.SetActive(false);
            CardCorolSmall.gameObject.SetActive(false);
            CardCorolbg.gameObject.SetActive(false);
            CardHead_peron.gameObject.SetActive(false);
            KingColor.gameObject.SetActive(false);

            // 255 == 8个1
            // (m_CAedValue & 255) <= 黑桃2 
            // (m_CAedValue & 255) >= 黑桃A        
            // (m_CAedValue >> 8) <= 黑桃
            // (m_CAedValue >> 8) >= 方块

            #region 加载自身组件
            int num = 255;
            // Example: code 269 (0x10D) gives color 1 and cardvalue 13.
            int color = m_CAedValue >> 8;  // 花色
            int cardvalue = m_CAedValue & num; //点数
            string address = "Common/Poker/Image/Card/";
            // A code outside rank 1..17 or suit 0..5 loads nothing, so once the back is hidden
            // below, only whiteBg shows.
            if (cardvalue > 0 && cardvalue <= 17 && color >= 0 && color <= 5)
            {
                // Suits 0 to 4 use the normal layout; the range check leaves only suit 5 for the
                // else branch.
                if (color <= 4)
                {
                    // Ranks above 10 show the head picture in place of the large suit sprite.
                    if (cardvalue > 10)
                    {
                        // color % 2 picks one of two rank sprite sets, so suits of the same parity
                        // share rank images; code 269 loads cardValue_1_13, cardHead_person_1_13
                        // and cardCorol_1.
                        CardValue.sprite = ResourceManager.LoadABSprite
                    (address + "cardValue_" + (color % 2).ToString() + "_" + cardvalue.ToString());

                        CardHead_peron.sprite = ResourceManager.LoadABSprite
                    (address + "cardHead_person_" + color.ToString() + "_" + cardvalue.ToString());
                        CardCorolSmall.sprite = ResourceManager.LoadABSprite
                    (address + "cardCorol_" + color.ToString());

                        CardCorolSmall.gameObject.SetActive(true);
                        CardValue.gameObject.SetActive(true);
                        CardHead_peron.gameObject.SetActive(true);
                    }
                    else
                    {
                        CardValue.sprite = ResourceManager.LoadABSprite
                    (address + "cardValue_" + (color % 2).ToString() + "_" + cardvalue.ToString());

                        CardCorolSmall.sprite = ResourceManager.LoadABSprite
                    (address + "cardCorol_" + color.ToString());
                        CardCorolbg.sprite = ResourceManager.LoadABSprite
                    (address + "cardCorol_" + color.ToString());

                        CardValue.gameObject.SetActive(true);
                        CardCorolSmall.gameObject.SetActive(true);
                        CardCorolbg.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // The index is the rank minus 15, so rank 16 loads king_1 and kingHead_1.
                    KingColor.sprite = ResourceManager.LoadABSprite
                    (address + "king_" + (cardvalue - 15).ToString());

                    CardHead_peron.sprite = ResourceManager.LoadABSprite
                    (address + "kingHead_" + (cardvalue - 15).ToString());

                    CardHead_peron.gameObject.SetActive(true);

                    KingColor.gameObject.SetActive(true);
                }
            }
            //背面刷新成正面
            BackGround.SetActive(false);
            #endregion
        }

        #region DOCouvu动画设置 Move
        /// <summary>
        /// Snaps the card to _startPos in world space before the tween starts, so it jumps there
        /// even if it was elsewhere, then moves to _endPos over _time seconds.
        /// </summary>
        public void Move(Vector3 _startPos, Vector3 _endPos, float _time)
        {
            // 初始化的位置
            this.transform.position = _startPos;

            // 要走的位置
            this.transform.DOMove(_endPos, _time);
        }
        #endregion

        #region 花色大小的设置
        /// <summary>
        /// Redraws the face at once with no animation and leaves the rotation unchanged; call
        /// SetRotationZero first if the card was turned away.
        /// </summary>
        public void SetValue(int _value)
        {
            // Stored first because the parameterless SetValue reads only this field.
            m_CAedValue = _value;
            SetValue();
        }
        #endregion

        #region 正背牌的设置
        public void ShowBackGround()
        {
            // Turns the card so it faces away, then shows the back cover.
            SetRotation();
            BackGround.SetActive(true);
        }


        /// <summary>
        /// 翻牌动画
        /// </summary>
        /// <param name="_value">值的设置</param>
        /// <param name="_time">等一段时间再执行翻转</param>
        /// <param name="_IsScale">是要缩放翻转吗</param>
        public void SetFlipping(int _value, float _time, bool _IsScale = false)
        {
            // 先摆正牌子
            SetRotation();

            // 设置值
            m_CAedValue = _value;

            // 是否缩放
            if (_IsScale)
            {
                // Scaled path: after _time the card grows to 1.2 over 0.25 s. Only then does the
                // 0.5 s rotation start, with SetValue invoked 0.25 s into it. When the rotation
                // ends the card shrinks back to 1 over 0.25 s, for a total of _time + 1.0 s. The
                // unscaled branch runs the same rotation after _time and invokes SetValue at _time
                // + 0.25 s.
                this.transform.DOScale(Vector3.one * m_Scale, m_ScaleTime).SetDelay(_time).OnComplete(() =>
                {
                    // 这边回掉函数
                    this.Invoke("SetValue", m_FlippingTime / 2);
                    // 翻转
                    this.transform.DORotate(Vector3.zero, m_FlippingTime).OnComplete(() =>
                    {
                        // 回掉函数
                        this.transform.DOScale(Vector3.one, m_ScaleTime);
                    });
                });
            }
            else
            {
                // 延时 翻转
                this.transform.DORotate(Vector3.zero, m_FlippingTime).SetDelay(_time);
                // 回掉函数  
                this.Invoke("SetValue", _time + m_FlippingTime / 2);
            }

        }

        /// <summary>
        /// 摆正牌子
        /// </summary>
        public void SetRotation()
        {
            // The flip animations start from this -180 degree Y pose and tween to zero.
            this.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
        }


        /// <summary>
        /// 摆正牌子
        /// </summary>
        public void SetRotationZero()
        {
            // Sets the face-up pose instantly, with no tween.
            this.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        #endregion 
    }
}
