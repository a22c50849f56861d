/*
 * Draws one twelve-cell column of a result grid. SetData fills the upper six icons from the first
 * array and the lower six from the second, choosing red or blue sprites by value. It can then
 * start a Twinkle coroutine that flashes the last filled cell, and keeps its handle so the next
 * SetData stops it before redrawing.
 */
namespace Assets.Scripts.Game.BJL.UI
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class DyzYyXlItem : MonoBehaviour
    {
        /// <summary>
        /// Needs at least twelve entries: indexes 0 to 5 show _data1 and 6 to 11 show _data2.
        /// </summary>
        public Image[] Icons;
        private Coroutine _Coroutine;

        public void SetData(BJLIntData[] _data1, BJLIntData[] _data2, int _type, bool isForecast, bool IsLast,
            bool IsLongHu, bool implement)
        {
            this.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            // Stopping before the icon loop matters because a flash cut off while its icon is
            // hidden is then overwritten by the enabled state set below.
            if (_Coroutine != null)
            {
                this.StopCoroutine(_Coroutine);
            }
            string empty = string.Empty;
            string str2 = string.Empty;
            // _type picks the sprite style, and any other value leaves both names empty.
            if (_type == 1)
            {
                empty = "corner_circle_red";
                str2 = "corner_circle_blue";
            }
            else if (_type == 2)
            {
                empty = "corner_ball_red";
                str2 = "corner_ball_blue";
            }
            else if (_type == 3)
            {
                empty = "corner_line_red";
                str2 = "corner_line_blue";
            }
            // Both arrays need at least six entries. A null entry hides its cell, value 1 uses the
            // red name, 3 uses the blue name, and any other value uses an empty name.
            for (int i = 0; i < 6; i++)
            {
                if (_data1[i] == null)
                {
                    this.Icons[i].enabled = false;
                }
                else
                {
                    string spriteName = string.Empty;
                    if (_data1[i].Value == 1)
                    {
                        spriteName = empty;
                    }
                    else if (_data1[i].Value == 3)
                    {
                        spriteName = str2;
                    }
                    this.Icons[i].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", spriteName);
                    this.Icons[i].enabled = true;
                }
                if (_data2[i] == null)
                {
                    this.Icons[i + 6].enabled = false;
                }
                else
                {
                    string str4 = string.Empty;
                    if (_data2[i].Value == 1)
                    {
                        str4 = empty;
                    }
                    else if (_data2[i].Value == 3)
                    {
                        str4 = str2;
                    }
                    this.Icons[i + 6].sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", str4);
                    this.Icons[i + 6].enabled = true;
                }
            }
            int index = 0;
            // Only the last item flashes. With a forecast it ends hidden; otherwise it ends shown,
            // unless implement is true, in which case nothing flashes.
            if (isForecast && IsLast)
            {
                index = this.GeIndex(_data1, _data2);
                this._Coroutine = this.StartCoroutine(this.Twinkle(this.Icons[index], false));
            }
            else if (!isForecast && IsLast)
            {
                if (!implement)
                {
                    index = this.GeIndex(_data1, _data2);
                    this._Coroutine = this.StartCoroutine(this.Twinkle(this.Icons[index], true));
                }
            }
        }

        /// <summary>
        /// Toggles six times half a second apart (on, off, on, off, on, off), so the flash lasts
        /// three seconds and ends hidden unless isshow turns the icon back on.
        /// </summary>
        private IEnumerator Twinkle(Image _Image, bool isshow = false)
        {
            yield return new WaitForEndOfFrame();
            int i;
            for (i = 0; i < 6; i++)
            {
                _Image.enabled = i % 2 == 0;
                yield return new WaitForSeconds(0.5f);
            }
            // i is always 6 here, so only isshow decides.
            if ((i >= 6) && isshow)
            {
                _Image.enabled = true;
            }
        }

        /// <summary>
        /// Returns the last non-null slot of data2 plus 6, else the last non-null slot of data1,
        /// else 0. For example, data2 filled only at 1 gives 7, and an all-null data2 with data1
        /// filled at 0 to 3 gives 3.
        /// </summary>
        private int GeIndex(BJLIntData[] data1, BJLIntData[] data2)
        {
            int num = 0;
            for (int i = 0; i < data2.Length; i++)
            {
                if (data2[i] != null)
                {
                    num = i + 6;
                }
            }
            // A hit in data2 is at least 6, so 0 means data2 had none.
            if (num != 0)
            {
                return num;
            }
            for (int j = 0; j < data1.Length; j++)
            {
                if (data1[j] != null)
                {
                    num = j;
                }
            }
            return num;
        }
    }
}
