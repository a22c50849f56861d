/*
 * Draws two six-slot columns of a derived road into one 12-icon strip. _data1 fills Icons 0–5 and
 * _data2 fills Icons 6–11. _type chooses the sprite family (1 circles, 2 balls or points, 3 lines)
 * and IsLongHu chooses between two color sets. Entries with Value 1 take the sprite held in red
 * and Value 3 the one held in blue. For a forecast last column, GeIndex finds the final filled
 * icon across both columns and Twinkle blinks it, tracked in _Coroutine so the next SetData stops
 * it first.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Game.LongHuDou.Manger;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Game.LongHuDou
{
    public class DyzYyXlItem : MonoBehaviour
    {
        /// <summary>
        /// Must hold at least 12 images, since the second column is written at index i + 6.
        /// </summary>
        public Image[] Icons;
        Coroutine _Coroutine;
        public void SetData(IntData[] _data1, IntData[] _data2, int _type, bool isForecast, bool IsLast, bool IsLongHu = true)
        {
            // The blink is stopped before any icon is set, so the loops below decide each icon's
            // final enabled state even if the old blink had hidden one.
            if (_Coroutine != null)
            {
                StopCoroutine(_Coroutine);
            }

            string red = string.Empty;
            string blue = string.Empty;
            // _type 1 gives circle sprites, 2 gives ball or point sprites and 3 gives line
            // sprites; any other _type leaves both names empty.
            if (_type == 1)
            {
                if (IsLongHu)
                {
                    red = "corner_circle_blue";
                    blue = "corner_circle_red";

                }
                else
                {
                    red = "dl_item_red";
                    blue = "dl_item_blue";
                }
            }
            else if (_type == 2)
            {
                if (IsLongHu)
                {
                    red = "corner_ball_blue";
                    blue = "corner_ball_red";
                }
                else
                {
                    red = "black_point";
                    blue = "red_point";
                }
            }
            else if (_type == 3)
            {
                if (IsLongHu)
                {
                    red = "corner_line_blue";
                    blue = "corner_line_red";
                }
                else
                {
                    red = "corner_line_black";
                    blue = "corner_line_red";
                }
            }
           
            // Only the first six entries of _data1 are read, so it must hold at least six.
            for (int i = 0; i < 6; i++)
            {
                if (_data1[i] == null)
                {
                    Icons[i].enabled = false;
                }
                else
                {
                    string strName = string.Empty;
                    if (_data1[i].Value == 1)
                        strName = red;
                    else if (_data1[i].Value == 3)
                        strName = blue;
                    Icons[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", strName);
                    Icons[i].enabled = true;

                }

            }
            // Same Value-to-sprite mapping for the second column, shifted six icons along.
            for (int i = 0; i < 6; i++)
            {
                if (_data2[i] == null)
                {
                    Icons[i + 6].enabled = false;
                }
                else
                {
                    string strName = string.Empty;
                    if (_data2[i].Value == 1)
                        strName = red;
                    else if (_data2[i].Value == 3)
                        strName = blue;
                    Icons[i + 6].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", strName);
                    Icons[i + 6].enabled = true;

                }

            }
            int index = 0;
            if (isForecast && IsLast)//最后一个
            {
                index = GeIndex(_data1, _data2);
                _Coroutine = StartCoroutine(Twinkle(Icons[index]));
            }
        }

        private IEnumerator Twinkle(Image _Image)
        {
            yield return new WaitForEndOfFrame();
            // The icon is shown on even steps and hidden on odd ones, 0.5s each, so it finishes
            // hidden after about 3s.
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
        private int GeIndex(IntData[] data1, IntData[] data2)
        {
            int index1 = 0;
            // The second column takes priority: the result is the last non-null entry of data2,
            // offset by 6, so data2 {X, null, Y} gives 8.
            for (int i = 0; i < data2.Length; i++)
            {
                if (data2[i] != null)
                {
                    index1 = i + 6;
                }
            }
            // Any hit in data2 is at least 6, so a value of 0 here means data2 had no entries and
            // the first column is searched instead.
            if (index1 != 0)
            {
                return index1;
            }
            for (int i = 0; i < data1.Length; i++)
            {
                if (data1[i] != null)
                {
                    index1 = i;
                }
            }
            // Returns 0 when both columns are empty, which makes the first icon the one that
            // blinks.
            return index1;
        }
    }
}
