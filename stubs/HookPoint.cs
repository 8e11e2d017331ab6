// Stand-in for the hook library's generated hook points (the On.* events): not the real library.
// A hook point keeps the handlers added to its event; Chain wraps the stand-in's own plain body in
// them, the last added outermost, so each handler gets the chain below it as orig.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

public sealed class HookPoint<TOrig, THook> where TOrig : Delegate where THook : Delegate
{
    private static readonly Func<THook, TOrig, TOrig> wrap = BuildWrap();
    private readonly List<THook> hooks = new List<THook>();

    public void Add(THook hook) => hooks.Add(hook);
    public void Remove(THook hook) => hooks.Remove(hook);

    public TOrig Chain(TOrig body)
    {
        TOrig current = body;
        foreach (THook hook in hooks) current = wrap(hook, current);
        return current;
    }

    // Builds (hook, inner) => (a, b, ...) => hook(inner, a, b, ...) once for the delegate pair.
    private static Func<THook, TOrig, TOrig> BuildWrap()
    {
        ParameterExpression hook = Expression.Parameter(typeof(THook), "hook");
        ParameterExpression inner = Expression.Parameter(typeof(TOrig), "inner");
        ParameterExpression[] args = typeof(TOrig).GetMethod("Invoke").GetParameters()
            .Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
        Expression call = Expression.Invoke(hook, new Expression[] { inner }.Concat(args));
        LambdaExpression lambda = Expression.Lambda(typeof(TOrig), call, args);
        return Expression.Lambda<Func<THook, TOrig, TOrig>>(lambda, hook, inner).Compile();
    }
}
