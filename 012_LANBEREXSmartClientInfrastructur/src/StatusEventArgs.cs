/*
 * Status message event arguments. The shorter constructors chain to the four-argument one and
 * default to a progress message with no explicit timeout.
 */
using System;
using System.Drawing;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class StatusEventArgs : EventArgs {
          
        public StatusEventArgs(string message, Image image) : this(message, image, StatusMessageType.ProgressMessage) {
        }


        public StatusEventArgs(string message, Image image, StatusMessageType type) : this(message, image, type, TimeSpan.Zero) {
        }


        public StatusEventArgs(string message, Image image, StatusMessageType type, TimeSpan timeout) {
            Message = message;
            Image = image;
            StatusMessageType = type;
            ExpiryTimeout = timeout;

            // A zero timeout means none was given. Progress messages then expire after five
            // minutes and any other type after five seconds; for example, a non-progress message
            // given TimeSpan.Zero ends up with 00:00:05.
            if (ExpiryTimeout == TimeSpan.Zero) {

                // Define default values.
                if (StatusMessageType == StatusMessageType.ProgressMessage) {
                    ExpiryTimeout = new TimeSpan(0, 5, 0);
                } else {
                    ExpiryTimeout = new TimeSpan(0, 0, 5);
                }
            }
        }


        public String Message { get; set; }
        /// <summary>
        /// No constructor sets this; it stays null unless assigned.
        /// </summary>
        public String DetailedMessage { get; set; }

        public Image Image { get; set; }

        public TimeSpan ExpiryTimeout { get; set; }

        public StatusMessageType StatusMessageType { get; set; }

        public bool CancelMessage { get; set; }

        public Exception Exception { get; set; }
    }
}
