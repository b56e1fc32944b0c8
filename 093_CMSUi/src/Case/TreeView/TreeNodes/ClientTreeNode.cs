/*
 * Represents one client in a case tree. Tag holds the client descriptor, DisplayProperties returns
 * the client's summary attributes, and Load fills the node once with that client's open top-level
 * cases that the logged-on user may see. A failure during Load is shown in a message box and still
 * leaves the node marked loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Localisation;

namespace CMS.Ui.Case.TreeView.TreeNodes
{
    /// <summary>
    /// Summary description for ClientTreeNode.
    /// </summary>
    public class ClientTreeNode : BaseTreeNode
    {
        /// <summary>
        /// Create a new instance of ClientTreeNode
        /// </summary>
        public ClientTreeNode(IClientInfoDescriptor clientDes)
        {
            Text = clientDes.Name;
            Tag = clientDes;
            ImageIndex = CMSImageList.Instance.Client;
            SelectedImageIndex = CMSImageList.Instance.Client;
        }

        /// <summary>
        /// Level compared with the tree's Depth before cases are loaded; shared by all client
        /// nodes.
        /// </summary>
        static CMSDepth depth = CMSDepth.Case;

        public override Hashtable DisplayProperties
        {
            get
            {
                IDDInfoDescriptor descriptor = Tag as IDDInfoDescriptor;
                if (descriptor == null) return new Hashtable();

                // Case descriptors use the CASE entity key, and other descriptors use their own
                // ModelId. When the cached attribute list is null or empty, the client is fetched
                // by the descriptor ID, its attributes are built and stored back, so later calls
                // read the cache.
                List<IDataDrivenEntityDescriptorAttribute> attributes = EntityUtil.Instance.Session.GetDescriptors(descriptor is ICaseInfoDescriptor ? KnownDataDrivenEntities.CASE : descriptor.ModelId, descriptor.ID);
                if (attributes == null || attributes.Count == 0)
                {
                    IClientInfo client = ClientMgmtSessionSingleton.Session.GetClientByID(descriptor.ID);
                    if (client != null)
                    {
                        attributes = EntityUtil.GetDescriptorAttributes(client);
                        EntityUtil.Instance.Session.SetDescriptors(client, attributes);
                    }
                }

                // Keeps only the attributes flagged for summary display, keyed by attribute name.
                CMSHashtable summaryAttributes = new CMSHashtable();
                foreach (IDataDrivenEntityDescriptorAttribute attribute in attributes)
                {
                    if (attribute.SummaryDisplay)
                    {
                        summaryAttributes[attribute.Name] = attribute.Value;
                    }
                }

                return summaryAttributes;
            }
        }

        public override void Load()
        {
            if (loaded)
                return;

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                Nodes.Clear();
                if (!AllowDepth(((CMSTreeView)this.TreeView).Depth, depth)) return;

                List<ICaseInfoDescriptor> caseDescriptors = BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID((this.Tag as IClientInfoDescriptor).ID);
                foreach (ICaseInfoDescriptor descriptor in caseDescriptors)
                {
                    // Skips closed cases, cases that have a parent relation (so only top-level
                    // cases appear) and cases the user may not see.
                    if (descriptor.Closed) continue;

                    // Gets the parent id from the cache...
                    int parentId = BusinessAdapter.Instance.Relationship.GetParentId(descriptor.ID);
                    if (parentId != InfoBase.INVALID_ID) continue;

                    if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, descriptor))
                    {
                        continue;
                    }

                    CaseTreeNode node = null;
                    // Nodes was cleared above, so this lookup only stops a case that the fetch
                    // returned twice from getting two nodes. It casts every child to CaseTreeNode,
                    // which holds for the nodes added here.
                    foreach (CaseTreeNode n in this.Nodes)
                    {
                        if (n.CaseDescriptor.ID == descriptor.ID)
                        {
                            node = n;
                            break;
                        }
                    }
                    if (node == null)
                    {
                        node = new CaseTreeNode(descriptor);
                        Nodes.Add(node);
                    }
                }
            }
            catch (Exception)
            {
                // The exception detail is discarded; the message is a localized text formatted
                // with the client name.
                MessageBox.Show(string.Format(Local.Instance.GetText(200099, DomainManager.Instance.CaseSingular), (this.Tag as IClientInfoDescriptor).Name), DomainManager.Instance.Domain + " - " + DomainManager.Instance.CaseSingular + " Viewer - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                loaded = true;
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
