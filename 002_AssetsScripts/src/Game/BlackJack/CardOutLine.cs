/*
 * Resizes a card outline to fit the number of cards shown. SetSize moves the outline left by
 * xOffset for each card and widens it by widthOffset for each card, starting from the base x and
 * width, and hides it when there are no cards.
 */
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack
{
    public class CardOutLine : MonoBehaviour
    {
        /// <summary>
        /// x坐标偏移量
        /// </summary>
        public float xOffset;

        /// <summary>
        /// 宽度偏移量
        /// </summary>
        public float widthOffset;

        public float x;
        public float width;

        public RectTransform outLine;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// With x = 0, xOffset = 10, width = 100 and widthOffset = 20, three cards give a position
        /// of -30 and a width of 160. The y and z position and the height are kept, and a count of
        /// zero or less hides the outline.
        /// </summary>
        public void SetSize(int cardCount)
        {
            if (cardCount > 0)
            {
                outLine.gameObject.SetActive(true);
                outLine.localPosition = new Vector3(x - xOffset * cardCount, outLine.localPosition.y,
                    outLine.localPosition.z);
                outLine.sizeDelta = new Vector2(width + widthOffset * cardCount, outLine.sizeDelta.y);
            }
            else
            {
                outLine.gameObject.SetActive(false);
            }
        }
    }
}
