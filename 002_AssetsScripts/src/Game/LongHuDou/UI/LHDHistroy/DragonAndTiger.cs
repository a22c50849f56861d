/*
 * Shows one history cell as a dragon, tiger or tie marker, optionally with a number label. In the
 * big-road mode the tie marker stays hidden and a packed value can carry a count in its upper
 * bits; otherwise the value maps straight to one of three markers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.LHDHistroy
{
    public class DragonAndTiger : MonoBehaviour
    {
        public GameObject Long;
        public GameObject Hu;
        public GameObject He;

        public Text Num;

        public void SetData(int _data,bool IsDalu)
        {
            if (IsDalu == true)
            {
                He.SetActive(false);
                // Values 0, 1 and 3 are plain results with no count; 0 shows neither marker.
                if (_data == 1 || _data == 3 || _data == 0)
                {
                    Long.SetActive(_data == 1 ? true : false);
                    Hu.SetActive(_data == 3 ? true : false);
                    Num.gameObject.SetActive(false);
                }
                else
                {
                    // Example: _data = 25 gives a count of 25 >> 3 = 3 and a result of 25 & 7 = 1,
                    // so the dragon shows with the label "3".
                    int _data1 = _data >> 3;
                    int _data2 = _data & 7;
                    Long.SetActive(_data2 == 1 ? true : false);
                    Hu.SetActive(_data2 == 3 ? true : false);

                    Num.gameObject.SetActive(true);
                    Num.text = _data1.ToString();
                }

            }
            else
            {
                Long.SetActive(_data == 1 ? true : false);
                He.SetActive(_data == 2 ? true : false);
                Hu.SetActive(_data == 3 ? true : false);
                Num.gameObject.SetActive(false);
            }
        }
    }
}
