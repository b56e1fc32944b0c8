/*
 * Reports the outcome of routing an Exchange item: a message, a success flag and the descriptor it
 * was routed to. All three are set once in the constructor and are read-only afterwards.
 */
using CMS.Business.DataDriven;

namespace CMS.Business.Exchange
{
    public class ExchangeRoutingResult : IExchangeRoutingResult
    {
        #region Private
        private string _message = string.Empty;
        private bool _success = false;
        private IDDInfoDescriptor _oid = null;
        #endregion

        #region Implement IExchangeRoutingResult

        public ExchangeRoutingResult(string message, bool success, IDDInfoDescriptor oid)
        {
            this._message = message;
            this._success = success;
            this._oid = oid;
        }

        public string Message
        {
            get { return _message; }
        }
        public bool Success
        {
            get { return _success; }
        }
        /// <summary>
        /// Returns whatever descriptor the constructor received, which can be null.
        /// </summary>
        public IDDInfoDescriptor RoutedOid
        {
            get { return this._oid; }
        }
        #endregion
    }
}
