// Stand-in for Spring.NET's Spring.Aop.Framework.ProxyFactoryObject: builds a proxy for a target
// whose calls pass through a chain of AopAlliance interceptors, added in code (AddAdvice) or named
// in the object definitions (InterceptorNames). The proxy is the framework's own transparent proxy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using AopAlliance.Aop;
using AopAlliance.Intercept;
using Spring.Objects;
using Spring.Objects.Factory;

namespace Spring.Aop.Framework
{
    public class ProxyFactoryObject : IFactoryObject, IObjectFactoryAware
    {
        private readonly List<IAdvice> advices = new List<IAdvice>();

        /// <summary>The interfaces the proxy implements; when not set, every interface of the target.</summary>
        public Type[] Interfaces { get; set; }

        /// <summary>The object whose methods run after the last interceptor.</summary>
        public object Target { get; set; }

        /// <summary>Names of the interceptors in the context, applied before those added by AddAdvice.</summary>
        public string[] InterceptorNames { get; set; }

        /// <summary>Kept for the callers; attributes of the proxied interfaces stay visible on this proxy anyway.</summary>
        public bool ProxyTargetAttributes { get; set; }

        public IObjectFactory ObjectFactory { private get; set; }

        /// <summary>Adds an interceptor at the end of the chain.</summary>
        public void AddAdvice(IAdvice advice)
        {
            advices.Add(advice);
        }

        /// <summary>Builds a proxy over the target with the current interceptors.</summary>
        public object GetObject()
        {
            List<IMethodInterceptor> chain = new List<IMethodInterceptor>();
            foreach (string name in InterceptorNames ?? new string[0])
            {
                if (ObjectFactory == null)
                {
                    throw new ObjectsException("Interceptor '" + name + "' named, but no object factory to find it in.");
                }
                chain.Add(AsInterceptor(ObjectFactory.GetObject(name)));
            }
            chain.AddRange(advices.Select(AsInterceptor));
            Type[] interfaces = Interfaces ?? (Target == null ? new Type[0] : Target.GetType().GetInterfaces());
            if (interfaces.Length == 0)
            {
                throw new ObjectsException("A proxy needs an interface: set Interfaces or a target that implements one.");
            }
            return new InterceptingProxy(interfaces, Target, chain).GetTransparentProxy();
        }

        private static IMethodInterceptor AsInterceptor(object advice)
        {
            IMethodInterceptor interceptor = advice as IMethodInterceptor;
            if (interceptor == null)
            {
                throw new ObjectsException("Advice of type " + (advice == null ? "null" : advice.GetType().FullName) + " is no IMethodInterceptor.");
            }
            return interceptor;
        }
    }

    /// <summary>Turns each call on the transparent proxy into a walk down the interceptor chain.</summary>
    internal class InterceptingProxy : RealProxy, IRemotingTypeInfo
    {
        private readonly Type[] interfaces;
        private readonly object target;
        private readonly IList<IMethodInterceptor> chain;

        public InterceptingProxy(Type[] interfaces, object target, IList<IMethodInterceptor> chain) : base(interfaces[0])
        {
            this.interfaces = interfaces;
            this.target = target;
            this.chain = chain;
        }

        public string TypeName
        {
            get { return interfaces[0].AssemblyQualifiedName; }
            set { }
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType == typeof(object) || interfaces.Any(fromType.IsAssignableFrom);
        }

        public override IMessage Invoke(IMessage message)
        {
            IMethodCallMessage call = (IMethodCallMessage)message;
            MethodInfo method = (MethodInfo)call.MethodBase;
            object[] arguments = call.Args;
            try
            {
                // Methods of System.Object (ToString, Equals ...) go to the target unadvised.
                object result = method.DeclaringType == typeof(object)
                    ? Invocation.CallTarget(method, target ?? this, arguments)
                    : new Invocation(method, arguments, GetTransparentProxy(), target, chain, 0).Proceed();
                return new ReturnMessage(result, arguments, arguments.Length, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }
    }

    /// <summary>A call at one position of the chain; Proceed moves to the next position.</summary>
    internal class Invocation : IMethodInvocation
    {
        private readonly object target;
        private readonly IList<IMethodInterceptor> chain;
        private readonly int index;

        public Invocation(MethodInfo method, object[] arguments, object proxy, object target, IList<IMethodInterceptor> chain, int index)
        {
            Method = method;
            Arguments = arguments;
            Proxy = proxy;
            this.target = target;
            this.chain = chain;
            this.index = index;
        }

        public MethodInfo Method { get; private set; }

        public object[] Arguments { get; private set; }

        public object Proxy { get; private set; }

        public object Proceed()
        {
            if (index < chain.Count)
            {
                return chain[index].Invoke(new Invocation(Method, Arguments, Proxy, target, chain, index + 1));
            }
            return CallTarget(Method, target, Arguments);
        }

        /// <summary>Calls the target and throws what the target threw, not the reflection wrapper.</summary>
        public static object CallTarget(MethodInfo method, object target, object[] arguments)
        {
            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
