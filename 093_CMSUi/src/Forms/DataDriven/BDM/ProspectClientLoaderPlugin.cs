/*
 * Adds a "Prospects" folder under client nodes in the client/case tree and fills it with the
 * client's prospect records whose Stage is not "Closed". It also keeps that folder in step with
 * prospect notifications. ProspectClientLoaderPlugin.Load builds the folder when a client node is
 * loaded. The static Prospects query and static Load fill the folder, and the folder's Refresh
 * command calls them again. OnEvent moves each notification onto the tree view's UI thread, where
 * ThreadSafeOnEvent finds the client node with the matching entity id and removes, adds or updates
 * the prospect's node. ProspectInfoNode takes its display text from the descriptor's Description
 * attribute whenever its Oid is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Client.TreeView;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.DataDriven;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms.DataDriven.BDM
{
    /// <summary>
    /// Folder node for one client's prospects; it keeps the client's descriptor so Refresh can run
    /// the query again.
    /// </summary>
    public class ProspectsInfoNode : InfoTreeNode
    {
        #region constructors 

        public ProspectsInfoNode(IDDInfoDescriptor parentDesc, IDataDrivenModel model)
        {
            this.model = model;
            ImageIndex = SelectedImageIndex = CMSImageList.Instance.Folder;
            Text = "Prospects";
            this.parentDesc = parentDesc;
        }
        #endregion constructors 
        #region public properties 

        /// <summary>
        /// The list is built anew on each get, so the getter only ever offers Refresh; a value
        /// assigned through the setter goes to the base class and is not read back here.
        /// </summary>
        public override System.Collections.ArrayList MenuCommands
        {
            get
            {
                System.Collections.ArrayList menus = new System.Collections.ArrayList();
                menus.Add(new RefreshProspectsMenuCommand(this));
                return menus;
            }
            set
            {
                base.MenuCommands = value;
            }

        }
        #endregion public properties 

        #region data members 

        IDataDrivenModel model = null;
        /// <summary>
        /// Public so the Refresh command and the static Load can re-query with it.
        /// </summary>
        public IDDInfoDescriptor parentDesc = null;

        #endregion data members 

        #region inner classes
        public class RefreshProspectsMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
        {
            ProspectsInfoNode node = null;
            public RefreshProspectsMenuCommand(ProspectsInfoNode node)
            {
                Text = "Refresh";
                this.node = node;
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                // Passing null for the list makes Load run the Prospects query on the folder's
                // parentDesc, then clear and rebuild the children.
                ProspectClientLoaderPlugin.Load(node, node.parentDesc, null);
            }
        }
        #endregion inner classes
    }

    /// <summary>
    /// Node for a single prospect record: Oid holds the prospect's descriptor, while desc holds the
    /// owning client's descriptor.
    /// </summary>
    public class ProspectInfoNode : InfoTreeNode
    {
        #region constructors 

        public ProspectInfoNode(IDataDrivenEntityInfoDescriptor prospectDesc, IDDInfoDescriptor desc)
        {
            // Assigning through the Oid setter also sets Text from the descriptor's Description
            // attribute.
            this.Oid = prospectDesc;
            this.desc = desc;
            ImageIndex = SelectedImageIndex = CMSImageList.Instance.Contact;
        }
        #endregion constructors 
        #region public properties 

        public IDDInfoDescriptor Desc
        {
            get { return desc; }
            set { desc = value; }
        }
        /// <summary>
        /// Each command is created on every get and bound to the current InfoDescriptor, so after
        /// an update replaces the descriptor, the menu acts on the new one.
        /// </summary>
        public override System.Collections.ArrayList MenuCommands
        {
            get
            {
                System.Collections.ArrayList menus = new System.Collections.ArrayList();
                menus.Add(new OpenMenuCommand(this.InfoDescriptor));
                menus.Add(new DeleteMenuCommand(this.InfoDescriptor));
                menus.Add(new SeparatorMenuCommand());
                menus.Add(new ConvertToMatterMenuCommand(this.InfoDescriptor));
                menus.Add(new SetStageMenuCommand(this.InfoDescriptor));
                return menus;
            }
            set
            {
                base.MenuCommands = value;
            }
        }

        #endregion public properties 

        #region public overriden methods 
        public override void OnDoubleClick()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Loads the full record by model id and id; if it no longer exists, the
                // double-click does nothing.
                IDataDrivenInfo info = EntityUtil.Instance.Session.FindByPrimaryKey(this.Oid.ModelId, this.Oid.ID);
                if (info == null)
                {
                    return;
                }
                DataDrivenUiUtil.OpenInfo(info, string.Empty);
            }
            catch (Exception ex)
            {
                // Errors are logged but not shown to the user; the finally block still restores
                // the cursor.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion public overridden methods 

        /// <summary>
        /// InfoDescriptor is an alias for Oid, so setting it, as the update path in
        /// ThreadSafeOnEvent does, also refreshes the node's text.
        /// </summary>
        public override IDDInfoDescriptor InfoDescriptor
        {
            get
            {
                return this.Oid;
            }
            set
            {
                this.Oid = value;
            }
        }
        public override IDDInfoDescriptor Oid
        {
            get
            {
                return base.Oid;
            }
            set
            {
                base.Oid = value;
                IDataDrivenEntityInfoDescriptor descriptor = value as IDataDrivenEntityInfoDescriptor;
                if (descriptor != null)
                {
                    IDataDrivenEntityDescriptorAttribute at = descriptor.GetAttribute("Description");
                    // Text changes only for a non-blank Description; otherwise the node keeps its
                    // previous text, which is empty for a newly built node.
                    if (at != null && !string.IsNullOrWhiteSpace(at.Value))
                    {
                        this.Text = at.Value;
                    }
                }
            }
        }

        #region data members
        IDDInfoDescriptor desc = null;
        #endregion data members

    }

    public class ProspectClientLoaderPlugin : IClientExtenderPlugin, IPluginType
    {
        #region constructors

        public ProspectClientLoaderPlugin()
        {
            // Looked up once at construction; if there is no Prospect model this stays null and
            // Load adds nothing.
            model = DDMdlCache.Instance.GetModel("Prospect");
        }

        #endregion constructors
        #region public properties

        public PluginType PluginType
        {
            get
            {
                return PluginType.SecondaryCoreProduct;
            }
        }
        /// <summary>
        /// Looks the model up again on every call and also requires a Stage attribute, because the
        /// open/closed filtering depends on that field.
        /// </summary>
        public bool Supported
        {
            get
            {
                IDataDrivenModel model = DDMdlCache.Instance.GetModel("Prospect");
                if (model == null)
                {
                    CMSLogger.Logger.Debug("There's no Prospect form, so we won't show Prospects in the Client View");
                    return false;
                }
                IDataDrivenAttributeModel at = EntityUtil.GetAttribute("Stage", model, false);
                if (at == null)
                {
                    CMSLogger.Logger.Debug("There's no Stage field on the Prospect form, so we won't show Prospects in the Client View");
                    return false;
                }
                return true;
            }
        }

        public string ModelId
        {
            get
            {
                return model.ID;
            }
        }
        #endregion pubilc properties

        #region public methods

        public void Load(BaseTreeView treeView, ClientTreeNode clientNode)
        {
            // Only the client/case tree view gets prospect folders; other tree views are left
            // untouched.
            if (!(treeView is ClientCaseTreeView))
            {
                return;
            }

            if (model != null)
            {
                List<IDataDrivenEntityInfoDescriptor> infos = Prospects(clientNode.InfoDescriptor);
                // The folder is added only when the client has at least one open prospect, so
                // clients without one get no empty folder.
                if (infos.Count > 0)
                {
                    ProspectsInfoNode prospectsNode = clientNode.Nodes[clientNode.Nodes.Add(new ProspectsInfoNode(clientNode.InfoDescriptor, model))] as ProspectsInfoNode;
                    // Hands over the list already fetched, so the static Load does not query a
                    // second time.
                    Load(prospectsNode, clientNode.Oid, infos);
                }
            }
        }
        public void OnEvent(ObjectEventArgs e, BaseTreeView treeView)
        {
            ClientCaseTreeView t = treeView as ClientCaseTreeView;
            if (t == null)
            {
                return;
            }
            // Control.Invoke runs the handler synchronously on the thread that owns the tree view,
            // since tree nodes must be changed there; the argument fits the delegate's
            // ClientCaseTreeView parameter because of the check above.
            t.Invoke(new ThreadSafeMethod(ThreadSafeOnEvent), e, treeView);

        }

        #endregion public methods
        #region private methods
        /// <summary>
        /// The event object is either a full prospect record or only its descriptor. The first step
        /// derives the id of the entity that owns the prospect, which is then matched against each
        /// client node's EntityId.
        /// </summary>
        private void ThreadSafeOnEvent(ObjectEventArgs e, ClientCaseTreeView clientCaseTreeView)
        {
            IDataDrivenInfo prospectInfo = e.EventObject as IDataDrivenInfo;
            int entityId = InfoBase.INVALID_ID;
            if (prospectInfo == null)
            {
                IDataDrivenEntityInfoDescriptor desc = e.EventObject as IDataDrivenEntityInfoDescriptor;
                // Case-insensitive model comparison; descriptors of other models are ignored.
                if (desc == null || string.Compare(desc.ModelId, this.ModelId, true) != 0)
                {
                    return;
                }
                IDataDrivenEntityDescriptorAttribute at = desc.GetAttribute("EntityId");
                if (at == null)
                {
                    return;
                }
                // If the value does not parse, TryParse leaves entityId at 0, which passes the -1
                // check and simply matches no client unless one has entity id 0.
                int.TryParse(at.Value, out entityId);
                if (entityId == -1)
                {
                    return;
                }
            }
            else
            {
                IDataDrivenInfo entity = EntityUtil.GetAggregatedEntity(prospectInfo);
                // A full record is used only if it has an aggregated entity and belongs to this
                // plugin's model.
                if (entity == null || string.Compare(prospectInfo.ModelId, this.ModelId, true) != 0)
                {
                    return;
                }
                entityId = entity.ID;
            }

            // Only the first client node with a matching entity id is changed, because the loop
            // ends with the break below.
            foreach (ClientTreeNode node in clientCaseTreeView.GetClientTreeNodes())
            {
                IClientInfoDescriptor cl = node.InfoDescriptor as IClientInfoDescriptor;
                if (cl == null)
                {
                    continue;
                }
                if (entityId != cl.EntityId)
                {
                    continue;
                }
                if (prospectInfo == null)
                {
                    // Descriptor-only events load the record here, at most once; for a deleted
                    // record this can come back null.
                    prospectInfo = EntityUtil.Instance.Session.FindByPrimaryKey(this.ModelId, (e.EventObject as IDDInfoDescriptor).ID);
                }

                string stage = EntityUtil.GetAttributeValue<string>("Stage", prospectInfo, string.Empty);
                // Deletions and any stage beginning with "Closed" (for example "Closed Won") take
                // the node out of the tree; the check is case-sensitive.
                if (e.EventType == NotificationType.DELETE || stage.StartsWith("Closed"))
                {
                    // create is false so a removal never builds a folder just to find it empty.
                    ProspectsInfoNode prospectsNode = GetProspectsInfoNode(node, false);
                    if (prospectsNode == null)
                    {
                        return;
                    }
                    ProspectInfoNode prospectNode = null;
                    if (prospectInfo != null)
                    {
                        prospectNode = GetProspectInfoNode(node, prospectsNode, prospectInfo);
                    }
                    else
                    {
                        // The record is already gone, so match the node by the descriptor's id.
                        foreach (TreeNode n in prospectsNode.Nodes)
                        {
                            ProspectInfoNode pn = n as ProspectInfoNode;
                            if (pn != null && pn.InfoDescriptor.ID == (e.EventObject as IDDInfoDescriptor).ID)
                            {
                                prospectNode = pn;
                                break;
                            }
                        }
                    }
                    if (prospectNode == null)
                    {
                        return;
                    }
                    prospectNode.Remove();
                    // Drops the emptied folder, matching Load, which never adds an empty one.
                    if (prospectsNode.Nodes.Count == 0)
                    {
                        prospectsNode.Remove();
                    }
                }
                else if (e.EventType == NotificationType.CREATE)
                {
                    // Builds the folder if needed and appends a node for the new record without
                    // searching for an existing one.
                    GetProspectsInfoNode(node, true).Nodes.Add(new ProspectInfoNode(new DataDrivenEntityInfoDescriptor(prospectInfo), node.InfoDescriptor));
                }
                else if (e.EventType == NotificationType.UPDATE)
                {
                    // Finds or creates both the folder and the node. Replacing InfoDescriptor then
                    // refreshes the text through the Oid setter, so an update to an open prospect
                    // that is not yet shown adds it.
                    GetProspectInfoNode(node, GetProspectsInfoNode(node, true), prospectInfo, true).InfoDescriptor = new DataDrivenEntityInfoDescriptor(prospectInfo);
                }
                break;
            }

        }
        /// <summary>
        /// Returns the first folder under the client node; a new folder is appended only when
        /// create is true.
        /// </summary>
        private ProspectsInfoNode GetProspectsInfoNode(ClientTreeNode clientNode, bool create)
        {
            ProspectsInfoNode prospectsNode = null;
            foreach (TreeNode node in clientNode.Nodes)
            {
                if (node is ProspectsInfoNode)
                {
                    prospectsNode = node as ProspectsInfoNode;
                    break;
                }
            }
            if (prospectsNode == null && create)
            {
                prospectsNode = clientNode.Nodes[clientNode.Nodes.Add(new ProspectsInfoNode(clientNode.InfoDescriptor, this.model))] as ProspectsInfoNode;
            }
            return prospectsNode;
        }
        /// <summary>
        /// Matches child nodes by record id. With create false, it returns null when either the
        /// folder or the node is missing.
        /// </summary>
        private ProspectInfoNode GetProspectInfoNode(ClientTreeNode clientNode, ProspectsInfoNode psnode, IDataDrivenInfo info, bool create = false)
        {
            if (psnode == null)
            {
                if (create)
                {
                    psnode = GetProspectsInfoNode(clientNode, true);
                }
                else
                {
                    return null;
                }
            }
            ProspectInfoNode node = null;
            foreach (TreeNode n in psnode.Nodes)
            {
                if (n is ProspectInfoNode && (n as ProspectInfoNode).InfoDescriptor.ID == info.ID)
                {
                    node = n as ProspectInfoNode;
                    break;
                }
            }
            if (node == null && create)
            {
                node = psnode.Nodes[psnode.Nodes.Add(new ProspectInfoNode(new DataDrivenEntityInfoDescriptor(info), clientNode.InfoDescriptor))] as ProspectInfoNode;
            }
            return node;
        }
        #endregion private methods 

        #region public static methods
        /// <summary>
        /// Static so the Refresh command can call it without a plugin instance. Clearing first
        /// means repeated refreshes rebuild the list rather than duplicating it.
        /// </summary>
        public static void Load(ProspectsInfoNode prospectsNode, IDDInfoDescriptor parentDesc, List<IDataDrivenEntityInfoDescriptor> infos)
        {
            if (infos == null)
            {
                infos = Prospects(prospectsNode.parentDesc);
            }
            prospectsNode.Nodes.Clear();
            foreach (IDataDrivenEntityInfoDescriptor info in infos)
            {
                prospectsNode.Nodes.Add(new ProspectInfoNode(info, parentDesc));
            }
        }
        /// <summary>
        /// Queries the prospect-model aggregates linked to the given owner record (its ID and
        /// ModelId). The Stage != "Closed" filter is added only when the model has a Stage
        /// attribute; without it, every linked prospect is returned.
        /// </summary>
        public static List<IDataDrivenEntityInfoDescriptor> Prospects(IDDInfoDescriptor desc)
        {
            IDataDrivenModel prospectModel = DDMdlCache.Instance.GetModel("Prospect");
            List<DDQueryParameter> qparams = new List<DDQueryParameter>();
            IDataDrivenAttributeModel stage = EntityUtil.GetAttribute("Stage", prospectModel, false);
            if (stage != null)
            {
                qparams.Add(new DDQueryParameter(stage.SqlName, "Closed", " AND ", " != "));
            }
            return EntityUtil.Instance.Session.FindEntityAggregates(desc.ID, desc.ModelId, prospectModel.ID, qparams);
        }
        #endregion public static methods

        #region data members
        /// <summary>
        /// Signature matches ThreadSafeOnEvent so that it can be passed to Control.Invoke.
        /// </summary>
        protected delegate void ThreadSafeMethod(CMS.Business.Notification.ObjectEventArgs e, CMS.Ui.Client.TreeView.ClientCaseTreeView treeView);
        IDataDrivenModel model = null;
        #endregion private data members




    }
}
