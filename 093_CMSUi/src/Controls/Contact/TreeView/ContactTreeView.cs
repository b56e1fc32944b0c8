/*
 * A tree of contacts arranged as one root node, then contact categories, then their folders; each
 * contact sits under a folder or directly under its category. InitializeData clears the tree and
 * builds the root and category nodes, giving each category its folders and a blank placeholder
 * child. Nodes derived from ContactBaseTreeNode fill themselves in through Load just before they
 * expand. LoadContacts places contact records separately and relies on the root built by
 * LoadContactCategories being Nodes[0]. Root, category and folder nodes cannot be checked, and
 * CheckedContacts gathers contact descriptors from the whole tree.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;

using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Controls.Contact.Viewers;

using CMS.Util;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.Util;
using CMS.Business.Security;
using CMS.Business.Domain;
using CMS.Business.Archive.Util;

namespace CMS.Ui.Controls.Contact.TreeView
{
    public class ContactTreeView : BaseTreeView
    {
        /// <summary>
        /// Returns a list of contacts that have been checked
        /// </summary>
        public List<IDataDrivenEntityInfoDescriptor> CheckedContacts
        {
            // A new list is built on each read by walking the whole tree. An empty tree yields an
            // empty list.
            get 
            {
                List<IDataDrivenEntityInfoDescriptor> checkedContacts = new List<IDataDrivenEntityInfoDescriptor>();
                foreach (TreeNode childNode in Nodes)
                {
                    AddCheckedContacts(childNode, checkedContacts);
                }
                return checkedContacts;
            }
        }

        /// <summary>
        /// Walks depth-first in pre-order: a checked contact is added before its children are
        /// visited, so the result follows top-to-bottom tree order.
        /// </summary>
        private void AddCheckedContacts(TreeNode parentTreeNode, List<IDataDrivenEntityInfoDescriptor> contacts)
        {
            if (parentTreeNode == null)
            {
                return;
            }

            if ((parentTreeNode is ContactTreeNode) && parentTreeNode.Checked)
            {
                contacts.Add(((ContactTreeNode)parentTreeNode).Contact);
            }
            
            if (parentTreeNode.Nodes != null)
            {
                foreach (TreeNode childTreeNode in parentTreeNode.Nodes)
                {
                    AddCheckedContacts(childTreeNode, contacts);
                }
            }
        }

        public ContactTreeView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The BeforeCheck handler is wired once per instance, so the check rule holds before any
        /// data is loaded.
        /// </summary>
        private void InitializeComponent()
        {
            ImageList = CMSImageList.Instance.Icons;
            BeforeCheck += new TreeViewCancelEventHandler(ValidateCheck);
        }

        public void InitializeData()
        {
            // BeginUpdate and EndUpdate suspend redrawing while the nodes are rebuilt.
            BeginUpdate();
            Nodes.Clear();

            //Get the Contact Categories and populate the Tree accordingly.
            LoadContactCategories();

            BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);
            EndUpdate();
        }

        /// <summary>
        /// Only nodes derived from ContactBaseTreeNode load on expand; other node types expand with
        /// the children they already have.
        /// </summary>
        private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            ContactBaseTreeNode baseTreeNode = e.Node as ContactBaseTreeNode;
            if (baseTreeNode != null)
            {
                baseTreeNode.Load();
            }
        }

        /// <summary>
        /// Expects an empty Nodes collection, because the root added here must be Nodes[0] for
        /// every later lookup.
        /// </summary>
        public void LoadContactCategories()
        {
            try
            {
                Nodes.Add(new ContactRootTreeNode(this));

                // GetAllAndRelease collects the category query into an ArrayList, and the foreach
                // casts each entry to ContactCategoryInfo.
                ArrayList categories = IteratorUtil.GetAllAndRelease(CMS.Ui.Util.BusinessAdapter.Instance.ContactCategory.GetAllContactCategorys());
                foreach (ContactCategoryInfo categoryInfo in categories)
                {
                    CategoryTreeNode categoryNode = new CategoryTreeNode(categoryInfo, this);

                    ContactViewerUtil.GetCategoryTreeNode(Nodes[0], categoryInfo);
                    Nodes[0].Nodes.Add(categoryNode);
                    
                    //Add the folders for each contact category
                    ContactViewerUtil.LoadCategoryFolders(categoryInfo, categoryNode, this);
                    // The empty-text child gives each category a child node before its contents
                    // are loaded, which lets it be expanded so OnBeforeExpand can call Load.
                    categoryNode.Nodes.Add("");
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // A failure is logged and the full exception text is shown. Nodes added before the
                // failure stay in the tree.
                MessageBox.Show("Failed to load the Contact Viewer due to: " + ex.ToString(), DomainManager.Instance.CaseSingular + " Contact Viewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Call this after LoadContactCategories: each contact is matched by its category attribute
        /// to a category node under Nodes[0].
        /// </summary>
        public void LoadContacts()
        {
            try
            {
                //Load all contacts.. there may be alot
                List<IDataDrivenInfo> contacts = ZipUtil.DecompressSerialisedBytes<List<IDataDrivenInfo>>(EntityUtil.Instance.Session.FindAllInfo(KnownDataDrivenEntities.CONTACT));
                // Contacts are placed in the order returned. For example, category 3 with folder 7
                // goes under folder 7 of category 3's node. Category 3 with an unmatched folder 9
                // goes directly under category 3. A contact whose category 5 has no node is
                // skipped.
                foreach (IDataDrivenInfo descriptor in contacts)
                {
                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.CATEGORY, descriptor);

                    // A contact with no category value cannot be placed and is left out of the
                    // tree.
                    if (attribute == null || attribute.Value == null)
                    {
                        continue;
                    }

                    // Convert.ToInt32 throws on a non-numeric value, which ends the whole load
                    // through the catch block.
                    CategoryTreeNode categoryNode = ContactViewerUtil.GetCategoryTreeNode(Nodes[0], Convert.ToInt32(attribute.Value));
                    if(categoryNode == null)
                    {
                        continue;
                    }

                    ContactTreeNode contactTreeNode = new ContactTreeNode(new DataDrivenEntityInfoDescriptor(descriptor), this);

                    attribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.FOLDER, descriptor);

                    if (attribute == null || attribute.Value == null)
                    {
                        // A contact with no folder attribute is placed directly under its
                        // category.
                        categoryNode.Nodes.Add(contactTreeNode);
                        continue;
                    }

                    FolderTreeNode folderNode = ContactViewerUtil.GetFolderTreeNode(categoryNode, Convert.ToInt32(attribute.Value));

                    // An unknown folder ID falls back to the category node, so the contact is
                    // still shown.
                    if (folderNode == null)
                    {
                        categoryNode.Nodes.Add(contactTreeNode);
                    }
                    else
                    {
                        folderNode.Nodes.Add(contactTreeNode);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to load the Contact Viewer due to: " + ex.ToString(), DomainManager.Instance.CaseSingular + " Contact Viewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cancelling BeforeCheck keeps root, category and folder nodes unchecked, so ticks land
        /// only on other node types such as contacts.
        /// </summary>
        private void ValidateCheck(object sender, TreeViewCancelEventArgs e)
        {
            if ((e.Node is FolderTreeNode) || (e.Node is CategoryTreeNode) || (e.Node is ContactRootTreeNode))
            {
                e.Cancel = true;
            }
        }
    }
}
