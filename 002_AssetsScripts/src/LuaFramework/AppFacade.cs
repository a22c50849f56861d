using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Holds the framework managers by name, as components on one host object that survives scene
    /// loads.
    /// </summary>
    public class AppFacade
    {
        private static AppFacade _instance;

        public static AppFacade Instance
        {
            get { return _instance ?? (_instance = new AppFacade()); }
        }

        private GameObject _host;

        private readonly Dictionary<string, Component> _managers = new Dictionary<string, Component>();

        /// <summary>
        /// Adds T to the host object under name; a name already added returns the existing one.
        /// </summary>
        public T AddManager<T>(string name) where T : Component
        {
            Component manager;
            if (_managers.TryGetValue(name, out manager) && manager != null)
            {
                return (T)manager;
            }
            if (_host == null)
            {
                _host = new GameObject("GameManager");
                Object.DontDestroyOnLoad(_host);
            }
            var added = _host.AddComponent<T>();
            _managers[name] = added;
            return added;
        }

        /// <summary>
        /// Null when no manager was added under name.
        /// </summary>
        public T GetManager<T>(string name) where T : Component
        {
            Component manager;
            if (!_managers.TryGetValue(name, out manager))
            {
                return null;
            }
            return manager as T;
        }
    }
}
