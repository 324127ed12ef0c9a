/*
 * Resolves script methods lazily for hand-written adapters. Each AdaptMethod names a method by
 * name and parameter count and caches the IMethod once found. MyAdaptor is a base for such
 * adapters: a subclass supplies its table through GetAdaptMethods, and Invoke calls an entry by
 * index on the wrapped script instance.
 */
using System;
using System.Reflection;

using ILRuntime.Runtime.Enviorment;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.Reflection;
using ILRuntime.CLR.TypeSystem;

public static class AdaptHelper
{
    public class AdaptMethod
    {
        public AdaptMethod()
        {

        }
        public string Name;
        public int ParamCount;
        public IMethod Method;
    }
    /// <summary>
    /// Returns the cached method if present, otherwise looks it up and stores it. On failure it
    /// throws with the type, method name, first CLR base type or interface, and parameter count.
    /// Method stays null, so the next call searches again.
    /// </summary>
    public static IMethod GetMethod(this ILType type, AdaptMethod m)
    {
        if (m.Method != null)
        {
            return m.Method;
        }
        m.Method = type.GetMethod(m.Name, m.ParamCount, false);
        if (m.Method == null)
        {
            var returnType = "";
            if (type.FirstCLRBaseType != null)
            {
                returnType = type.FirstCLRBaseType.FullName;
            }
            else if (type.FirstCLRInterface != null)
            {
                returnType = type.FirstCLRInterface.FullName;
            }

            throw new Exception(string.Format("can't find the method: {0}.{1}:{2}, paramCount={3}", type.FullName, m.Name, returnType, m.ParamCount));
        }
        return m.Method;
    }
}

public abstract class MyAdaptor : ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType
{
    protected ILTypeInstance _instance;
    public ILTypeInstance ILInstance
    {
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }
    protected ILRuntime.Runtime.Enviorment.AppDomain AppDomain { get; set; }

    protected MyAdaptor(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
    {
        this.AppDomain = appdomain;
        this._instance = instance;
    }

    private AdaptHelper.AdaptMethod[] _methods;
    protected abstract AdaptHelper.AdaptMethod[] GetAdaptMethods();
    /// <summary>
    /// The table is fetched on the first call and kept; index must lie within it, and p is passed
    /// unchanged to the script method.
    /// </summary>
    protected object Invoke(int index, params object[] p)
    {
        if (_methods == null)
        {
            _methods = GetAdaptMethods();
        }
        var m = _instance.Type.GetMethod(_methods[index]);
        return AppDomain.Invoke(m, _instance, p);
    }

}
