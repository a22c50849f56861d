/*
 * Keeps one lazily created instance per type in a static dictionary, made the first time it is
 * asked for through Activator with the public parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Game.ERMJ
{
    public static class Singleton
    {
        private static Dictionary<Type, object> singleIns = new Dictionary<Type, object>();

        public static T GetInstance<T>() where T : class
        {
            Type t = typeof(T);
            if (!singleIns.ContainsKey(t))
            {
                T type = Activator.CreateInstance<T>();
                singleIns.Add(t, type);
            }
            return singleIns[t] as T;
        }
    }
}
