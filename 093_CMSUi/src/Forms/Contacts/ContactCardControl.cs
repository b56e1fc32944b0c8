/*
 * Shows contacts as a name-sorted set of cards in a DevExpress grid and keeps that set in step
 * with contact notifications. The View setter builds a new table or card view whose unbound string
 * columns come from the contact model's summary-display attributes. Each cell's value is then
 * looked up on the row's descriptor by the column's field name. Add, AddRange, Update, Delete,
 * Clear and Contains all work on one List<ContactCard> held as the grid's DataSource, which is
 * created on the first add and dropped by Clear. A nested event sink, registered at construction
 * and unregistered in Dispose, checks each notification against CurrentIndex and CurrentType and
 * runs the matching add, update or delete on the control's thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Events;

using CMS.Business.Notification;
using CMS.Business.DataDriven;
using CMS.Business.Util;

using CMS.Ui.DataDriven.Render;
using CMS.Ui.Diary.Contact;
using CMS.Ui.MenuCommands;

using CMS.Ui.Controls.Contact.MenuItems;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.Contacts
{
    /// <summary>
    /// A user control hosting a single grid whose data source is a list of wrapped contact
    /// descriptors kept sorted by name.
    /// </summary>
    public class ContactCardControl : UserControl
    {
        private GridControl grid = null;
        /// <summary>
        /// Category or folder number the shown contacts belong to; -1 until set. The event sink
        /// compares incoming contacts against it to decide whether they belong here.
        /// </summary>
        private int currentIndex = -1;
        /// <summary>
        /// Non-empty when the view shows a contact type rather than a category; the event sink then
        /// treats contacts that have no category but do have a contact type as members.
        /// </summary>
        private string currentType = string.Empty;

        private EventSink eventSink = null;
        /// <summary>
        /// Registration handles returned by the notification service; each one is released in
        /// Dispose.
        /// </summary>
        private List<int> cookies = new List<int>(); 

        /// <summary>
        /// Starts at None, so the first assignment of List or any other view type always builds a
        /// grid view.
        /// </summary>
        private ContactCardViewer.ContactViewType view = ContactCardViewer.ContactViewType.None;
        
        #region properties

        /// <summary>
        /// Plain storage; changing it does not reload the grid, it only affects how later
        /// notifications are filtered.
        /// </summary>
        public int CurrentIndex 
        { 
            get 
            {
                return this.currentIndex;
            }
            set
            { 
                this.currentIndex = value;
            }        
        }

        public string CurrentType {
            get 
            { 
                return this.currentType; 
            }
            set 
            {
                this.currentType = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// One grid row: a holder for a contact descriptor. Cell values are not fields of this
        /// class but are supplied through the unbound-column event.
        /// </summary>
        private class ContactCard
        {
            public IDataDrivenEntityInfoDescriptor Entity 
            {
                get 
                {
                    return this.entityDes;
                }
                set 
                {
                    this.entityDes = value;
                }
            }
            
            private IDataDrivenEntityInfoDescriptor entityDes = null;
            
            public ContactCard(IDataDrivenEntityInfoDescriptor entityDes)
            {
                this.entityDes = entityDes;
            }
        }
        /// <summary>
        /// Orders cards by entity name with string.CompareTo, which is a culture-sensitive
        /// comparison, so rows appear alphabetically rather than in insertion order.
        /// </summary>
        private class ContactCardComparer : IComparer<ContactCard>
        {
            public int Compare(ContactCard x, ContactCard y)
            {                
                return x.Entity.Name.CompareTo(y.Entity.Name);
            }
        }
        
        public ContactCardControl()
        {
            // The designer setup runs first; the grid and the notification registration are then
            // added on top of it.
            InitializeComponent();
            CustomInitializeComponent();
        }
        
        /// <summary>
        /// Creates the grid filling the control with no data source, then registers the event sink
        /// for every notification type on contact entities and keeps the cookie for Dispose.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.grid = new GridControl();
            this.Controls.Add(this.grid);
            this.grid.Dock = DockStyle.Fill;

            this.grid.DataSource = null;
            
            this.eventSink = new EventSink(this, System.Threading.SynchronizationContext.Current);
            this.cookies.Add(BusinessAdapter.Instance.Notification.Register(this.eventSink, KnownDataDrivenEntities.CONTACT, NotificationType.ALL));
        }

        #endregion
        
        #region GridView
        
        /// <summary>
        /// Write-only. Assigning the current value does nothing; any other value replaces the
        /// grid's main view and rebuilds all its columns, while the data source is kept.
        /// </summary>
        public ContactCardViewer.ContactViewType View
        {
            set 
            {
                if (value == this.view)
                {
                    return;
                }
                
                this.view = value;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // A list request gets a GridView with multi-select and no group panel; every
                    // other view type gets a LayoutView with runtime customization off and a
                    // custom card caption.
                    ColumnView layoutView;

                    if (value == ContactCardViewer.ContactViewType.List)
                    {
                        layoutView = new GridView(this.grid);
                    }
                    else
                    {
                        layoutView = new LayoutView(this.grid);
                    }

                    if (layoutView is GridView)
                    {
                        (layoutView as GridView).OptionsView.ShowGroupPanel = false;
                        (layoutView as GridView).OptionsSelection.MultiSelect = true;
                    }

                    grid.MainView = layoutView;
                    // The new view takes this control's skin and theme settings so it matches the
                    // hosting form.
                    grid.LookAndFeel.SkinName = LookAndFeel.SkinName;
                    grid.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
                    grid.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
                                                            
                    // Columns come only from the model below, never from the ContactCard
                    // properties.
                    layoutView.OptionsBehavior.AutoPopulateColumns = false;

                    if (layoutView is LayoutView)
                    {
                        (layoutView as LayoutView).OptionsBehavior.AllowRuntimeCustomization = false;
                        (layoutView as LayoutView).CustomDrawCardCaption += new LayoutViewCustomDrawCardCaptionEventHandler(this.OnCustomDrawCardCaption);
                    }

                    // These handlers are attached before the model check, so the view is wired
                    // even when no contact model is available and it is left without columns.
                    layoutView.DoubleClick += new EventHandler(this.OnCardDoubleClicked);
                    layoutView.MouseUp += new MouseEventHandler(this.OnCardPopup);
                    layoutView.CustomUnboundColumnData += new CustomColumnDataEventHandler(this.OnCustomUnboundColumnData);
                    
                    IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT);
                    if (model == null)
                    {
                        // nothing to do
                        return;
                    }

                    layoutView.Columns.Clear();
                    
                    foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels)
                    {
                        if (!EntityUtil.IsSummaryDisplay(attributeModel))
                        {
                            continue;
                        }
                        
                        // A one-to-one attribute that names another model contributes that model's
                        // summary or passthrough attributes as columns before its own. If the
                        // named model cannot be loaded, the continue also skips the parent
                        // attribute.
                        if (attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE) && attributeModel.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL))
                        {
                            IDataDrivenModel toModel = DDMdlCache.Instance.GetModel(Convert.ToString(attributeModel.UiControl.Attributes[OneToManyConstants.MODEL]));
                            if (toModel == null)
                            {
                                continue;
                            }
                            
                            // add the attributes of the sub model first
                            foreach (IDataDrivenAttributeModel subModel in toModel.AttributeModels)
                            {
                                if (EntityUtil.IsSummaryDisplay(subModel) || subModel.Attributes.GetBoolean(OneToManyConstants.SUMMARY_DISPLAY_PASSTHROUGH, false))
                                {
                                    this.AddColumn(layoutView, subModel);
                                }
                            }
                        }
                        
                        // then the parent attribute (so if its needed to be ordered first, add it via the model
                        if (EntityUtil.IsSummaryDisplay(attributeModel) || attributeModel.Attributes.GetBoolean(OneToManyConstants.SUMMARY_DISPLAY_PASSTHROUGH, false))
                        {
                            // Only summary-display attributes get this far, so the parent column
                            // is added here unless a sub-model attribute with the same name
                            // already took it.
                            this.AddColumn(layoutView, attributeModel);
                        }
                    }

                    grid.RefreshDataSource();
                    
                }
                catch(Exception ex)
                {
                    // Any failure while building the view is logged and not rethrown; the view may
                    // then be left partly built.
                    CMSLogger.Logger.Error(ex);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Adds one unbound string column named after the attribute, read-only and without
        /// filtering, sorting or incremental search. Its values come from
        /// OnCustomUnboundColumnData.
        /// </summary>
        private void AddColumn(ColumnView layoutView, IDataDrivenAttributeModel attributeModel)
        {
            string title = attributeModel.Name;

            // The renderer's label title, when present, is used as the caption; otherwise the
            // attribute name is used. The field name is always the attribute name.
            if (attributeModel.UiControl != null && attributeModel.UiControl.Attributes.ContainsKey(ADefaultRenderer.LABEL_TITLE))
            {
                title = Convert.ToString(attributeModel.UiControl.Attributes[ADefaultRenderer.LABEL_TITLE]);
            }

            // Field names must be unique in the view, so the first attribute with a given name
            // wins; for example a sub-model attribute "Phone" blocks a later parent attribute
            // "Phone".
            if (layoutView.Columns.ColumnByFieldName(attributeModel.Name) != null)
            {
                // already added this column, so it was probably added by the onetoone specialisation above first
                // - so skip it
                return;
            }
            
            GridColumn column = layoutView.Columns.AddField(attributeModel.Name);
            column.UnboundType = DevExpress.Data.UnboundColumnType.String;
            column.OptionsColumn.AllowIncrementalSearch = false;
            column.OptionsFilter.AllowFilter = false;
            column.SortOrder = ColumnSortOrder.None;
            column.OptionsColumn.AllowEdit = false;
            // Passthrough attributes without the summary-display flag still get a column, but it
            // is hidden because the default here is false.
            column.Visible = attributeModel.Attributes.GetBoolean(OneToManyConstants.SUMMARY_DISPLAY, false);
            column.Caption = title;
        }

        #endregion
        
        #region CardContainer
        
        /// <summary>
        /// Wraps the single descriptor in a list so the sorting and refresh logic lives only in
        /// AddRange.
        /// </summary>
        public bool Add(IDataDrivenEntityInfoDescriptor descriptor)
        {
            return this.AddRange(new List<IDataDrivenEntityInfoDescriptor>(){ descriptor });
        }
        
        /// <summary>
        /// Appends the descriptors to the shared list, creating it on the first call or after
        /// Clear, and re-sorts the whole list by name. Always returns true; duplicates by ID are
        /// not checked here.
        /// </summary>
        public bool AddRange(List<IDataDrivenEntityInfoDescriptor> descriptors)
        {
            // Suspend layout
            try
            {
                // BeginUpdate and EndUpdate sit in try/finally so the grid resumes repainting even
                // when wrapping or sorting throws.
                this.grid.BeginUpdate();
                
                List<ContactCard> nc = new List<ContactCard>();
                foreach (IDataDrivenEntityInfoDescriptor descriptor in descriptors)
                {
                    nc.Add(new ContactCard(descriptor));
                }

                if (this.grid.DataSource == null)
                {
                    this.grid.DataSource = new List<ContactCard>();
                }

                (this.grid.DataSource as List<ContactCard>).AddRange(nc);
                (this.grid.DataSource as List<ContactCard>).Sort(new ContactCardComparer()); // sort by name

                // The list is changed in place, so the grid has to be told to re-read it.
                grid.RefreshDataSource();
                                
            }
            finally
            {
                // Revert layout
                this.grid.EndUpdate();
            }
            return true;
        }
        
        /// <summary>
        /// Replaces the first card whose descriptor ID matches and re-sorts, since the name may
        /// have changed. Returns false when there is no list yet or no card has that ID.
        /// </summary>
        public bool Update(IDataDrivenEntityInfoDescriptor descriptor)
        {
            if (this.grid.DataSource == null)
            {
                return false;
            }
            for (int i = 0; i < (this.grid.DataSource as List<ContactCard>).Count; i++)
            {
                if ((this.grid.DataSource as List<ContactCard>)[i].Entity.ID == descriptor.ID)
                {
                    (this.grid.DataSource as List<ContactCard>)[i] = new ContactCard(descriptor);
                    (this.grid.DataSource as List<ContactCard>).Sort(new ContactCardComparer()); // sort by name
                    this.grid.RefreshDataSource();
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Removes the first card with a matching ID. No re-sort is needed because removing an item
        /// keeps the rest in order. Returns false when nothing was removed.
        /// </summary>
        public bool Delete(IDataDrivenEntityInfoDescriptor descriptor)
        {
            if (this.grid.DataSource == null)
            {
                return false;
            }
            for (int i = 0; i < (this.grid.DataSource as List<ContactCard>).Count; i++)
            {
                if ((this.grid.DataSource as List<ContactCard>)[i].Entity.ID == descriptor.ID)
                {
                    (this.grid.DataSource as List<ContactCard>).RemoveAt(i);
                    this.grid.RefreshDataSource();
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Dropping the data source means a later AddRange starts a fresh list, and Update, Delete
        /// and Contains return false until then. Always returns true.
        /// </summary>
        public bool Clear()
        {
            if (this.grid.DataSource != null)
            {
                (this.grid.DataSource as List<ContactCard>).Clear();
                this.grid.DataSource = null;
                this.grid.RefreshDataSource();
            }
            return true;
        }

        /// <summary>
        /// Linear search by descriptor ID; names are not compared.
        /// </summary>
        public bool Contains(IDataDrivenEntityInfoDescriptor descriptor)
        {
            if (this.grid.DataSource == null)
            {
                return false;
            }
            for (int i = 0; i < (this.grid.DataSource as List<ContactCard>).Count; i++)
            {
                if ((this.grid.DataSource as List<ContactCard>)[i].Entity.ID == descriptor.ID)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Handles only right mouse-up. It collects the descriptors of all selected rows and shows
        /// a context menu whose contents depend on how many were selected.
        /// </summary>
        private void OnCardPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            int[] rowHandles = null;

            if (this.grid.MainView is LayoutView)
            {
                rowHandles = (this.grid.MainView as LayoutView).GetSelectedRows();
            }
            else if (this.grid.MainView is GridView)
            {
                rowHandles = (this.grid.MainView as GridView).GetSelectedRows();
            }

            if (rowHandles == null || rowHandles.Length == 0)
            {
                return;
            }

            List<IDataDrivenEntityInfoDescriptor> contacts = new List<IDataDrivenEntityInfoDescriptor>();

            foreach (int rowHandle in rowHandles)
            {
                // Row handles are view positions, so each one is mapped back to an index in the
                // data source list; indexes past the end are skipped.
                int rowIndex = (this.grid.MainView as ColumnView).GetDataSourceRowIndex(rowHandle);
                if (!((this.grid.DataSource as List<ContactCard>).Count > rowIndex))
                {
                    continue;
                }

                contacts.Add((this.grid.DataSource as List<ContactCard>)[rowIndex].Entity);
            }

            // Now display the context menu for the selected Contact
            try
            {
                List<CMSMenuCommand> commands = new List<CMSMenuCommand>();

                // With exactly one contact the full menu is offered; with two or more only the
                // move command, which takes the whole selection.
                if (contacts.Count == 1)
                {
                    commands.Add(new OpenContactMenuItem(contacts[0]));
                    commands.Add(new DeleteContactMenuItem(contacts[0]));
                    commands.Add(new SeparatorMenuCommand());
                    commands.Add(new EmailContactMenuItem(contacts[0]));
                    commands.Add(new CreateDiaryEntryMenuItem(contacts[0]));
                    commands.Add(new CopyContactMenuItem(contacts[0]));
                    commands.Add(new MoveContactMenuItem(contacts));
                    commands.Add(new CopyContactAddressMenuItem(contacts[0]));
                } 
                else if (contacts.Count > 0)
                {
                    commands.Add(new MoveContactMenuItem(contacts));
                }

                if (commands.Count == 0)
                {
                    return;
                }

                PopupMenu popup = new PopupMenu();
                popup.MenuCommands.AddRange(commands.ToArray());
                // The mouse position is relative to the grid, so it is converted to screen
                // coordinates for the popup.
                popup.TrackPopup(grid, grid.PointToScreen(new Point(e.X, e.Y)));
            }
            catch(Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the contact only when exactly one row is selected; with none or several selected
        /// the double-click is ignored.
        /// </summary>
        private void OnCardDoubleClicked(object sender, EventArgs e)
        {
            int[] rowHandles = null;
            
            if (this.grid.MainView is LayoutView)
            {
                rowHandles = (this.grid.MainView as LayoutView).GetSelectedRows();
            }
            else if (this.grid.MainView is GridView)
            {
                rowHandles = (this.grid.MainView as GridView).GetSelectedRows();
            }
            
            if (rowHandles == null || rowHandles.Length != 1)
            {
                return;
            }
            
            // Maps the view's row handle to the index in the data source list, since the list
            // order and the view order can differ.
            int rowIndex = (this.grid.MainView as ColumnView).GetDataSourceRowIndex(rowHandles[0]);
            if (!((this.grid.DataSource as List<ContactCard>).Count > rowIndex))
            {
                return;
            }
                        
            ContactCard card = (this.grid.DataSource as List<ContactCard>)[rowIndex];
            if (card.Entity == null)
            {
                return;
            }

            ContactUiController.Open(card.Entity, false);
        }

        /// <summary>
        /// Sets each card's caption to its contact name, or an empty caption when the card has no
        /// entity. Handled stays false so the view still draws the caption itself with this text.
        /// </summary>
        private void OnCustomDrawCardCaption(object sender, LayoutViewCustomDrawCardCaptionEventArgs e)
        {
            // Skips drawing calls for negative row handles and for handles outside the current
            // list.
            if (!(this.grid.DataSource != null && (this.grid.DataSource as List<ContactCard>).Count > e.RowHandle) || e.RowHandle < 0)
            {
                return;
            }
                
            ContactCard card = (this.grid.DataSource as List<ContactCard>)[e.RowHandle];
                        
            e.CardCaption = card.Entity == null ? string.Empty : card.Entity.Name;
            e.Handled = false;
        }
        
        /// <summary>
        /// Supplies every unbound cell: the row's descriptor attribute whose name equals the
        /// column's field name, or an empty string when that attribute is missing.
        /// </summary>
        private void OnCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (! ((this.grid.DataSource as List<ContactCard>).Count > e.ListSourceRowIndex))
            {
                return;
            }
                
            ContactCard card = (this.grid.DataSource as List<ContactCard>)[e.ListSourceRowIndex];

            if (card.Entity == null)
            {
                return;
            }

            IDataDrivenEntityDescriptorAttribute attribute = card.Entity.GetAttribute(e.Column.FieldName);            
            e.Value = attribute == null ? string.Empty : attribute.Value;
        }

        #region Event Sink
        
        /// <summary>
        /// Receives contact notifications and decides whether each contact is added to, updated in
        /// or removed from this control.
        /// </summary>
        private class EventSink : UiEventSink
        {
            private ContactCardControl cards = null;
            
            public EventSink(ContactCardControl cards, System.Threading.SynchronizationContext context) : base(context)
            {
                this.cards = cards;
            }

            /// <summary>
            /// Ignores events once the control has no window handle, and any event object that is
            /// not a descriptor from the contact model (matched case-insensitively).
            /// </summary>
            public override void OnUiEvent(ObjectEventArgs e)
            {
                try
                {
                    if (cards == null || !cards.IsHandleCreated || !(e.EventObject is IDataDrivenEntityInfoDescriptor) ||
                        string.Compare((e.EventObject as IDataDrivenEntityInfoDescriptor).ModelId, KnownDataDrivenEntities.CONTACT, true) != 0)
                    {
                        return;
                    }

                    IDataDrivenEntityInfoDescriptor entity = e.EventObject as IDataDrivenEntityInfoDescriptor;
                    if (entity == null)
                    {
                        return;
                    }

                    // Membership test. For example, with CurrentIndex 3 and category "3" the
                    // contact belongs. With category "5" the folder is tried: folder "3" gives a
                    // match, and a missing folder leaves 5, so the contact is removed. A category
                    // value that does not parse becomes 0, because TryParse sets its result to 0
                    // on failure.
                    IDataDrivenEntityDescriptorAttribute attribute = entity.GetAttribute(KnownContactAttributeRoles.CATEGORY);
                    int categoryIndex = -1;
                    if (attribute != null)
                    {
                        int.TryParse(attribute.Value, out categoryIndex);
                        if (categoryIndex != cards.CurrentIndex)
                        {
                            // then try it as folder
                            attribute = entity.GetAttribute(KnownContactAttributeRoles.FOLDER);
                            if (attribute != null)
                            {
                                int.TryParse(attribute.Value, out categoryIndex);
                            }
                        }
                    }
                    
                    // Reached with -1 only when the contact has no category attribute. It then
                    // counts as a member when both the contact's type and this control's
                    // CurrentType are non-empty.
                    if (categoryIndex == -1 && attribute == null)
                    {
                        // then it could be a special
                        attribute = entity.GetAttribute(KnownContactAttributeRoles.CONTACTTYPE);
                        if (attribute != null && !string.IsNullOrEmpty(attribute.Value) && !string.IsNullOrEmpty(cards.CurrentType))
                        {
                            categoryIndex = cards.CurrentIndex;
                        }
                    }

                    // A contact with no category and no usable contact type is ignored.
                    if (categoryIndex == -1)
                    {
                        return;
                    }

                    // A contact that is not in this view is removed whatever the event type, so a
                    // contact moved to another category disappears here. Invoke runs the change on
                    // the control's thread and waits for it.
                    if (categoryIndex != cards.CurrentIndex)
                    {
                        // this new or updated Contacts no longer belongs to this view, so delete it from the view
                        cards.Invoke(new Action<IDataDrivenEntityInfoDescriptor>(this.ThreadSafeDeleteContact), new object[] { entity });
                        return;
                    }

                    // its a member of our view so add it or update it
                    if (e.EventType == NotificationType.CREATE)
                    {
                        cards.Invoke(new Action<IDataDrivenEntityInfoDescriptor>(this.ThreadSafeAddContact), new object[] { entity });
                    }
                    else if(e.EventType == NotificationType.DELETE)
                    {
                        cards.Invoke(new Action<IDataDrivenEntityInfoDescriptor>(this.ThreadSafeDeleteContact), new object[] { entity });
                    }
                    else if(e.EventType == NotificationType.UPDATE)
                    {
                        cards.Invoke(new Action<IDataDrivenEntityInfoDescriptor>(this.ThreadSafeUpdateContact), new object[] { entity });
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
            
            /// <summary>
            /// Called through Invoke so that the grid's list is only changed on the control's
            /// thread.
            /// </summary>
            protected void ThreadSafeAddContact(IDataDrivenEntityInfoDescriptor descriptor)
            {
                cards.Add(descriptor);
            }

            protected void ThreadSafeUpdateContact(IDataDrivenEntityInfoDescriptor descriptor)
            {
                cards.Update(descriptor);
            }

            protected void ThreadSafeDeleteContact(IDataDrivenEntityInfoDescriptor descriptor)
            {
                cards.Delete(descriptor);
            }
        }
        
        #endregion
        
        #endregion
        
        #region Component Designer generated code
        
        /// <summary>
        /// Container for designer-created components; it is disposed only when disposing is true.
        /// </summary>
        private IContainer components = null;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            
            // The notification registrations are released on both the disposing and the finalizer
            // path, so the sink stops receiving events for this control.
            foreach (int c in this.cookies)
            {
                BusinessAdapter.Instance.Notification.Unregister(c);
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer-generated setup of the control's name, size and font scaling; the grid itself
        /// is created in CustomInitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ContactCardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ContactCardControl";
            this.Size = new System.Drawing.Size(398, 403);
            this.ResumeLayout(false);

        }
        
        #endregion
    }
}
