using Assets.Scripts.Module.EldatoHall.HallUi;
using Assets.Scripts.Module.EldatoHall.Ui;
using Assets.Scripts.Module.EldatoPersonInfo.Ui;
using Assets.Scripts.Module.EldatoPersonalInfo.Ui;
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
            // The category buttons' template is child 0 of its own column; the H5 cell template carries GameItem2.
            Prefab<CustomHallPanel>(p =>
            {
                p.leftBtnTemplte.transform.SetParent(p.panelLeftPanel.transform, false);
                p.gameH5Item.GetComponent<GameItem2>();
            });
            Row<VipPanel, VipItem>();
            // The VIP table's scroll view pages its rows: vipScrollView there, its content (and the ScrollRect's) the grid.
            Prefab<VipPanel>(p =>
            {
                var pager = p.VipScrollView.GetComponent<vipScrollView>();
                UnityEngine.Object.DestroyImmediate(pager.content.gameObject);
                pager.content = (UnityEngine.RectTransform)p.VipScrollView.MyGrid;
                pager.GetComponent<UnityEngine.UI.ScrollRect>().content = pager.content;
            });
            Row<TaskPanel, TaskItem>();
        }
    }
}
