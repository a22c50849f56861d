/*
 * Shows one history record as four win or lose images. It unpacks four byte-sized results from a
 * single int, or hides the whole row when given -1.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;
using Newtonsoft.Json;

namespace Assets.Scripts.Game.BRNN.Ui
{
    public class BRNNRecordItem : MonoBehaviour
    {
        public Image[] Images;
        public void RefreshChildData(object data)
        {
            int status = (int)data;
            if (status == -1)
            {
                transform.gameObject.SetActive(false);
                return;
            }
            transform.gameObject.SetActive(true);
            // Each byte holds one result, high byte first. For example, 0x01000101 yields 1, 0, 1,
            // 1, shown as win, lose, win, win.
            int first = status >> 24;
            int second = status % 0x1000000 >> 16;
            int third = status % 0x1000000 % 0x10000 >> 8;
            int fourth = status % 0x1000000 % 0x10000 % 0x100;
            Images[0].sprite = ResourceManager.LoadABSprite(GEtPath(first));
            Images[1].sprite = ResourceManager.LoadABSprite(GEtPath(second));
            Images[2].sprite = ResourceManager.LoadABSprite(GEtPath(third));
            Images[3].sprite = ResourceManager.LoadABSprite(GEtPath(fourth));
        }
        /// <summary>
        /// Only the value 1 maps to the win sprite; any other byte shows lose.
        /// </summary>
        string GEtPath(int _data)
        {
            return _data == 1 ? "Game/BRNN/Images/win" : "Game/BRNN/Images/lose";
        }

    }
}
