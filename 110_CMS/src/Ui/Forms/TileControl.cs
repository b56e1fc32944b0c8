/*
 * Hosts a vertical stack of TileItem rows with an add row beneath them, and lets the user add,
 * remove and reorder rows by drag and drop. Rows are created from TileType and passed to
 * PreTileAdded, which can cancel them. Add then appends each row and wires its remove and drag
 * events back to this control. A reorder never moves row controls: DoTileDrop builds a new logical
 * order, and DrawRowItems rewrites Index and Value on the rows in their on-screen top-to-bottom
 * order. StopDrawing and StartDrawing nest through a counter to hold back repaints while this
 * happens.
 */
using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    public class TileControl : UserControl
    {
        /// <summary>
        /// Win32 message codes that StopDrawing and StartDrawing send through SendMessage to turn
        /// repainting off and on and to save and restore the event mask.
        /// </summary>
        private const int WM_SETREDRAW = 0xb;
        private const int WM_USER = 0x400;
        private const Int32 EM_GETEVENTMASK = (WM_USER + 59);
        private const Int32 EM_SETEVENTMASK = (WM_USER + 69);
        /// <summary>
        /// Nesting depth of StopDrawing calls; only the first stop and the matching last start talk
        /// to the window, so each StopDrawing must be paired with one StartDrawing.
        /// </summary>
        private int drawStopCount;

        [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, Int32 wParam, IntPtr lParam);

        /// <summary>
        /// Raised with the newly created row as sender before it is added; setting Cancel drops the
        /// row.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.CancelEventHandler PreTileAdded;
        [field: NonSerialized]
        public event EventHandler TileRemoved;
        /// <summary>
        /// Raised after a reorder, with the moved row as sender.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler TileMoved;
        /// <summary>
        /// Raised from a drop before reordering; the sender is an int array holding the dragged
        /// row's Index and then the target row's Index.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler TileMoving;

        /// <summary>
        /// Rows are built with Activator.CreateInstance, so this must be a TileItem type with a
        /// parameterless constructor; any other type yields null from the as cast.
        /// </summary>
        public Type TileType { get { return tileType; } set { tileType = value; } }

        public int RowCount
        {
            get => this.Controls.OfType<TileItem>().Count();
        }

        /// <summary>
        /// Row being dragged or inserted; set by OnBeginDragDrop or AddNewRowAttribute and cleared
        /// once the drop finishes.
        /// </summary>
        public TileItem DropTile { get { return dropItem; } set { dropItem = value; } }

        /// <summary>
        /// Snapshot of a row's height, child controls and Value, taken before renumbering so values
        /// can be handed out again afterwards; DrawRowItems reads back only data.
        /// </summary>
        private class TileItemData
        {
            public int height = 0;
            public List<Control> controls = null;
            public object data = null;

            public TileItemData() { }
            public TileItemData(int height, List<Control> controls, object data)
            {
                this.height = height;
                this.controls = controls;
                this.data = data;
            }
            /// <summary>
            /// Copies the collection into a new list so the snapshot does not follow later changes
            /// to the row's children.
            /// </summary>
            public TileItemData(int height, Control.ControlCollection controls, object data)
            {
                this.height = height;
                this.controls = new List<Control>();
                foreach (Control c in controls)
                {
                    this.controls.Add(c);
                }
                this.data = data;
            }
        }

        /// <summary>
        /// Rows sorted by Index rather than by position in Controls, with the add row skipped; two
        /// rows with the same Index collapse to the later one in Controls.
        /// </summary>
        public List<TileItem> Items
        {
            get
            {
                SortedDictionary<int, TileItem> dict = new SortedDictionary<int, TileItem>();
                foreach (object c in Controls)
                {
                    if (c is TileItem)
                    {
                        TileItem ti = c as TileItem;
                        dict[ti.Index] = ti;
                    }
                }
                return new List<TileItem>(dict.Values);
            }
            set { }
        }

        /// <summary>
        /// Casts each row's Value to T in Index order; a Value of another type throws
        /// InvalidCastException.
        /// </summary>
        public List<T> ItemValues<T>()
        {
            List<T> items = new List<T>();
            foreach (var item in Items)
            {
                items.Add((T)item.Value);
            }
            return items;
        }

        /// <summary>
        /// Permanent add row: Clear keeps it, and Add brings it to front after each insert.
        /// </summary>
        private AddNewTileItem addItem = null;
        private Type tileType = null;
        private TileItem dropItem = null;
        /// <summary>
        /// Last value given to DataSource; handed to every row added later.
        /// </summary>
        private object dataSource = null;
        private bool isPublished = true;

        /// <summary>
        /// Event mask saved by the outermost StopDrawing and restored by the matching StartDrawing.
        /// </summary>
        private IntPtr eventMask = IntPtr.Zero;

        private System.ComponentModel.IContainer components = null;

        public TileControl()
        {
            InitializeComponent();

            addItem = new AddNewTileItem();
            addItem.Dock = DockStyle.Top;
            addItem.AddClicked += new EventHandler(OnAddCriteriaClicked);
            Controls.Add(addItem);
        }

        /// <summary>
        /// Has an event-handler signature so it can be hooked to another object's event; the sender
        /// becomes the data source of every current row.
        /// </summary>
        public void DataSource(object sender, EventArgs e)
        {
            dataSource = sender;
            foreach (object c in Controls)
            {
                if (c is TileItem)
                {
                    (c as TileItem).DataSource = dataSource;
                }
            }
        }

        /// <summary>
        /// Removals are gathered first because removing from Controls while enumerating it would
        /// break the loop.
        /// </summary>
        public void Clear()
        {
            List<Control> toRemove = new List<Control>();

            foreach (Control c in Controls)
            {
                if (c != addItem)
                {
                    toRemove.Add(c);
                }
            }
            foreach (Control c in toRemove)
            {
                Controls.Remove(c);
            }
        }

        public void Add(TileItem item)
        {
            Add(item, null);
        }

        public void Add(TileItem item, int index)
        {
            Add(item, null, index);
        }

        /// <summary>
        /// Docks the row at the top and hands it the data source. Value is overwritten only when
        /// value is non-null, and the row's remove and drag events are subscribed. Exceptions are
        /// shown in a message box instead of being thrown.
        /// </summary>
        public void Add(TileItem item, object value, int? index = null)
        {
            try
            {
                item.Dock = DockStyle.Top;
                item.DataSource = dataSource;
                if (value != null)
                {
                    item.Value = value;
                }
                item.RemovedClicked += new EventHandler(OnRemoveCriteriaClicked);
                Controls.Add(item);
                if (!index.HasValue)
                {
                    // Controls now holds the add row plus every row, so Count - 2 gives the new
                    // row the next Index: with three rows already present, Count is 5 and Index
                    // becomes 3.
                    item.Index = Controls.Count - 2;
                }
                else
                {
                    item.Index = Controls.Count - index.Value;
                }
                // The child index sets the z-order, which decides where a top-docked row is laid
                // out.
                if (index.HasValue) Controls.SetChildIndex(item, index.Value);
                item.TileBeginDragDrop += new EventHandler(OnBeginDragDrop);
                item.TileDragDrop += new DragEventHandler(OnTileDragDrop);
                item.TileDragEnter += new DragEventHandler(OnTileDragEnter);
                item.TileDragOver += new DragEventHandler(OnTileDragOver);
                if (!index.HasValue) item.BringToFront();
                // Top-docked controls are laid out in reverse z-order, so bringing the add row to
                // front after the new row makes it dock last and stay beneath every row.
                addItem.BringToFront();
                DoRowRedraw();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Inserts a fresh row of TileType beside rowItem, above it when onAbove is true and below
        /// otherwise. The new row still has Index -1, so DoTileDrop appends it first and then
        /// places it.
        /// </summary>
        public void AddNewRowAttribute(TileItem rowItem, bool onAbove)
        {
            isPublished = false;
            var item = Activator.CreateInstance(tileType) as TileItem;
            var e = new System.ComponentModel.CancelEventArgs(false);
            if (PreTileAdded != null)
            {
                PreTileAdded(item, e);
                if (e.Cancel)
                {
                    return;
                }
            }
            DropTile = item;
            DoTileDrop(rowItem, false, onAbove);
        }

        public void Remove(TileItem item)
        {
            OnRemoveCriteriaClicked(item, EventArgs.Empty);
        }

        /// <summary>
        /// Add-row click handler: creates a row of TileType, lets PreTileAdded cancel it and
        /// appends it at the bottom.
        /// </summary>
        private void OnAddCriteriaClicked(object sender, EventArgs e)
        {
            var item = Activator.CreateInstance(tileType) as TileItem;

            var e2 = new System.ComponentModel.CancelEventArgs(false);
            if (PreTileAdded != null)
            {
                PreTileAdded(item, e2);
                if (e2.Cancel)
                {
                    return;
                }
            }

            Add(item);
        }

        /// <summary>
        /// Drop handler for a row, where sender is the row under the cursor. Dropping a row on
        /// itself does nothing, and the dragged row always lands after the target.
        /// </summary>
        private void OnTileDragDrop(object sender, DragEventArgs e)
        {
            TileItem dropOnItem = sender as TileItem;
            if (sender == DropTile)
            {
                return;
            }
            if (TileMoving != null)
            {
                TileMoving(new int[] { DropTile.Index, dropOnItem.Index }, EventArgs.Empty);
            }
            DoTileDrop(dropOnItem, false, false);
        }

        /// <summary>
        /// Places DropTile next to dropOnItem in the logical order, before it when before is true
        /// and after it otherwise. A DropTile with Index -1, or any DropTile when otherTab is true,
        /// is first taken from its old TileControl and appended here.
        /// </summary>
        public void DoTileDrop(TileItem dropOnItem, bool otherTab = false, bool before = true)
        {
            if (DropTile == null || dropOnItem == null)
            {
                return;
            }
            try
            {
                StopDrawing();

                // build a dict of all the items in this control as well as their height, controls, and data

                Dictionary<TileItem, TileItemData> items = BuildItemsDict();

                // get the index to the DropTile in the current Control

                int dropIndex = DropTile.Index;

                // add the DropTile to the end of the Controls if it's not in the current Controls

                if (dropIndex == -1 || otherTab)
                {
                    // Handlers bound to the old owner are removed so its remove and drag callbacks
                    // stop firing for this row; Add then binds this control's handlers.
                    TileControl oldControl = DropTile.Parent as TileControl;
                    if (oldControl != null && oldControl != this)
                    {
                        DropTile.RemovedClicked -= new EventHandler(oldControl.OnRemoveCriteriaClicked);
                        DropTile.TileBeginDragDrop -= new EventHandler(oldControl.OnBeginDragDrop);
                        DropTile.TileDragDrop -= new DragEventHandler(oldControl.OnTileDragDrop);
                        DropTile.TileDragEnter -= new DragEventHandler(oldControl.OnTileDragEnter);
                        DropTile.TileDragOver -= new DragEventHandler(oldControl.OnTileDragOver);
                    }
                    DropTile.Index = dropIndex = items.Count(); // add it to the end...
                    items.Add(DropTile, new TileItemData(DropTile.Height, DropTile.Controls, DropTile.Value));
                    Add(DropTile);
                }

                // build a queue of tile items that don't include the DropTile

                Queue<TileItem> toMove = new Queue<TileItem>(items.Keys.Where(k => k.Index != DropTile.Index));

                // loop through the TileItems and add them in order to a new list
                // when we hit the dropOnItem insert the DropTile in the order depending on before != true

                List<TileItem> newOrder = new List<TileItem>();
                // Rows A0, B1, C2, D3, with D dropped on A and before false: the queue holds A, B,
                // C and newOrder becomes A, D, B, C.
                while (toMove.Count > 0)
                {
                    TileItem item = toMove.Dequeue();
                    if (item.Index == dropOnItem.Index)
                    {
                        // if before is true put DropTile before dropOnItem else put it after
                        if (before == true)
                        {
                            newOrder.Add(DropTile);
                            newOrder.Add(item);
                        }
                        else
                        {
                            newOrder.Add(item);
                            newOrder.Add(DropTile);
                        }
                    }
                    else
                    {
                        newOrder.Add(item);
                    }
                }

                // now send dictionary list of old items and new items 

                DrawRowItems(items, newOrder);

                if (TileMoved != null)
                {
                    TileMoved(DropTile, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown.
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                // Runs even after an error so the StopDrawing at the start of the try block always
                // has its matching StartDrawing. The dropped row is let go, so a later drag-over
                // does not take it for a row still being dragged.
                StartDrawing();
                DropTile = null;
            }
        }

        /// <summary>
        /// Numbers rows from 0 down the screen and hands out values in the old Index order, then
        /// repaints. After Index 1 of three rows is removed, the second row on screen gets Index 1
        /// and the old Index 2 value.
        /// </summary>
        public void DoRowRedraw()
        {
            var items = BuildItemsDict();
            DrawRowItems(items, items.Keys.ToList());
            Refresh();
        }

        /// <summary>
        /// Keys are added in Index order, as Items returns them.
        /// </summary>
        private Dictionary<TileItem, TileItemData> BuildItemsDict()
        {
            Dictionary<TileItem, TileItemData> items = new Dictionary<TileItem, TileItemData>();
            foreach (TileItem item in Items)
            {
                items[item] = new TileItemData(item.Height, item.Controls, item.Value);
            }
            return items;
        }

        /// <summary>
        /// Row controls stay where they are: the i-th row from the top gets Index i and the Value
        /// snapshot of newItems[i]. With newOrder A, D, B, C, the second row on screen takes D's
        /// value, the third B's and the fourth C's.
        /// </summary>
        private void DrawRowItems(Dictionary<TileItem, TileItemData> items, List<TileItem> newItems)
        {
            List<TileItem> toRemove = new List<TileItem>();
            Dictionary<int, TileItem> tiles = new Dictionary<int, TileItem>();

            // collect the TileItems and their location points...

            foreach (Control c in Controls)
            {
                if (!(c is TileItem)) continue;
                tiles[c.Location.Y] = c as TileItem; // location will look like y: 1, 27, 53 as we move down
            }

            // get the sorted locations themselves...

            List<int> yLocations = new List<int>(tiles.Keys);
            // Sorted Y positions give the on-screen order of rows, whatever their order in
            // Controls.
            yLocations.Sort();

            // now stop drawing as we start assigning stuff to the tiles here in their new order
            StopDrawing();
            // Add the items in this new order...

            for (int i = 0; i < newItems.Count; i++)
            {
                tiles[yLocations[i]].Index = i;
                tiles[yLocations[i]].Value = items[newItems[i]].data;
            }
            StartDrawing();
        }

        /// <summary>
        /// Entry uses the same rule as drag-over.
        /// </summary>
        private void OnTileDragEnter(object sender, DragEventArgs e)
        {
            OnTileDragOver(sender, e);
        }

        /// <summary>
        /// A move is allowed only while a row is being dragged and the cursor is over a different
        /// row.
        /// </summary>
        private void OnTileDragOver(object sender, DragEventArgs e)
        {
            e.Effect = DropTile != null && DropTile != sender ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// DoDragDrop blocks until the drag ends, so the drop handlers run while DropTile still
        /// names the dragged row; it is cleared afterwards. The new Button serves only as the drag
        /// source.
        /// </summary>
        private void OnBeginDragDrop(object sender, EventArgs e)
        {
            DropTile = sender as TileItem;
            Button btn = new Button();
            btn.DoDragDrop(new DataObject(DropTile), DragDropEffects.Move);
            DropTile = null;
        }

        /// <summary>
        /// Ignores senders that are not rows of this control. TileRemoved fires while the row is
        /// still in Controls, and the remaining rows are renumbered after it is removed.
        /// </summary>
        private void OnRemoveCriteriaClicked(object sender, EventArgs e)
        {
            Control c = sender as Control;
            if (c == null || !Controls.Contains(c))
            {
                return;
            }

            if (TileRemoved != null)
            {
                TileRemoved(c, EventArgs.Empty);
            }
            this.Controls.Remove(c);
            DoRowRedraw();
        }

        /// <summary>
        /// Only the outermost call turns off repainting and saves the event mask.
        /// </summary>
        public void StopDrawing()
        {
            if (drawStopCount == 0)
            {
                SendMessage(this.Handle, WM_SETREDRAW, 0, IntPtr.Zero);
                eventMask = SendMessage(this.Handle, EM_GETEVENTMASK, 0, IntPtr.Zero);
            }
            drawStopCount++;
        }

        /// <summary>
        /// Only when the count returns to zero is the event mask restored, repainting turned back
        /// on and the control repainted at once.
        /// </summary>
        public void StartDrawing()
        {
            drawStopCount--;
            if (drawStopCount == 0)
            {
                SendMessage(this.Handle, EM_SETEVENTMASK, 0, eventMask);
                SendMessage(this.Handle, WM_SETREDRAW, 1, IntPtr.Zero);
                Invalidate();
                Refresh();
            }
        }

        /// <summary>
        /// Scrolls by one SmallChange when point lies in the top or bottom tenth of the control,
        /// clamped to the scroll range; with Height 300 that is Y below 30 or above 270. Does
        /// nothing without a vertical scrollbar.
        /// </summary>
        public void TryScroll(System.Drawing.Point point)
        {
            if (!VScroll) return;
            if (point.Y < Height * 0.1m)
            {
                VerticalScroll.Value = Math.Max(VerticalScroll.Value - VerticalScroll.SmallChange, VerticalScroll.Minimum);
            }
            else if (point.Y > Height * 0.9m)
            {
                VerticalScroll.Value = Math.Min(VerticalScroll.Value + VerticalScroll.SmallChange, VerticalScroll.Maximum);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScroll = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "TileControl";
            Size = new System.Drawing.Size(300, 32);
            ResumeLayout(false);
        }

        /// <summary>
        /// Add row: a label with the add image whose click raises AddClicked, which the owning
        /// TileControl handles by creating a row.
        /// </summary>
        private class AddNewTileItem : UserControl
        {
            [field: NonSerialized]
            public event EventHandler AddClicked;

            public AddNewTileItem()
            {
                Panel rightPanel = new Panel();
                Label optionLabel = new System.Windows.Forms.Label();
                Panel fillPanel = new System.Windows.Forms.Panel();
                rightPanel.Controls.Add(optionLabel);
                rightPanel.Dock = DockStyle.Right;
                rightPanel.Location = new System.Drawing.Point(714, 0);
                rightPanel.Name = "rightPanel";
                rightPanel.Size = new System.Drawing.Size(27, 26);
                rightPanel.TabIndex = 3;
                optionLabel.Image = global::CMS.Ui.Forms.Resources.Resources.add;
                optionLabel.Location = new System.Drawing.Point(3, 3);
                optionLabel.Name = "optionLabel";
                optionLabel.Size = new System.Drawing.Size(15, 20);
                optionLabel.TabIndex = 0;
                optionLabel.Click += new EventHandler(OnOptionClicked);
                ToolTip tt = new ToolTip();
                tt.SetToolTip(optionLabel, "Add New");
                fillPanel.Dock = DockStyle.Fill;
                fillPanel.Location = new System.Drawing.Point(0, 0);
                fillPanel.Name = "fillPanel";
                fillPanel.Size = new System.Drawing.Size(714, 26);
                fillPanel.TabIndex = 2;
                AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(fillPanel);
                this.Controls.Add(rightPanel);
                this.Name = "AddNewTileItemControl";
                this.Size = new System.Drawing.Size(741, 26);
            }

            private void OnOptionClicked(object sender, EventArgs e)
            {
                AddClicked(this, EventArgs.Empty);
            }
        }
    }
}
