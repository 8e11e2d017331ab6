// Stand-in for the mod loader (BepInEx) and the hook library (MonoMod): not the real libraries.
// new Hook(target, detour) makes the stand-in's target run the detour, with the original as orig.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInProcess : Attribute
    {
        public BepInProcess(string ProcessName) { }
    }

    public class BaseUnityPlugin { }
}

namespace BepInEx.Logging
{
    // The plug-in names this namespace and uses nothing in it.
    internal static class Namespace { }
}

namespace MonoMod.RuntimeDetour
{
    public class Hook
    {
        private static readonly Dictionary<MethodBase, Delegate> detours = new Dictionary<MethodBase, Delegate>();

        public Hook(MethodBase from, MethodInfo to)
        {
            Type origType = to.GetParameters()[0].ParameterType;
            ParameterExpression[] args = origType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Delegate orig = Expression.Lambda(origType, Expression.Call(BodyOf(from), args), args).Compile();
            ParameterExpression[] outer = args.Select(p => Expression.Parameter(p.Type, p.Name)).ToArray();
            detours[from] = Expression.Lambda(Expression.Call(to, new Expression[] { Expression.Constant(orig, origType) }.Concat(outer)), outer).Compile();
        }

        // The stand-in keeps each hookable body in a static method named <Name>Body(self, args).
        private static MethodInfo BodyOf(MethodBase from)
        {
            string name = from.Name.Substring(from.Name.LastIndexOf('.') + 1);
            if (name.StartsWith("get_")) name = name.Substring(4);
            return from.DeclaringType.GetMethod(name + "Body", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>Runs the detour on target when one is set, else the body.</summary>
        public static TResult Run<TResult>(MethodBase target, Func<TResult> body, params object[] selfAndArgs)
        {
            return detours.TryGetValue(target, out Delegate detour) ? (TResult)detour.DynamicInvoke(selfAndArgs) : body();
        }
    }
}

namespace MonoMod.RuntimeDetour.HookGen
{
    // The plug-in names this namespace and uses nothing in it.
    internal static class Namespace { }
}
