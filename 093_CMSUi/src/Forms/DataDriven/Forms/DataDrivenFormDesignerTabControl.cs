/*
 * Hosts a form designer in which each tab page is an attribute group that holds a TileControl of
 * DataDrivenRowTileItem rows. SetModel builds the pages from the model's groups, puts attributes
 * into shared or single rows and works out one label width per page. The mouse handlers reorder
 * tabs by dragging them; when a list of attribute models is dragged in, they also add a temporary
 * tab, which stays only if Form.PasteTab accepts the drop. A right-click shows a menu built from
 * the nested command classes, which add, rename, copy or remove tabs through the owning designer.
 * The drag handlers and the commands call Form directly, so it must be set first; tab changes set
 * TabsMoved and mark the form dirty.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;      // DomainManager
using CMS.Business.Util;
using CMS.Ui.MenuCommands;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public class DataDrivenFormDesignerTabControl : XtraTabControl
    {
        /// <summary>
        /// Owning designer. SetModel gives it to each row tile as ParentControl, and the drag
        /// handlers and menu commands call into it.
        /// </summary>
        private DataDrivenDesignerForm form = null;
        /// <summary>
        /// Client point of the last mouse press on a tab header. Point.Empty means there is no drag
        /// candidate, so MouseMove will not start a drag.
        /// </summary>
        private Point dragp = Point.Empty;
        /// <summary>
        /// Page being dragged. During an attribute-list drag it is the temporary copy page, and
        /// null means there is nothing to reorder.
        /// </summary>
        private XtraTabPage dragpage = null;
        /// <summary>
        /// Temporary tab added while an attribute list is dragged over the headers. It is removed
        /// if the drag leaves or moves off the headers, and kept and selected if the paste
        /// succeeds.
        /// </summary>
        public XtraTabPage copyingPage = null;


        /// <summary>
        /// Set to true by reordering, pasting or adding a tab. It is never reset here.
        /// </summary>
        public bool TabsMoved = false;

        public DataDrivenDesignerForm Form
        {
            get { return form; }
            set { form = value; }
        }

        // events

        internal CancelEventHandler   OnBeforeTileAdded     = null;
        /// <summary>
        /// SetModel subscribes the value these fields hold at that moment to each tile and row, so
        /// they must be assigned before SetModel runs. Reassigning a field later does not change
        /// tiles that already exist.
        /// </summary>
        internal EventHandler         OnTileRemoved         = null;
        internal EventHandler         OnTileAttributeRemoved= null;
        internal EventHandler         OnTileMoved           = null;

        /// <summary>
        /// Hooked to each page created by SetModel so that drops can land on the page content
        /// rather than on the tab headers.
        /// </summary>
        internal DragEventHandler     OnPageDragDrop        = null;
        internal DragEventHandler     OnPageDragEnter       = null;
        internal DragEventHandler     OnPageDragOver        = null;

        /// <summary>
        /// Turns on AllowDrop so the control can act as its own drop target, and wires the press,
        /// move, drag and right-click handlers.
        /// </summary>
        public DataDrivenFormDesignerTabControl()
            : base()
        {
            // setup the drag/drop behavior for the tabs:

            AllowDrop = true;
            MouseDown += new MouseEventHandler(OnTabControlMouseDown);
            MouseMove += new MouseEventHandler(OnTabControlMouseMove);

            DragOver += new DragEventHandler(OnTabControlMouseDragOver);
            DragLeave += new EventHandler(this.OnTabControlMouseDragLeave);
            DragDrop += new DragEventHandler(this.OnTabControlMouseDragDrop);
            MouseUp += OnTabControlMouseUp;
        }

        /// <summary>
        /// The menu is rebuilt on every right-click so that each command works out Enabled from the
        /// page selected at that moment. Nothing happens if no page is selected.
        /// </summary>
        private void OnTabControlMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || SelectedTabPage == null)
                return;

            try
            {
                // a menu to allow adding new attribute groups.

                PopupMenu pm = new PopupMenu();
                pm.MenuCommands.Add(new AddAttributeGroupMenuCommand(this));
                pm.MenuCommands.Add(new RenameAttributeGroupMenuCommand(this));
                pm.MenuCommands.Add(new CopyGroupMenuCommand(this));
                pm.MenuCommands.Add(new RemoveAttributeGroupMenuCommand(this));
                

                // The event coordinates are relative to the control, while the popup needs a
                // screen position.
                pm.TrackPopup(this, this.PointToScreen(new Point(e.X, e.Y)));

            }
            catch (Exception ex)
            {
                // Errors from building or showing the menu are logged and not passed on.
                CMSLogger.Logger.Error(ex);
            }
        }

        // Tab Dragdrop stuff:

        private void OnTabControlMouseDown(object sender, MouseEventArgs e)
        {
            // When dropping is turned off, no drag candidate is recorded, so MouseMove cannot
            // start a drag.
            if (!AllowDrop)
                return;

            XtraTabControl thisControl = sender as XtraTabControl;
            dragp = new Point(e.X, e.Y);

            // Hit-test at the press point. A press outside every tab header clears both dragp and
            // dragpage.
            XtraTabHitInfo item = thisControl.CalcHitInfo(dragp);
            dragpage = item.Page;
            if (item.Page == null)
                dragp = Point.Empty;
        }

        private void OnTabControlMouseMove(object sender, MouseEventArgs e)
        {
            if (!AllowDrop)
                return;

            if (e.Button == MouseButtons.Left)
            {
                // start drag/drop if necessary:

                if (dragp != Point.Empty && ((Math.Abs(e.X - dragp.X) > SystemInformation.DragSize.Width) || (Math.Abs(e.Y - dragp.Y) > SystemInformation.DragSize.Height)))
                {
                    // The data object is the control itself, so DragOver finds none of the tile
                    // types in it and treats the drag as a tab reorder.
                    DoDragDrop(sender, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Acts only on dropped attribute lists. A tab reorder is already applied during DragOver,
        /// so its drop needs no work here. This relies on DragOver having created copyingPage for
        /// this drag.
        /// </summary>
        private void OnTabControlMouseDragDrop(object sender, DragEventArgs e)
        {
            IList<IDataDrivenAttributeModel> data = e.Data.GetData(typeof(List<IDataDrivenAttributeModel>)) as List<IDataDrivenAttributeModel>;
            if (data != null)
            {
                // The temporary page's caption is passed as the new tab's name. On success the
                // page stays and is selected.
                if (Form.PasteTab(copyingPage.Text))
                {
                    SelectedTabPage = copyingPage;
                    TabsMoved = true;
                }

                copyingPage = dragpage = null;
            }
        }

        /// <summary>
        /// Removes the temporary copy page when the drag leaves the control without a drop. The
        /// equality check confirms the control is in copy-drag state.
        /// </summary>
        private void OnTabControlMouseDragLeave(object sender, EventArgs e)
        {
            if (dragpage == copyingPage && copyingPage != null)
            {
                TabPages.Remove(copyingPage);
                copyingPage = dragpage = null;
            }
        }

        /// <summary>
        /// Runs repeatedly while dragging. It creates the temporary tab, moves the dragged tab so
        /// it follows the pointer, and switches tabs while tiles are dragged over them.
        /// </summary>
        private void OnTabControlMouseDragOver(object sender, DragEventArgs e)
        {
            if (!AllowDrop)
                return;

            XtraTabControl thisControl = sender as XtraTabControl;
            if (thisControl == null)
                return;

            // Drag coordinates arrive in screen space, so they are converted to client space
            // before the hit-test.
            XtraTabHitInfo item = thisControl.CalcHitInfo(thisControl.PointToClient(new Point(e.X, e.Y)));
            if (item.Page != null)
            {
                var data = e.Data.GetData(typeof(List<IDataDrivenAttributeModel>)) as List<IDataDrivenAttributeModel>;
                if (data != null)
                {
                    // The temporary page is created only once per drag. If a tab with the same
                    // caption already exists, dragpage is set to null so the reorder step below
                    // does nothing.
                    if (copyingPage == null)
                    {
                        if (!thisControl.TabPages.Any(tp => tp.Text == Form.SelectedCopyTabname))
                        {
                            copyingPage = dragpage = thisControl.TabPages.Add(Form.SelectedCopyTabname);
                        }
                        else
                            dragpage = null;
                    }
                }

                var data1 = e.Data.GetData(typeof(DataDrivenCellTileItem)) as DataDrivenCellTileItem;
                var data2 = e.Data.GetData(typeof(DataDrivenAttributeModel)) as IDataDrivenAttributeModel;
                var data3 = e.Data.GetData(typeof(DataDrivenRowTileItem)) as DataDrivenRowTileItem;
                // The drag carries none of the tile or attribute types, so it is either a tab
                // reorder or an attribute-list copy. In both cases dragpage is moved to the
                // position under the pointer, which lets the temporary tab follow the mouse.
                if (data1 == null && data2 == null && data3 == null)
                {
                    // it's another page (representing an attribute group) being dropped:
                    
                    if (dragpage != null && item.Page != dragpage)
                    {
                        int srcIndex = thisControl.TabPages.IndexOf(dragpage);
                        int dstIndex = thisControl.TabPages.IndexOf(item.Page);

                        // Moving left uses the target's index, which puts the page before the
                        // target. Moving right uses the next index so the page lands after it. For
                        // example, dragging index 3 over index 1 calls Move(1, ...), and dragging
                        // index 0 over index 2 calls Move(3, ...).
                        if (dstIndex < srcIndex)
                        {
                            thisControl.TabPages.Move(dstIndex, dragpage);
                            // OnTabsMoving ignores both the index array and the caption. It only
                            // flags the change.
                            OnTabsMoving(new int[] { dragpage.TabIndex, thisControl.TabPages.IndexOf(item.Page) }, dragpage.Text);
                        }
                        else
                        {
                            thisControl.TabPages.Move(dstIndex + 1, dragpage);
                            OnTabsMoving(new int[] { dragpage.TabIndex, thisControl.TabPages.IndexOf(item.Page) + 1 }, dragpage.Text);
                        }
                    }
                }
                else
                {
                    // A tile or attribute is being dragged, so hovering over a tab selects it and
                    // exposes that page's content for the drop.
                    SelectedTabPage = item.Page;
                }

                e.Effect = DragDropEffects.Move;
            }
            else
            {
                // The pointer is off every header, so the temporary copy page is discarded and the
                // drop is refused.
                if (dragpage == copyingPage && copyingPage != null)
                {
                    thisControl.TabPages.Remove(copyingPage);
                    copyingPage = dragpage = null;
                }

                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Records a tab reorder and marks the designer dirty so the new order is treated as a
        /// change.
        /// </summary>
        private void OnTabsMoving(int[] tabs, string text)
        {
            TabsMoved = true;

            Form.SetDirty(true, true);
        }


        // set data-driven model on tab control, breaking into tiles as well:

        internal void SetModel(IDataDrivenModel ddModel, out List<IDataDrivenAttributeModel> shownAttributes)
        {
            // Collects every attribute placed on a row, in order of placement. ID, FKID and PKID
            // attributes are left out.
            shownAttributes = new List<IDataDrivenAttributeModel>();

            foreach (DataDrivenAttributeGroup p in ddModel.Groups)
            {
                // The header shows DisplayName, while Tag keeps the group Name, which
                // RemoveAttributeGroupMenuCommand matches against the model.
                XtraTabPage page = TabPages.Add(p.DisplayName);
                page.Tag = p.Name;

                page.AllowDrop = true;
                page.DragDrop += OnPageDragDrop;
                page.DragEnter += OnPageDragEnter;
                page.DragOver += OnPageDragOver;

                // Keys are row-group names compared without regard to case. Each key becomes one
                // row tile.
                Dictionary<string, List<IDataDrivenAttributeModel>> attachments = new Dictionary<string, List<IDataDrivenAttributeModel>>(StringComparer.OrdinalIgnoreCase);

                // One label width shared by every row on this page. It starts at 40 and grows to
                // the widest label.
                int maxWidth = 40;
                foreach (IDataDrivenAttributeModel pda in p.DDAttributes)
                {
                    if (string.Compare(pda.Name, KnownDataDrivenAttributeRoles.ID, true) == 0 || string.Compare(pda.Name, KnownDataDrivenAttributeRoles.FKID, true) == 0 || string.Compare(pda.Name, KnownDataDrivenAttributeRoles.PKID, true) == 0)
                        continue;

                    // AttributeGroup may carry a width after a colon. For example, "Addr.Main:50"
                    // gives the row "Addr.Main" and WidthPercentage 50. A width that is not
                    // numeric, or no colon at all, leaves WidthPercentage unchanged.
                    string[] parts = pda.AttributeGroup.Split(':');
                    string groupName = parts[0];
                    if (parts.Length > 1)
                    {
                        int width;
                        if (int.TryParse(parts[1], out width))
                        {
                            pda.WidthPercentage = width;
                        }
                    }

                    // Only names that contain a dot share a row. Any other name gets a new Guid
                    // key, so two attributes named "Contact" each get their own row, while two
                    // named "Contact.Phone" share one.
                    if (groupName.IndexOf(".") == -1)
                    {
                        groupName = Guid.NewGuid().ToString();
                    }

                    if (!attachments.ContainsKey(groupName))
                    {
                        attachments[groupName] = new List<IDataDrivenAttributeModel>();
                    }

                    attachments[groupName].Add(pda);

                    // A throwaway label measures the text. Its minimum width is the current
                    // maxWidth and its maximum is 200, so maxWidth can only grow, up to 200. The
                    // label is disposed after measuring.
                    using (Label lbl = new Label())
                    {
                        lbl.AutoSize = true;
                        lbl.Text = EntityUtil.GetNameOrTitle(pda);
                        lbl.MaximumSize = new Size(200, 1000);
                        lbl.MinimumSize = new Size(maxWidth, 17);

                        if (lbl.Width > maxWidth)
                        {
                            maxWidth = lbl.Width;
                        }
                    }
                }

                // Fills the page. The tile is added before the spacer, so it stays at Controls[0],
                // where the menu commands look for it.
                TileControl tile = new TileControl();
                tile.TileType = typeof(DataDrivenRowTileItem);
                tile.Dock = DockStyle.Fill;
                tile.PreTileAdded += OnBeforeTileAdded;
                tile.TileRemoved += OnTileRemoved;
                tile.TileMoved += OnTileMoved;
                page.Controls.Add(tile);

                // An 8-pixel strip docked to the top that spaces the rows away from the tab
                // headers.
                Panel dummy = new Panel();
                dummy.Size = new Size(Width, 8);
                dummy.Dock = DockStyle.Top;
                page.Controls.Add(dummy);

                foreach (var groupName in attachments.Keys)
                {
                    var rt = new DataDrivenRowTileItem(ddModel);
                    // Every row on the page uses the same label width so that labels line up
                    // across rows.
                    rt.LabelWidth = maxWidth;
                    rt.AttributeRemoved += OnTileAttributeRemoved;
                    rt.ParentControl = this.form;
                    tile.Add(rt);
                    rt.SetInAttributeListToControl(attachments[groupName]);

                    foreach (var entry in attachments[groupName])
                    {
                        shownAttributes.Add(entry);

                        // In case models, a row holding any mandatory attribute cannot be removed.
                        if (ddModel is IDataDrivenCaseModel && EntityUtil.IsAttribute(EntityUtil.MANDATORY_ATTRIBUTES, entry, false))
                        {
                            rt.EnableRemove = false;
                        }
                    }
                }
            }
        }

        // contextmenu items:

        public class AddAttributeGroupMenuCommand : CMSMenuCommand
        {
            private DataDrivenFormDesignerTabControl control = null;

            public AddAttributeGroupMenuCommand(DataDrivenFormDesignerTabControl control)
            {
                this.control = control;

                this.Text = "New Tab";
            }

            /// <summary>
            /// Asks for a name and rejects it if it matches an existing model group name, ignoring
            /// case. Only the tab and its tile are created here.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                var nForm = new NewAttributeGroupForm();
                nForm.StartPosition = FormStartPosition.CenterParent;

                if (nForm.ShowDialog() == DialogResult.OK)
                {
                    foreach (IDataDrivenAttributeGroup g in control.Form.Model.Groups)
                    {
                        if (String.Compare(g.Name, nForm.AttributeGroupName, true) == 0) {
                            MessageBox.Show(
                                            String.Format("'{0}' already exists.", nForm.AttributeGroupName),
                                            DomainManager.Instance.Domain,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information
                                            );
                            return;
                        }
                    }


                    // The caption is set but no Tag is assigned, unlike the pages built by
                    // SetModel.
                    XtraTabPage page = control.TabPages.Add(nForm.AttributeGroupName);

                    TileControl tile = new TileControl();
                    tile.TileType = typeof(DataDrivenRowTileItem);
                    tile.Dock = DockStyle.Fill;
                    // Tile events go to the designer's handlers directly rather than to this
                    // control's delegate fields.
                    tile.PreTileAdded += control.Form.OnBeforeTileAdded;
                    tile.TileRemoved += control.Form.OnTileRemoved;
                    page.Controls.Add(tile);

                    // Marks the designer dirty and flags a tab change, then selects the new page
                    // and lets the designer hook its drag events.
                    control.Form.SetDirty(true, true);

                    control.TabsMoved = true;
                    control.SelectedTabPageIndex = control.TabPages.IndexOf(page);
                    control.Form.AssignPageDragEventHandler(page);
                }
            }
        }

        public class RenameAttributeGroupMenuCommand : CMSMenuCommand
        {
            private DataDrivenFormDesignerTabControl control = null;

            public RenameAttributeGroupMenuCommand(DataDrivenFormDesignerTabControl control)
            {
                this.control = control;

                this.Text = "Rename Tab";
            }

            /// <summary>
            /// Renaming is handed to the designer for the selected page.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                TileControl tile = control.SelectedTabPage.Controls[0] as TileControl;
                control.form.RenameTab(control.SelectedTabPage);
            }
        }

        public class RemoveAttributeGroupMenuCommand : CMSMenuCommand
        {
            private DataDrivenFormDesignerTabControl control = null;

            public RemoveAttributeGroupMenuCommand(DataDrivenFormDesignerTabControl control)
            {
                this.control = control;

                this.Text = "Remove";
                // Enabled only when the selected page's first control is an empty TileControl and
                // at least one other tab would remain.
                Enabled = control.SelectedTabPage.Controls.Count != 0 &&
                          control.SelectedTabPage.Controls[0] is TileControl &&
                         (control.SelectedTabPage.Controls[0] as TileControl).Items.Count == 0 &&
                          control.TabPages.Count > 1;
            }

            protected override void OnClick(EventArgs e)
            {
                TileControl tile = control.SelectedTabPage.Controls[0] as TileControl;

                // Checks again that the page is empty before acting. Model groups whose Name
                // equals the page's Tag, compared case-sensitively, are removed, then the page
                // itself.
                if (tile.Items.Count == 0)
                {
                    control.Form.Model.Groups.RemoveAll(g => g.Name == control.SelectedTabPage.Tag as string);
                    control.TabPages.Remove(control.SelectedTabPage);
                }
            }
        }

        public class RevertOverlayMenuCommand : CMSMenuCommand
        {
            private DataDrivenFormDesignerTabControl control = null;

            public RevertOverlayMenuCommand(DataDrivenFormDesignerTabControl control)
            {
                this.control = control;

                this.Text = "Revert all Changes";
            }
            /// <summary>
            /// Reverts only after the user confirms. Answering No leaves the model unchanged.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                if (MessageBox.Show("Are you sure you'd like to discard all current changes?", DomainManager.Instance.Domain,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                control.Form.RevertModel(control.Form.Model);
            }
        }

        public class CopyGroupMenuCommand : CMSMenuCommand
        {
            private DataDrivenFormDesignerTabControl control = null;

            public CopyGroupMenuCommand(DataDrivenFormDesignerTabControl control)
            {
                this.control = control;

                this.Text = "Send to Copy Fields";
                // Enabled only when the selected page's tile holds at least one row.
                Enabled = control.SelectedTabPage.Controls[0] is TileControl &&
                         (control.SelectedTabPage.Controls[0] as TileControl).Items.Count > 0;
            }

            protected override void OnClick(EventArgs e)
            {
                // The designer copies the selected page's contents into its copy list.
                control.form.CopyTabToList(control.SelectedTabPage);
            }
        }
    }
}
