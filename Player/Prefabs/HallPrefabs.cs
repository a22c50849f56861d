using Assets.Scripts.Module.EldatoHall.HallUi;
using Assets.Scripts.Module.EldatoHall.Ui;
using Assets.Scripts.Module.Hall.Ui;

namespace Player
{
    public static partial class PlaceholderParts
    {
        /// <summary>The lobby prefab: its widgets on its children, and the marquee strip that sits ready in the hall.</summary>
        static void HallPrefabs()
        {
            Prefab<EldatoHallPanel>(p =>
            {
                Part<EldatoHallTopLeft>(p, "TopLeft");
                Part<CustomHallPanel>(p, "MyCenter");
                Part<EldatoTopRight>(p, "EldatoTopRight");
                Part<EldatoRightDown>(p, "EldatoRightDown");
                Part<EldatoLeftDown>(p, "EldatoLeftDown");
                Part<HallBigHornPanel>(p, "HallBigHornPanel");
            });
        }
    }
}
