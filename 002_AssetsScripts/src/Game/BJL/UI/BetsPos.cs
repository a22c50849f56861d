/*
 * Betting areas are numbered from 1, so zero, the default value, names no area.
 */
namespace Assets.Scripts.Game.BJL.UI
{
    public enum BetsPos
    {
        zhuang = 1,
        he = 2,
        xian = 3,
        xiandui = 4,
        zhuangdui = 5,
    }
}
