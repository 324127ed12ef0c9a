/*
 * Lets a script class implement the protobuf IMessage: the adaptor's members forward to the script
 * instance's own MergeFrom, WriteTo and CalculateSize.
 */
using System;
using Google.Protobuf;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;

/// <summary>
/// Maps IMessage to Adaptor, so a script type that implements IMessage can be handed to protobuf
/// code as a real IMessage object.
/// </summary>
public class Adapt_IMessage : CrossBindingAdaptor
{
    public override Type BaseCLRType
    {
        get
        {
            return typeof(IMessage);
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

    public class Adaptor : MyAdaptor, IMessage
    {
        public Adaptor(ILRuntime.Runtime.Enviorment.AppDomain appdomain, ILTypeInstance instance) : base(appdomain, instance)
        {
        }

        /// <summary>
        /// The position of each entry is the index the members below pass to Invoke: 0 for
        /// MergeFrom, 1 for WriteTo, 2 for CalculateSize. Reordering this array without changing
        /// those indices would call the wrong script method.
        /// </summary>
        private static readonly AdaptHelper.AdaptMethod[] methods =
        {
            new AdaptHelper.AdaptMethod { Name = "MergeFrom", ParamCount = 1 },
            new AdaptHelper.AdaptMethod { Name = "WriteTo", ParamCount = 1 },
            new AdaptHelper.AdaptMethod { Name = "CalculateSize", ParamCount = 0 },
        };

        protected override AdaptHelper.AdaptMethod[] GetAdaptMethods()
        {
            return methods;
        }

        public void MergeFrom(CodedInputStream input)
        {
            Invoke(0, input);
        }

        public void WriteTo(CodedOutputStream output)
        {
            Invoke(1, output);
        }

        public int CalculateSize()
        {
            // The script's result comes back as an object and the cast unboxes it, so the script's
            // CalculateSize must return an int.
            return (int)Invoke(2);
        }
    }
}
