using GameDebug;
using LitJson;
using LuaFramework;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UniWebView;
using UnityEngine;
using UnityEngine.Networking;

namespace LuaFramework
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class ResManager : Manager
    {
    }
}
