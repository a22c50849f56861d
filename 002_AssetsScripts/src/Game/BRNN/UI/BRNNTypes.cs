namespace Assets.Scripts.Game.BRNN.Ui
{
    public enum BRNNPanelType
    {
        Chongzhi,
        Shezhi,
        Shengfu,
    }

    /// <summary>
    /// Each name is a file name under GameUIManager.AudioPath.
    /// </summary>
    public enum BRNNAudioType
    {
        start,
        stop,
        bet,
        countdown,
        win,
        lose,
        valid,
    }
}
