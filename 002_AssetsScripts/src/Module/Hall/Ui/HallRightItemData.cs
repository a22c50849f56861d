/*
 * A plain data pair for a right-side hall entry: an enum Index and a NameSprite string.
 */
namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallRightItemData
    {
        public HallRightItemEnum Index;
        public string NameSprite;
    }
}
