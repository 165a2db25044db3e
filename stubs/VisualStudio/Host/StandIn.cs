// Stand-in for Visual Studio as the host of the add-in and the designer package: a transparent
// proxy that lets a plain object serve one of Visual Studio's automation interfaces (EnvDTE,
// CommandBars, VSLangProj). A call goes to the object's public member of the same name and
// parameter count; a member the object lacks is one the stand-in does not offer and throws
// NotImplementedException. Handed to another application domain, a stand-in crosses as Visual
// Studio's COM objects do: the other domain gets a stand-in of the same interfaces whose calls come
// back to the object in its own domain, and an event handler it adds there stays in that domain, as
// a COM event sink does, called from the object's domain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;

namespace VisualStudioStandIn
{
    public sealed class StandIn : RealProxy, IRemotingTypeInfo
    {
        private readonly object target;
        private readonly Type[] interfaces;

        private StandIn(object target, Type[] interfaces) : base(interfaces[0])
        {
            this.target = target;
            this.interfaces = interfaces;
        }

        /// <summary>The object <paramref name="target"/> seen as T and as each of <paramref name="more"/>.</summary>
        public static T Of<T>(object target, params Type[] more)
        {
            return (T)new StandIn(target, new[] { typeof(T) }.Concat(more).ToArray()).GetTransparentProxy();
        }

        /// <summary>The plain object behind a stand-in, or the object itself.</summary>
        public static object Target(object proxy)
        {
            StandIn standIn = RemotingServices.IsTransparentProxy(proxy) ? RemotingServices.GetRealProxy(proxy) as StandIn : null;
            return standIn != null ? standIn.target : proxy;
        }

        /// <summary>What another application domain receives: the object's caller, reached by reference, and the interfaces.</summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(Crossing));
            info.AddValue("caller", this.target as Caller ?? new Caller(this.target));
            info.AddValue("interfaces", this.interfaces.Select(i => i.AssemblyQualifiedName).ToArray());
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return this.interfaces.Any(i => fromType.IsAssignableFrom(i));
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            if (call.MethodName == "GetType")
            {
                return new ReturnMessage(this.interfaces[0], null, 0, call.LogicalCallContext, call);
            }
            object[] args = call.Args;
            try
            {
                Caller caller = this.target as Caller;
                if (caller != null)
                {
                    args = args.Select(a => a is Delegate ? Sink.Of((Delegate)a) : a).ToArray();
                }
                object result = caller != null ? caller.Call(this.interfaces[0].Name, call.MethodName, ref args) : Call(this.target, this.interfaces[0].Name, call.MethodName, args);
                for (int i = 0; i < args.Length; i++)
                {
                    // An array the object filled in its own domain comes back into the caller's array, as COM marshals an out array.
                    if (args[i] is Array && call.Args[i] is Array && args[i] != call.Args[i])
                    {
                        Array.Copy((Array)args[i], (Array)call.Args[i], ((Array)args[i]).Length);
                    }
                }
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (Exception e)
            {
                return new ReturnMessage(e, call);
            }
        }

        private static object Call(object target, string interfaceName, string methodName, object[] args)
        {
            if (methodName == "Equals" && args.Length == 1)
            {
                // As Visual Studio's COM objects: a stand-in equals a stand-in of the same object.
                args = new[] { Target(args[0]) };
            }
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new NotImplementedException(interfaceName + "." + methodName + " is not offered by the Visual Studio stand-in");
            }
            ParameterInfo[] parameters = method.GetParameters();
            try
            {
                return method.Invoke(target, args.Any(a => a is Sink) ? args.Select((a, i) => a is Sink ? Sink.As((Sink)a, parameters[i].ParameterType) : a).ToArray() : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Calls the object in its own application domain for the stand-ins of other domains.</summary>
        private sealed class Caller : MarshalByRefObject
        {
            public Caller(object target)
            {
                this.Target = target;
            }

            public object Target { get; }

            public object Call(string interfaceName, string methodName, ref object[] args)
            {
                return StandIn.Call(this.Target, interfaceName, methodName, args);
            }

            /// <summary>Lives as long as the domains that hold it, as a COM object does.</summary>
            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        /// <summary>An event handler of another application domain, called there; one per handler, so that removing it finds the one added.</summary>
        private sealed class Sink : MarshalByRefObject
        {
            private static readonly Dictionary<Delegate, Sink> Sinks = new Dictionary<Delegate, Sink>();
            private static readonly ConditionalWeakTable<Sink, Delegate> Handlers = new ConditionalWeakTable<Sink, Delegate>();
            private readonly Delegate handler;

            private Sink(Delegate handler)
            {
                this.handler = handler;
            }

            public static Sink Of(Delegate handler)
            {
                lock (Sinks)
                {
                    Sink sink;
                    return Sinks.TryGetValue(handler, out sink) ? sink : Sinks[handler] = new Sink(handler);
                }
            }

            public void Invoke(object[] args)
            {
                this.handler.DynamicInvoke(args);
            }

            /// <summary>In the object's domain: the handler of the event's type that calls this sink, the same for the same sink.</summary>
            public static Delegate As(Sink sink, Type type)
            {
                return Handlers.GetValue(sink, _ =>
                {
                    ParameterExpression[] parameters = type.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
                    return Expression.Lambda(type, Expression.Call(Expression.Constant(sink), typeof(Sink).GetMethod("Invoke"), Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object))))), parameters).Compile();
                });
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        /// <summary>A stand-in as it arrives in an application domain: one over the caller, or in the object's own domain the object's.</summary>
        [Serializable]
        private sealed class Crossing : IObjectReference, ISerializable
        {
            private readonly Caller caller;
            private readonly string[] interfaces;

            private Crossing(SerializationInfo info, StreamingContext context)
            {
                this.caller = (Caller)info.GetValue("caller", typeof(Caller));
                this.interfaces = (string[])info.GetValue("interfaces", typeof(string[]));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                throw new NotSupportedException();
            }

            public object GetRealObject(StreamingContext context)
            {
                object target = RemotingServices.IsTransparentProxy(this.caller) ? this.caller : this.caller.Target;
                return new StandIn(target, this.interfaces.Select(i => Type.GetType(i, true)).ToArray()).GetTransparentProxy();
            }
        }
    }
}
