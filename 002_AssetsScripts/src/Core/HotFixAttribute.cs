using System;

/// <summary>
/// The project's [HotFix] marker on members the Lua hot-fix may replace. It carries no data; XLua's
/// own [Hotfix] is a separate attribute.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public class HotFixAttribute : Attribute
{
}
