using System;
using System.Collections;
using System.IO;
using DG.Tweening;
using MoonSharp.Interpreter;
using MoonSharp.ScriptHelper;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class LuaTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the globals that the tests write (said, calls,
    /// step, done) never carry over from one test to another.
    /// </summary>
    readonly Script script = new Script();

    public LuaTests()
    {
        ScriptHelper.RegisterSimpleFunc<int>();
        ScriptHelper.RegisterSimpleFunc<int, string>();
        ScriptHelper.RegisterSimpleAction<string>();
        ScriptHelper.RegisterSimpleAction();
        ScriptHelper.RegisterSimpleUnityAction();
        ScriptHelper.RegisterTweenCallback();
        ScriptHelper.RegisterLuaCoroutine2IEnumerator();
        ScriptHelper.RegisterUserData2Type();
        ScriptHelper.RegisterNumberToInt();
        ScriptHelper.RegisterTweenerProxyToTweener();
        ScriptHelper.RegisterSequenceProxyToSequence();
        ScriptHelper.RegisterDOTweenProxysToTween();
        UserData.RegisterType<TweenProxy>();
        UserData.RegisterType<TweenerProxy>();
        UserData.RegisterType<SequenceProxy>();
        UserData.RegisterType<TweenParams>();
        UserData.RegisterType<Ease>();
    }

    /// <summary>
    /// Runs a chunk and converts its returned value with whichever registered converter matches T,
    /// so T decides which conversion a test exercises.
    /// </summary>
    T Lua<T>(string code) { return script.DoString(code).ToObject<T>(); }

    /// <summary>
    /// Lua numbers are doubles, so the asserts compare ints against this double.
    /// </summary>
    double Global(string name) { return script.Globals.Get(name).Number; }

    [Fact]
    public void LuaFunctionsBecomeDelegatesThatCallThem()
    {
        Assert.Equal(42, Lua<Func<int>>("return function() return 41.5 + 1 end")());
        // The int 3 goes in as a Lua number, and concatenating it gives 'n3'.
        Assert.Equal("n3", Lua<Func<int, string>>("return function(x) return 'n' .. x end")(3));
        Lua<Action<string>>("return function(s) said = s end")("hi");
        Assert.Equal("hi", script.Globals.Get("said").String);
        // The three delegate kinds share the global calls, 1 then 2 then 3, so the total of 3
        // proves that each of them really ran its Lua body.
        Lua<Action>("return function() calls = 1 end")();
        Lua<UnityAction>("return function() calls = calls + 1 end")();
        Lua<TweenCallback>("return function() calls = calls + 1 end")();
        Assert.Equal(3, Global("calls"));
    }

    [Fact]
    public void LuaCoroutinesStepOneYieldAFrame()
    {
        // One Lua function backs two separate coroutines, and each of them restarts at i = 1.
        DynValue counter = script.DoString("return function() for i = 1, 3 do step = i coroutine.yield() end end");
        IEnumerator steps = script.CreateCoroutine(counter).ToObject<IEnumerator>();
        // The first MoveNext runs up to the first yield, which has already set step to 1.
        Assert.True(steps.MoveNext());
        Assert.Equal(1, Global("step"));
        Assert.True(steps.MoveNext());
        Assert.Equal(2, Global("step"));

        // StartCoroutine runs the new coroutine to its first yield, so step falls back to 1 before
        // any frame, and each Frame then advances it by one.
        Player.Load(typeof(MonoBehaviour));
        Player.screen.StartCoroutine(script.CreateCoroutine(counter));
        Assert.Equal(1, Global("step"));
        Player.Frame();
        Assert.Equal(2, Global("step"));
        Player.Frame();
        Assert.Equal(3, Global("step"));
    }

    [Fact]
    public void UserDataGivesItsTypeAndNumbersTruncateToInt()
    {
        // User data converts to the CLR type of the wrapped object, not to the object itself.
        Assert.Equal(typeof(TweenerProxy), UserData.Create(new TweenerProxy(new Tweener())).ToObject<Type>());
        Assert.Equal(2, DynValue.NewNumber(2.9).ToObject<int>());
        // The conversion truncates toward zero: -2.9 gives -2, not the floor -3.
        Assert.Equal(-2, DynValue.NewNumber(-2.9).ToObject<int>());
    }

    [Fact]
    public void LuaChainsSettingsOntoTheWrappedTweens()
    {
        var tweener = new Tweener();
        var sequence = new Sequence();
        var other = new Tweener();
        script.Globals["tweener"] = new TweenerProxy(tweener);
        script.Globals["sequence"] = new SequenceProxy(sequence);
        script.Globals["other"] = new TweenProxy(other);
        script.Globals["Ease"] = UserData.CreateStatic<Ease>();
        script.Globals["params"] = new TweenParams { delay = 2, loops = -1, easeType = Ease.Linear };
        script.DoString(@"
            tweener:SetRelative():SetDelay(0.5):SetEase(Ease.OutQuad):SetLoops(3):SetId('move'):OnComplete(function() done = 1 end)
            other:SetLoops(params)
            sequence:Append(tweener):PrependInterval(1)");
        Assert.True(tweener.isRelative);
        Assert.Equal(0.5f, tweener.delay);
        Assert.Equal(Ease.OutQuad, tweener.easeType);
        Assert.Equal(3, tweener.loops);
        Assert.Equal("move", tweener.id);
        tweener.onComplete();
        Assert.Equal(1, Global("done"));
        Assert.Equal(2f, other.delay);
        Assert.Equal(-1, other.loops);
        Assert.Equal(Ease.Linear, other.easeType);
        // Append received the unwrapped Tweener itself, not its proxy.
        Assert.Same(tweener, Assert.Single(sequence.appended));
        Assert.Equal(1f, sequence.prependedInterval);
    }

    [Fact]
    public void OnlyTweenerAndSequenceProxiesUnwrap()
    {
        // The failed conversion reports on standard error, so the test captures that stream to
        // read the message.
        var error = new StringWriter();
        Console.SetError(error);
        var tweener = new Tweener();
        var sequence = new Sequence();
        script.Globals["sequence"] = new SequenceProxy(sequence);
        script.Globals["plain"] = new TweenProxy(tweener);
        // Reads the registered UserData-to-Tween converter back so that it can be called directly.
        var toTween = Script.GlobalOptions.CustomConverters.GetScriptToClrCustomConversion(DataType.UserData, typeof(Tween));
        // A plain TweenProxy isn't unwrapped: the converter returns null and logs.
        Assert.Null(toTween(UserData.Create(new TweenProxy(tweener))));
        Assert.Contains("RegisterTweenerProxyToTween cannot Conversion", error.ToString());
        // MoonSharp takes that null for no conversion, so the Lua call fails and appends nothing.
        Assert.Throws<ScriptRuntimeException>(() => script.DoString("sequence:Append(plain)"));
        Assert.Empty(sequence.appended);
        // TweenerProxy and SequenceProxy, by contrast, give back the very instances they wrap.
        Assert.Same(tweener, UserData.Create(new TweenerProxy(tweener)).ToObject<Tweener>());
        Assert.Same(sequence, UserData.Create(new SequenceProxy(sequence)).ToObject<Sequence>());
    }
}
