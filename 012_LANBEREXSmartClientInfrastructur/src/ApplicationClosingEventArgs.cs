/*
 * Empty, serializable event arguments; raising the event is the only information carried.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    [Serializable]
    public class ApplicationClosingEventArgs : EventArgs {
    }
}
