/*
 * Turns a single-finger swipe, or a mouse drag for testing, into a direction code: 0 up, 1 down, 2
 * left, 3 right. Inputing keeps state between calls and reads the current frame's input, so it has
 * to be called each frame. It records the start point on press and compares it with the end point
 * on release. It returns -2 for a move too short to count and -1 otherwise.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Tool
{
    public class Gesture : MonoBehaviour
    {
        private int iGameDiff = 1;
        private int iStateGame = -1;
        GameObject onceMusic;

        private int iMaxNumber = 1;

        private int iNiceBatter;
        private int iMaxRound;
        private int iVeryNice;
        private int iGood;
        private int iBad;
        private int iMiss;

        private float fGameTime = 200f;
        private float fWaitTime;

        private GameObject allAnimation;

        List<int> ListHouMen = new List<int> { 0, 1, 2, 3 }; //每一局的随机的结果
        List<int> Temp = new List<int>();

        //上
        //0
        //下
        //1
        //左
        //2
        //右
        // 3

        void Update()
        {
        }


        /// <summary>
        /// Start point of the current press, kept until release.
        /// </summary>
        private Vector2 fristVector2;
        private Vector2 endVectro2;

        /// <summary>
        /// True between a recorded press and its release; this stops a held touch from resetting
        /// the start point each frame.
        /// </summary>
        bool isOnceDown = false;

        /// <summary>
        /// Minimum move in screen pixels on either axis for a swipe to count.
        /// </summary>
        private const float fValueDistance = 30f;
        private int Inputing()
        {
            if (Input.touchCount == 1 && isOnceDown == false)
            {
                fristVector2 = Input.touches[0].position;
                isOnceDown = true;
            }
            else if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended)
            {
                endVectro2 = Input.touches[0].position;
                var vector2 = endVectro2 - fristVector2;
                isOnceDown = false;

                // Worked example: a move of (50, -20) passes because 50 > 30; x dominates and is
                // positive, so the result is 3 (right). A move of (10, -40) gives 1 (down), and
                // (20, 25) gives -2. When |x| equals |y|, the vertical branch is taken.
                if (Mathf.Abs(vector2.x) > fValueDistance || Mathf.Abs(vector2.y) > fValueDistance)
                {
                    if (Mathf.Abs(vector2.x) > Mathf.Abs(vector2.y))
                    {
                        if (vector2.x > 0)
                        {
                            return 3;
                        }
                        else
                        {
                            return 2;
                        }
                    }
                    else
                    {
                        // Screen positions grow upward in y, so positive y means up.
                        if (vector2.y > 0)
                        {
                            return 0;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
                else
                {
                    return -2;
                }
            }


            // 鼠标测试
            if (Input.GetMouseButtonDown(0) && isOnceDown == false)
            {
                // The mouse path mirrors the touch logic so swipes can be tried without a touch
                // screen; a press returns -1 at once.
                fristVector2 = Input.mousePosition;
                isOnceDown = true;
                return -1;
            }

            if (Input.GetMouseButtonUp(0))
            {
                endVectro2 = Input.mousePosition;
                var vector2 = endVectro2 - fristVector2;
                isOnceDown = false;


                if (Mathf.Abs(vector2.x) > fValueDistance || Mathf.Abs(vector2.y) > fValueDistance)
                {
                    if (Mathf.Abs(vector2.x) > Mathf.Abs(vector2.y))
                    {
                        if (vector2.x > 0)
                        {
                            return 3;
                        }
                        else
                        {
                            return 2;
                        }
                    }
                    else
                    {
                        if (vector2.y > 0)
                        {
                            return 0;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
                else
                {
                    return -2;
                }
            }

            return -1;
        }
    }
}
