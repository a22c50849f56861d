/*
 * Shows a card with two labels, a fan count and a tile count, taken from children 0 and 1; Init
 * sets all three and ChangeZhang refreshes only the count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.ERMJ
{
    public class TingCard : MonoBehaviour
    {
        Image card;
        Text fan_text;
        Text zhang_text;

        public int value;

        void Awake()
        {
            card = GetComponent<Image>();
            fan_text = transform.GetChild(0).GetComponent<Text>();
            zhang_text = transform.GetChild(1).GetComponent<Text>();
        }

        public void Init(int v, int fan, int zhang)
        {
            value = v;
            card.sprite = CardSpritePool.Instance.GetHandCard(v);
            // With fan 2 and zhang 3 the labels read "2番" and "3张".
            fan_text.text = fan.ToString() + "番";
            zhang_text.text = zhang.ToString() + "张";
        }

        public void ChangeZhang(int zhang)
        {
            zhang_text.text = zhang.ToString() + "张";
        }
    }
}
