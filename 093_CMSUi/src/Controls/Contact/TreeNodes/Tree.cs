using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Contact;
using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Ui.Contact.Util;
using CMS.Ui.Controls.Contact.MenuItems;
using CMS.Ui.Controls.Contact.Viewers;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.Diary.Sync;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Ui.Controls.Contact.TreeNodes
{
    /// <summary>
    /// A class that represents the root node in the treeview that contains a list of
    /// all the contacts.
    /// </summary>
    public class ContactRootTreeNode : ContactBaseTreeNode
    {
        /// <summary>
        /// A constant that represents the title of this tree node
        /// </summary>
        public static string TITLE = "Contacts";

        //reference to the BaseTreeView that this node is contained within
        private BaseTreeView innerTreeView = null;

        /// <summary>
        /// Creates a new instance of a root node
        /// </summary>
        /// <param name="innerTreeView">A reference to the BaseTreeView that this node
        /// is contained within</param>
        public ContactRootTreeNode(BaseTreeView innerTreeView)
            : base(TITLE, innerTreeView)
        {
            ImageIndex = CMSImageList.Instance.Folder;
            SelectedImageIndex = ImageIndex;
            this.innerTreeView = innerTreeView;
        }

        /// <summary>
        /// Required to Override Abstract Method
        /// </summary>
        /// <param name="innerTreeView"></param>
        protected override void InitializeContextMenuItems(BaseTreeView innerTreeView)
        {
            // menu items more specific to the node
            ConstructMenuCommands();
        }

        /// <summary>
        /// Required to Override Abstract Method
        /// </summary>
        /// <param name="innerTreeView"></param>
        /// <param name="propView"></param>
        protected override void InitializeContextMenuItems(BaseTreeView innerTreeView, IContactPropertiesView propView)
        {
            // menu items more specific to the node
            ConstructMenuCommands();
        }

        /// <summary>
        /// Constructs the menu commands
        /// </summary>
        private void ConstructMenuCommands()
        {
            // menu constructed of default cmd items
            defaultContextMenuItems = new CMSMenuCommand[3];
            defaultContextMenuItems[0] = new CreateCategoryMenuItem(innerTreeView);
            defaultContextMenuItems[1] = new SeparatorMenuCommand();
            defaultContextMenuItems[2] = new SearchForContactMenuItem(innerTreeView);

            // add syncronise option
            if (OutlookDiarySync.SynchroniseContacts)
            {
                // Growing the array by two keeps the category and search items at indices 0 to 2,
                // so the separator and the sync item land at 3 and 4; a resize of any other size
                // would make these writes fail or leave null slots.
                Array.Resize(ref defaultContextMenuItems, defaultContextMenuItems.Length + 2);
                defaultContextMenuItems[3] = new SeparatorMenuCommand();
                defaultContextMenuItems[4] = new SynchroniseMenuCommand(false, false, true);
            }

            // adding default items to the reference
            referenceContextMenuItems = defaultContextMenuItems;
        }

        /// <summary>
        /// Interface conformance method.
        /// 
        /// Returns the root context menu items
        /// </summary>
        /// <returns>An array of root context menu items</returns>
        public override CMSMenuCommand[] GetContextMenuItems(BaseTreeView innerTreeView)
        {
            // The menu is rebuilt on every request so that a change to
            // OutlookDiarySync.SynchroniseContacts shows up the next time the menu opens, not only
            // when the node was created.
            ConstructMenuCommands();
            return defaultContextMenuItems;
        }

        /// <summary>
        /// Required to Override Abstract Method
        /// </summary>
        public override CMSMenuCommand[] ReferenceContextMenuItems
        {
            get
            {
                // The reference menu is rebuilt for the same reason and ends up as the same array
                // as the default menu, so both menus always hold the same items.
                ConstructMenuCommands();
                return referenceContextMenuItems;
            }
        }

    }

    /// <summary>
    /// A class that represents a category node in the treeview that contains a list of
    /// all the contacts.
    /// </summary>
    public class CategoryTreeNode : ContactBaseTreeNode
    {
        /// <summary>
        /// Gets/Sets the category info object for the given node
        /// </summary>
        public IContactCategoryInfo ContactCategory
        {
            get { return Tag as IContactCategoryInfo; }
            // Setting the category also renames the node, so value must not be null; the getter
            // yields null whenever Tag holds something that is not an IContactCategoryInfo.
            set { Tag = value; Text = value.Name; }
        }

        /// <summary>
        /// Creates a new instance of a category node
        /// </summary>
        /// <param name="category">The category info object for the given node</param>
        /// <param name="innerTreeView">A reference to the BaseTreeView that this node
        /// is contained within</param>
        public CategoryTreeNode(IContactCategoryInfo category,
            BaseTreeView innerTreeView)
            : base(category.Name, innerTreeView)
        {
            Tag = category;
            ImageIndex = CMSImageList.Instance.Folder;
            SelectedImageIndex = ImageIndex;
        }

        /// <summary>
        /// Required to Override Abstract Method
        /// </summary>
        /// <param name="innerTreeView"></param>
        protected override void InitializeContextMenuItems(BaseTreeView innerTreeView)
        {
            // menu items more specific to the node
            ConstructMenuItems(innerTreeView, null);
        }

        /// <summary>
        /// Required to Override Abstract Method
        /// </summary>
        /// <param name="innerTreeView"></param>
        /// <param name="propView"></param>
        protected override void InitializeContextMenuItems(BaseTreeView innerTreeView, IContactPropertiesView propView)
        {
            // menu items more specific to the node
            ConstructMenuItems(innerTreeView, propView);
        }

        /// <summary>
        /// Constructs the menu commands
        /// </summary>
        /// <param name="innerTreeView">Inner tree view passed to the commands</param>
        private void ConstructMenuItems(BaseTreeView innerTreeView, IContactPropertiesView propView)
        {
            // create menu
            List<CMSMenuCommand> list = new List<CMSMenuCommand>();
            // Tag is cast to the concrete ContactCategoryInfo, so a category held only through the
            // interface reaches the create item as null.
            list.Add(new CreateContactMenuItem(innerTreeView, Tag as ContactCategoryInfo));
            list.Add(new SeparatorMenuCommand());
            list.Add(new CreateCategoryMenuItem(innerTreeView));
            list.Add(new SeparatorMenuCommand());
            list.Add(new ModifyCategoryMenuItem(innerTreeView, propView));
            list.Add(new DeleteCategoryMenuItem(innerTreeView));
            list.Add(new SeparatorMenuCommand());
            list.Add(new CreateFolderMenuItem(innerTreeView));

            // adding default items to the reference
            defaultContextMenuItems = list.ToArray();
            referenceContextMenuItems = defaultContextMenuItems;
        }

        /// <summary>
        /// Interface conformance method.
        /// Loads the node and sub nodes from the database.
        /// 
        /// Override to provide the sub nodes.
        /// </summary>
        public override void Load()
        {
            // Loaded is only set after a load succeeds, so a load that throws is tried again the
            // next time the node is expanded.
            if (Loaded) return;

            try
            {
                base.Load();
                // BeginUpdate is always paired with EndUpdate in the finally block, even when the
                // load returns early or throws.
                TreeView.BeginUpdate();
                Nodes.Clear();

                // Load folders
                ArrayList folderInfos = IteratorUtil.GetAllAndRelease(CMS.Ui.Util.BusinessAdapter.Instance.ContactFolder.GetAllFolders(ContactCategory));

                // FolderInfos will be distinct
                List<int> folderIds = new List<int>();
                foreach (ContactFolderInfo folderInfo in folderInfos)
                {
                    // create nodes for folders with no parent folder id
                    if (folderInfo.ParentFolderID == -1)
                    {
                        FolderTreeNode node = new FolderTreeNode(folderInfo, ContactCategory, TreeView as BaseTreeView);
                        folderIds.Add(node.Folder.ID);

                        if (TreeView is ContactTreeView)
                        {
                            (TreeView as ContactTreeView).AddNode(Nodes, node);
                        }
                        else
                        {
                            Nodes.Add(node);
                        }
                    }
                }

                // Invoke runs the child check on the thread that owns the tree and blocks until it
                // finishes, so the placeholder nodes are added before any contacts are loaded.
                TreeView.Invoke(new Action<List<int>>(ThreadSafeLoadContactFolders), new object[] { folderIds });

                // Load contacts
                List<DDQueryParameter> parameters = new List<DDQueryParameter>();
                // Folder -1 together with the category ID picks only the contacts that sit
                // directly under the category and in no folder.
                parameters.Add(new DDQueryParameter(KnownContactAttributeRoles.FOLDER, -1, " AND ", " = "));
                parameters.Add(new DDQueryParameter(KnownContactAttributeRoles.CATEGORY, ContactCategory.ID, " AND ", " = "));

                List<IDataDrivenEntityInfoDescriptor> descriptors = EntityUtil.Instance.Session.Find(KnownDataDrivenEntities.CONTACT, parameters);
                foreach (IDataDrivenEntityInfoDescriptor descriptor in descriptors)
                {
                    ContactTreeNode node = new ContactTreeNode(descriptor, TreeView as BaseTreeView);
                    if (TreeView is ContactTreeView)
                    {
                        (TreeView as ContactTreeView).AddNode(Nodes, node);
                    }
                    else
                    {
                        Nodes.Add(node);
                    }
                }

                Loaded = true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                TreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Thread-safe method to load retrieved of contact folders
        /// </summary>
        /// <param name="folderIds"></param>
        private void ThreadSafeLoadContactFolders(List<int> folderIds)
        {
            try
            {
                // exit method if no folder Ids
                if (folderIds.Count == 0) return;

                // Get back a set of folders which have child nodes
                List<int> folderIdsMarked = ContactCategoryMgmtSessionSingleton.Session.GetFoldersWithChildren(folderIds);

                // Marked as folders with children so load dummy
                CategoryTreeNode categoryTreeNode = ContactViewerUtil.GetCategoryTreeNode(TreeView.Nodes[0], ContactCategory);
                foreach (int id in folderIdsMarked)
                {
                    FolderTreeNode selectedFolderNode = ContactViewerUtil.GetFolderTreeNode(categoryTreeNode, id);
                    // The "Loading..." child only makes the expand sign show; it is a plain
                    // TreeNode, and the real folder contents replace it when the folder loads and
                    // clears its Nodes.
                    selectedFolderNode.Nodes.Add("Loading...");
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }

    /// <summary>
    /// A class that represents a folder node in the treeview that contains a list of
    /// all the contacts.
    /// </summary>
    public class FolderTreeNode : ContactBaseTreeNode
    {
        /// <summary>
        /// Gets/Sets the category info contained on this node.
        /// </summary>
        public IContactCategoryInfo Category
        {
            get { return category; }
            set { category = value; }
        }
        IContactCategoryInfo category = null;

        /// <summary>
        /// Gets/Sets the folder info contained on this node.
        /// </summary>
        public IContactFolderInfo Folder
        {
            get { return folder; }
            set { folder = value; Text = folder.Name; }
        }
        IContactFolderInfo folder = null;

        /// <summary>
        /// Creates a new instance of the folder node.
        /// </summary>
        /// <param name="folderInfo"></param>
        /// <param name="innerTreeView"></param>
        public FolderTreeNode(IContactFolderInfo folderInfo, IContactCategoryInfo category, BaseTreeView innerTreeView)
            : base(folderInfo.Name, innerTreeView)
        {
            this.category = category;
            this.folder = folderInfo;
            ImageIndex = CMSImageList.Instance.Folder;
            SelectedImageIndex = ImageIndex;
        }

        /// <summary>
        /// Required to Override Abstract Method
        /// </summary>
        /// <param name="innerTreeView"></param>
        protected override void InitializeContextMenuItems(BaseTreeView innerTreeView)
        {
            // menu items more specific to the node
            ConstructMenuItems(innerTreeView, null);
        }

        /// <summary>
        /// Required to Override Abstract Method
        /// </summary>
        /// <param name="innerTreeView"></param>
        /// <param name="propView"></param>
        protected override void InitializeContextMenuItems(BaseTreeView innerTreeView, IContactPropertiesView propView)
        {
            // menu items more specific to the node
            ConstructMenuItems(innerTreeView, propView);
        }

        /// <summary>
        /// Constructs the menu commands
        /// </summary>
        private void ConstructMenuItems(BaseTreeView innerTreeView, IContactPropertiesView propView)
        {
            // create menu
            List<CMSMenuCommand> list = new List<CMSMenuCommand>();
            list.Add(new CreateContactMenuItem(innerTreeView, category));
            list.Add(new SeparatorMenuCommand());
            list.Add(new CreateFolderMenuItem(innerTreeView));
            list.Add(new RenameFolderMenuItem(innerTreeView));
            list.Add(new DeleteFolderMenuItem(innerTreeView));

            // adding default items to the reference
            defaultContextMenuItems = list.ToArray();
            referenceContextMenuItems = defaultContextMenuItems;
        }

        /// <summary>
        /// Interface conformance method.
        /// Loads the node and sub nodes from the database.
        /// 
        /// Override to provide the sub nodes.
        /// </summary>
        public override void Load()
        {
            if (Loaded) return;

            try
            {
                base.Load();
                // Nodes.Clear also removes the "Loading..." placeholder added when the parent was
                // loaded.
                Nodes.Clear();

                // folders
                List<IContactFolderInfo> folderInfos = BusinessAdapter.Instance.ContactFolder.GetSubFolders(Folder.ID);

                // FolderInfos will be distinct
                List<int> folderIds = new List<int>();
                foreach (IContactFolderInfo folderInfo in folderInfos)
                {
                    FolderTreeNode node = new FolderTreeNode(folderInfo, Category, TreeView as BaseTreeView);
                    folderIds.Add(node.Folder.ID);
                    if (TreeView is ContactTreeView)
                    {
                        (TreeView as ContactTreeView).AddNode(Nodes, node);
                    }
                    else
                    {
                        Nodes.Add(node);
                    }
                }

                // As in CategoryTreeNode, the child check runs on the UI thread before the
                // contacts are added; unlike there, this load calls no BeginUpdate or EndUpdate.
                TreeView.Invoke(new Action<List<int>>(ThreadSafeLoadContactFolders), new object[] { folderIds });

                // contacts
                List<DDQueryParameter> parameters = new List<DDQueryParameter>();
                // This is the only parameter, so the " OR " joiner joins nothing else and the
                // query matches contacts in this folder alone.
                parameters.Add(new DDQueryParameter(KnownContactAttributeRoles.FOLDER, Folder.ID, " OR ", " = "));

                List<IDataDrivenEntityInfoDescriptor> descriptors = EntityUtil.Instance.Session.Find(KnownDataDrivenEntities.CONTACT, parameters);
                foreach (IDataDrivenEntityInfoDescriptor descriptor in descriptors)
                {
                    ContactTreeNode node = new ContactTreeNode(descriptor, TreeView as BaseTreeView);
                    if (TreeView is ContactTreeView)
                    {
                        (TreeView as ContactTreeView).AddNode(Nodes, node);
                    }
                    else
                    {
                        Nodes.Add(node);
                    }
                }

                Loaded = true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Thread-safe method to load retrieved of contact folders
        /// </summary>
        /// <param name="folderIds"></param>
        private void ThreadSafeLoadContactFolders(List<int> folderIds)
        {
            try
            {
                // exit method if no folder Ids
                if (folderIds.Count == 0) return;

                // Get back a set of folders which have child nodes
                List<int> folderIdsMarked = ContactCategoryMgmtSessionSingleton.Session.GetFoldersWithChildren(folderIds);

                // Marked as folders with children so load dummy
                CategoryTreeNode categoryTreeNode = ContactViewerUtil.GetCategoryTreeNode(TreeView.Nodes[0], Category);
                foreach (int id in folderIdsMarked)
                {
                    FolderTreeNode selectedFolderNode = ContactViewerUtil.GetFolderTreeNode(categoryTreeNode, id);
                    selectedFolderNode.Nodes.Add("Loading...");
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }

    /// <summary>
    /// A class that represents a contact node in the treeview that contains a list of
    /// all the contacts.
    /// </summary>
    public class ContactTreeNode : ContactBaseTreeNode
    {
        /// <summary>
        /// Creates a new instance of the contact node
        /// </summary>
        /// <param name="descriptor">The contact being represented by the node</param>
        /// <param name="innerTreeView">A reference to the BaseTreeView that this node
        /// is contained within</param>
        public ContactTreeNode(IDataDrivenEntityInfoDescriptor descriptor, BaseTreeView innerTreeView)
            : base(descriptor.Name, innerTreeView)
        {
            ImageIndex = CMSImageList.Instance.Contact;
            SelectedImageIndex = ImageIndex;
            Tag = descriptor;
        }

        /// <summary>
        /// Gets/Sets the contact contained in this node.
        /// </summary>
        public IDataDrivenEntityInfoDescriptor Contact
        {
            get
            {
                return Tag as IDataDrivenEntityInfoDescriptor;
            }
            set
            {
                Tag = value;
                Text = value.Name;
            }
        }

        /// <summary>
        /// Required to Override Abstract Method
        /// </summary>
        /// <param name="innerTreeView"></param>
        protected override void InitializeContextMenuItems(BaseTreeView innerTreeView)
        {
            // menu items more specific to the node
            ConstructMenuItems(innerTreeView, null);
        }

        /// <summary>
        /// Required to Override Abstract Method
        /// </summary>
        /// <param name="innerTreeView"></param>
        /// <param name="propView"></param>
        protected override void InitializeContextMenuItems(BaseTreeView innerTreeView, IContactPropertiesView propView)
        {
            // menu items more specific to the node
            ConstructMenuItems(innerTreeView, propView);
        }

        /// <summary>
        /// Constructs the menu commands
        /// </summary>
        private void ConstructMenuItems(BaseTreeView innerTreeView, IContactPropertiesView propView)
        {
            // get the selected contacts
            List<TreeNode> selectedNodes = new List<TreeNode>();
            // Without multi-select the single selected node is used; it may be null, in which case
            // the type check below returns with no menu built.
            if (innerTreeView.MultiSelect == false)
                selectedNodes.Add(innerTreeView.SelectedNode);
            else
            {
                // In multi-select, a single selection or none falls back to SelectedNode, so
                // right-clicking one node works even when SelectedNodes is empty.
                if (innerTreeView.SelectedNode != null && innerTreeView.SelectedNodes.Count <= 1)
                    selectedNodes.Add(innerTreeView.SelectedNode);
                else
                    selectedNodes.AddRange(innerTreeView.SelectedNodes);
            }
            List<IDataDrivenEntityInfoDescriptor> selectedContacts = new List<IDataDrivenEntityInfoDescriptor>(selectedNodes.Count);
            foreach (TreeNode tNode in selectedNodes)
            {
                // If any selected node is not a contact, the method returns and leaves the
                // previous menu arrays unchanged.
                if (!(tNode is ContactTreeNode)) return;
                selectedContacts.Add((tNode as ContactTreeNode).Contact);
            }

            if (selectedContacts.Count == 0)
            {
                // no node selected
                return;
            }
            else if (selectedContacts.Count == 1)
            {
                // single node selected
                IDataDrivenEntityInfoDescriptor selectedContact = selectedContacts[0];
                // The array gets 12 slots when the contact has an access control list, but no item
                // is ever written to slot 11, and slots 4 to 6 are always left null.
                int multiCountIndex = (selectedContact.AccessControlList == null) ? 11 : 12;

                defaultContextMenuItems = new CMSMenuCommand[multiCountIndex];
                defaultContextMenuItems[0] = new OpenContactMenuItem(selectedContact, propView);
                defaultContextMenuItems[1] = new DeleteContactMenuItem(selectedContact);
                defaultContextMenuItems[2] = new MoveContactMenuItem(selectedContact);
                defaultContextMenuItems[3] = new SeparatorMenuCommand();
                defaultContextMenuItems[7] = new EmailContactMenuItem(selectedContact);
                defaultContextMenuItems[8] = new CreateDiaryEntryMenuItem(selectedContact);
                defaultContextMenuItems[9] = new CopyContactMenuItem(selectedContact);
                defaultContextMenuItems[10] = new CopyContactAddressMenuItem(selectedContact);

                // The reference menu always has 13 slots: the default items plus an open-reference
                // item and extra separators, laid out by hand index by index.
                referenceContextMenuItems = new CMSMenuCommand[13];

                referenceContextMenuItems[0] = defaultContextMenuItems[0];
                referenceContextMenuItems[1] = defaultContextMenuItems[1];
                referenceContextMenuItems[2] = defaultContextMenuItems[2];
                referenceContextMenuItems[3] = defaultContextMenuItems[3];
                referenceContextMenuItems[4] = new OpenContactReferenceMenuItem(innerTreeView, selectedContact);
                referenceContextMenuItems[5] = new SeparatorMenuCommand();
                // Default slots 4 and 5 are never filled, so reference slots 6 and 7 always end up
                // null.
                referenceContextMenuItems[6] = defaultContextMenuItems[4];
                referenceContextMenuItems[7] = defaultContextMenuItems[5];
                referenceContextMenuItems[8] = new SeparatorMenuCommand();
                referenceContextMenuItems[9] = defaultContextMenuItems[7];
                referenceContextMenuItems[10] = defaultContextMenuItems[8];
                referenceContextMenuItems[11] = defaultContextMenuItems[9];
                referenceContextMenuItems[12] = defaultContextMenuItems[10];
            }
        }

        /// <summary>
        /// Interface conformance method.
        /// Loads the node and sub nodes from the database.
        /// 
        /// Override to provide the sub nodes.
        /// </summary>
        public override void Load()
        {
            // Unlike the category and folder nodes, there is no Loaded check here, so the parties
            // are read again from the store on every load.
            base.Load();

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Nodes.Clear();

                IDataDrivenInfo dataDrivenInfo = EntityUtil.Instance.Session.FindByPrimaryKey(Contact.ModelId, Contact.ID);
                // A contact missing from the store leaves the node with no children after the
                // Clear above.
                if (dataDrivenInfo == null) return;

                // Carry on if we have the entity attribute, its value being an IDataDrivenOneToManyInfo or 
                // an ArrayList with a single item, the single item being an IDataDrivenOneToManyInfo.
                IDataDrivenAttribute attr = EntityUtil.GetAttribute(KnownContactAttributeRoles.ENTITY, dataDrivenInfo);
                // The entity must be a single one-to-many value, either given directly or as a
                // collection holding exactly one item; any other shape yields no child nodes.
                if (attr == null || !(attr.Value is IDataDrivenOneToManyInfo ||
                    (attr.Value is OneToManyCollection && (attr.Value as OneToManyCollection).Count == 1))) return;

                IDataDrivenInfo entity = attr.Value is IDataDrivenOneToManyInfo
                    ? attr.Value as IDataDrivenOneToManyInfo : (attr.Value as OneToManyCollection)[0];

                if (entity == null) return;

                // Carry on if we have the parties attribute, and it has a value and is an ArrayList
                attr = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, entity);
                if (attr == null || !(attr.Value is OneToManyCollection) || (attr.Value as OneToManyCollection).Count == 0) return;

                foreach (IDataDrivenOneToManyInfo des in (attr.Value as OneToManyCollection))
                {
                    // Carry on if we have the name attribute, and it has a value and is an ArrayList with a single 
                    // value
                    IDataDrivenAttribute nameAttr = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, des);
                    // Parties without exactly one name value are skipped, so the others still get
                    // nodes.
                    if ((nameAttr == null) || !(nameAttr.Value is OneToManyCollection) || !((nameAttr.Value as OneToManyCollection).Count == 1)) continue;

                    IDataDrivenInfo nameInfo = (nameAttr.Value as OneToManyCollection)[0];

                    // Child nodes here are added only through ContactTreeView.AddNode, so this
                    // load expects the tree to be a ContactTreeView.
                    ContactTreeNode node = new ContactTreeNode(new DataDrivenEntityInfoDescriptor(nameInfo), TreeView as ContactTreeView);
                    (TreeView as ContactTreeView).AddNode(Nodes, node);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // The finally block resets the cursor even when an early return or an exception
                // ends the load.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
