/*
 * Registers script-to-CLR conversions in MoonSharp's global options, which apply to every Script,
 * so Lua values can be passed to C# parameters of delegate, coroutine, type, int and DOTween
 * types. Each Register method adds one converter keyed by a Lua data type and a target CLR type,
 * and must run before scripts pass such values. Function converters wrap the Lua closure in a
 * delegate that calls it each time the delegate is invoked. The UserData converters unwrap
 * TweenProxy objects back into the DOTween tweens they hold.
 */
using UnityEngine;
using MoonSharp.Interpreter;
using DG.Tweening;
using System;

namespace MoonSharp.ScriptHelper
{
    public static class ScriptHelper
    {
        public static void RegisterSimpleFunc<T>()
        {
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(Func<T>),
                v =>
                {
                    // The closure is captured by the delegate, so the Lua function stays reachable
                    // for as long as C# keeps the delegate.
                    var fun = v.Function;
                    return new Func<T>(() =>
                    {
                        var obj = fun.Call();
                        // The Lua result is converted to T on every call rather than once.
                        return obj.ToObject<T>();
                    });
                }
            );
        }

        public static void RegisterSimpleFunc<T1, TResult>()
        {
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(Func<T1, TResult>),
                v =>
                {
                    var fun = v.Function;
                    return new Func<T1, TResult>(
                        (p1) =>
                        {
                            // The single argument goes straight to the Lua function, and its
                            // return value is converted to TResult.
                            var obj = fun.Call(p1);
                            return obj.ToObject<TResult>();
                        });
                }
            );
        }

        public static void RegisterSimpleAction<T>()
        {
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(Action<T>),
                v =>
                {
                    var fun = v.Function;
                    return new Action<T>((p) =>
                    {
                        fun.Call(p);
                    });
                }
            );
        }

        public static void RegisterSimpleAction()
        {
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(Action),
                v =>
                {
                    var fun = v.Function;
                    return new Action(() =>
                    {
                        fun.Call();
                    });
                });
        }

        /// <summary>
        /// UnityAction and TweenCallback need their own converters because each is a distinct
        /// delegate type from Action, even with the same signature.
        /// </summary>
        public static void RegisterSimpleUnityAction()
        {
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(UnityEngine.Events.UnityAction),
                v =>
                {
                    var fun = v.Function;
                    return new UnityEngine.Events.UnityAction(() =>
                    {
                        fun.Call();
                    });
                });
        }

        public static void RegisterTweenCallback()
        {
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(TweenCallback),
                v =>
                {
                    var fun = v.Function;
                    return new TweenCallback(() =>
                    {
                        fun.Call();
                    });
                });
        }
        
        public static void RegisterLuaCoroutine2IEnumerator()
        {
            // The coroutine is exposed as an IEnumerator from AsEnumerable, so a Lua coroutine can
            // be given to Unity's StartCoroutine.
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Thread, typeof(System.Collections.IEnumerator),
                   v => v.Coroutine.AsEnumerable().GetEnumerator());
        }

        public static void RegisterUserData2Type()
        {
            // A userdata converts to the CLR type its descriptor describes, which lets Lua pass a
            // registered type where System.Type is expected.
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.UserData, typeof(System.Type),
                   v => v.UserData.Descriptor.Type);
        }

        public static void RegisterNumberToInt()
        {
            // The cast truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Number, typeof(int),
                               v => (int)v.Number);
        }

        public static void RegisterTweenerProxyToTweener()
        {
            // A userdata that is not a TweenProxy throws InvalidCastException here, and so does a
            // proxy whose tween is not a Tweener.
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.UserData, typeof(Tweener),
                (v) => ((Tweener)((TweenProxy)v.UserData.Object).GetTween()));
        }

        public static void RegisterSequenceProxyToSequence()
        {
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.UserData, typeof(Sequence),
                (v) => ((Sequence)((TweenProxy)v.UserData.Object).GetTween()));
        }

        public static void RegisterDOTweenProxysToTween()
        {
            Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.UserData, typeof(Tween),
                (v) =>
                {
                    var type = v.UserData.Object.GetType();
                    // Only the exact types SequenceProxy and TweenerProxy pass; a plain TweenProxy
                    // or any other userdata object logs an error and converts to null.
                    if ((type == typeof(SequenceProxy)) || (type == typeof(TweenerProxy)))
                    {
                        var t = (TweenProxy)v.UserData.Object;
                        return t.GetTween();
                    }
                    else
                    {
                        Debug.LogError("RegisterTweenerProxyToTween cannot Conversion");
                        return null;
                    }
                });
        }
    }
}
