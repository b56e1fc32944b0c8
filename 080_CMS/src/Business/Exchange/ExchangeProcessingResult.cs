/*
 * Carries the outcome of processing one Exchange item as a message and a success flag, both fixed
 * by the constructor and exposed read-only.
 */
namespace CMS.Business.Exchange
{
    public class ExchangeProcessingResult : IExchangeProcessingResult
    {
        #region Private
        private string _message = string.Empty;
        private bool _success = false;
        #endregion

        #region Implement IExchangeProcessingResult

        /// <summary>
        /// The message is stored as passed, so it can be null.
        /// </summary>
        public ExchangeProcessingResult(string message, bool success)
        {
            this._message = message;
            this._success = success;
        }

        public string Message
        {
            get { return _message; }
        }
        public bool Success
        {
            get { return _success; }
        }
        #endregion
    }
}
