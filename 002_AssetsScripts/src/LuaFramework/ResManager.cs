/*
 * Manager subclass that declares no members of its own.
 */
using LitJson;
using LuaFramework;
using UnityEngine;
using UnityEngine.Networking;

namespace LuaFramework
{
    public class ResManager : Manager
    {
    }
}
