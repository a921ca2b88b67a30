/*
 * Wraps DOTween tweens so Lua scripts can configure them through chained calls. Each public setter
 * or event hook forwards to the matching DOTween method on the held tween and returns the proxy
 * itself, which keeps a Lua chain on the wrapper. Constructors and getters are marked
 * MoonSharpHidden, so scripts cannot create proxies or reach the raw tween. C# code builds a
 * TweenerProxy or SequenceProxy around an existing tween, and the converters in ScriptHelper turn
 * them back into tweens.
 */
using DG.Tweening;
using MoonSharp.Interpreter;

/// <summary>
/// extension for Dotween function return value
/// </summary>
public class TweenProxy
{
    internal Tween _tween;

    [MoonSharpHidden]
    public TweenProxy()
    {
        // A proxy made this way holds no tween, so any chained call throws NullReferenceException
        // until a subclass constructor sets _tween.
        _tween = null;
    }

    [MoonSharpHidden]
    public TweenProxy(Tween t)
    {
        _tween = t;
    }

    [MoonSharpHidden]
    public Tween GetTween()
    {
        return _tween;
    }

    public TweenProxy SetRelative(bool isRelative = true)
    {
        _tween.SetRelative(isRelative);
        return this;
    }

    public TweenProxy SetDelay(float delay)
    {
        _tween.SetDelay(delay);
        return this;
    }

    public TweenProxy SetEase(Ease e)
    {
        _tween.SetEase(e);
        return this;
    }

    public TweenProxy SetId(object id)
    {
        _tween.SetId(id);
        return this;
    }

    public TweenProxy SetLoops(TweenParams tweenParams)
    {
        // This overload applies the whole parameter set through SetAs, not only the loop settings.
        _tween.SetAs(tweenParams);
        return this;
    }

    public TweenProxy SetLoops(int loops)
    {
        _tween.SetLoops(loops);
        return this;
    }

    public TweenProxy OnStart(TweenCallback f)
    {
        _tween.OnStart(f);
        return this;
    }

    public TweenProxy OnPlay(TweenCallback f)
    {
        _tween.OnPlay(f);
        return this;
    }

    public TweenProxy OnPause(TweenCallback f)
    {
        _tween.OnPause(f);
        return this;
    }

    public TweenProxy OnRewind(TweenCallback f)
    {
        _tween.OnRewind(f);
        return this;
    }

    public TweenProxy OnComplete(TweenCallback f)
    {
        _tween.OnComplete(f);
        return this;
    }

    public TweenProxy OnKill(TweenCallback f)
    {
        _tween.OnKill(f);
        return this;
    }
}

public class TweenerProxy : TweenProxy
{
    [MoonSharpHidden]
    public TweenerProxy(Tweener t)
    {
        _tween = t;
    }

    [MoonSharpHidden]
    private Tweener GetTweener()
    {
        return (Tweener)_tween;
    }
}

public class SequenceProxy : TweenProxy
{
    [MoonSharpHidden]
    public SequenceProxy(Sequence s)
    {
        _tween = s;
    }

    [MoonSharpHidden]
    private Sequence GetSequence()
    {
        return (Sequence)_tween;
    }

    public SequenceProxy Append(Tween t)
    {
        GetSequence().Append(t);
        return this;
    }

    public SequenceProxy PrependInterval(float interval)
    {
        GetSequence().PrependInterval(interval);
        return this;
    }
}
