/*
 * Holds an application name and a background colour, both as strings.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class VisualStyleEventArgs : EventArgs {

        #region Properties
        public String ApplicationBackgroundColour { get; set; }

        public String ApplicationName { get; set; }

        #endregion
    }
}
