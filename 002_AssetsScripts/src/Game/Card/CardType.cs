namespace Assets.Scripts.Game.Card
{
    /// <summary>
    /// Card combination the hint engine works with. Each value is the server's code for the first
    /// (shortest) combination of its family; CardTypeCode.FromServer folds the longer ones in.
    /// </summary>
    public enum CardType
    {
        CT_SINGLE = 1,
        CT_DOUBLE = 2,
        CT_THREE = 3,
        CT_BOMB_4 = 4,
        CT_THREE_SINGLE = 5,
        CT_THREE_DOUBLE = 6,
        CT_Four_SINGLE = 7,
        CT_Four_DOUBLE = 8,
        CT_Four_THREE = 9,
        CT_Four_TWO = 10,
        //连对 11-18
        CT_DOUBLE_LINK = 11,
        //飞机 19-30，每种长度依次为不带、带对、带两翼
        CT_Plane = 19,
        CT_Plane_DOUBLE = 20,
        CT_Plane_SINGLE = 21,
        //单顺 31-39
        CT_TONG_HUA_SHUN = 31,
        CT_BOMB_KING = 40,
        CT_THREE_TWO = 41,
    }

    public static class CardTypeCode
    {
        /// <summary>
        /// Maps a server code to its family: 11-18 are pair chains, 19-30 planes in steps of three
        /// (none, pairs, singles), 31-39 straights. Other codes keep their own value.
        /// </summary>
        public static CardType FromServer(int code)
        {
            if (code >= 11 && code <= 18) return CardType.CT_DOUBLE_LINK;
            if (code >= 19 && code <= 30) return CardType.CT_Plane + (code - 19) % 3;
            if (code >= 31 && code <= 39) return CardType.CT_TONG_HUA_SHUN;
            return (CardType)code;
        }
    }
}
