/*
 * Shared delegate shapes for callbacks, grouped by argument count and type, plus one delegate
 * marked for xLua.
 */
using UnityEngine;
using XLua;

public delegate void C1(object o);
public delegate void Call0();
public delegate void Call1(GameObject go);
public delegate void Call2(object o1, object o2);
public delegate void Call3(int intValue);
public delegate void Call4(int intValue, long longValue, string strValue);
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

/// <summary>
/// CSharpCallLua lets xLua generate glue so that a Lua function can be bound to this delegate,
/// including its out and ref parameters.
/// </summary>
[CSharpCallLua]
public delegate int TestOutDelegate(HotfixCalc calc, int a, out double b, ref string c);
