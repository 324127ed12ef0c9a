/*
 * Stand-in for the ILRuntime script domain: AppDomain loads the hot-update assembly into the
 * running process and invokes its static methods by reflection, so no interpreter runs. Adaptors,
 * delegates and CLR redirections registered with it are kept in its lists. The debug service
 * listens on the given loopback port and accepts connections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ILRuntime.Mono.Cecil.Pdb
{
    /// <summary>
    /// Has no members, and LoadAssembly ignores it and passes the symbol bytes to Assembly.Load,
    /// whereas ILRuntime reads symbols through the provider.
    /// </summary>
    public class PdbReaderProvider { }
}

namespace ILRuntime.Reflection
{
    /// <summary>Reflection view of a hot-update type.</summary>
    public class ILRuntimeType { public ILRuntime.CLR.TypeSystem.ILType ILType; }
}

namespace ILRuntime.CLR.TypeSystem
{
    public interface IType
    {
        Type TypeForCLR { get; }
        string FullName { get; }
        Method.IMethod GetMethod(string name, int paramCount, bool declaredOnly = false);
    }

    public class CLRType : IType
    {
        public Type TypeForCLR { get; }
        public string FullName => TypeForCLR.FullName;
        public CLRType(Type type) { TypeForCLR = type; }
        public Method.IMethod GetMethod(string name, int paramCount, bool declaredOnly = false)
        {
            var m = TypeForCLR.GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount);
            return m == null ? null : new Method.CLRMethod(m);
        }
    }

    /// <summary>A type of the hot-update assembly.</summary>
    public class ILType : IType
    {
        public Type TypeForCLR { get; }
        public string FullName => TypeForCLR.FullName;
        public ILType(Type type) { TypeForCLR = type; }
        /// <summary>
        /// Gives the direct base type, which may itself be a hot-update type, whereas ILRuntime
        /// goes up to the first base type outside the script assembly.
        /// </summary>
        public IType FirstCLRBaseType => TypeForCLR.BaseType == null ? null : new CLRType(TypeForCLR.BaseType);
        public IType FirstCLRInterface => TypeForCLR.GetInterfaces().Select(i => new CLRType(i)).FirstOrDefault();
        public Method.IMethod GetMethod(string name, int paramCount, bool declaredOnly = false)
        {
            var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | (declaredOnly ? BindingFlags.DeclaredOnly : 0);
            var m = TypeForCLR.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount);
            return m == null ? null : new Method.ILMethod(m);
        }
        /// <summary>The script's own override of a method, or the method itself when there is none.</summary>
        public Method.IMethod GetVirtualMethod(Method.IMethod method)
        {
            // Looks only at the type's own declared methods, so an override in a script base class
            // is missed and the given method comes back; ILRuntime also searches the script base
            // types.
            var own = GetMethod(method.Name, method.ParameterCount, true);
            return own ?? method;
        }
        public Runtime.Intepreter.ILTypeInstance Instantiate(bool callDefaultConstructor = true) =>
            new Runtime.Intepreter.ILTypeInstance(this, callDefaultConstructor);
        public override bool Equals(object obj) => obj is ILType t && t.TypeForCLR == TypeForCLR;
        public override int GetHashCode() => TypeForCLR.GetHashCode();
        public static bool operator ==(ILType a, IType b) => Equals(a, b);
        public static bool operator !=(ILType a, IType b) => !Equals(a, b);
    }
}

namespace ILRuntime.CLR.Method
{
    public interface IMethod
    {
        string Name { get; }
        int ParameterCount { get; }
    }

    public class ILMethod : IMethod
    {
        internal readonly MethodInfo info;
        public ILMethod(MethodInfo info) { this.info = info; }
        public string Name => info.Name;
        public int ParameterCount => info.GetParameters().Length;
    }

    public class CLRMethod : IMethod
    {
        public MethodBase Method { get; }
        public CLRMethod(MethodBase method, TypeSystem.IType[] genericArguments = null) { Method = method; GenericArguments = genericArguments; }
        public string Name => Method.Name;
        public int ParameterCount => Method.GetParameters().Length;
        public TypeSystem.IType[] GenericArguments { get; }
    }
}

namespace ILRuntime.Runtime.Stack
{
    /// <summary>A stack slot; an object slot holds the index of its object in the managed stack.</summary>
    public struct StackObject
    {
        public int Value;
        /// <summary>
        /// Every slot is read as an index into mStack, whereas ILRuntime reads a slot by its type,
        /// so its numeric slots come back as values.
        /// </summary>
        public static unsafe object ToObject(StackObject* esp, Enviorment.AppDomain appdomain, IList<object> mStack) => mStack[esp->Value];
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    using ILRuntime.CLR.TypeSystem;
    using ILRuntime.Runtime.Stack;

    public class ILTypeInstance
    {
        public ILType Type { get; }
        public object CLRInstance { get; set; }
        public ILTypeInstance(ILType type, bool initializeCLRInstance = true)
        {
            Type = type;
            if (initializeCLRInstance && !typeof(UnityEngine.Component).IsAssignableFrom(type.TypeForCLR))
                CLRInstance = Activator.CreateInstance(type.TypeForCLR, true);
        }
    }

    public unsafe class ILIntepreter
    {
        public Enviorment.AppDomain AppDomain { get; }
        public ILIntepreter(Enviorment.AppDomain domain) { AppDomain = domain; }
        /// <summary>
        /// Does nothing here, and PushObject appends to mStack, so the list only grows; ILRuntime
        /// releases the slot's object.
        /// </summary>
        public void Free(StackObject* esp) { }
        public static StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj)
        {
            mStack.Add(obj);
            esp->Value = mStack.Count - 1;
            return esp + 1;
        }
    }
}

namespace ILRuntime.Runtime.Enviorment
{
    using ILRuntime.CLR.Method;
    using ILRuntime.Runtime.Intepreter;
    using ILRuntime.Runtime.Stack;

    public interface CrossBindingAdaptorType
    {
        ILTypeInstance ILInstance { get; }
    }

    public abstract class CrossBindingAdaptor
    {
        public abstract Type BaseCLRType { get; }
        public virtual Type[] BaseCLRTypes => null;
        public abstract Type AdaptorType { get; }
        public abstract object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance);
    }

    public unsafe delegate StackObject* CLRRedirectionDelegate(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj);

    public class DelegateManager
    {
        /// <summary>
        /// Registration only records the type arguments and builds no adapter, unlike ILRuntime,
        /// which makes the delegate adapters that script methods need.
        /// </summary>
        public readonly List<Type[]> registered = new List<Type[]>();
        public readonly Dictionary<Type, Func<Delegate, Delegate>> convertors = new Dictionary<Type, Func<Delegate, Delegate>>();
        public void RegisterMethodDelegate<T1>() => registered.Add(new[] { typeof(T1) });
        public void RegisterMethodDelegate<T1, T2>() => registered.Add(new[] { typeof(T1), typeof(T2) });
        public void RegisterMethodDelegate<T1, T2, T3>() => registered.Add(new[] { typeof(T1), typeof(T2), typeof(T3) });
        public void RegisterFunctionDelegate<TResult>() => registered.Add(new[] { typeof(TResult) });
        public void RegisterFunctionDelegate<T1, TResult>() => registered.Add(new[] { typeof(T1), typeof(TResult) });
        public void RegisterFunctionDelegate<T1, T2, TResult>() => registered.Add(new[] { typeof(T1), typeof(T2), typeof(TResult) });
        public void RegisterDelegateConvertor<T>(Func<Delegate, Delegate> action) => convertors[typeof(T)] = action;
    }

    public class DebugService
    {
        System.Net.Sockets.TcpListener listener;
        public int Port { get; private set; }
        public void StartDebugService(int port)
        {
            try
            {
                listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, port);
                listener.Start();
                Port = port;
                System.Threading.Tasks.Task.Run(Accept);
            }
            catch (System.Net.Sockets.SocketException e) { UnityEngine.Debug.LogWarning("debug service: " + e.Message); }
        }
        async System.Threading.Tasks.Task Accept()
        {
            // Each connection is closed as soon as it is accepted, so no debugger session starts,
            // unlike ILRuntime's debug service.
            try { while (true) (await listener.AcceptTcpClientAsync()).Close(); }
            catch (ObjectDisposedException) { }
        }
        public void StopDebugService() { listener?.Stop(); }
    }

    public class AppDomain
    {
        public Assembly Assembly { get; private set; }
        public DelegateManager DelegateManager { get; } = new DelegateManager();
        public DebugService DebugService { get; } = new DebugService();
        public readonly List<CrossBindingAdaptor> adaptors = new List<CrossBindingAdaptor>();
        public readonly Dictionary<MethodBase, CLRRedirectionDelegate> redirections = new Dictionary<MethodBase, CLRRedirectionDelegate>();

        public void LoadAssembly(Stream stream, Stream symbol, Mono.Cecil.Pdb.PdbReaderProvider provider)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            byte[] pdb = null;
            if (symbol != null) { var ps = new MemoryStream(); symbol.CopyTo(ps); pdb = ps.ToArray(); }
            Assembly = pdb == null ? Assembly.Load(ms.ToArray()) : Assembly.Load(ms.ToArray(), pdb);
        }

        public void RegisterCrossBindingAdaptor(CrossBindingAdaptor adaptor) => adaptors.Add(adaptor);
        /// <summary>
        /// Adaptors and redirections are only stored; Call invokes methods by reflection without
        /// consulting either.
        /// </summary>
        public void RegisterCLRMethodRedirection(MethodBase method, CLRRedirectionDelegate func) => redirections[method] = func;

        public ILRuntime.CLR.TypeSystem.IType ObjectType { get; } = new ILRuntime.CLR.TypeSystem.CLRType(typeof(object));

        public ILRuntime.CLR.TypeSystem.ILType GetType(string fullName)
        {
            var t = Assembly?.GetType(fullName);
            return t == null ? null : new ILRuntime.CLR.TypeSystem.ILType(t);
        }

        public object Invoke(string type, string method, object instance, params object[] p)
        {
            var t = Assembly.GetType(type) ?? throw new TypeLoadException(type);
            var m = t.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(x => x.Name == method && x.GetParameters().Length == (p?.Length ?? 0));
            return Call(m, instance, p);
        }

        public object Invoke(IMethod m, object instance, params object[] p) => Call(((ILMethod)m).info, instance, p);

        static object Call(MethodInfo m, object instance, object[] p)
        {
            if (instance is ILTypeInstance ilt) instance = ilt.CLRInstance;
            try { return m.Invoke(instance, p); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }
}
