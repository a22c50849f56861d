namespace Assets.Scripts.Module.Share.Mananger
{
    /// <summary>
    /// Panel index passed to NuiManager; Common is 0, the index ModuleControl opens panels with.
    /// </summary>
    public static class UILayerType
    {
        public const int Common = 0;
    }
}
