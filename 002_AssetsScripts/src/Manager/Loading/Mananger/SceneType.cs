namespace Assets.Scripts.Manager.Loading.Mananger
{
    /// <summary>
    /// 场景类别; LoadManager.LoadAsyncScene maps each one to a scene name.
    /// </summary>
    public enum SceneType
    {
        Logo,
        Login,
        Hall,
        Game,
        NormalGame,
        GameFishing,
        GameLHD,
        GameMPQZ,
        GameBRNN,
        GameQZNN,
        GameZjh,
        GameTGPD,
        GameDDZ,
        GamePDK,
        GameLanmelinShenDao,
        GameERMJ,
        GameQHB,
        BJL_Horizontal,
        BJL_Vertical,
        DZPK,
        BlackJack,
        GameH5
    }
}
