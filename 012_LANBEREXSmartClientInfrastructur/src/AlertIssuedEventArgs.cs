using System;
using System.Collections.Generic;
using System.Drawing;

using DevExpress.XtraBars;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    /// <summary>
    /// Allows the alert notification system to display notification.
    /// </summary>
    public class AlertIssuedEventArgs : EventArgs {

        /// <summary>
        /// Alert window's heading.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Message to display to the user.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Icon for the notification span.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Object that the alert is about. It should be a BusinessEntity.
        /// </summary>
        public Object Subject { get; set; }

        /// <summary>
        /// Opens an action that can be taken to act on the subject.
        /// </summary>
        public Action Open { get; set; }

        /// <summary>
        /// A collection of buttons that allow custom action to be performed on the subject of the dialog.
        /// </summary>
        public IList<BarButtonItem> Buttons { get; set; }

        /// <summary>
        /// A popup menu that allows complex actions to be performed on the subject of the dialog.
        /// </summary>
        public PopupMenu PopupMenu { get; set; }

        /// <summary>
        /// Whether the alert window reacts to the mouse pointer hovering over it.
        /// </summary>
        public bool AllowHotTrack { get; set; }
    }
}
