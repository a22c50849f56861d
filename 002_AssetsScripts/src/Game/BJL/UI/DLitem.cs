/*
 * Draws one six-cell column of a road grid and can blink its last filled cell. SetData sets a red
 * circle for Value 1 and a blue one for Value 3, adds a count image when Count is non-zero, hides
 * null cells, and starts a blink when the column is the last one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.BJL.UI
{
    public class DLitem : MonoBehaviour
    {
        public Image[] Icons;
        public Image[] Txts;
        private Coroutine _Coroutine;

        /// <summary>
        /// data needs at least as many cells as Icons. Any earlier blink is stopped first, so a
        /// reused item does not keep blinking an old cell.
        /// </summary>
        public void SetData(BJLIntData[] data, bool isForecast, bool IsLast, bool IsLongHu, bool isimplement)
        {
            gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            var Background_R = string.Empty;
            var Background_B = string.Empty;
            Background_R = ResourcePath.BJL.Image + "corner_circle_red";
            Background_B = ResourcePath.BJL.Image + "corner_circle_blue";

            if (_Coroutine != null)
                StopCoroutine(_Coroutine);

            for (var i = 0; i < Icons.Length; i++)
            {
                var item = data[i];
                var spr = "";
                if (item == null)
                {
                    Txts[i].enabled = false;
                    Icons[i].enabled = false;
                }
                else
                {
                    if (item.Value == 1)
                    {
                        spr = Background_R;
                    }
                    else if (item.Value == 3)
                    {
                        spr = Background_B;
                    }
                    else
                    {
                        GameDebug.LogRed("收到错误数据" + item.Value);
                        Txts[i].gameObject.SetActive(false);
                        Icons[i].enabled = false;
                        continue;
                    }

                    if (item.Count != 0)
                    {
                        // Count picks the image by suffix, e.g. Count 2 loads lzt_item_dl2.
                        Txts[i].sprite =
                            ResourceManager.LoadABSprite(ResourcePath.BJL.Image + "lzt_item_dl" + item.Count);
                        Txts[i].enabled = true;
                    }
                    else
                        Txts[i].enabled = false;

                    Icons[i].sprite = ResourceManager.LoadABSprite(spr);
                    Icons[i].enabled = true;
                }
            }

            var _index = 0;
            // A forecast last column blinks and ends hidden; a non-forecast last column blinks and
            // ends shown unless isimplement is set.
            if (isForecast & IsLast)
            {
                _index = GeIndex(data);
                _Coroutine = StartCoroutine(Twinkle(Icons[_index], false));
            }
            else if (!isForecast && IsLast && !isimplement)
            {
                _index = GeIndex(data);
                _Coroutine = StartCoroutine(Twinkle(Icons[_index], true));
            }
        }

        /// <summary>
        /// After one frame, visibility flips every 0.5 s for six steps (on, off, on, off, on, off),
        /// about three seconds, so the image ends hidden unless isshow turns it back on.
        /// </summary>
        private IEnumerator Twinkle(Image _Image, bool isshow)
        {
            yield return new WaitForEndOfFrame();
            int i;
            for (i = 0; i < 6; i++)
            {
                _Image.enabled = i % 2 == 0;

                yield return new WaitForSeconds(0.5f);
            }

            if (i >= 6 && isshow)
            {
                    _Image.enabled = true;
            }
        }

        /// <summary>
        /// Index of the last non-null cell, or 0 when all are null.
        /// </summary>
        private int GeIndex(BJLIntData[] data)
        {
            var index = 0;
            for (var i = 0; i < data.Length; i++)
            {
                if (data[i] != null)
                {
                    index = i;
                }
            }

            return index;
        }
    }
}
