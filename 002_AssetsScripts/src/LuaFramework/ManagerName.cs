namespace LuaFramework
{
    /// <summary>
    /// Names the managers are added under in AppFacade
    /// </summary>
    public class ManagerName
    {
        public const string Version = "Version";
    }
}
