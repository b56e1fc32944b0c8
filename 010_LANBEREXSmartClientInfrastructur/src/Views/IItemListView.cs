/*
 * Contract for an item list view that raises events when items are selected, a selection is
 * committed, an item is opened, created, deleted or printed, cancel is clicked or a context menu
 * is requested.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Commands;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Library.Views
{
	public interface IItemListView
	{
		event EventHandler<SelectEventArgs> ItemSelect;
		event EventHandler<SelectEventArgs> ItemSelectionCommit;
		event EventHandler<SelectEventArgs> ItemOpen;
		event EventHandler<EventArgs> ItemCreate;
		event EventHandler<EventArgs> ItemDelete;
		event EventHandler<EventArgs> ItemPrint;

		event EventHandler<EventArgs> CancelButtonClick;
        event EventHandler<ContextMenuEventArgs> ShowContextMenu;

		/// <summary>
		/// Current display mode of the list, from the shared list view modes.
		/// </summary>
		ListViewModes ListViewMode { get; set; }

		/// <summary>
		/// Size and focus state of the view, with Leave raised when focus leaves it.
		/// </summary>
		int Width { get; }
		int Height { get; }
		bool ContainsFocus { get; }
		event EventHandler Leave;
	}
}
