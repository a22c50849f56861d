/*
 * Calls a generic method by name through reflection. It looks the method up on data's runtime type
 * with any visibility, binds its one type parameter to itemType, and invokes it with listData and
 * false.
 */
using Assets.Scripts.Game.Fishing.Fish;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using LitJson;
using System.Reflection;
using UnityEngine;
using XLua;

namespace LuaFramework
{
    [Hotfix(HotfixFlag.Stateless)]
    public class XluaCallHelper : MonoBehaviour
    {
        public static void CallGenericT(object data, string name, object listData, System.Type itemType)
        {
            var mi = data.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            var gmi = mi.MakeGenericMethod(new System.Type[] { itemType });
            MonoBehaviour.print(listData.GetType());
            gmi.Invoke(data, new object[] { listData, false });
        }
    }
}
