/*
 * Animates a row of images by enabling only a sliding window of them, moving the window one step
 * every 0.1 seconds from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Fishing.Ui
{
    public class BigFishGetGold : MonoBehaviour
    {

        public Image[] points;
        public int index = 0;
        public int lenth = 0;

        void Start()
        {
            StartCoroutine(TonwenTx());
        }

        IEnumerator TonwenTx()
        {
            while (true)
            {
                for (int i = 0; i < points.Length; i++)
                {
                     // The window runs from index to index+lenth inclusive: with index 0 and lenth
                     // 2, points 0, 1 and 2 show, and the next tick shows 1 to 3.
                     if (i <= index + lenth && i >= index)
                        points[i].enabled = true;
                    else
                        points[i].enabled = false;
                }
                yield return new WaitForSeconds(0.1f);

                index++;
                if (index == points.Length)
                {
                    StopCoroutine(TonwenTx());
                }
            }
        }
    }
}
