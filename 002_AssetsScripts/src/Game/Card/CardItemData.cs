/*
 * Holds per-card fields (value, num, player, several flags and a Vector3 size) with no behaviour
 * of its own.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Card
{
    public class CardItemData
    {
        public int value;
        public int num;
        public int player;
        public bool isLiang;
        public bool isPlayAnim;
        public Vector3 size;
        public bool isOperate;
    }
}
