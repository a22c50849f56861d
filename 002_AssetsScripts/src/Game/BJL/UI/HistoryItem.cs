/*
 * Shows one history result as a single sprite on this object's Image. It picks dragon, tiger or
 * tie sprites in LongHu mode and black or red point sprites otherwise.
 */
namespace Assets.Scripts.Game.BJL.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class HistoryItem : MonoBehaviour
    {
        private Image Icon;

        private void Awake()
        {
            // Caches the Image on the same object, so SetData must run only after Awake.
            this.Icon = base.transform.GetComponent<Image>();
        }

        public void SetData(int data, bool IsLongHu)
        {
            string str = string.Empty;
            string str2 = string.Empty;
            string str3 = string.Empty;
            if (IsLongHu)
            {
                str = "dragon";
                str2 = "tiger";
                // Only LongHu mode sets a tie name, so in the other mode a 2 passes an empty name
                // to the loader.
                str3 = "tie";
            }
            else
            {
                str = "black_point_d";
                str2 = "red_point_d";
            }
            string spriteName = string.Empty;
            // -1 hides the cell; 1 picks the first name, 2 the tie name, and any other value the
            // second name.
            if (data == -1)
            {
                this.Icon.enabled = false;
            }
            else
            {
                if (data == 1)
                {
                    spriteName = str;
                }
                else if (data == 2)
                {
                    spriteName = str3;
                }
                else
                {
                    spriteName = str2;
                }
                this.Icon.sprite = ResourceManager.LoadAtlasSprite("Common/Chip/Image/zhanji", spriteName);
                this.Icon.enabled = true;
            }
        }
    }
}
