/*
 * User control that shows one contact category as a tree, with the category at the root, its
 * folders beneath, and each contact filed under its folder. Assigning Category rebuilds the tree
 * through InitializeData. That method re-registers for contact and folder update notifications,
 * then loads folders before contacts, because each contact is placed by looking up a folder node
 * already in the tree. Selecting a node updates the desktop options, fetches the full contact
 * entity and raises SelectedContactChanged. Dispose gives back the notification registrations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Contact;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Util;

namespace CMS.Ui.Controls.Contact.Viewers
{
    public class ContactCategoryViewer : System.Windows.Forms.UserControl
    {
        #region Constructor
        public ContactCategoryViewer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// The properties view is kept only to pass to each node's context menu. With the
        /// parameterless constructor it stays null.
        /// </summary>
        public ContactCategoryViewer(IContactPropertiesView propView)
        {
            _propertiesView = propView;
            InitializeComponent();
            CustomInitializeComponent();
        }
        #endregion

        #region Public Properties
        public ContactCategoryInfo Category
        {
            get { return category; }

            set
            {
                // Setting the property, even to the same category, clears and reloads the whole
                // tree.
                category = value;
                InitializeData();
            }
        }

        public CMS.Ui.Forms.BaseTreeView TreeView
        {
            get { return innerTreeView; }
        }

        public IDataDrivenEntityInfoDescriptor SelectedContact
        {
            get
            {
                ContactTreeNode selectedContact = innerTreeView.SelectedNode as ContactTreeNode;

                if (null == selectedContact)
                {
                    return null;
                }

                return selectedContact.Contact;
            }
            // Does nothing unless the tree holds exactly one root, which is the category node
            // built by InitializeData. The search then starts among that root's children.
            set
            {
                if (innerTreeView.Nodes.Count != 1)
                {
                    return;
                }

                SetSelectedContact(innerTreeView.Nodes[0].Nodes, value);
            }
        }

        /// <summary>
        /// Walks the tree depth first. It matches contact nodes by ID and descends into every other
        /// node, which is treated as a folder. A match is selected, scrolled into view and
        /// expanded.
        /// </summary>
        private void SetSelectedContact(TreeNodeCollection collection, IDataDrivenEntityInfoDescriptor descriptor)
        {
            foreach (ContactBaseTreeNode container in collection)
            {
                if (container is ContactTreeNode)
                {
                    ContactTreeNode entityNode = container as ContactTreeNode;

                    if (entityNode.Contact.ID == descriptor.ID)
                    {
                        innerTreeView.SelectedNode = entityNode;
                        entityNode.EnsureVisible();
                        entityNode.Expand();
                        return;
                    }
                }
                else
                {
                    SetSelectedContact(container.Nodes, descriptor);
                }
            }
        }
        #endregion

        #region Public Data
        /// <summary>
        /// NonSerialized applies to the event's backing field, so subscribed handlers are not
        /// serialized with the control.
        /// </summary>
        [field: System.NonSerialized]
        public event ContactEventHandler SelectedContactChanged;
        /// <summary>
        /// Receives the full entity of the selected contact, or null when a category or folder node
        /// is selected.
        /// </summary>
        public delegate void ContactEventHandler(IDataDrivenInfo entityInfo);
        #endregion

        #region Protected Methods

        protected void UnregisterEventCookies()
        {
            // A value of -1 marks a notification that was never registered, so only real cookies
            // are handed back.
            if (categoryEventCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(categoryEventCookie);
            }

            if (folderEventCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(folderEventCookie);
            }

            if (contactEventCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(contactEventCookie);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Releases the notification registrations made in InitializeData when the control
                // is disposed.
                UnregisterEventCookies();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Private

        private void InitializeComponent()
        {
            this.innerTreeView = new CMS.Ui.Forms.BaseTreeView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerTreeView.ImageIndex = -1;
            this.innerTreeView.Location = new System.Drawing.Point(0, 0);
            this.innerTreeView.Name = "innerTreeView";
            this.innerTreeView.SelectedImageIndex = -1;
            this.innerTreeView.Size = new System.Drawing.Size(360, 224);
            this.innerTreeView.TabIndex = 0;
            this.nameColumn.Text = "Contact Name";
            this.nameColumn.Width = 250;
            // 
            // ContactViewer
            // 
            this.Name = "ContactViewer";
            this.Size = new System.Drawing.Size(360, 224);
        }

        /// <summary>
        /// Runs after InitializeComponent in both constructors. It docks the tree, keeps the
        /// selection visible when focus leaves, sorts nodes, and wires the right-click and
        /// selection handlers. It also creates the notification sink with the tree and the
        /// synchronization context that is current at construction.
        /// </summary>
        protected void CustomInitializeComponent()
        {
            this.innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;

            this.Controls.AddRange(new Control[] { innerTreeView });
            this.innerTreeView.ImageList = CMSImageList.Instance.Icons;
            this.innerTreeView.FullRowSelect = true;
            this.innerTreeView.HideSelection = false;
            this.innerTreeView.Sorted = true;

            this.innerTreeView.MouseUp += new MouseEventHandler(this.OnPopup);
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(this.OnAfterContactSelect);

            eventSink = new ContactEventSink(innerTreeView, System.Threading.SynchronizationContext.Current);

            this.innerTreeView.Focus();
        }

        protected void InitializeData()
        {
            try
            {
                // Dropping earlier registrations first keeps repeated Category assignments from
                // piling up duplicate notifications on the same sink.
                UnregisterEventCookies();

                contactEventCookie = BusinessAdapter.Instance.Notification.Register(eventSink,
                    EnumUtil.GetDescription(NotificationClass.CONTACT), NotificationType.UPDATE);

                folderEventCookie = BusinessAdapter.Instance.Notification.Register(eventSink,
                    EnumUtil.GetDescription(NotificationClass.CONTACTFOLDER), NotificationType.UPDATE);

                // BeginUpdate holds off redrawing during the rebuild. EndUpdate sits in the
                // finally block so the tree repaints even when loading throws.
                innerTreeView.BeginUpdate();

                innerTreeView.Nodes.Clear();

                categoryTreeNode = new CategoryTreeNode(category, innerTreeView);

                innerTreeView.Nodes.Add(categoryTreeNode);

                // Folders must be in the tree before LoadContacts runs, because it looks up each
                // contact's folder node there.
                ContactViewerUtil.LoadCategoryFolders(category, categoryTreeNode, innerTreeView);

                LoadContacts();

                categoryTreeNode.ExpandAll();
            }
            finally
            {
                innerTreeView.EndUpdate();
            }
        }

        private void LoadContacts()
        {
            try
            {
                //debug
                long start = System.DateTime.Now.Ticks;

                var parameters = new System.Collections.Generic.List<CMS.Business.DataDriven.DDQueryParameter>();
                // Asks for contacts whose category attribute equals this category's ID. The
                // service returns compressed serialized bytes, which are unpacked into a list of
                // entities.
                parameters.Add(new DDQueryParameter(KnownContactAttributeRoles.CATEGORY, category.ID, " OR ", " = "));
                var result = CMS.Business.Archive.Util.ZipUtil.DecompressSerialisedBytes<List<IDataDrivenInfo>>(CMS.Business.DataDriven.EntityUtil.Instance.Session.FindInfo(KnownDataDrivenEntities.CONTACT, parameters));

                //debug
                long startLoad = System.DateTime.Now.Ticks;
                System.TimeSpan dt = new System.TimeSpan(startLoad - start);
                // The timings are only written as debug log entries and do not change the loading.
                CMSLogger.Logger.Debug(dt.ToString() + " to retrieve All Contacts");

                LoadContacts(result);

                //debug
                dt = new System.TimeSpan(System.DateTime.Now.Ticks - startLoad);
                CMSLogger.Logger.Debug(dt.ToString() + " to Load All Contacts");

            }
            catch (Exception e)
            {
                // On failure the tree keeps the category and its folders without contacts, and the
                // user sees an error box.
                CMSLogger.Logger.Error(e);
                MessageBox.Show("Failed to load the Contact Viewer.", DomainManager.Instance.CaseSingular + " Contact Viewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoadContacts(List<IDataDrivenInfo> entities)
        {
            try
            {
                foreach (IDataDrivenInfo contactResult in entities)
                {
                    // Null entries in the result are skipped instead of failing the whole load.
                    if (contactResult == null)
                    {
                        continue;
                    }

                    ContactTreeNode contactNode = new ContactTreeNode(new DataDrivenEntityInfoDescriptor(contactResult), innerTreeView);

                    IDataDrivenAttribute attr = EntityUtil.GetAttribute(KnownContactAttributeRoles.FOLDER, contactResult);

                    // Contacts without a folder value are placed directly under the category node.
                    if (attr == null || attr.Value == null)
                    {
                        categoryTreeNode.Nodes.Add(contactNode);
                        continue;
                    }

                    // The folder value is converted to an int folder ID, so a value of "12" finds
                    // folder 12 if it was loaded. A contact whose folder is not in the tree falls
                    // back to the category node.
                    FolderTreeNode folderNode = ContactViewerUtil.GetFolderTreeNode(categoryTreeNode, Convert.ToInt32(attr.Value));

                    if (folderNode == null)
                    {
                        categoryTreeNode.Nodes.Add(contactNode);
                    }
                    else
                    {
                        folderNode.Nodes.Add(contactNode);
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception ends the loop, so contacts added before it stay in the tree and the
                // remaining ones are not shown.
                CMSLogger.Logger.Error(e);
                MessageBox.Show("Failed to load the Contact Category Viewer due to: " + e.ToString(), "CMS - Contact Category Viewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Called when an item is right clicked
        /// </summary>
        protected void OnPopup(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Right)
            {
                return;
            }

            // The menu is built for the selected node, which is not necessarily the node under the
            // pointer.
            if (innerTreeView.SelectedNode == null)
            {
                return;
            }

            System.Collections.Generic.List<CMSMenuCommand> itemsToKeep = new System.Collections.Generic.List<CMSMenuCommand>();
            ContactBaseTreeNode containerTreeNode = (ContactBaseTreeNode)innerTreeView.SelectedNode;

            CMSMenuCommand[] popupManuItems = containerTreeNode.GetContextMenuItems(innerTreeView, _propertiesView);

            foreach (CMSMenuCommand item in popupManuItems)
            {
                // The category open and modify commands are left out of this viewer's menu.
                if ((item is Controls.Contact.MenuItems.ModifyCategoryMenuItem) || (item is Controls.Contact.MenuItems.OpenCategoryMenuItem))
                {
                    continue;
                }
                else
                {
                    itemsToKeep.Add(item);
                }
            }

            CMS.Ui.MenuCommands.PopupMenu popup = new CMS.Ui.MenuCommands.PopupMenu();

            if (popupManuItems != null && popupManuItems.Length > 0)
            {
                popup.MenuCommands.AddRange(itemsToKeep);
            }

            // The mouse coordinates are relative to the tree, so they are converted to screen
            // coordinates to place the menu.
            popup.TrackPopup(innerTreeView, innerTreeView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        public void OnAfterContactSelect(object sender, TreeViewEventArgs e)
        {
            ContactBaseTreeNode containerTreeNode = (ContactBaseTreeNode)(e.Node);

            // The node's type name and its menu items go to the main window, so its options follow
            // the current selection.
            DesktopMdiParent.Instance.SetOptions(containerTreeNode.GetType().ToString(), containerTreeNode.GetContextMenuItems(innerTreeView));

            ContactTreeNode contactNode = containerTreeNode as ContactTreeNode;

            IDataDrivenInfo entity = null;

            if (contactNode != null)
            {
                // Contact nodes hold only a descriptor, so the full entity is fetched by model ID
                // and ID on every selection.
                entity = CMS.Business.DataDriven.EntityUtil.Instance.Session.FindByPrimaryKey(contactNode.Contact.ModelId, contactNode.Contact.ID);
            }

            if (SelectedContactChanged != null)
            {
                SelectedContactChanged(entity);
            }
        }
        #endregion

        #region Event Handling

        private IContactPropertiesView _propertiesView = null;
        private INotificationSink eventSink = null;

        /// <summary>
        /// A value of -1 means not registered. InitializeData assigns the contact and folder
        /// cookies.
        /// </summary>
        private int categoryEventCookie = -1;
        private int folderEventCookie = -1;
        private int contactEventCookie = -1;

        #endregion

        #region Private Data
        private CMS.Ui.Forms.BaseTreeView innerTreeView = null;
        private CategoryTreeNode categoryTreeNode = null;
        private ContactCategoryInfo category = null;
        #endregion

        #region Private
        private System.Windows.Forms.ColumnHeader nameColumn;
        #endregion

        #region Private

        // Required designer variable
        private System.ComponentModel.IContainer components = null;

        #endregion

    }
}
