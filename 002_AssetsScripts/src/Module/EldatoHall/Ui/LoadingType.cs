namespace Assets.Scripts.Module.EldatoHall.Ui
{
    /// <summary>
    /// Wait-panel indexes for UGUITool.ShowTimeWaiting/StopWaiting (keys of MessageBox.WaitingText).
    /// </summary>
    public static class LoadingType
    {
        public const int None = 0;
        public const int GameList = 203; //正在加载数据中 ...
    }
}
