/*
 * Shows one cell of the bet-result history: SetData maps a result code to a sprite from the zhanji
 * atlas, or hides the Image when the code is -1.
 */
using Assets.Scripts.Game.LongHuDou.Manger;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou
{
    /// <summary>
    /// 下注结果的历史记录
    /// </summary>
    public class HistoryItem : MonoBehaviour
    {
        Image Icon;

        private void Awake()
        {
            Icon = transform.GetComponent<Image>();
        }

        public void SetData(int data, bool IsLongHu = false)
        {
            string strname = string.Empty;
            string strname1 = string.Empty;
            string strname2 = string.Empty;
            
            // With IsLongHu the cell uses dragon, tiger and tie sprites; otherwise it uses black
            // and red dots, and strname2 is left empty.
            if (IsLongHu)
            {
                strname = "dragon";
                strname1 = "tiger";
                strname2 = "tie";
            }
            else
            {
                strname = "black_point_d";
                strname1 = "red_point_d";
            }

            string str = string.Empty;
            if (data == -1)
            {
                Icon.enabled = false;
                return;
            }

            // Code 1 takes strname and 2 takes strname2; every other code except -1, for example
            // 3, takes strname1.
            if (data == 1)
            {
                str = strname;
            }
            else if(data == 2)
            {
                str = strname2;
            }
            else
            {
                str = strname1;
            }
            Icon.sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", str);
            Icon.enabled = true;
        }
    }
}
