// Stand-in for XLua: the attributes the game marks its classes with, the generated DelegateBridge the hot-fix
// hooks are typed as (never set here, so the C# bodies run), and LuaEnv, which hands DoString/require to the
// MoonSharp Lua interpreter, with require going through the loaders added by AddLoader.
using System;
using System.Collections.Generic;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Loaders;

namespace XLua
{
    public enum HotfixFlag { Stateless = 0, Stateful = 1, ValueTypeBoxing = 2, IgnoreProperty = 4, IgnoreNotPublic = 8, Inline = 16, IntKey = 32, AdaptByDelegate = 64, IgnoreCompilerGenerated = 128, NoBaseProxy = 256 }
    public enum OptimizeFlag { Default = 0, PackAsTable = 1 }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate)]
    public class HotfixAttribute : Attribute { public HotfixAttribute() { } public HotfixAttribute(HotfixFlag e) { } }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
    public class LuaCallCSharpAttribute : Attribute { public LuaCallCSharpAttribute() { } public LuaCallCSharpAttribute(GenFlag flag) { } }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
    public class ReflectionUseAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
    public class CSharpCallLuaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field)]
    public class GCOptimizeAttribute : Attribute { public GCOptimizeAttribute() { } public GCOptimizeAttribute(OptimizeFlag flag) { } }
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Property)]
    public class BlackListAttribute : Attribute { }
    public enum GenFlag { No = 0, GCOptimize = 1 }

    /// <summary>The generated bridge a [Hotfix] hook field holds once Lua patches a method; no Lua patches exist here.</summary>
    public class DelegateBridge
    {
        public void __Gen_Delegate_Imp13(object p0) { }
        public void __Gen_Delegate_Imp14(object p0, object p1) { }
        public void __Gen_Delegate_Imp38(object p0, object p1, object p2, object p3) { }
        public object __Gen_Delegate_Imp41(object p0) { return null; }
        public void __Gen_Delegate_Imp42(object p0, object p1) { }
        public void __Gen_Delegate_Imp70(object p0, object p1) { }
    }

    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);
        readonly List<CustomLoader> _loaders = new List<CustomLoader>();
        readonly Script _script;

        public LuaEnv()
        {
            _script = new Script(CoreModules.Preset_Default);
            _script.Options.ScriptLoader = new Loader(this);
        }
        public void AddLoader(CustomLoader loader) { _loaders.Add(loader); }
        /// <summary>
        /// env is ignored and only the first return value is kept, unlike XLua, which runs the
        /// chunk in the given env table and returns every value.
        /// </summary>
        public object[] DoString(string chunk, string chunkName = "chunk", object env = null)
        {
            var r = _script.DoString(chunk, null, chunkName);
            return r.IsNil() ? new object[0] : new[] { r.ToObject() };
        }
        public void Tick() { }
        /// <summary>
        /// Nothing is released here, unlike XLua, which closes its Lua state on Dispose.
        /// </summary>
        public void Dispose() { }

        internal byte[] Find(string name)
        {
            foreach (var l in _loaders)
            {
                var n = name;
                var bytes = l(ref n);
                if (bytes != null) return bytes;
            }
            return null;
        }

        class Loader : ScriptLoaderBase
        {
            readonly LuaEnv _env;
            public Loader(LuaEnv env) { _env = env; }
            public override bool ScriptFileExists(string name) { return _env.Find(name) != null; }
            public override object LoadFile(string file, Table globalContext)
            {
                var bytes = _env.Find(file);
                if (bytes == null) throw new ScriptRuntimeException("module '" + file + "' not found");
                return System.Text.Encoding.UTF8.GetString(bytes);
            }
            public override string ResolveModuleName(string modname, Table globalContext) { return modname; }
        }
    }
}

/// <summary>XLua's example hot-fix calculator type, named by a delegate the game declares.</summary>
public class HotfixCalc
{
}
