namespace Assets.Scripts.Game.CSD.Manager
{
    /// <summary>
    /// Animation state of the God of Wealth; the value indexes
    /// CSDAnimationController.CsAnimationGameObjects, so the order is fixed.
    /// </summary>
    public enum CSAnimationState
    {
        Idle = 0,
        NoWin = 1,
        Win = 2,
        WinBig = 3,
        FreeGame = 4
    }

    /// <summary>
    /// Sibling depth passed to NuiManager.AddStaticPanel: the scene level sits at the bottom of
    /// the panel root (0 would mean "counted depth").
    /// </summary>
    public static class PanelEnum
    {
        public const int Level_Scene = 1;
    }

    /// <summary>
    /// Canvas depth passed to NuiManager.AddStaticPanel: the bottom group shares the root canvas
    /// (0 adds no canvas of its own).
    /// </summary>
    public static class PanelGroup
    {
        public const int Level_bottom = 0;
    }
}
