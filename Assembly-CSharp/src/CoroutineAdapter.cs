/*
 * Lets a script iterator (a coroutine written in the hot-update assembly) run as an engine
 * IEnumerator: the adaptor's members forward to the script instance's own Current, MoveNext,
 * Reset and Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;

public class CoroutineAdapter : CrossBindingAdaptor
{
    public override Type BaseCLRType
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// BaseCLRType is null and the three interfaces are listed here instead, so one Adaptor serves
    /// a script iterator wherever engine code expects any of them.
    /// </summary>
    public override Type[] BaseCLRTypes
    {
        get
        {
            return new Type[] { typeof(IEnumerator<object>), typeof(IEnumerator), typeof(IDisposable) };
        }
    }

    public override Type AdaptorType
    {
        get
        {
            return typeof(Adaptor);
        }
    }

    public override object CreateCLRInstance(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
    {
        return new Adaptor(appdomain, instance);
    }

    internal class Adaptor : IEnumerator<object>, IEnumerator, IDisposable, CrossBindingAdaptorType
    {
        ILTypeInstance instance;
        ILRuntime.Runtime.Enviorment.AppDomain appdomain;

        public Adaptor(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
        {
            this.appdomain = appdomain;
            this.instance = instance;
        }

        public ILTypeInstance ILInstance { get { return instance; } }

        /// <summary>
        /// Looks the method up by name with zero parameters on every call, with no caching. A
        /// script type that lacks the method makes the call throw NotSupportedException naming that
        /// type; the call is not skipped.
        /// </summary>
        object CallScript(string name)
        {
            IMethod method = instance.Type.GetMethod(name, 0);
            if (method == null)
            {
                throw new NotSupportedException(instance.Type.FullName + " has no " + name);
            }
            return appdomain.Invoke(method, instance, null);
        }

        public object Current
        {
            // In C# a property's getter is the method get_Current, so this call reaches the
            // script's Current property.
            get { return CallScript("get_Current"); }
        }

        public bool MoveNext()
        {
            // The cast unboxes the script's result, so MoveNext must return a bool. A false result
            // tells the caller the iteration has ended.
            return (bool)CallScript("MoveNext");
        }

        public void Reset()
        {
            CallScript("Reset");
        }

        public void Dispose()
        {
            CallScript("Dispose");
        }
    }
}
