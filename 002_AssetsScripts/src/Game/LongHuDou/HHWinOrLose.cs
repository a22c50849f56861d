/*
 * Sets a small win/lose dot on this object's Image from a tens-coded _type, or hides the Image
 * when isActive is false.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Game.LongHuDou
{
    public class HHWinOrLose : MonoBehaviour
    {
        Image m_Image;
        private void Awake()
        {
            m_Image = transform.GetComponent<Image>();
        }
        /// <param name="_type">10/20</param>
        public void SetData(int _type, bool isActive = true)
        {
            m_Image.enabled = isActive;
            if (!isActive) return;
            string icon = string.Empty;
            // Integer division: 10 gives 1 and black_point, 20 gives 2 and red_point; any code
            // outside 10–19 falls through to red_point.
            _type = _type / 10;
            if (_type == 1)
            {
                icon = "black_point";
            }
            else
            {
                icon = "red_point";
            } 
            m_Image.sprite= ResourceManager.LoadABSprite("Common/Chip/HH/" + icon);
        }

    }
}
