// Stand-in for Visual Studio as the host of the add-in and the designer package: a transparent
// proxy that lets a plain object serve one of Visual Studio's automation interfaces (EnvDTE,
// CommandBars, VSLangProj). A call goes to the object's public member of the same name and
// parameter count; a member the object lacks is one the stand-in does not offer and throws
// NotImplementedException.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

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
            MethodInfo method = this.target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == call.ArgCount);
            if (method == null)
            {
                return new ReturnMessage(new NotImplementedException(this.interfaces[0].Name + "." + call.MethodName + " is not offered by the Visual Studio stand-in"), call);
            }
            object[] args = call.Args;
            try
            {
                object result = method.Invoke(this.target, args);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
        }
    }
}
