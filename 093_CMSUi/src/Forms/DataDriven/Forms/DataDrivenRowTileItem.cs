/*
 * Lays out one row of the data-driven form designer: each attribute in the row gets a
 * DataDrivenCellTileItem placed side by side in ControlPanel, with a width taken as a percentage
 * of the panel width. The attribute list and the cells are kept in step.
 * SetInAttributeListToControl rebuilds all cells from a list, AddAttributeToRowAndCreateCell
 * appends one, and Remove takes one out and lays the rest out again from the left. Remove, Cells,
 * ResizeCells and the drop handling read cell order from each cell's X position. Changes are
 * reported to the ParentControl designer form through its hidden, copy and new attribute lists and
 * its dirty flag.
 */
using System;
using DropLocation = CMS.Ui.Forms.DataDriven.Forms.Location;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Util;

namespace CMS.Ui.Forms.DataDriven.Forms {
    /// <summary>
    /// Represents a DataDrivenRowTileItem control.
    /// </summary>
    public class DataDrivenRowTileItem : TileItem {
        /// <summary>
        /// Model handed to every cell created in this row; CannotRemove also reads it to decide
        /// whether mandatory attributes are protected.
        /// </summary>
        private IDataDrivenModel model = null;
        /// <summary>
        /// Attributes shown in this row, one per cell. SetInAttributeListToControl replaces this
        /// reference with the list it is given.
        /// </summary>
        private List<IDataDrivenAttributeModel> attributes = new List<IDataDrivenAttributeModel>();
        /// <summary>
        /// Label width given to each new cell when it is created. Changing it later through
        /// LabelWidth does not touch existing cells.
        /// </summary>
        private int labelWidth = 50;

        /// <summary>
        /// Initializes a new instance of the DataDrivenRowTileItem class.
        /// </summary>
        public DataDrivenRowTileItem() {
            // Starts at 100 by 23 pixels. Cell widths are computed from ControlPanel.Width, so
            // they follow whatever size the row is later given.
            Size = new Size(100, 23);
            rightPanel.Visible = false;
      AllowDrop = true;
            // Keeps cell widths proportional whenever the panel is resized.
            ControlPanel.SizeChanged += new EventHandler(OnRowSizeChanged);
        }

        #region Constructor
        /// <summary>
        /// Creates a row with no cells. SetInAttributeListToControl gets an empty list, so no sizes
        /// are computed and ResizeCells is skipped.
        /// </summary>
        public DataDrivenRowTileItem(IDataDrivenModel model)
            : this(new List<IDataDrivenAttributeModel>(), model) {
        }

        /// <summary>
        /// Wraps the single attribute in a one-element list and reuses the list constructor.
        /// </summary>
        public DataDrivenRowTileItem(IDataDrivenAttributeModel attribute, IDataDrivenModel model)
            : this(new List<IDataDrivenAttributeModel>() {
        attribute
      }, model) {
        }

        public DataDrivenRowTileItem(List<IDataDrivenAttributeModel> attributes, IDataDrivenModel model)
            : this() {
            // The model must be set before the cells are built, because each new cell copies it
            // and CannotRemove checks it.
            this.model = model;
            SetInAttributeListToControl(attributes);
      // Only this constructor subscribes, so a row made with the parameterless constructor never
      // removes itself when its cells are gone.
      this.ControlRemoved += new ControlEventHandler(OnControlRemoved);
        }
    #endregion Constructor

        #region dispose
        /// <summary>
        /// The cells are cleared and disposed before ControlPanel itself is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
        AllowDrop = false;
                ClearControlPanel();
                ControlPanel.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Walks backwards so RemoveAt never shifts an index that has not been visited yet. Each
        /// cell is hidden, made undroppable and disposed. The final Clear removes any non-cell
        /// controls without disposing them.
        /// </summary>
        private void ClearControlPanel() {
            for (int i = ControlPanel.Controls.Count - 1; i >= 0; i--) {
                DataDrivenCellTileItem cell = ControlPanel.Controls[i] as DataDrivenCellTileItem;
                if (cell != null) {
                    Control c = ControlPanel.Controls[i];
                    c.Visible = false;
                    c.AllowDrop = false;
                    ControlPanel.Controls.RemoveAt(i);
                    c.Dispose();
                }
            }
            ControlPanel.Controls.Clear();
        }
        #endregion dispose

