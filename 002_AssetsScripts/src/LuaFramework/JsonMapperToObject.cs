/*
 * Typed LitJson entry points: each extension deserialises a JSON string either into an array or
 * into a single object of a constrained type. The receiver value is never read. It only fixes T,
 * so a caller holding any instance of one of these types can choose the target type.
 */
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.Game.LongHuDou.Configjson;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Login.Ui;
using LitJson;
using XLua;

namespace LuaFramework
{
    [Hotfix(HotfixFlag.Stateless)]
    public static class JsonMapperToObject
    {
        public static T[] JsonMapperToObject_FishConf<T>(this T t, string data) where T : FishConf
        {
            // The input must be a JSON array at top level, because the target type is T[].
            return JsonMapper.ToObject<T[]>(data);
        }

        public static T[] JsonMapperToObject_ConfigJson<T>(this T t, string data) where T : ConfigJson
        {
            return JsonMapper.ToObject<T[]>(data);

        }
        public static T[] JsonMapperToObject_FishRoutData<T>(this T t, string data) where T : FishRoutData
        {
            return JsonMapper.ToObject<T[]>(data);
        }

        public static T[] JsonMapperToObject_AccountItemData<T>(this T t, string data) where T : AccountItemData
        {
            return JsonMapper.ToObject<T[]>(data);
        }

        public static T JsonMapperToObject_VersionAll<T>(this T t, string data) where T : VersionAll
        {
            // The single-object forms expect a JSON object rather than an array.
            return JsonMapper.ToObject<T>(data);
        }

        public static T JsonMapperToObject_BindData<T>(this T t, string data) where T : BindData
        {
            return JsonMapper.ToObject<T>(data);
        }
    }
}
