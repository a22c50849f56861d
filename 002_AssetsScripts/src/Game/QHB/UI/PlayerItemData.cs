/*
 * Holds one player's id, icon ids, name and money.
 */
namespace Assets.Scripts.Game.QHB.UI
{
    public class PlayerItemData
    {
        public long playerid;
        public long IconId;
        public int IconKuangId;
        public string Name;
        public long Money;
    }
}
