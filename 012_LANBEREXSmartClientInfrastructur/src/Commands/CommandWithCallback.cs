/*
 * Extends Command so a subclass only has to produce a value. DoExecute calls DoCallService and
 * sends any exception to the "Default Policy" handler. It then invokes the callback with a success
 * flag and either the result or default(TReturnType).
 */
using LANBEREX.SmartClient.Infrastructure;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Commands
{
    public abstract class CommandWithCallback<TService, TReturnType> : Command<TService> where TService : ISupportsTimeout
    {
        public delegate void CallbackType(bool success, TReturnType returnValue);

        private CallbackType _callback;

        protected abstract TReturnType DoCallService();

        protected CommandWithCallback(TService service, int timeout, CallbackType callback)
            : base(service, timeout)
        {
            _callback = callback;
        }

        protected sealed override void DoExecute()
        {
            var ok = false;
            var result = default(TReturnType);
            try
            {
                //return successful even when result is null
                result = DoCallService();
                ok = true;
            }
            catch (System.Exception ex)
            {
				Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Default Policy");
				result = default(TReturnType);
                ok = false;
            }
            // The callback runs on the thread executing the command, while the command's timeout
            // is still applied to the service. A null callback throws here.
            _callback(ok, result);
        }
    }
}
