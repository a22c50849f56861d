/*
 * Hook points for replacing LoginManager members with Lua: IsHotfix is the switch, GetHotfixLuaFun
 * looks up a patch by one of the HotfixDefine names, and HotfixLuaFun.Call runs it. A guarded
 * member asks the switch first and would then fetch the patch and call it in place of its own
 * body. Both lookups return constants, so the switch stays off and every name maps to null.
 */
namespace Hotfix_LuaInterface
{
    /// <summary>
    /// Hot-fix hooks that LoginManager checks before each member. No Lua patch is shipped with the
    /// client, so IsHotfix() is false and every guarded member runs its C# body.
    /// </summary>
    public static class HotfixInterface
    {
        public static bool IsHotfix()
        {
            // The result is a constant that reads no setting or state, so it cannot change while
            // the app runs.
            return false;
        }

        /// <summary>
        /// The Lua patch for a HotfixDefine name; none is shipped, so there is never one.
        /// </summary>
        public static HotfixLuaFun GetHotfixLuaFun(string name)
        {
            // The name is ignored, so any string, null included, yields null; anything that calls
            // Call on the result must check for null first.
            return null;
        }
    }

    /// <summary>
    /// One patched member: Call gets the instance (for instance members) and the arguments, and
    /// returns the member's result.
    /// </summary>
    public abstract class HotfixLuaFun
    {
        /// <summary>
        /// Because of params, a call with no arguments passes an empty array rather than null. The
        /// result comes back as object, so a value-type result is boxed and must be cast back to
        /// the member's type.
        /// </summary>
        public abstract object Call(params object[] args);
    }

    /// <summary>
    /// Names of the patchable LoginManager members.
    /// </summary>
    public static class HotfixDefine
    {
        /// <summary>
        /// Each value is the same text as its constant's name, so the names can be compared as
        /// plain strings; most are C_LoginManager_ followed by a member name.
        /// </summary>
        public const string C_LoginManager_ANDROID = "C_LoginManager_ANDROID";
        public const string C_LoginManager_AddUserAccount = "C_LoginManager_AddUserAccount";
        public const string C_LoginManager_BangDaiLis = "C_LoginManager_BangDaiLis";
        public const string C_LoginManager_CCSDKSequest = "C_LoginManager_CCSDKSequest";
        public const string C_LoginManager_CenterServerBack = "C_LoginManager_CenterServerBack";
        public const string C_LoginManager_Compare = "C_LoginManager_Compare";
        public const string C_LoginManager_ConcatenonSeverStait = "C_LoginManager_ConcatenonSeverStait";
        public const string C_LoginManager_DeleteUserAccount = "C_LoginManager_DeleteUserAccount";
        public const string C_LoginManager_ErrorMsgBack = "C_LoginManager_ErrorMsgBack";
        public const string C_LoginManager_FastLogin = "C_LoginManager_FastLogin";
        public const string C_LoginManager_GetIp = "C_LoginManager_GetIp";
        public const string C_LoginManager_HouMen = "C_LoginManager_HouMen";
        public const string C_LoginManager_Init = "C_LoginManager_Init";
        public const string C_LoginManager_JumpChangeAccountPanel = "C_LoginManager_JumpChangeAccountPanel";
        public const string C_LoginManager_LoadProtocolState = "C_LoginManager_LoadProtocolState";
        public const string C_LoginManager_LoginGameByUserNameAndPassword = "C_LoginManager_LoginGameByUserNameAndPassword";
        public const string C_LoginManager_LoginResult = "C_LoginManager_LoginResult";
        public const string C_LoginManager_LoginSeverStait = "C_LoginManager_LoginSeverStait";
        public const string C_LoginManager_OnReset = "C_LoginManager_OnReset";
        public const string C_LoginManager_OpenLoginByPhone = "C_LoginManager_OpenLoginByPhone";
        public const string C_LoginManager_OpenProtocol = "C_LoginManager_OpenProtocol";
        public const string C_LoginManager_ReadplatNo = "C_LoginManager_ReadplatNo";
        public const string C_LoginManager_RegisterToWeChat = "C_LoginManager_RegisterToWeChat";
        public const string C_LoginManager_RegistertByWeichat = "C_LoginManager_RegistertByWeichat";
        public const string C_LoginManager_RegistertByWeichatInfo = "C_LoginManager_RegistertByWeichatInfo";
        public const string C_LoginManager_RegistertResult = "C_LoginManager_RegistertResult";
        public const string C_LoginManager_RremoveWeichatInfo = "C_LoginManager_RremoveWeichatInfo";
        public const string C_LoginManager_SelectUserAccount = "C_LoginManager_SelectUserAccount";
        public const string C_LoginManager_SelectUserAccountbyPhone = "C_LoginManager_SelectUserAccountbyPhone";
        public const string C_LoginManager_SendPbBegin = "C_LoginManager_SendPbBegin";
        public const string C_LoginManager_SetProtocolState = "C_LoginManager_SetProtocolState";
        public const string C_LoginManager_SortAserAccounData = "C_LoginManager_SortAserAccounData";
        public const string C_LoginManager_Start = "C_LoginManager_Start";
        public const string C_LoginManager_UseNetSDK = "C_LoginManager_UseNetSDK";
        public const string C_LoginManager_getDataRegistertResult = "C_LoginManager_getDataRegistertResult";
        public const string C_LoginManager_getDataResultInHall = "C_LoginManager_getDataResultInHall";
        public const string C_LoginManager_getIpAddress = "C_LoginManager_getIpAddress";
        public const string C_LoginManager_getProtocolState = "C_LoginManager_getProtocolState";
        public const string C_LoginManager_initUserListData = "C_LoginManager_initUserListData";
        public const string C_LoginManager_saveAserAccounData = "C_LoginManager_saveAserAccounData";
        public const string C_LoginManager_setDataRegistertResult = "C_LoginManager_setDataRegistertResult";
        public const string C_LoginManager_setDataResultInHall = "C_LoginManager_setDataResultInHall";
        /// <summary>
        /// This and SetProtocolState differ only in the case of their first letter, so they are two
        /// separate keys, and any lookup by these names must compare case-sensitively.
        /// </summary>
        public const string C_LoginManager_setProtocolState = "C_LoginManager_setProtocolState";
        /// <summary>
        /// This and the next name break the C_LoginManager_ pattern, so they cannot be produced by
        /// adding a member name to that prefix.
        /// </summary>
        public const string SM_LoginManager_StringToMd5 = "SM_LoginManager_StringToMd5";
        public const string _c_LoginManager_ctor = "_c_LoginManager_ctor";
    }
}
