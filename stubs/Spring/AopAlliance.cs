// Stand-in for AopAlliance (as shipped with Spring.NET's Spring.Aop): the advice and method
// interception contracts that the program's interceptors implement and Spring's proxies call.
using System.Reflection;

namespace AopAlliance.Aop
{
    /// <summary>Marks an object that a proxy can apply around the calls it handles.</summary>
    public interface IAdvice
    {
    }
}

namespace AopAlliance.Intercept
{
    /// <summary>Advice that wraps each call made through a proxy.</summary>
    public interface IMethodInterceptor : AopAlliance.Aop.IAdvice
    {
        /// <summary>Handles the call; calls invocation.Proceed() to hand it on.</summary>
        object Invoke(IMethodInvocation invocation);
    }

    /// <summary>One call made through a proxy, as seen by an interceptor.</summary>
    public interface IMethodInvocation
    {
        /// <summary>The method called, as declared on the proxied interface.</summary>
        MethodInfo Method { get; }

        /// <summary>The call's arguments; changes are seen by the next interceptor and the target.</summary>
        object[] Arguments { get; }

        /// <summary>The proxy the call was made on.</summary>
        object Proxy { get; }

        /// <summary>Runs the next interceptor, or after the last one the target's method, and returns its result.</summary>
        object Proceed();
    }
}
