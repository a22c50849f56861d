namespace Assets.Scripts.Module.EldatoChongZhi.ChatUi
{
    /// <summary>
    /// Where ChatRecordItem takes the picture it saves: a fresh download or the one shown.
    /// </summary>
    public enum GetPicType
    {
        DownLoad,
        LocalLoad,
    }
}
