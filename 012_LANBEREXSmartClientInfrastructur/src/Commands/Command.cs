/*
 * Base for commands that call a service under their own timeout. Execute saves the service's
 * current Timeout, applies this command's value, runs the subclass's DoExecute, and then puts the
 * old value back.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Commands
{
    public abstract class Command<TService> : ICommand where TService : ISupportsTimeout
    {
        private TService _service;
        private int _timeout;

        protected abstract void DoExecute();

        protected Command(TService service, int timeout)
        {
            _service = service;
            _timeout = timeout;
        }

        protected TService Service { get { return _service; } }

        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public void Execute()
        {
            var oldTimeout = Service.Timeout;
            Service.Timeout = _timeout;

            try
            {
                DoExecute();
            }
            finally
            {
                // This runs in finally, so an exception from DoExecute still restores the shared
                // service's earlier timeout instead of leaving this command's value in place.
                _service.Timeout = oldTimeout;
            }
        }
    }
}