        #region events
        /// <summary>
        /// The event's backing field is excluded from serialization. Remove raises it with the
        /// removed attribute as sender.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler AttributeRemoved;
        
    /// <summary>
    /// Designer form that receives hidden, copied and new attributes and the dirty flag. Most uses
    /// check it for null first.
    /// </summary>
    public DataDrivenDesignerForm ParentControl { get; set; }

        /// <summary>
        /// Joins the attribute names with "; ", for example "Name; Date". Returns an empty string
        /// for a null or empty list.
        /// </summary>
        public override string ToString() {
            if (attributes == null || attributes.Count == 0) {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            foreach (IDataDrivenAttributeModel a in attributes) {
                if (builder.Length > 0) {
                    builder.Append("; ");
                }
                builder.Append(a.Name);
            }
            return builder.ToString();
        }


        /// <summary>
        /// Accepts a move only when the dragged data holds a cell or an attribute model; anything
        /// else gets no drop effect.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e) {
            if (e.Data.GetData(typeof(DataDrivenCellTileItem)) is DataDrivenCellTileItem ||
                e.Data.GetData(typeof(DataDrivenAttributeModel)) is IDataDrivenAttributeModel)
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Recomputes each cell's width from its WidthPercentage and packs the cells from the left
        /// in collection order. For example, a 400 pixel panel with 25 and 75 percent cells gives
        /// widths 100 and 300. Only the cell at X 0 may add.
        /// </summary>
        private void OnRowSizeChanged(object sender, EventArgs e) {
            if (attributes.Count == 0) {
                return;
            }
            int x = 0;
            for (int i = 0; i < ControlPanel.Controls.Count; i++) {
                DataDrivenCellTileItem child = ControlPanel.Controls[i] as DataDrivenCellTileItem;
                if (child != null) {
                    child.Width = (int)(ControlPanel.Width * (child.WidthPercentage / 100M));
                    child.Location = new Point(x, child.Location.Y);
                    child.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    child.EnableAdd = x == 0;
                    child.EnableRemove = !CannotRemove(child.Attribute);
                    x += child.Width;
                }
            }
        }

        /// <summary>
        /// Counts cells among the row's own Controls. When none are left and the row sits in a
        /// TileControl, the row takes itself out of it.
        /// </summary>
        private void OnControlRemoved(object sender, ControlEventArgs e) {
            int count = 0;
            foreach (Control control in Controls) {
                if (control is DataDrivenCellTileItem) {
                    count++;
                }
            }
            if (count == 0 && this.Parent as TileControl != null) ((TileControl) this.Parent).Remove(this);
        }
        #endregion events


        /// <summary>
        /// Lays out the existing cells again, then appends a cell for the attribute at the right
        /// end. Cells without a percentage fall back to the panel width divided by the control
        /// count plus one, minus one: 300 pixels with two controls gives 99.
        /// </summary>
        public void AddAttributeToRowAndCreateCell(IDataDrivenAttributeModel attribute) {
      if(attribute == null) {
        return;
      }
      int width = Convert.ToInt32((this.ControlPanel.Width / (this.ControlPanel.Controls.Count + 1)) - 1);
            // True when the panel already holds a control. In that case the new cell loses its add
            // button, so only a first cell can add.
            bool visibleRemoveIcon = this.ControlPanel.Controls.Count != 0;
            int offsetX = 0;

            IEnumerable<DataDrivenCellTileItem> children = ControlPanel.Controls.OfType<DataDrivenCellTileItem>();
            foreach (DataDrivenCellTileItem child in children) {
                // Integer arithmetic: a 50 percent cell in a 400 pixel panel gets 200.
                child.Width = child.WidthPercentage > 0 ? this.ControlPanel.Width * child.WidthPercentage / 100 : width;
                child.Location = new Point(offsetX, child.Location.Y);
                child.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                child.EnableRemove = !CannotRemove(child.Attribute);
                offsetX += child.Width;
            }

      DataDrivenCellTileItem tile = new DataDrivenCellTileItem();
            tile.LabelWidth = this.labelWidth;
            tile.EnableRemove = !CannotRemove(attribute);
            tile.EnableAdd = !visibleRemoveIcon;
      tile.RowTile = this;
            tile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // An attribute without a width percentage takes the full 100.
            tile.WidthPercentage = attribute.WidthPercentage.GetValueOrDefault(100);
            // The width is a share of the space left after the existing cells. With a 200 pixel
            // cell already in a 400 pixel panel, a 50 percent attribute gets (400 - 200) * 0.5 =
            // 100.
            tile.Size = new Size((int)((this.ControlPanel.Width - offsetX) * (tile.WidthPercentage / 100M)), this.Height);
            tile.Location = new Point(offsetX, 0);
            tile.Model = this.model;
            tile.SetAttributeAndBuildControl(attribute);

      tile.AllowDrop = true;
      this.ControlPanel.Controls.Add(tile);
            // When called from SetInAttributeListToControl the attribute is already in the list,
            // so this check keeps it from being added twice.
            if (!attributes.Contains(attribute)) {
                attributes.Add(attribute);
            }
        }

        /// <summary>
        /// Only hides the row; the attribute list and the cells are left as they are.
        /// </summary>
        public void RemoveSection(IDataDrivenAttributeModel attribute) {
            Visible = false;
        }

        /// <summary>
        /// Handles a cell dropped onto targetTile in this row. Left or Right places the attribute
        /// in a row beside this one through the parent TileControl. Top or Bottom inserts it into
        /// this row just before or after the target, in X order. The moved attribute is marked
        /// Overlayed, taken out of its old row with fromMove set, and removed from the hidden list.
        /// </summary>
        public void ProcessCellTileItemDrop(DataDrivenCellTileItem dropTile, DataDrivenCellTileItem targetTile, Location location) {
            DataDrivenRowTileItem dropTileParent = dropTile.RowTile;
            dropTile.Moved = true;
            dropTile.Attribute.Overlayed = true;
            // A cell coming from another row must later be taken out of that row. Left and Right
            // recompute this flag below.
            bool removeDropTile = (dropTileParent != null && dropTileParent != targetTile.RowTile);
            if (location == DropLocation.Left || location == DropLocation.Right) {
                // If the source row holds only this attribute, the whole source row becomes the
                // dropped tile. Otherwise a new one-attribute row is built and the attribute is
                // removed from the source row.
                removeDropTile = ((dropTileParent != null) && dropTileParent.Attributes.Count() > 1);
                if ((dropTileParent != null) && dropTileParent.Attributes.Count() == 1) {
                    ParentTileControl.DropTile = dropTile.RowTile;
                } else {
                    ParentTileControl.DropTile = new DataDrivenRowTileItem(dropTile.Attribute, this.model) {
                        ParentControl = this.ParentControl
                    };
                }
                if (removeDropTile) {
                    dropTileParent.Remove(dropTile.Attribute, true, true);
                    removeDropTile = false;
                }
                // The second argument is true when the cell had no row or came from another tab
                // page; the third tells DoTileDrop to place the row on the left.
                ParentTileControl.DoTileDrop(this, (dropTile.RowTile == null || dropTile.TabPageIndex != targetTile.TabPageIndex), (location == DropLocation.Left));
            } else {
                List<IDataDrivenAttributeModel> sorted = new List<IDataDrivenAttributeModel>();
                // Keyed by X, so sorting the keys gives the left-to-right order of the remaining
                // cells. The dropped cell is excluded so it can be inserted once at its new place.
                Dictionary<int, IDataDrivenAttributeModel> unsorted = new Dictionary<int, IDataDrivenAttributeModel>();
                foreach (var control in ControlPanel.Controls) {
                    DataDrivenCellTileItem child = control as DataDrivenCellTileItem;
                    if (child != null && control != dropTile) {
                        unsorted[child.Location.X] = child.Attribute;
                    }
                }
                List<int> keys = new List<int>(unsorted.Keys);
                keys.Sort();
                foreach (int x in keys) {
                    if (unsorted[x] == targetTile.Attribute) {
                        switch (location) {
                            case DropLocation.Top:
                                sorted.Add(dropTile.Attribute);
                                sorted.Add(unsorted[x]);
                                break;
                            case DropLocation.Bottom:
                                sorted.Add(unsorted[x]);
                                sorted.Add(dropTile.Attribute);
                                break;
                        }
                    } else {
                        sorted.Add(unsorted[x]);
                    }
                }
                // Rebuilds all cells of this row from the new order.
                SetInAttributeListToControl(sorted);
            }
            // Runs for drops within a row and for Left or Right drops. An attribute whose name is
            // not yet in NewAttributes is marked user defined, added to it and to the designer
            // model, and the designer is marked dirty.
            if (!removeDropTile) {
                if (!NewAttributes.Any(a => a.Name == dropTile.Attribute.Name)) {
                    dropTile.Attribute.UserDefined = true;
                    NewAttributes.Add(dropTile.Attribute);
                    if (this.ParentControl != null) (this.ParentControl.Model as DataDrivenModel).AddAttributeModel(dropTile.Attribute, true);
                    if (this.ParentControl != null) ParentControl.SetDirty(true, true);
                }
            }
            // For a Top or Bottom drop from another row, the old cell is removed only after this
            // row has been rebuilt.
            if (removeDropTile) {
                dropTileParent.Remove(dropTile.Attribute, true, true);
            }

            if (ParentControl != null) ParentControl.RemoveFromHiddenItemList(dropTile.Attribute);
            if (ParentControl != null) ParentControl.SetDirty(true, true);
        }

        /// <summary>
        /// True only for case models when EntityUtil lists the attribute among
        /// MANDATORY_ATTRIBUTES; such cells get no remove button.
        /// </summary>
        private bool CannotRemove(IDataDrivenAttributeModel attribute) {
            return model is IDataDrivenCaseModel && EntityUtil.IsAttribute(EntityUtil.MANDATORY_ATTRIBUTES, attribute, false);
        }

    /// <summary>
    /// Removed the given attribute
    /// </summary>
    /// <param name="attribute">Attribute to remove</param>
    /// <param name="permanentDelete">If must be a full delete or the attribute becomes available in the additional items</param>
    public void Remove(IDataDrivenAttributeModel attribute, bool permanentDelete, bool fromMove = false) {
      // Protected attributes stay unless the call comes from a move.
      if (CannotRemove(attribute) && !fromMove) {
        return;
      }
      // The last attribute takes the whole row out of the parent TileControl. Unless this is a
      // permanent delete or a move, the attribute goes to the hidden items.
      if ((Attributes.Count == 1) && (Attributes[0].Identifier == attribute.Identifier)) {
        (this.Parent as TileControl).Remove(this);
        if (!permanentDelete && !fromMove) {
          this.AddAttributeToHiddenItems(attribute);
        }
        return;
      }
      // Fallback width for cells without a percentage: the panel width split among the cells that
      // will remain, or the full width when only one control is present.
      int width = Convert.ToInt32(((ControlPanel.Controls.Count == 1) ? ControlPanel.Width : ControlPanel.Width / (ControlPanel.Controls.Count - 1)));
      int offset = 0;

            Dictionary<int, DataDrivenCellTileItem> tiles = new Dictionary<int, DataDrivenCellTileItem>();
            foreach (Control control in ControlPanel.Controls) {
                if (!(control is DataDrivenCellTileItem)) {
                    continue;
                }
                // Indexing by X lets the sorted keys give the cells from left to right.
                tiles[control.Location.X] = control as DataDrivenCellTileItem;
            }

            List<int> keys = new List<int>(tiles.Keys);
            keys.Sort();
            foreach (var x in keys) {
                // Matches by Identifier rather than by reference. The cell is detached from the
                // panel, marked Overlayed and reported through AttributeRemoved. Its key is
                // dropped so the layout below skips it.
                if (tiles[x] != null && tiles[x].Attribute.Identifier == attribute.Identifier) {
                    DataDrivenCellTileItem tile = tiles[x];
                    this.ControlPanel.Controls.Remove(tile);
                    tile.Attribute.Overlayed = true;
                    AttributeRemoved?.Invoke(tile.Attribute, EventArgs.Empty);
                    keys.Remove(x);
                    break;
                }
            }

            // All remaining cells, and the row itself, take the height of the tallest remaining
            // cell.
            int maxHeight = 0;
            for (int i = 0; i < keys.Count; i++) {
                if (tiles[keys[i]].Height > maxHeight) {
                    maxHeight = tiles[keys[i]].Height;
                }
            }

            for (int i = 0; i < keys.Count; i++) {
                // Packs the remaining cells from the left. For example, in a 400 pixel panel,
                // cells of 25 and 50 percent land at X 0 and 100 with widths 100 and 200.
                tiles[keys[i]].Width = tiles[keys[i]].WidthPercentage > 0 ? this.ControlPanel.Width * tiles[keys[i]].WidthPercentage / 100 : width; 
                tiles[keys[i]].Height = maxHeight;
                tiles[keys[i]].Location = new Point(offset, tiles[keys[i]].Location.Y);
                offset += tiles[keys[i]].Width;
                tiles[keys[i]].Anchor = AnchorStyles.Top | AnchorStyles.Left;
                tiles[keys[i]].EnableRemove = !CannotRemove(tiles[keys[i]].Attribute);
            }
      // Only the rightmost cell also anchors to the right, so it stretches when the row grows.
      tiles[keys[keys.Count - 1]].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

          if (this.Height != maxHeight) {
            this.Height = maxHeight;
        }

            if (attributes.Contains(attribute)) {
                attributes.Remove(attribute);
                // A removal that is neither a move nor permanent makes the attribute available
                // again in the designer's hidden items.
                if (!fromMove && !permanentDelete) {
                    this.AddAttributeToHiddenItems(attribute);
                }
            }
        }

    /// <summary>
    /// Offers the attribute in the designer's copy items; does nothing without a ParentControl.
    /// </summary>
    public void Copy(IDataDrivenAttributeModel attribute) {
      this.AddAttributeToCopyItems(attribute);
    } 

    private void AddAttributeToHiddenItems(IDataDrivenAttributeModel attribute) {
            if (ParentControl != null) {
                ParentControl.AddToHiddenItems(attribute);
            }
        }

    private void AddAttributeToCopyItems(IDataDrivenAttributeModel attribute) {
      if(ParentControl != null) {
        ParentControl.AddToCopyItems(attribute);
      }
    }

    public List<IDataDrivenAttributeModel> NewAttributes {
            get {
        // Without a designer form as parent or as ParentControl, an empty new list is returned, so
        // additions to it are lost.
        if (this.Parent as DataDrivenDesignerForm != null) {
          return (this.Parent as DataDrivenDesignerForm).NewAttributes;
        }
        if (this.ParentControl != null) {
          return this.ParentControl.NewAttributes;
        }
        return new List<IDataDrivenAttributeModel>();
      }
        }

    /// <summary>
    /// Taken only from a designer form that is the direct parent. Otherwise an empty new list is
    /// returned, so additions to it are lost.
    /// </summary>
    public List<IDataDrivenAttributeModel> HiddenAttributes {
            get {
        if (this.Parent as DataDrivenDesignerForm != null) {
          return (this.Parent as DataDrivenDesignerForm).HiddenAttributes;
        }
        return new List<IDataDrivenAttributeModel>();
      }
        }

    /// <summary>
    /// Null when the row is not hosted in a TileControl, which the drop and remove paths assume.
    /// </summary>
    public TileControl ParentTileControl {
      get => this.Parent as TileControl;
    }
 
        public int LabelWidth {
            get {
                return labelWidth;
            }
            set {
                labelWidth = value;
            }
        }

        /// <summary>
        /// Gets the attributes that this <see cref="TileItem"/> is showing.
        /// </summary>
        public override object Data {
            // The setter replaces the list without rebuilding cells, and stores null for anything
            // that is not an attribute list. Value rebuilds the cells.
            get { return attributes; }
            set { attributes = value as List<IDataDrivenAttributeModel>; }
        }

        /// <summary>
        /// Gets the <see cref="IDataDrivenModel"/> that the <see cref="TileItem"/> is responsible for.
        /// </summary>
        public IDataDrivenModel Model { get { return model; } set { model = value; } }

        /// <summary>
        /// Gets the value in the <see cref="DataDrivenRowTileItem"/>. This is an equivalent to getting the <see cref="Attributes"/> property.
        /// </summary>
        public override object Value {
            get { return Attributes; }
            set { SetInAttributeListToControl(value as List<IDataDrivenAttributeModel>); }
        }

        /// <summary>
        /// Rebuilds the row from the list: clears and disposes the old cells, creates one cell per
        /// attribute, then applies the size read from each attribute's group. Null input changes
        /// nothing. Layout is suspended so the cells are placed in one pass.
        /// </summary>
        internal void SetInAttributeListToControl(List<IDataDrivenAttributeModel> attributes) {
            if (attributes == null) {
                return;
            }

            this.attributes = attributes;

            this.SuspendLayout();
            ClearControlPanel();
            List<int> sizes = new List<int>();
            foreach (IDataDrivenAttributeModel attribute in this.attributes) {
                AddAttributeToRowAndCreateCell(attribute);
                // The size is the integer between the first and second colon of AttributeGroup. A
                // group without a colon, or text that does not parse, gives 0.
                string[] parts = attribute.AttributeGroup.Split(':');
                int size = 0;
                if (parts.Length > 1) {
                    int.TryParse(parts[1], out size);
                }
                sizes.Add(size);
            }

            // Sizes below 20 or a total above 100 are normalized. For example, [0, 30] becomes
            // [70, 30] and [50, 60] becomes [50, 50]. A single cell is never resized here.
            if (sizes.Any(s => s < 20) || sizes.Sum() > 100) {
                sizes = fixSizes(sizes);
            }
            if (sizes.Count > 1) {
                this.ResizeCells(sizes.ToArray());
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Gets the attribute that is shown in this <see cref="TileItem"/>.
        /// </summary>
        public List<IDataDrivenAttributeModel> Attributes => attributes;

        /// <summary>
        /// Fix the sizes.
        /// </summary>
        /// <param name="sizes">Sized to use.</param>
        /// <returns>Fixed list with sizes.</returns>
        private List<int> fixSizes(List<int> sizes) {
            // Zero sizes share what is left of 100, provided each could get at least 20. Otherwise
            // every size becomes 100 divided by the cell count. For example, [10, 0, 0] has total
            // 10, which is not above 60, so it becomes [10, 45, 45].
            List<int> orgSizes = sizes;
            int count = sizes.Where(s => s == 0).Count();
            int total = sizes.Sum();
            if (total > 100 - 20 * count) {
                sizes = sizes.Select(s => s = 100 / orgSizes.Count).ToList();
            } else {
                sizes = sizes.Select(s => s == 0 ? (100 - total) / count : s).ToList();
            }
            return sizes;
        }

        public List<DataDrivenCellTileItem> Cells {
            get {
                // Keyed by X so the result is ordered from left to right.
                Dictionary<int, DataDrivenCellTileItem> dictTiles = new Dictionary<int, DataDrivenCellTileItem>();
                foreach (Control control in ControlPanel.Controls) {
                    DataDrivenCellTileItem tile = control as DataDrivenCellTileItem;
                    if (tile != null) {
                        dictTiles[tile.Location.X] = tile;
                    }
                }
                List<int> keys = new List<int>(dictTiles.Keys);
                keys.Sort();

                List<DataDrivenCellTileItem> tiles = new List<DataDrivenCellTileItem>();
                foreach (int x in keys) {
                    tiles.Add(dictTiles[x]);
                }
                return tiles;
            }
        }

        /// <summary>
        /// Index of the tab page that holds the parent TileControl. The row must sit in a
        /// TileControl placed directly on an XtraTabPage.
        /// </summary>
        public int TabPageIndex => ((this.Parent as TileControl).Parent as XtraTabPage).TabControl.TabPages.IndexOf((this.Parent as TileControl).Parent as XtraTabPage);

        /// <summary>
        /// Applies the percentages to the cells in X order and packs them from the left. For
        /// example, [75, 25] on a 400 pixel panel gives 300 at X 0 and 100 at X 300. The array
        /// needs at least one entry per cell.
        /// </summary>
        internal void ResizeCells(int[] widths) {
            int ix = 0;
            int x = 0;
            DataDrivenCellTileItem[] cells = ControlPanel.Controls.OfType<DataDrivenCellTileItem>().OrderBy(c => c.Location.X).ToArray()
                .ToArray();
            foreach (DataDrivenCellTileItem child in cells) {
                child.Location = new Point(x, child.Location.Y);
                child.WidthPercentage = widths[ix];
                x += child.Width = (this.ControlPanel.Width * widths[ix++] / 100);
            }
            // Without a ParentControl a new designer form is created and assigned before the dirty
            // flag is set.
            if (this.ParentControl == null) {
                this.ParentControl = new DataDrivenDesignerForm();
            }
            this.ParentControl.SetDirty(true, true);
        }

        /// <summary>
        /// Marks the attribute of each cell as Overlayed, in X order.
        /// </summary>
        internal void SetAsOverlayed()
        {
            DataDrivenCellTileItem[] cells = ControlPanel.Controls.OfType<DataDrivenCellTileItem>().OrderBy(c => c.Location.X).ToArray()
                .ToArray();
            foreach (DataDrivenCellTileItem child in cells)
            {
                child.Attribute.Overlayed = true;
            }
        }

        /// <summary>
        /// Returns preset width percentage choices for the current cell count, each entry holding
        /// one percentage per cell. Counts other than 1 to 4 return null.
        /// </summary>
        internal int[][] GetAvailableWidths() {
            int[][] widths = null;
            switch (this.Cells.Count) {
                case 1: {
                        widths = new int[][] {
                                    new int[] { 100 },
                                    new int[] { 80 },
                                    new int[] { 75 },
                                    new int[] { 66 },
                                    new int[] { 50 },
                                    new int[] { 33 },
                                    new int[] { 25 },
                                    new int[] { 20 }
                                };
                        break;
                    }
                case 2: {
                        widths = new int[][] {
                                    new int[] { 75, 25 },
                                    new int[] { 66, 34 },
                                    new int[] { 50, 50 },
                                    new int[] { 50, 33 },
                                    new int[] { 50, 25 },
                                    new int[] { 33, 67 },
                                    new int[] { 33, 34 },
                                    new int[] { 25, 75 },
                                    new int[] { 25, 50 },
                                    new int[] { 25, 25 }
                                };
                        break;
                    }
                case 3: {
                        widths = new int[][] {
                                    new int[] { 50, 25, 25 },
                                    new int[] { 33, 33, 34 },
                                    new int[] { 25, 50, 25 },
                                    new int[] { 25, 25, 50 },
                                    new int[] { 25, 25, 25 }
                                };
                        break;
                    }
                case 4: {
                        widths = new int[][] {
                                    new int[] { 25, 25, 25, 25 }
                                };
                        break;
                    }
            }
            return widths;
        }
    }
}
