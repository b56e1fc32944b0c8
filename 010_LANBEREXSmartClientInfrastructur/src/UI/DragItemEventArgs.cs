using System;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    /// <summary>An item is dragged.</summary>
    public class DragItemEventArgs : EventArgs
    {
    }

    /// <summary>A drag is about to complete.</summary>
    public class DragCompletingEventArgs : EventArgs
    {
    }

    /// <summary>A drag completed.</summary>
    public class DragCompleteEventArgs : EventArgs
    {
    }
}
