/*
 * Handler delegates for drag item, drag completing and drag complete events, plus an enum choosing
 * no cursor, the drag icon or a custom cursor while dragging.
 */
using System;

using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
	public delegate void DragItemEventHandler(object sender, DragItemEventArgs e);
	public delegate void DragCompleteEventHandler(object sender, DragCompleteEventArgs e);
	public delegate void DragCompletingEventHandler(object sender, DragCompletingEventArgs e);
	[Serializable]
	public enum DragCursorType { None, DragIcon, Custom }
}
