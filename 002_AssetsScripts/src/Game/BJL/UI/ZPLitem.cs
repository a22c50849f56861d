/*
 * Fills one column of a result board. Each data slot either hides its icon (-1) or loads a sprite
 * for banker, tie or the other side. When both flags are set, the last filled slot blinks. Calling
 * SetData again stops any earlier blink first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BJL.UI
{
    public class ZPLitem : MonoBehaviour
    {
        /// <summary>
        /// 0是蓝边 1是庄3 2是闲2
        /// </summary>
        public Image[] Icons;

        private Coroutine _Coroutine;

        public void SetData(int[] data, bool isForecast, bool IsLast, int[] duizidata_)
        {
            string Zhuang = string.Empty;
            string Xian = string.Empty;
            string He = string.Empty;

            // These are sprite names appended to ResourcePath.BJL.Image.
            Zhuang = "1";
            Xian = "2";
            He = "0";
            if (_Coroutine != null)
            {
                // The earlier blink is stopped so two coroutines never toggle one icon. The loop
                // below then re-enables every used icon.
                StopCoroutine(_Coroutine);
            }
            // data needs at least Icons.Length entries. Any value other than banker or tie loads
            // the "2" sprite.
            for (int i = 0; i < Icons.Length; i++)
            {
                string Url = "";
                if (data[i] == -1)
                {
                    Icons[i].enabled = false;
                }
                else
                {
                    if (data[i] == (int)BetsPos.zhuang)
                    {
                        Url = Zhuang;
                    }
                    else if (data[i] == (int)BetsPos.he)
                    {
                        Url = He;
                    }
                    else
                    {
                        Url = Xian;
                    }
                    Icons[i].sprite = ResourceManager.LoadABSprite(ResourcePath.BJL.Image + Url);
                    Icons[i].enabled = true;
                }
            }

            int k = 0;
            if (isForecast & IsLast)
            {
                // GeIndex returns the last non -1 index. For data {1,2,-1} it returns 1, and when
                // every slot is -1 it returns 0.
                k = GeIndex(data);

                _Coroutine = StartCoroutine(Twinkle(Icons[k]));
            }
        }

        private IEnumerator Twinkle(Image _Image)
        {
            yield return new WaitForEndOfFrame();
            // There are six half-second steps: the icon is shown on steps 0, 2 and 4 and hidden on
            // steps 1, 3 and 5. The last step leaves it hidden until the next SetData.
            for (int i = 0; i < 6; i++)
            {
                _Image.enabled = i % 2 == 0;
                yield return new WaitForSeconds(0.5f);
            }
        }

        private int GeIndex(int[] data)
        {
            int Index = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] != -1)
                {
                    Index = i;
                }
            }

            return Index;
        }
    }
}
