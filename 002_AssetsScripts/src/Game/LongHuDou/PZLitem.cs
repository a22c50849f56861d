/*
 * Renders one column of a bead-style grid from plain int codes. A code of -1 hides a slot, while
 * 1, 2 and any other code each pick one of three sprites from the zhanji atlas. For a forecast
 * last column, GeIndex finds the last non-empty slot and Twinkle blinks it. The blink is kept in
 * _Coroutine so the next SetData stops it before redrawing.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Game.LongHuDou.Manger;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Game.LongHuDou
{
    public class PZLitem : MonoBehaviour
    {
        public Image[] Icons;
        Coroutine _Coroutine;

        public void SetData(int[] data, bool isForecast, bool IsLast,bool IsLongHu = true)
        {
            string strname = string.Empty;
            string strname1 = string.Empty;
            string strname2 = string.Empty;
            // Without IsLongHu, codes 1 and 2 both show black_circle and all other codes show
            // red_circle.
            if (IsLongHu)
            {
                strname = "dragon";
                strname1 = "tiger";
                strname2 = "tie";
            }
            else
            {
                strname1 = "red_circle";
                strname = "black_circle";
                strname2 = "black_circle";
            }

            // The previous blink is stopped before the loop, so each icon's enabled flag is set
            // afresh from the data.
            if (_Coroutine != null)
            {
                StopCoroutine(_Coroutine);
            }
            // data must be at least as long as Icons.
            for (int i = 0; i < Icons.Length; i++)
            {
                string str = "";
                if (data[i] == -1)
                {
                    Icons[i].enabled = false;
                }
                else
                {
                    if (data[i] == 1)
                    {
                        str = strname;
                    }
                    else if (data[i] == 2)
                    {                       
                        str = strname2;
                    }
                    else
                    {                    
                        str = strname1;
                    }
                    Icons[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", str);
                    Icons[i].enabled = true;
                }
                            
            }
            int index = 0;
            if (isForecast && IsLast)//最后一个
            {
                index = GeIndex(data);
                _Coroutine = StartCoroutine(Twinkle(Icons[index]));
            }
        }

        private IEnumerator Twinkle(Image _Image)
        {
            yield return new WaitForEndOfFrame();
            // The icon is visible on i = 0, 2 and 4 and hidden on 1, 3 and 5, each for 0.5s, so it
            // ends hidden.
            for (var i = 0; i < 6; i++)
            {
              
                _Image.enabled = i % 2 == 0;
                yield return new WaitForSeconds(0.5f);
            }
            yield return null;
        }
        /// <summary>
        /// 获取最后一个数据
        /// </summary>
        /// <returns></returns>
        private int GeIndex(int[] data)
        {
            // Returns the last index whose code is not -1, so {1, 3, -1} gives 1; it stays 0 when
            // every code is -1.
            int index1 = 0;
            for (int j = 0; j < data.Length; j++)
            {
                if (data[j] != -1)
                {
                    index1 = j;
                }
            }
            return index1;
        }
    }
}
