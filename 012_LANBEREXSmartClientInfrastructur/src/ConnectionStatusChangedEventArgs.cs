/*
 * Event arguments with a connection status and, from the second constructor, an exception; both
 * are read-only after construction.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class ConnectionStatusChangedEventArgs : EventArgs {
        
        public ConnectionStatusChangedEventArgs(ConnectionStatus status) {
            Status = status;
        }


        public ConnectionStatusChangedEventArgs(ConnectionStatus status, Exception ex) {
            Status = status;
            Exception = ex;
        }


        /// <summary>
        /// Null when the status-only constructor was used.
        /// </summary>
        public Exception Exception { get; private set; }


        public ConnectionStatus Status { get; private set; }
    }
}
