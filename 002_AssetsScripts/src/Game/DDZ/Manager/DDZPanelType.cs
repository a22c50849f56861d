namespace Assets.Scripts.Game.DDZ.Manager
{
    /// <summary>
    /// Panels DDZManager.OpenPanel can open.
    /// </summary>
    public enum DDZPanelType
    {
        DefaultPanel,
        Setting,
        Settlement,
        Timer,
        Rules,
    }
}
