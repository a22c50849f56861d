/*
 * Renders one column of a road-style result grid. SetData maps each entry of data onto the
 * matching Icons/Txts slot, picks a sprite from the zhanji atlas by the entry's Value, and shows
 * its Count as text. When the column is both a forecast and the last one, GeIndex finds the final
 * filled slot and Twinkle blinks it. The running blink is kept in _Coroutine so the next SetData
 * can stop it before redrawing.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Game.LongHuDou.Manger;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou
{
    public class DLitem : MonoBehaviour
    {
        public Image[] Icons;
        public Text[] Txts;
        /// <summary>
        /// Handle of the blink started by an earlier SetData; null until the first blink is
        /// started.
        /// </summary>
        Coroutine _Coroutine;

        public void SetData(IntData[] data, bool isForecast, bool IsLast,bool IsLongHu = true)
        {
            string name = string.Empty;
            string name1 = string.Empty;
            if (IsLongHu)
            {
                name = "corner_circle_blue";
                name1 = "corner_circle_red";
            }
            else
            {
                name1 = "red_circle";
                name = "black_circle";
            }
           
            // The blink is stopped before the slot loop so that the loop's enabled flags are the
            // ones that stay; a blink cut off midway may have left its icon hidden.
            if (_Coroutine!=null)
            {
                StopCoroutine(_Coroutine);
            }
            // data must hold at least Icons.Length entries and Txts at least as many as Icons,
            // because all three are indexed by i.
            for (int i = 0; i < Icons.Length; i++)
            {
              
                var value = data[i];
                string str = "";
                if (value == null)
                {
                    Txts[i].text = "";
                    Icons[i].enabled = false;
                }
                else
                {
                    // Value 1 takes the sprite in name and Value 3 the one in name1: the blue and
                    // red corner circles when IsLongHu is true, otherwise the black and red
                    // circles.
                    if (value.Value == 1)
                    {
                        str = name;
                    }
                    else if (value.Value == 3)
                    {
                        str = name1;
                    }
                    else
                    {
                        // Any other Value is logged and its slot hidden, and continue skips the
                        // Count text and the sprite load.
                        GameDebug.LogRed("收到错误数据" + value.Value.ToString());
                        Txts[i].gameObject.SetActive(false);
                        Icons[i].enabled = false;
                        continue;
                    }
                    // A Count of 0 shows no number, while Count 2 shows "2".
                    if (value.Count != 0)
                    {
                        Txts[i].text = value.Count.ToString();
                    }
                    else
                    {
                        Txts[i].text = "";
                    }
                    Icons[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", str);
                    Icons[i].enabled = true;
                }
            }
            int index = 0;
            if (isForecast && IsLast)//最后一个
            {
                // Only the last filled slot blinks; with data {A, null, B, null}, GeIndex returns
                // 2.
                index = GeIndex(data);
                _Coroutine= StartCoroutine(Twinkle(Icons[index]));
            }
        }

        private IEnumerator Twinkle(Image _Image)
        {
            yield return new WaitForEndOfFrame();
            // There are six steps of 0.5s each, with the icon shown on i = 0, 2 and 4 and hidden
            // on 1, 3 and 5, so the blinking lasts about 3s and ends with the icon hidden.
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
        private int GeIndex(IntData[] data)
        {
            // Stays 0 when every entry is null, so in that case the first slot is the one that
            // blinks.
            int index1 = 0;
            for (int j = 0; j < data.Length; j++)
            {
                if (data[j] != null)
                {
                    index1 = j;
                }
            }
            return index1;
        }
    }
}
