/*
 * Draws an Int64 as a row of sprite images, one child GameObject per digit plus an optional sign,
 * and can count that number down once per second. Update compares each public setting with a
 * private cached copy and redoes only the work needed. A number change rebuilds the children
 * through SwitchFistPos then SetNum, while an alignment, spacing, width or type change only moves
 * the existing children. SwitchFistPos takes the digit count from GetNumLength and picks the x of
 * the rightmost slot; each further slot steps left by spacing plus width. The countdown runs only
 * after both SetTimer and Open_Timer.
 */
using LuaFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Tool
{
    public class CCTextImg : MonoBehaviour
    {
        /// <summary>
        /// Starts at a value the public number is unlikely to hold, so the first Update sees a
        /// change and builds the digits even for the default 0.
        /// </summary>
        private Int64 _iNum = -9999999;
        public Int64 m_iNum;

        private TextType _TextType;
        public TextType m_TextType;

        private AlignmentStyle _AlignmentStyle;
        public AlignmentStyle m_AlignmentStyle;

        private float _fPerNumDistance = 10;
        public float m_fPerNumDistance = 10;

        private int _iPerNumWidth = 10;
        public int m_iPerNumWidth = 10;
        public int m_iPerNumHeight = 10;

        public bool m_bIsSign;
        public bool m_bIsTimer;
        /// <summary>
        /// Accumulates every frame, even while the timer is closed, and is reset only after a tick,
        /// so the first tick after Open_Timer can come at once.
        /// </summary>
        private float m_fWorkTime;
        private bool m_bIsOpen;
        //倒时器结束回调函数
        public TimerDelegate m_TimerOnChange;
        //计时器结束的回调函数
        public delegate void TimerDelegate();

        private List<GameObject> m_lGameNumlist = new List<GameObject>();
        private string PositiveNumberPath = "Image/NumImage/shuzi1-";
        private string NegativeNumberPath = "Image/NumImage/shuzi2-";
        private string PositiveSignPath = "Image/NumImage/shuzi1-+";
        private string NegativeSymbolPath = "Image/NumImage/shuzi2--";

        private Vector3 m_vFistPos;

        void Start()
        {

        }

        void Awake()
        {
        }


        /// <summary>
        /// Only arms the countdown; nothing ticks until Open_Timer, and a num of zero or less never
        /// ticks or calls back.
        /// </summary>
        public void SetTimer(Int64 num, TimerDelegate _TimerDelegate)
        {
            m_iNum = num;
            m_bIsTimer = true;
            m_TimerOnChange = _TimerDelegate;
        }
        public void Stop_Timer()//结束 计数器执行
        {
            m_bIsOpen = false;
        }
        public void Open_Timer()//开始 计数器执行
        {
            m_bIsOpen = true;
        }

        void Update()
        {
            m_fWorkTime += Time.deltaTime;
            // One decrement per second of accumulated time. When the count reaches 0 the callback
            // runs and then the timer is stopped, so calling Open_Timer inside the callback has no
            // lasting effect.
            if (m_bIsOpen && m_bIsTimer && m_fWorkTime >= 1f)
            {
                if (m_iNum > 0)
                {
                    m_iNum--;
                    if (m_iNum == 0)
                    {
                        if (m_TimerOnChange != null)
                        {
                            m_TimerOnChange();
                        }
                        Stop_Timer();
                    }
                    m_fWorkTime = 0;
                }
            }
            // Layout is redone only when alignment, spacing or digit width changes, comparing each public field
            // with its cached copy.
            if (_AlignmentStyle != m_AlignmentStyle || _fPerNumDistance != m_fPerNumDistance || _iPerNumWidth != m_iPerNumWidth)
            {
                _fPerNumDistance = m_fPerNumDistance;
                _iPerNumWidth = m_iPerNumWidth;
                _AlignmentStyle = m_AlignmentStyle;
                SwitchFistPos();
                // Children were added least significant first, so index i moves right to left:
                // with a first x of 20 and spacing plus width of 20, three digits land at 20, 0
                // and -20.
                for (int i = 0; i < m_lGameNumlist.Count; i++)
                {
                    float PosX = m_vFistPos.x - i * (m_fPerNumDistance + _iPerNumWidth);

                    m_lGameNumlist[i].transform.localPosition = new Vector3(PosX, 0, 0);
                }
            }
            if (_TextType != m_TextType)
            {
                _TextType = m_TextType;
                // Only the Default type reassigns the sprite paths, and the new paths show up only
                // on the next SetNum, since the existing children are just moved here.
                SwitchType();
                SwitchFistPos();
                for (int i = 0; i < m_lGameNumlist.Count; i++)
                {
                    float PosX = m_vFistPos.x - i * (m_fPerNumDistance + _iPerNumWidth);
                    m_lGameNumlist[i].transform.localPosition = new Vector3(PosX, 0, 0);
                }
            }
            if (_iNum != m_iNum)
            {
                _iNum = m_iNum;
                // The start position must be recomputed before SetNum because it depends on the
                // new digit count.
                SwitchFistPos();
                SetNum();
            }
        }

        private void SetNum()
        {
            // Destroy takes effect at the end of the frame, so the old children stay until then
            // while the list already holds only the new ones.
            m_lGameNumlist.Clear();

            //先删除子物体
            foreach (Transform child in transform)
            {
                if (child != null)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
            Int64 tempnum = _iNum;
            int i_temp = 0;
            // Zero yields no pass of the digit loop below, so a single 0 from the positive set is
            // placed in the first slot and i_temp becomes 1.
            if (tempnum == 0)
            {
                i_temp = 1;
                GameObject gameobject = new GameObject();
                gameobject.AddComponent<Image>();
                gameobject.transform.SetParent(transform);
                gameobject.GetComponent<Image>().sprite = ResourceManager.LoadABSprite(PositiveNumberPath + 0);
                float PosX = m_vFistPos.x - (i_temp - 1) * (_fPerNumDistance + _iPerNumWidth);
                gameobject.transform.localPosition = new Vector3(PosX, 0, 0);
                m_lGameNumlist.Add(gameobject.gameObject);
                gameobject.GetComponent<Image>().SetNativeSize();
            }
            string temppath = PositiveNumberPath;
            if (tempnum < 0)
            {
                temppath = NegativeNumberPath;
            }
            // Math.Abs throws OverflowException for Int64.MinValue.
            tempnum = System.Math.Abs(tempnum);
            // Peels off the lowest digit each pass and loads the sprite named path plus digit. For
            // -305 it loads the negative set's 5, 0 and 3 in that order, at slots 0, 1 and 2.
            while (tempnum >= 1)
            {
                Int64 _inow = tempnum % 10;
                i_temp += 1;
                GameObject gameobject = new GameObject();
                gameobject.transform.SetParent(transform);
                gameobject.AddComponent<Image>();
                gameobject.GetComponent<Image>().sprite = ResourceManager.LoadABSprite(temppath + _inow);
                float PosX = m_vFistPos.x - (i_temp - 1) * (_fPerNumDistance + _iPerNumWidth);
                gameobject.transform.localPosition = new Vector3(PosX, 0, 0);
                m_lGameNumlist.Add(gameobject.gameObject);
                tempnum = tempnum / 10;
                gameobject.GetComponent<Image>().SetNativeSize();
            }
            // The sign takes slot GetNumLength()-1, and that count includes the sign itself, so
            // the sign lands just left of the highest digit. For signed -305 the digits fill slots
            // 0 to 2 and the sign goes to slot 3.
            if (m_bIsSign)//带符号
            {
                string temppath2 = "";
                if (_iNum >= 0)
                {
                    temppath2 = PositiveSignPath;
                }
                if (_iNum < 0)
                {
                    temppath2 = NegativeSymbolPath;
                }
                GameObject gameobject = new GameObject();
                gameobject.transform.SetParent(transform);
                gameobject.AddComponent<Image>();
                gameobject.GetComponent<Image>().sprite = ResourceManager.LoadABSprite(temppath2);
                float PosX = m_vFistPos.x - (GetNumLength() - 1) * (_fPerNumDistance + _iPerNumWidth);
                gameobject.transform.localPosition = new Vector3(PosX, 0, 0);
                m_lGameNumlist.Add(gameobject.gameObject);
                tempnum = tempnum / 10;
                gameobject.GetComponent<Image>().SetNativeSize();
            }
        }

        /// <summary>
        /// Counts the digits of the absolute value, treating 0 as one digit, plus one when the sign
        /// is shown: 1200 with the sign gives 5.
        /// </summary>
        private int GetNumLength()
        {
            int _iCount = 0;
            Int64 temp = _iNum;
            if (_iNum < 0)
            {
                temp = _iNum * -1;
            }
            if (m_bIsSign)
            {
                _iCount++;
            }
            if (temp == 0)
            {
                _iCount++;
            }
            while (temp >= 1)
            {
                _iCount++;
                temp = temp / 10;
            }
            return _iCount;
        }

        /// <summary>
        /// Type1 uses the same formula as Center alignment and Type2 the same as Right. Only
        /// Default touches the sprite paths, and any other value changes nothing.
        /// </summary>
        private void SwitchType()
        {
            switch (_TextType)
            {
                case TextType.Default:
                    PositiveNumberPath = "Image/NumImage/shuzi1-";
                    NegativeNumberPath = "Image/NumImage/shuzi2-";
                    PositiveSignPath = "Image/NumImage/shuzi1-+";
                    NegativeSymbolPath = "Image/NumImage/shuzi2--";
                    break;
                case TextType.Type1:
                    m_vFistPos = new Vector3(0, 0, 0);
                    int num = GetNumLength();
                    m_vFistPos.x += (num * m_iPerNumWidth + (num - 1) * _fPerNumDistance) * 0.5f - _iPerNumWidth * 0.5f;
                    break;
                case TextType.Type2:
                    m_vFistPos = new Vector3(0, 0, 0);
                    m_vFistPos.x -= m_iPerNumWidth * 0.5f;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// All three cases give the center of the rightmost slot. With 3 slots, width 10 and
        /// spacing 10, Left gives 45, so slots sit at 45, 25 and 5 and the row's left edge is at 0.
        /// Center gives 20, centering the row on 0. Right gives -5, putting the row's right edge at
        /// 0.
        /// </summary>
        private void SwitchFistPos()
        {
            switch (_AlignmentStyle)
            {
                case AlignmentStyle.Left:
                    m_vFistPos = new Vector3(0, 0, 0);
                    int numLeft = GetNumLength();
                    m_vFistPos.x += numLeft * m_iPerNumWidth + (numLeft - 1) * _fPerNumDistance - _iPerNumWidth * 0.5f;
                    break;
                case AlignmentStyle.Center:
                    m_vFistPos = new Vector3(0, 0, 0);
                    int numCenter = GetNumLength();
                    m_vFistPos.x += (numCenter * m_iPerNumWidth + (numCenter - 1) * _fPerNumDistance) * 0.5f - _iPerNumWidth * 0.5f;
                    break;
                case AlignmentStyle.Right:
                    m_vFistPos = new Vector3(0, 0, 0);
                    m_vFistPos.x -= m_iPerNumWidth * 0.5f;
                    break;
                default:
                    break;
            }
        }
    }
}
