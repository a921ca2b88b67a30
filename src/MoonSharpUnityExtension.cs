/*
 * Lets a MonoBehaviour run a Lua coroutine DynValue as a Unity coroutine by enumerating it through
 * AsEnumerable.
 */
using UnityEngine;
using MoonSharp.Interpreter;

public static class MoonSharpUnityExtension
{
    public static UnityEngine.Coroutine StartCoroutine(this MonoBehaviour mb, DynValue func)
    {
        var e = func.Coroutine.AsEnumerable();
        return mb.StartCoroutine(e.GetEnumerator());
    }
}
