/*
 * Lets a script class inherit from MonoBehaviour. The adaptor maps MonoBehaviour to Adaptor, a
 * real component that the engine calls; Adaptor forwards Awake, Start, Update and OnDestroy to the
 * script instance's methods of the same name, when the script has them.
 */
using System;
using UnityEngine;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;

public class MonoBehaviourAdapter : CrossBindingAdaptor
{
    public override Type BaseCLRType
    {
        get
        {
            return typeof(MonoBehaviour);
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

    public class Adaptor : MonoBehaviour, CrossBindingAdaptorType
    {
        ILTypeInstance instance;
        ILRuntime.Runtime.Enviorment.AppDomain appdomain;

        public Adaptor()
        {
        }

        public Adaptor(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance)
        {
            this.appdomain = appdomain;
            this.instance = instance;
        }

        public ILTypeInstance ILInstance { get { return instance; } set { instance = value; } }

        public ILRuntime.Runtime.Enviorment.AppDomain AppDomain { get { return appdomain; } set { appdomain = value; } }

        /// <summary>
        /// Each lifecycle method is looked up once; a script without it gets nothing called.
        /// </summary>
        void CallScript(string name, ref IMethod method, ref bool got)
        {
            if (instance == null)
            {
                return;
            }
            if (!got)
            {
                method = instance.Type.GetMethod(name, 0);
                got = true;
            }
            if (method != null)
            {
                appdomain.Invoke(method, instance, null);
            }
        }

        IMethod mAwakeMethod;
        bool mAwakeMethodGot;
        public void Awake()
        {
            CallScript("Awake", ref mAwakeMethod, ref mAwakeMethodGot);
        }

        IMethod mStartMethod;
        bool mStartMethodGot;
        void Start()
        {
            CallScript("Start", ref mStartMethod, ref mStartMethodGot);
        }

        IMethod mUpdateMethod;
        bool mUpdateMethodGot;
        void Update()
        {
            CallScript("Update", ref mUpdateMethod, ref mUpdateMethodGot);
        }

        IMethod mDestroyMethod;
        bool mDestroyMethodGot;
        void OnDestroy()
        {
            CallScript("OnDestroy", ref mDestroyMethod, ref mDestroyMethodGot);
        }

        public override string ToString()
        {
            return instance == null ? base.ToString() : instance.Type.FullName;
        }
    }
}
