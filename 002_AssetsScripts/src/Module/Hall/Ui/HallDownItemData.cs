/*
 * Data for one hall down item: its identifier, sprite path, and the Order key that HallDownManager
 * sorts by.
 */
namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallDownItemData
    {
        public HallDownItemEnum Index;
        public string NameSprite;
        public int Order;
    }
}
