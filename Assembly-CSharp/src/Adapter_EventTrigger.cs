/*
 * Lets a class loaded into an ILRuntime AppDomain inherit from Unity's EventTrigger. The outer
 * adaptor maps EventTrigger to the inner wrapper and creates one wrapper per script instance. The
 * wrapper overrides the pointer, drag and selection callbacks. Each callback looks up the script's
 * one-parameter method of the same name and invokes it through the AppDomain with the event data.
 * It falls back to the EventTrigger version when the script has no such method or another callback
 * of this wrapper is already running. All callbacks share one cached method, one name field, one
 * reentrancy flag and one reused argument array.
 */
using System;
using UnityEngine.EventSystems;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

/// <summary>
/// Declares EventTrigger as the CLR base type it covers; CreateCLRInstance pairs each script
/// instance with a new wrapper.
/// </summary>
public class Adapter_EventTrigger : CrossBindingAdaptor
{
    public override Type AdaptorType
    {
        get
        {
            return typeof(AdapterEventTrigger);
        }
    }

    public override Type BaseCLRType
    {
        get
        {
            return typeof(EventTrigger);
        }
    }

    public override Type[] BaseCLRTypes
    {
        get
        {
            // No extra base types or interfaces are declared beyond EventTrigger.
            return null;
        }
    }

    public override object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance)
    {
        return new AdapterEventTrigger(appdomain, instance);
    }

    private class AdapterEventTrigger : EventTrigger, CrossBindingAdaptorType
    {
        ILTypeInstance instance;
        AppDomain appdomain;

        /// <summary>
        /// Leaves appdomain and instance unset, while every callback dereferences instance, so
        /// callbacks expect the two-argument constructor to have been used.
        /// </summary>
        public AdapterEventTrigger() { }
        public AdapterEventTrigger(AppDomain appdomain, ILTypeInstance instance)
        {
            this.appdomain = appdomain;
            this.instance = instance;
        }

        public ILTypeInstance ILInstance { get { return instance; } }

        /// <summary>
        /// One cache serves every callback; mCallbackName records which callback the cached
        /// method belongs to.
        /// </summary>
        IMethod mCallback;
        bool mCallbackGot;
        string mCallbackName;
        /// <summary>
        /// While a script method runs, any callback of this wrapper that is called goes to the
        /// EventTrigger version instead of re-entering the script.
        /// </summary>
        bool isCallbackInvoking = false;
        public override void OnBeginDrag(PointerEventData eventData){
			// The lookup is redone whenever a different callback runs than last time, so
			// alternating OnPointerDown and OnPointerUp searches on each event. A null result is
			// cached too, so repeats of the same callback don't search again.
			if (!mCallbackGot || mCallbackName != "OnBeginDrag") {
				mCallback = instance.Type.GetMethod("OnBeginDrag", 1, false);
				mCallbackName = "OnBeginDrag";
				mCallbackGot = true;
			}
			// A null method means the script defines no OnBeginDrag, so the EventTrigger
			// implementation runs.
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				// The same one-slot array is reused for every call and keeps the last event data
				// after the call returns.
				args[0] = eventData;
				// The reset is in a finally block, so an exception from the script does not leave the
				// flag set and send later callbacks to the base implementation.
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnBeginDrag (eventData);
        }
        public override void OnDrag(PointerEventData eventData){
			if (!mCallbackGot || mCallbackName != "OnDrag") {
				mCallback = instance.Type.GetMethod("OnDrag", 1, false);
				mCallbackName = "OnDrag";
				mCallbackGot = true;
			}
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				args[0] = eventData;
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnDrag (eventData);
        }
        public override void OnEndDrag(PointerEventData eventData){
			if (!mCallbackGot || mCallbackName != "OnEndDrag") {
				mCallback = instance.Type.GetMethod("OnEndDrag", 1, false);
				mCallbackName = "OnEndDrag";
				mCallbackGot = true;
			}
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				args[0] = eventData;
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnEndDrag (eventData);
        }
        public override void OnPointerClick(PointerEventData eventData){
			if (!mCallbackGot || mCallbackName != "OnPointerClick") {
				mCallback = instance.Type.GetMethod("OnPointerClick", 1, false);
				mCallbackName = "OnPointerClick";
				mCallbackGot = true;
			}
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				args[0] = eventData;
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnPointerClick (eventData);
        }
        public override void OnPointerDown(PointerEventData eventData){
			if (!mCallbackGot || mCallbackName != "OnPointerDown") {
				mCallback = instance.Type.GetMethod("OnPointerDown", 1, false);
				mCallbackName = "OnPointerDown";
				mCallbackGot = true;
			}
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				args[0] = eventData;
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnPointerDown (eventData);
        }
        public override void OnPointerEnter(PointerEventData eventData){
			if (!mCallbackGot || mCallbackName != "OnPointerEnter") {
				mCallback = instance.Type.GetMethod("OnPointerEnter", 1, false);
				mCallbackName = "OnPointerEnter";
				mCallbackGot = true;
			}
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				args[0] = eventData;
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnPointerEnter (eventData);
        }
        public override void OnPointerExit(PointerEventData eventData){
			if (!mCallbackGot || mCallbackName != "OnPointerExit") {
				mCallback = instance.Type.GetMethod("OnPointerExit", 1, false);
				mCallbackName = "OnPointerExit";
				mCallbackGot = true;
			}
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				args[0] = eventData;
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnPointerExit (eventData);
        }
        public override void OnPointerUp(PointerEventData eventData){
			if (!mCallbackGot || mCallbackName != "OnPointerUp") {
				mCallback = instance.Type.GetMethod("OnPointerUp", 1, false);
				mCallbackName = "OnPointerUp";
				mCallbackGot = true;
			}
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				args[0] = eventData;
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnPointerUp (eventData);
        }
        /// <summary>
        /// Selection callbacks receive BaseEventData, but the script method is still matched only
        /// by name and one parameter.
        /// </summary>
        public override void OnSelect(BaseEventData eventData){
			if (!mCallbackGot || mCallbackName != "OnSelect") {
				mCallback = instance.Type.GetMethod("OnSelect", 1, false);
				mCallbackName = "OnSelect";
				mCallbackGot = true;
			}
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				args[0] = eventData;
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnSelect (eventData);
        }
        public override void OnUpdateSelected(BaseEventData eventData){
			if (!mCallbackGot || mCallbackName != "OnUpdateSelected") {
				mCallback = instance.Type.GetMethod("OnUpdateSelected", 1, false);
				mCallbackName = "OnUpdateSelected";
				mCallbackGot = true;
			}
			if (mCallback != null && !isCallbackInvoking) {
				isCallbackInvoking = true;
				args[0] = eventData;
				try { appdomain.Invoke (mCallback, instance, args); }
				finally { isCallbackInvoking = false; }
			} else
				base.OnUpdateSelected (eventData);
        }

        object[] args = new object[1];

        /// <summary>
        /// Finds the script type's override of Object.ToString. If none is found or it is a script
        /// method (ILMethod), the instance's own ToString is used; otherwise the type's full name
        /// is returned.
        /// </summary>
        public override string ToString()
        {
            IMethod m = appdomain.ObjectType.GetMethod("ToString", 0);
            m = instance.Type.GetVirtualMethod(m);
            if (m == null || m is ILMethod)
            {
                return instance.ToString();
            }
            else
                return instance.Type.FullName;
        }
    }
}
