/*
 * Extends a name list view so that users can reorder its rows by dragging the selected rows onto
 * another row. An item drag starts a Move operation that carries a fixed marker string. Drag enter
 * and drag over accept only data that matches this marker and only over an item that is not
 * selected. On drop, clones of the selected rows are inserted at the target position, the
 * originals are removed, and OrderChanged is raised with the inserted items as its sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;

namespace CMS.Ui.Forms {
	public class DragAndDropRowReorderListView : NameListView {

		#region Public Events
		[field: NonSerialized]
		public event EventHandler OrderChanged;
		#endregion

		#region Public Properties
		/// <summary>
		/// Also switches AllowDrop, so turning reordering off stops the control from acting as a
		/// drop target.
		/// </summary>
		public bool AllowRowReorder {
			get {
				return this.allowRowReorder;
			}
			set {
				this.allowRowReorder = value;
				this.AllowDrop = value;
			}
		}
		#endregion

		#region Variables
		private bool allowRowReorder = true;
		#endregion

		public DragAndDropRowReorderListView() {
			this.SortOrder = SortOrder.None;
			this.AllowRowReorder = true;
			this.FullRowSelect = true;
			this.MultiSelect = true;

			// Paints through an optimized double buffer and receives notification messages so that
			// OnNotifyMessage can filter them.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.EnableNotifyMessage, true);
		}

		#region Public Methods
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}
		#endregion

		#region ListView Events
		protected override void OnNotifyMessage(Message m) {
			// Messages with ID 0x0014 stop here; all other messages are passed on to the base
			// handler.
			if (m.Msg != 0x0014) {
				base.OnNotifyMessage(m);
			}
		}

		protected override void OnDragDrop(DragEventArgs e) {
			base.OnDragDrop(e);

			if (!this.AllowRowReorder)
				return;

			if (this.SelectedItems.Count == 0) {
				return;
			}

			Point cp = this.PointToClient(new Point(e.X, e.Y));
			ListViewItem dragToItem = this.GetItemAt(cp.X, cp.Y);
			if (dragToItem == null) {
				return;
			}
			// The target index moves one place further when the drop is below the first selected
			// row, because the originals are removed only after the insert. For rows A,B,C,D with
			// B selected, dropping on D gives index 4, so A,B,C,D,B' then A,C,D,B'; dropping on A
			// gives index 0, so B',A,C,D.
			int dropIndex = dragToItem.Index;
			if (dropIndex > this.SelectedItems[0].Index) {
				dropIndex++;
			}

			// Workaround since ListView.SelectedItems is not in the same order as ListViewItems
			List<ListViewItem> selectedItems = new List<ListViewItem>();
			foreach (ListViewItem item in this.SelectedItems) {
				selectedItems.Add(item.Clone() as ListViewItem);
			}

			List<ListViewItem> items = new List<ListViewItem>();
			// Inserting in reverse at the same index leaves the clones in the order they were
			// collected. The items list is therefore in reverse order of that collection.
			for (int i = selectedItems.Count - 1; i >= 0; i--) {
				// If the user had sorted the list, drag drop must now reset the SortOrder property to SortOrder.None
				this.SortOrder = SortOrder.None;
				// Workaround since ListView.Insert(..) method will not accept ListViewItemCollection ListView.SelectedItems as the items to add .
				items.Add(this.Items.Insert(dropIndex, selectedItems[i]));
			}
			foreach (ListViewItem item in this.SelectedItems) {
				this.Items.Remove(item);
			}

			if ((this.OrderChanged != null)) {
				this.OrderChanged(items, EventArgs.Empty);
			}
		}

		protected override void OnDragOver(DragEventArgs e) {
			if (!this.AllowRowReorder) {
				e.Effect = DragDropEffects.None;
			}
			else if (!e.Data.GetDataPresent(DataFormats.Text)) {
				e.Effect = DragDropEffects.None;
			}
			else {
				Point cp = this.PointToClient(new Point(e.X, e.Y));
				ListViewItem dragToItem = this.GetItemAt(cp.X, cp.Y);
				if (dragToItem == null) {
					e.Effect = DragDropEffects.None;
				}
				else {
					// Dropping onto one of the dragged rows is refused, which keeps a row from
					// being moved relative to itself.
					foreach (ListViewItem item in this.SelectedItems) {
						if (item.Index == dragToItem.Index) {
							e.Effect = DragDropEffects.None;
							dragToItem.EnsureVisible();
							return;
						}
					}
					base.OnDragOver(e);

					String dataString = (String)e.Data.GetData(REORDER.GetType());

					// Only a drag started by OnItemDrag carries this marker, so other text drags
					// get no drop effect.
					if (dataString.CompareTo(REORDER) == 0) {
						e.Effect = DragDropEffects.Move;
						dragToItem.EnsureVisible();
					}
					else {
						e.Effect = DragDropEffects.None;
					}
				}
			}
		}

		protected override void OnDragEnter(DragEventArgs e) {
			if (!this.AllowRowReorder) {
				e.Effect = DragDropEffects.None;
			}
			else if (!e.Data.GetDataPresent(DataFormats.Text)) {
				e.Effect = DragDropEffects.None;
			}
			else {
				Point cp = this.PointToClient(new Point(e.X, e.Y));
				ListViewItem dragToItem = this.GetItemAt(cp.X, cp.Y);
				if (dragToItem == null) {
					e.Effect = DragDropEffects.None;
				}
				else {
					base.OnDragEnter(e);

					String dataString = (String)e.Data.GetData(REORDER.GetType());

					if (dataString.CompareTo(REORDER) == 0) {
						e.Effect = DragDropEffects.Move;
					}
					else {
						e.Effect = DragDropEffects.None;
					}
				}
			}
		}

		protected override void OnItemDrag(ItemDragEventArgs e) {
			base.OnItemDrag(e);

			if (!this.AllowRowReorder)
				return;

			if (this.SelectedItems.Count == 0) {
				return;
			}
			// The marker string is the drag payload that OnDragEnter and OnDragOver compare
			// against before they allow a Move.
			this.DoDragDrop(REORDER, DragDropEffects.Move);
		}
		#endregion

		#region Variables
		private const String REORDER = "DragAndDropRowReorderListView_Reorder";
		#endregion
	}
}
