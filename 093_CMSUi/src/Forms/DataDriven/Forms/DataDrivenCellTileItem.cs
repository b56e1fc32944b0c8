/*
 * Implements one cell of a form-designer layout grid: it shows a single data-driven attribute
 * through a renderer control created by reflection, plus a row of status icons. The attribute is
 * set through SetAttributeAndBuildControl, which keeps the owning row tile's attribute list in
 * step, builds the renderer and works out the icon flags that OnPaint draws. Mouse handlers are
 * hooked onto the renderer and all its children, so right-click opens the designer menu,
 * double-click opens the properties dialog and dragging starts a move. Drag-over works out a drop
 * side (left, right, above, below), paints a highlight strip there and hands the drop to the row
 * tile. The file also holds three designer menu commands that revert, show the history of, or
 * delete a whole model through the parent designer form.
 */
using System;
using DropLocation = CMS.Ui.Forms.DataDriven.Forms.Location;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;
using CMS.Ui.Forms.Properties;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Render;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Ui.MenuCommands;
using CMS.Ui;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using DevExpress.XtraEditors;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class DataDrivenCellTileItem : UserControl
    {
        #region Members
        /// <summary>
        /// Passed to the renderer as its label width when the control is built; changing it later
        /// does not relayout an existing renderer.
        /// </summary>
        private int labelWidth = 40;

        private Panel rendererPanel = null;
        private IDataDrivenAttributeModel attribute = null;
        private IDataDrivenModel model = null;
        /// <summary>
        /// Hidden and new attribute lists are read from the row tile on each access, so RowTile
        /// must be set before ShowProperties uses them.
        /// </summary>
        private List<IDataDrivenAttributeModel> hiddenAttributes => RowTile.HiddenAttributes;
        private List<IDataDrivenAttributeModel> newAttributes => RowTile.NewAttributes;
        private DataDrivenRowTileItem tile = null;
        private bool resizing = false;
        /// <summary>
        /// Created by reflection in SetAttributeAndBuildControl and left null when the build fails,
        /// which OnSizeChanged uses as its signal to do nothing.
        /// </summary>
        private IRenderer renderer = null;
        private Color neutralColor;
        private Point mouseDownPos;
        private bool moved = false;
        private bool gradChanging = false;
        /// <summary>
        /// Colour of the drop-position strip painted in OnPaintBackground.
        /// </summary>
        private Color gradColor = Color.SteelBlue;
        private Location mouseOverLoc = DropLocation.None;
        /// <summary>
        /// Stays -1 until an attribute with a UI control has been built.
        /// </summary>
        private int widthPercentage = -1;

        public bool EnableAdd = false;
        /// <summary>
        /// Gates the Hide command in the popup menu, together with the attribute not being
        /// protected.
        /// </summary>
        public bool EnableRemove = false;
        /// <summary>
        /// When false, double-click and the View Properties command open no dialog.
        /// </summary>
        public bool EnableProperties = true;
        /// <summary>
        /// Icon keys drawn by OnPaint in array order; rebuilt on each successful
        /// SetAttributeAndBuildControl.
        /// </summary>
        public string[] FlagSet = new string[] { };

        #endregion


        #region Construction

        /// <summary>
        /// Sets up a transparent, double-buffered control that paints itself, so the drop-strip and
        /// icon painting do not flicker during drag-over refreshes.
        /// </summary>
        public DataDrivenCellTileItem()
        {
            InitializeComponent();

            this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.AutoSize = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.Opaque, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            neutralColor = this.BackColor = Color.Transparent;
        }

        public void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataDrivenCellTileItem));
            this.rendererPanel = new Panel();
            this.SuspendLayout();
            // 
            // rendererPanel
            // 
            this.rendererPanel.Dock = DockStyle.Fill;
            this.rendererPanel.Location = new Point(0, 0);
            this.rendererPanel.Name = "rendererPanel";
            this.rendererPanel.Size = new Size(100, 23);
            this.rendererPanel.TabIndex = 3;
            // 
            // DataDrivenCellTileItem
            // 
            this.Controls.Add(this.rendererPanel);
            this.Name = "DataDrivenCellTileItem";
            this.Size = new Size(100, 23);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hides the cell and stops it accepting drops before the renderer panel is disposed along
        /// with its renderer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.AllowDrop = false;
                this.Visible = false;
                rendererPanel.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Properties

        private bool AttributeIsProtected => FormsDesignerHelper.IsAttributeProtected(this.model, this.attribute);

        public Location MouseOverLoc
        {
            get { return mouseOverLoc; }
            // Refreshes only when the location really changes, since OnDragOver sets it on every
            // drag-over event.
            set
            {
                if (mouseOverLoc != value)
                    {
                    mouseOverLoc = value;
                    Refresh();
                    }
            }
        }

        public int LabelWidth
        {
            get { return labelWidth; }
            set { labelWidth = value; }
        }

        public int TabPageIndex { get { return RowTile.TabPageIndex; } }

        public DataDrivenRowTileItem RowTile
        {
            get { return tile; }
            set { tile = value; }
        }

        public IDataDrivenModel Model
        {
            get { return model; }
            set { model = value; }
        }

        public bool Moved
        {
            get { return moved; }
            set { moved = value; }
        }

        /// <summary>
        /// A user-defined attribute named "__BLANK__" (matched ignoring case) is a placeholder:
        /// SetAttributeAndBuildControl clears the panel and builds no renderer for it.
        /// </summary>
        public bool IsBlank
        { get { return attribute != null && attribute.UserDefined && string.Compare(attribute.Name, "__BLANK__", true) == 0; } }

        public int WidthPercentage
        {
            get
            { return widthPercentage; }
            // Also writes the value through to the attribute so the chosen width is kept on the
            // model, not just on this control.
            set
            {
                widthPercentage = value;
                if (attribute != null)
                {
                    attribute.WidthPercentage = value;
                }
            }
        }

        /// <summary>
        /// Stores the attribute, swaps it into the row tile's list, then builds and sizes the
        /// renderer and computes FlagSet. Any exception while building is logged and swallowed,
        /// leaving the cell without a renderer.
        /// </summary>
        internal void SetAttributeAndBuildControl(IDataDrivenAttributeModel attribute)
        {
            // Replaces the previous attribute in the row's list by matching Identifier, so an
            // edited copy from the properties dialog takes the old one's place; RowTile must be
            // set whenever an attribute is already present.
            if (this.attribute != null && RowTile.Attributes.Any(a => a.Identifier == this.attribute.Identifier))
            {
                for (int i = 0; i < RowTile.Attributes.Count; i++)
                {
                    if (RowTile.Attributes[i].Identifier == this.attribute.Identifier)
                    {
                        RowTile.Attributes[i] = attribute;
                        break;
                    }
                }
            }
            this.attribute = attribute;

            // Without a UI control class name the attribute is stored but nothing is built.
            if (this.attribute == null || this.attribute.UiControl == null || this.attribute.UiControl.ClassName == string.Empty)
            {
                return;
            }

            // Read into the field, not through the setter, so building never writes a width back;
            // a null width becomes 100.
            widthPercentage = this.attribute.WidthPercentage ?? 100;

            this.rendererPanel.Controls.Clear();

            if (IsBlank) return;

            // Now build the render object
            try
            {
                this.resizing = false;

                // The type lookup cache is a shared static dictionary keyed by class name; a
                // failed lookup stores null, so a missing type is resolved only once and then
                // logged on each build.
                if (!DataDrivenAttributePanel.typeCache.ContainsKey(this.attribute.UiControl.ClassName))
                {
                    DataDrivenAttributePanel.typeCache[attribute.UiControl.ClassName] = Type.GetType(this.attribute.UiControl.ClassName);
                }
                Type typeToCreate = DataDrivenAttributePanel.typeCache[this.attribute.UiControl.ClassName];

                if (typeToCreate == null)
                {
                    CMSLogger.Logger.ErrorFormat("Cannot find datadriven renderer - {0}. Failed to create datadriven attribute - {1}", this.attribute.UiControl, this.attribute.Name);
                    return;
                }

                renderer = Activator.CreateInstance(typeToCreate) as IRenderer;

                if (renderer == null)
                {
                    CMSLogger.Logger.ErrorFormat("Failed to create datadriven attribute '{0}' as create failed for renderer type - {1}", this.attribute.Name, typeToCreate);
                    return;
                }

                Hashtable attributes = this.attribute.UiControl.Attributes;
                if (attributes == null)
                {
                    attributes = new Hashtable();
                }

                // Records whether the label colour was added here, so it can be taken out of the
                // shared attribute table after initialisation.
                bool changedColor = false;
                // Only fires for an attribute that is not user-defined and is overlayed with no
                // label colour of its own; it then gets DarkBlue for this initialisation only.
                if ((this.attribute.UserDefined || this.attribute.Overlayed) && (!attributes.ContainsKey(ADefaultRenderer.LABEL_FORECOLOR) || string.IsNullOrWhiteSpace(attributes[ADefaultRenderer.LABEL_FORECOLOR].ToString())) && Attribute.UserDefined == false)
                {
                    attributes[ADefaultRenderer.LABEL_FORECOLOR] = this.attribute.Overlayed ? "DarkBlue" : "DarkGreen";
                    changedColor = true;
                }

                // The renderer is always initialised read-only, since the designer only displays
                // fields; the original setting is parsed first so it can be restored.
                bool originalReadOnly = false;
                if (attributes[ADefaultRenderer.READONLY] != null)
                    bool.TryParse(attributes[ADefaultRenderer.READONLY].ToString(), out originalReadOnly);
                attributes[ADefaultRenderer.READONLY] = bool.TrueString;
                attributes[ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = this.attribute;
                bool successfulInit = renderer.Initialise(attributes);
                // Undoes the temporary keys so the attribute's own UI control table is left as it
                // was found; READONLY is removed unless it originally parsed as true.
                if (!originalReadOnly) attributes.Remove(ADefaultRenderer.READONLY);
                attributes.Remove(ADefaultRenderer.INFO_ATTRIBUTE_MODEL);
                if (changedColor)
                {
                    attributes.Remove(ADefaultRenderer.LABEL_FORECOLOR);
                }
                if (!successfulInit)
                {
                    CMSLogger.Logger.WarnFormat("Failed to initialise renderer for attribute '{0}'.", this.attribute.Name);
                    return;
                }
                // These values are set after Initialise, so they override anything the attribute
                // table set for label width, label, maximum value and mandatory.
                renderer.LabelWidth = labelWidth;
                renderer.Label = this.attribute.Name;
                renderer.MaxValue = this.attribute.SqlSize;
                renderer.Mandatory = this.attribute.Mandatory;

                rendererPanel.Controls.Add(renderer as Control);
                (renderer as ADefaultRenderer).SetLocations(this.Width - PADDING);

                // Grows the row to fit: e.g. renderer height 40 and tile height 30 gives 40 > 36,
                // so the tile becomes 46 high and this cell follows; a row with a single cell is
                // always resized to its renderer.
                if (tile != null && (tile.Attributes.Count == 1 || (renderer as Control).Height > tile.Height + 6) )
                {
                    tile.Size = new Size(tile.Width, (renderer as Control).Height + 6);
                    this.Size = new Size(this.Width, tile.Height);
                }

                // Must run after the renderer is added so every child gets the designer's mouse
                // handling.
                AssignEmptyContextMenu(renderer as Control);

                var flags = new List<string>();

                if (this.AttributeIsProtected)
                    flags.Add("system");

                if (!string.IsNullOrEmpty(this.attribute.Attributes.GetString("migrationkey", string.Empty)))
                    flags.Add("migrationkey");

                // A visibility setting that is non-empty and not "true" (ignoring case) adds an
                // icon: "false" shows the hidden-eye icon, any other value, such as an expression,
                // shows the eye.
                if (this.attribute.UiControl.Attributes.ContainsKey("visibility") && !string.IsNullOrEmpty(this.attribute.UiControl.Attributes["visibility"] as string)
                    && string.Compare(this.attribute.UiControl.Attributes["visibility"] as string, bool.TrueString, true) != 0)
                {
                    if (string.Compare(this.attribute.UiControl.Attributes["visibility"] as string, bool.FalseString, true) == 0)
                        flags.Add("notvisible");
                    else
                        flags.Add("visibility");
                }

                if (this.attribute.AttributeFormatter != null)
                    flags.Add("calculated");

                if (this.attribute.Mandatory)
                    flags.Add("mandatory");

                // The mobile icon is shown only when mobile.api.level is set to something other
                // than "0".
                if (!string.IsNullOrEmpty(this.attribute.Attributes.GetString("mobile.api.level", string.Empty)) && string.Compare(this.attribute.Attributes.GetString("mobile.api.level", string.Empty), "0") != 0)
                    flags.Add("mobile.api.level");

                FlagSet = flags.ToArray();
                resizing = true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to create datadriven attribute - " + this.attribute.Name, ex);
            }
        }

        public IDataDrivenAttributeModel Attribute { get => attribute; }

        #endregion


        #region ToString

        public override string ToString()
        {
            return Attribute.Name;
        }

        #endregion

        #region Popup Menu

        private void ShowPopupMenu()
        {
            // Uses the part of the class name before the first comma, that is the type name
            // without the assembly part.
            var attrTypeName = FormsDesignerHelper.GetAttributeTypeName(this.attribute?.UiControl.ClassName.Split(',')[0] ?? string.Empty, this.attribute);

            PopupMenu popupMenu = new PopupMenu();

            popupMenu.MenuCommands.Add(new ViewPropertiesMenuCommand(this));

            if (!AttributeIsProtected)
            {
                popupMenu.MenuCommands.Add(new CopyAttributeMenuCommand(this));
            }
            // The Remove command is offered for unpublished attributes, and for user-defined
            // section and section line attributes even when published.
            if (EnableRemove && !AttributeIsProtected)
            {
                popupMenu.MenuCommands.Add(new HideAttributeMenuCommand(this));
            }
            if (attribute.IsPublished == false || (attribute.UserDefined && (attrTypeName == "Section Line" || attrTypeName == "Section")))
            {
                popupMenu.MenuCommands.Add(new RemoveAttributeMenuCommand(this));
            }

            popupMenu.MenuCommands.Add(new SeparatorMenuCommand());
            popupMenu.MenuCommands.Add(new NewFieldAboveMenuCommand(this));
            popupMenu.MenuCommands.Add(new NewFieldBelowMenuCommand(this));
            popupMenu.MenuCommands.Add(new MoveFieldToTopCommand(this));
            popupMenu.MenuCommands.Add(new MoveFieldBelowCommand(this));

            // The width command appears only when the row reports available widths.
            if (this.RowTile.GetAvailableWidths() != null)
            {
                popupMenu.MenuCommands.Add(new SeparatorMenuCommand());
                popupMenu.MenuCommands.Add(new SetAttributeWidthMenuCommand(this));
            }

            popupMenu.TrackPopup(this, MousePosition);
        }

        #endregion

        #region Drag and drop
        /// <summary>
        /// Handles two payloads: a dragged cell tile, or a raw attribute model. A cell with no row
        /// tile and a name that is not hidden is copied into a new cell; otherwise the existing
        /// cell is moved. The row tile does the placing according to MouseOverLoc, and the designer
        /// is then marked dirty.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            // try and get the tile dragging
            DataDrivenCellTileItem attrItem = e.Data.GetData(typeof(DataDrivenCellTileItem))
                as DataDrivenCellTileItem;
            if (attrItem != null)
            {
                // Dropping a cell on itself only clears the highlight.
                if (attrItem == this)
                {
                    MouseOverLoc = DropLocation.None;
                    return;
                }

                if (this.RowTile.ParentControl != null && !this.RowTile.ParentControl.IsHiddenAttributeName(attrItem.Attribute) && attrItem.RowTile == null)
                {
                    // When the name already exists on the form the user is asked to copy;
                    // cancelling leaves nothing dropped.
                    if (this.RowTile.ParentControl.HasSameAttributeName(attrItem.Attribute))
                    {
                        DataDrivenCellTileItem ddi = this.RowTile.ParentControl.PromptToCopyCell(attrItem.Attribute);
                        if (ddi != null)
                        {
                            ddi.Moved = true;
                            // Copies are marked unpublished, which also makes the Remove command
                            // available for them in the popup menu.
                            ddi.attribute.IsPublished = false;
                            this.RowTile.ProcessCellTileItemDrop(ddi, this, this.MouseOverLoc);
                        }
                    }
                    else
                    {
                        DataDrivenCellTileItem cellItem = this.RowTile.ParentControl.CreateNewCellTileItem(attrItem.Attribute.Clone());
                        cellItem.Moved = true;
                        cellItem.attribute.IsPublished = false;
                        this.RowTile.ProcessCellTileItemDrop(cellItem, this, this.MouseOverLoc);
                    }
                }
                else
                {
                    // An existing cell from a row is moved as it is, keeping its attribute and
                    // published state.
                    attrItem.Moved = true;
                    this.RowTile.ProcessCellTileItemDrop(attrItem, this, this.MouseOverLoc);
                }
            }
            else
            {
                // try and get the modelattribute dragging
                IDataDrivenAttributeModel model = e.Data.GetData(typeof(DataDrivenAttributeModel)) as IDataDrivenAttributeModel;

                if (model == null)
                {
                    return;
                }

                // dont let this tile drag over this tile
                if (model == Attribute)
                {
                    MouseOverLoc = DropLocation.None;
                    return;
                }

                // Attribute models flagged as copy sources follow the same prompt-or-clone path as
                // cells; other models are cloned without their published flag being changed.
                if (this.RowTile.ParentControl != null && this.RowTile.ParentControl.IsCopyAttributeName(model))
                {
                    if (this.RowTile.ParentControl.HasSameAttributeName(model))
                    {
                        DataDrivenCellTileItem ddiCopied = this.RowTile.ParentControl.PromptToCopyCell(model);
                        if (ddiCopied != null)
                        {
                            ddiCopied.Moved = true;
                            ddiCopied.attribute.IsPublished = false;
                            this.RowTile.ProcessCellTileItemDrop(ddiCopied, this, this.MouseOverLoc);
                        }
                    }
                    else
                    {
                        DataDrivenCellTileItem ddi = this.RowTile.ParentControl.CreateNewCellTileItem(model.Clone());
                        ddi.Moved = true;
                        ddi.attribute.IsPublished = false;
                        this.RowTile.ProcessCellTileItemDrop(ddi, this, this.MouseOverLoc);
                    }
                }
                else
                {
                    DataDrivenCellTileItem ddi = this.RowTile.ParentControl.CreateNewCellTileItem(model.Clone());
                    ddi.Moved = true;
                    this.RowTile.ProcessCellTileItemDrop(ddi, this, this.MouseOverLoc);
                }
            }
            // Reached for every handled drop, including a cancelled copy prompt, so the designer
            // is marked dirty in those cases too.
            RowTile.ParentControl.SetDirty(true, true);
            MouseOverLoc = DropLocation.None;
        }

        /// <summary>
        /// Allows a move for any cell or attribute model other than this cell's own.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            DataDrivenCellTileItem attrItem = e.Data.GetData(typeof(DataDrivenCellTileItem))
                as DataDrivenCellTileItem;
            if (attrItem == null)
            {
                IDataDrivenAttributeModel model = e.Data.GetData(typeof(DataDrivenAttributeModel)) as IDataDrivenAttributeModel;
                e.Effect = model != null && this.Attribute != model ? DragDropEffects.Move : DragDropEffects.None;
            }
            else
            {
                e.Effect = this != attrItem ? DragDropEffects.Move : DragDropEffects.None;
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            // which way will we drag it?

            SetHoverLocation();

            // Dropping above or below may be near the edge of the scrolling parent, so it is asked
            // to scroll with the pointer in its own coordinates.
            if (MouseOverLoc == DropLocation.Above || MouseOverLoc == DropLocation.Below)
            {
                RowTile.ParentTileControl.TryScroll(RowTile.ParentTileControl.PointToClient(new Point(e.X, e.Y)));
            }

            DataDrivenCellTileItem attrItem = e.Data.GetData(typeof(DataDrivenCellTileItem))
                as DataDrivenCellTileItem;
            if (attrItem == null)
            {
                IDataDrivenAttributeModel model = e.Data.GetData(typeof(DataDrivenAttributeModel)) as IDataDrivenAttributeModel;
                if (model == Attribute)
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            else
            {
                // A cell cannot be dropped onto itself when it is the only cell in its row, nor to
                // its own left or right in a wider row; above or below itself in a wider row is
                // allowed.
                if (attrItem == this && attrItem.RowTile.Attributes.Count == 1 || (attrItem == this && attrItem.RowTile.Attributes.Count > 1 && (MouseOverLoc == DropLocation.Left || MouseOverLoc == DropLocation.Right)))
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Splits the cell into quarters across and halves down: with Width 200 the outer 50 pixels
        /// on each side give Left or Right, and the middle 100 give Above or Below by the vertical
        /// half. A point exactly on the vertical midline keeps the previous location.
        /// </summary>
        private void SetHoverLocation()
        {
            int width = this.Width / 4;
            int height = this.Height / 2;
            Point posInUC = this.PointToClient(MousePosition);

            if (posInUC.X > 3 * width)
            {
                MouseOverLoc = DropLocation.Right;
            }
            else if (posInUC.X < width)
            {
                MouseOverLoc = DropLocation.Left;
            }
            else if (posInUC.Y < height)
            {
                MouseOverLoc = DropLocation.Above;
            }
            else if (posInUC.Y > height)
            {
                MouseOverLoc = DropLocation.Below;
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            MouseOverLoc = DropLocation.None;
        }

        /// <summary>
        /// Custom paint on backgound.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            Rectangle rec = new Rectangle(0, 0, 0, 0);

            // Each drop location maps to a 5-pixel strip along that edge; None keeps an empty
            // rectangle, which the width check then skips.
            switch (MouseOverLoc)
            {
                case DropLocation.None:
                    break;
                case DropLocation.Left:
                    rec = new Rectangle(new Point(0, 0), new Size(5, this.Height));
                    break;
                case DropLocation.Right:
                    rec = new Rectangle(new Point(this.Width - 5, 0), new Size(5, this.Height));
                    break;
                case DropLocation.Above:
                    rec = new Rectangle(new Point(0, 0), new Size(this.Width, 5));
                    break;
                case DropLocation.Below:
                    rec = new Rectangle(new Point(0, this.Height - 5), new Size(this.Width, 5));
                    break;
            }

            if (rec.Size.Width != 0)
            {
                using (SolidBrush brush = new SolidBrush(gradColor))
                {
                    e.Graphics.FillRectangle(brush, rec);
                }
            }
        }
        #endregion

        #region Click, focus and paint

        /// <summary>
        /// Walks the control tree recursively. Each control with a ContextMenu property gets an
        /// empty menu, and each one except the masked text box gets this cell's mouse handlers,
        /// which are detached again when that control is disposed.
        /// </summary>
        private void AssignEmptyContextMenu(Control control)
        {
            PropertyInfo contextMenuProperty = control.GetType().GetProperty("ContextMenu");
            if (contextMenuProperty != null)
                contextMenuProperty.SetValue(control, new ContextMenu(), null);

            if (!(control is TextBoxMaskBox))
            {
                control.MouseDown += OnMouseDown;
                control.MouseMove += OnMouseMove;
                control.Disposed += (s, e) =>
                {
                    control.MouseDown -= OnMouseDown;
                    control.MouseMove -= OnMouseMove;
                };
            }

            foreach (Control child in control.Controls)
            {
                AssignEmptyContextMenu(child);
            }
        }

        /// <summary>
        /// Starts a drag of this cell once the left button has moved at least the system
        /// double-click distance from the press point, in either direction.
        /// </summary>
        protected void OnMouseMove(Object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && e.Clicks < 2)
                if (Math.Abs(e.X - mouseDownPos.X) >= SystemInformation.DoubleClickSize.Width
                            || Math.Abs(e.Y - mouseDownPos.Y) >= SystemInformation.DoubleClickSize.Height)
                    DoDragDrop(this, DragDropEffects.Move);
        }

        /// <summary>
        /// The press point is kept in the sender's coordinates, which OnMouseMove compares against
        /// for the same control.
        /// </summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            mouseDownPos = e.Location;
            if (e.Button == MouseButtons.Right)
                ShowPopupMenu();
            else if (e.Button == MouseButtons.Left && e.Clicks == 2)
                this.ShowProperties();
        }

        private void OnCustomPaintResize(object sender, EventArgs e)
        {
            Invalidate();
        }

        private static int PADDING = 5;
        /// <summary>
        /// Draws the icons for FlagSet left to right from x = 6, each advancing by its image width;
        /// unknown keys are skipped. A dotted light-gray border is drawn last.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int xLoc = 6;
            foreach (var flag in this.FlagSet)
            {
                switch (flag)
                {
                    case "system":
                        DrawIcon(e, Properties.Resources.Lock, ref xLoc);
                        break;
                    case "visibility":
                        DrawIcon(e, Properties.Resources.Eye, ref xLoc);
                        break;
                    case "notvisible":
                        DrawIcon(e, Properties.Resources.No_eye, ref xLoc);
                        break;
                    case "calculated":
                        DrawIcon(e, Properties.Resources.Calc, ref xLoc);
                        break;
                    case "migrationkey":
                        DrawIcon(e, Properties.Resources.Link, ref xLoc);
                        break;
                    case "mobile.api.level":
                        DrawIcon(e, Properties.Resources.Globe, ref xLoc);
                        break;
                    case "createoreditrole":
                        DrawIcon(e, Properties.Resources.User, ref xLoc);
                        break;
                    case "mandatory":
                        DrawIcon(e, Properties.Resources.Exclaim, ref xLoc);
                        break;
                }
            }

            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, System.Drawing.Color.LightGray, ButtonBorderStyle.Dotted);
        }

        private void DrawIcon(PaintEventArgs e, Image image, ref int xLoc)
        {
            // Icons are drawn greyed out, 6 pixels from the top.
            ControlPaint.DrawImageDisabled(
                e.Graphics,
                image,
                xLoc, 6,
                Color.Transparent);
            xLoc += image.Width;
        }

        #endregion

        #region Public
        /// <summary>
        /// Opens the field editor modally for the current attribute. On OK the edited attribute is
        /// marked overlayed and rebuilt into this cell, which also replaces it in the row's list,
        /// and the designer is marked dirty.
        /// </summary>
        public void ShowProperties()
        {

            if (attribute == null)
            {
                return;
            }

            if (!EnableProperties)
            {
                return;
            }

            FieldEditForm fef = new FieldEditForm();
            fef.Hidden = this.hiddenAttributes;
            fef.NewAttributes = this.newAttributes;
            fef.StartPosition = FormStartPosition.CenterParent;
            fef.SetAttributeAndModel(attribute, model);
            if (fef.ShowDialog() == DialogResult.OK)
            {
                this.Moved = true;
                RowTile.ParentControl.SetDirty(true, true);
                fef.Attribute.Overlayed = true;
                SetAttributeAndBuildControl(fef.Attribute);
            }
        }


        #endregion


        #region Control Resize
        /// <summary>
        /// Reposition the renderer when the control is resized.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The renderer's LocationSet flag is cleared so SetLocations lays it out again at the
            // new width.
            base.OnSizeChanged(e);

            if (renderer == null)
            {
                return;
            }

            resizing = true;

            (renderer as ADefaultRenderer).LocationSet = false;
            (renderer as ADefaultRenderer).SetLocations(this.Width - PADDING);

            resizing = false;
        }

        #endregion

    }

    /// <summary>
    /// Menu command that, after a Yes/No confirmation, asks the parent designer form to revert the
    /// given model.
    /// </summary>
    public class RevertChangesMenuCommand : CMSMenuCommand
    {
        IDataDrivenModel model;
        DevExpress.XtraTreeList.TreeList tree;
        DataDrivenDesignerForm _parent;

        public RevertChangesMenuCommand(DevExpress.XtraTreeList.TreeList tree, IDataDrivenModel model, DataDrivenDesignerForm dataDrivenDesignerForm)
        {
            _parent = dataDrivenDesignerForm;
            this.model = model;
            this.tree = tree;

            this.ImageList = CMSImageList.Instance.Icons;
            this.ImageIndex = CMSImageList.Instance.Delete;
            this.Text = "Revert All Changes";
        }

        /// <summary>
        /// Answering No returns before the base click handling or the revert runs.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (MessageBox.Show("Reverting to an older version may result in custom fields being lost. Are you sure you want to continue?",
                DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            base.OnClick(e);
            _parent.RevertModel(model);
        }
    }

    /// <summary>
    /// Menu command that loads the overlay history for a model by name and shows it in a history
    /// view owned by the designer form.
    /// </summary>
    public class HistoryMenuCommand : CMSMenuCommand
    {
        IDataDrivenModel model;
        DataDrivenDesignerForm _parent;

        public HistoryMenuCommand(IDataDrivenModel model, DataDrivenDesignerForm dataDrivenDesignerForm)
        {
            _parent = dataDrivenDesignerForm;
            this.model = model;

            this.ImageList = CMSImageList.Instance.Icons;
            this.ImageIndex = CMSImageList.Instance.Brief;
            this.Text = "Show History";
        }

        protected override void OnClick(EventArgs e)
        {
            // History is queried by model name, not by ID.
            List<OverlayHistory> modelOverlayHistoryList = DataDrivenModelMgmtSessionSingleton.Instance.GetHistoryForModel(new OverlayHistoryQuery() { ModelName = this.model.ModelName });

            ModelHistoryView modelHistoryView = new ModelHistoryView(modelOverlayHistoryList, _parent);
            modelHistoryView.StartPosition = FormStartPosition.CenterParent;
            // Shown non-modally, so the designer stays usable while the history view is open.
            modelHistoryView.Show();
        }
    }

    /// <summary>
    /// Menu command that deletes a model after a warning confirmation and drops it from the parent
    /// form's model dictionary.
    /// </summary>
    public class DeleteModelMenuCommand : CMSMenuCommand
    {
        IDataDrivenModel model;
        DataDrivenDesignerForm _parent;

        public DeleteModelMenuCommand(Business.DataDriven.Case.IDataDrivenCaseModel model, DataDrivenDesignerForm dataDrivenDesignerForm)
        {
            _parent = dataDrivenDesignerForm;
            this.model = model;

            this.ImageList = CMSImageList.Instance.Icons;
            this.ImageIndex = CMSImageList.Instance.DeleteCase;
            this.Text = "Delete Model";
        }

        protected override void OnClick(EventArgs e)
        {
            var confirmForm = MessageBox.Show("Are you sure you want to continue? This cannot be reversed from within IxmeVex.", "Are you sure", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (confirmForm == DialogResult.Yes)
            {
                // The model is removed locally only when the session reports success; the
                // logged-on user ID is passed along with the model ID.
                if(DataDrivenModelMgmtSessionSingleton.Instance.RemoveModel(this.model.ID, Business.Security.Shared.UserLogonContextHelper.LoggedOnUserId))
                {
                    var result = _parent.DDMdlDict;
                    result.Remove(this.model.ModelName);

                    // The dictionary is assigned back through the property so the form's setter
                    // runs after the entry keyed by model name is removed.
                    _parent.DDMdlDict = result;
                }
            }
        }
    }

}
