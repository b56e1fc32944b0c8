/*
 * Builds, under a case or client node, a tree of the records linked to it through its data-driven
 * attributes. LoadTreeNodes fetches the case or client named by the Tag descriptor and passes each
 * attribute value to two mutually recursive helpers. CheckForAndLoadAssociatedEntity walks one
 * record's attributes, and CheckOneToManyForEntity turns a collection into tree nodes. A single
 * entity, contact or contact-context item becomes an AssociatedEntityTreeNode with its folders
 * loaded, and a larger collection becomes a OneToManyNode that groups its items. Both cases then
 * recurse with the new node as parent, and a null parentNode means the node goes directly under
 * this one.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Business.Case;
using CMS.Business.Client;

namespace CMS.Ui.Scanning.Wizard.TreeView
{
    /// <summary>
    /// A node whose Tag is the descriptor of one associated record; its children are built by
    /// LoadTreeNodes, not by Load.
    /// </summary>
    public class AssociatedEntityTreeNode : BaseTreeNode
    {
        public bool ShowDocuments
        {
            get { return _showDocuments; }
            set { _showDocuments = value; }
        }
        private bool _showDocuments = true;

        /// <summary>
        /// The label is the descriptor name, with the context added in brackets when one is given:
        /// name "Smith" and context "Buyer" give "Smith (Buyer)", while a null or empty context
        /// gives just "Smith".
        /// </summary>
        public AssociatedEntityTreeNode(IDDInfoDescriptor infoDes, string context)
        {
            Text = string.IsNullOrEmpty(context) ? infoDes.Name : infoDes.Name + " (" + context + ")";
            Tag = infoDes;
            ImageIndex = SelectedImageIndex = CMSImageList.Instance.Contact;
        }

        /// <summary>
        /// Only strips children keyed "Blank"; the associated-record children are built by a
        /// separate call to LoadTreeNodes.
        /// </summary>
        override public void Load()
        {
            RemoveBlankNodes();
        }

        public void LoadTreeNodes()
        {
            // The loaded flag is set only after a complete pass, so a pass that throws leaves it
            // false and the next call starts again.
            if (loaded)
                return;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Clearing first stops a retried pass from adding duplicates of nodes left over
                // from a failed one.
                Nodes.Clear();

                // For a case, the full case record is fetched by the descriptor's ID and each
                // attribute is examined. A single linked record is walked directly, and a
                // non-empty collection is labelled by the attribute's "label.title" UI setting, or
                // by its model name when that setting is absent.
                if (Tag is ICaseInfoDescriptor)
                {
                    ICaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID((Tag as ICaseInfoDescriptor).ID);
                    foreach (IDataDrivenAttribute attribute in (caseInfo as IDataDrivenInfo).Attributes)
                    {
                        if (attribute.Value is IDataDrivenInfo)
                        {
                            IDataDrivenInfo info = attribute.Value as IDataDrivenInfo;
                            CheckForAndLoadAssociatedEntity(info, null);
                        }
                        else if (attribute.Value is OneToManyCollection)
                        {
                            OneToManyCollection list = attribute.Value as OneToManyCollection;
                            if (list == null || list.Count == 0)
                                continue;
                            string context = attribute.Model.UiControl.Attributes.ContainsKey("label.title") ? attribute.Model.UiControl.Attributes["label.title"].ToString() : attribute.Model.Name;
                            CheckOneToManyForEntity(attribute.Value as OneToManyCollection, context, null);
                        }
                    }
                }
                else if (Tag is IClientInfoDescriptor)
                {
                    // For a client, the record is fetched by ID and its attributes are handled
                    // like a case's, except that collections get an empty context instead of a
                    // label.
                    IClientInfo clientInfo = ClientMgmtSession.Session.GetClientByID((Tag as IClientInfoDescriptor).ID);
                    foreach (IDataDrivenAttribute attribute in clientInfo.Attributes)
                    {
                        if (attribute.Value is IDataDrivenInfo)
                        {
                            CheckForAndLoadAssociatedEntity(attribute.Value as IDataDrivenInfo, null);
                        }
                        else if (attribute.Value is OneToManyCollection)
                        {
                            CheckOneToManyForEntity(attribute.Value as OneToManyCollection, string.Empty, null);
                        }
                    }
                }

                loaded = true;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user with the full exception text and also logged, and
                // the method returns without marking the node as loaded.
                MessageBox.Show(Local.Instance.GetText(500027, DomainManager.Instance.CaseSingular, (Tag as IDDInfoDescriptor).Name, ex.ToString()), Local.Instance.GetText(500019, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMSLogger.Logger.Error("Error loading associated entites " + ex.Message);
                return;
            }
            finally
            {
                // Runs on success and on failure, so the wait cursor set above is always restored.
                Cursor.Current = Cursors.Default;
            }
        }

        public void RemoveBlankNodes()
        {
            // With searchAllChildren set to true, Find matches nodes whose Name key is "Blank" at
            // every depth, not only direct children.
            TreeNode[] nodeArray = Nodes.Find("Blank", true);
            foreach (TreeNode n in nodeArray)
            {
                Nodes.Remove(n);
            }
        }

        /// <summary>
        /// Walks one record's attributes and hands any linked collections to
        /// CheckOneToManyForEntity, which builds nodes under parentNode; a null info ends this
        /// branch of the recursion.
        /// </summary>
        private void CheckForAndLoadAssociatedEntity(IDataDrivenInfo info, TreeNode parentNode)
        {
            if (info == null)
            {
                return;
            }
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                string context;
                if (attribute.Value is OneToManyCollection)
                {
                    // A collection is labelled by the record model's Instance value when that is
                    // non-empty, and otherwise by the attribute's model name.
                    context = string.IsNullOrEmpty(info.Model.Instance) ? attribute.Model.Name : info.Model.Instance;
                    OneToManyCollection list = attribute.Value as OneToManyCollection;
                    if (list.Count == 0)
                        continue;

                    CheckOneToManyForEntity(list, context, parentNode);
                }
                else if (attribute.Value is IDataDrivenInfo)
                {
                    IDataDrivenInfo valueInfo = attribute.Value as IDataDrivenInfo;
                    // A contact record is not added itself; the collection in its "Contact Name"
                    // attribute is followed instead and labelled through GetContextFromAttribute.
                    // Model IDs are compared ignoring case.
                    if (string.Compare(valueInfo.ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
                    {
                        context = GetContextFromAttribute(attribute);

                        IDataDrivenAttribute contactAttr = EntityUtil.GetAttribute("Contact Name", valueInfo);
                        CheckOneToManyForEntity(contactAttr.Value as OneToManyCollection, context, parentNode);
                    }
                    else if (string.Compare(valueInfo.ModelId, KnownDataDrivenEntities.CONTACT_CONTEXT, true) == 0)
                    {
                        // A contact-context record is followed through the collection in its
                        // "Contact" attribute instead.
                        context = GetContextFromAttribute(attribute);

                        IDataDrivenAttribute contextAttr = EntityUtil.GetAttribute("Contact", valueInfo);
                        CheckOneToManyForEntity(contextAttr.Value as OneToManyCollection, context, parentNode);
                    }
                }
            }
        }

        /// <summary>
        /// Turns one collection into nodes under parentNode, or under this node when parentNode is
        /// null, and returns at once for a null or empty collection. Each of the first three
        /// branches needs exactly one item of a known model, and anything else falls to the
        /// grouping branch.
        /// </summary>
        private void CheckOneToManyForEntity(OneToManyCollection collection, string entityContext, TreeNode parentNode)
        {
            if (collection == null || collection.Count == 0)
            {
                return;
            }
            // A single entity: when the context equals the CLIENT name, ignoring case, the
            // descriptor comes from the client that owns the entity; otherwise the entity record
            // is looked up by primary key.
            if (collection.Count == 1 && string.Compare(collection[0].ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
            {
                IDDInfoDescriptor descriptor = null;
                if (string.Compare(entityContext, KnownDataDrivenEntities.CLIENT, true) == 0)
                {
                    descriptor = ClientMgmtSession.Session.GetClientDescriptor(ClientMgmtSession.Session.GetClientIdForEntity(collection[0].ID));
                }
                else
                {
                    descriptor = new DataDrivenEntityInfoDescriptor(EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, collection[0].ID));
                }
                AssociatedEntityTreeNode associatedNode = AddToTreeNode(parentNode, entityContext, descriptor);
                // Folders are loaded at once with the model of the resolved descriptor, and then
                // the entity's own attributes are walked with the new node as parent.
                associatedNode.LoadFolders(descriptor, DDMdlCache.Instance.GetModel(descriptor.ModelId), false);
                // recursive
                CheckForAndLoadAssociatedEntity(collection[0], associatedNode);
            }
            else if (collection.Count == 1 && string.Compare(collection[0].ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
            {
                // display the contact as a node then recursive
                IDataDrivenAttribute attribute = EntityUtil.GetAttribute("Entity", collection[0]);
                // A single contact is shown as the entity its "Entity" attribute points to, while
                // the recursion below still walks the contact record itself.
                IDDInfoDescriptor descriptor = new DataDrivenEntityInfoDescriptor(EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, (attribute.Value as IDataDrivenInfo).ID));
                AssociatedEntityTreeNode associatedNode = AddToTreeNode(parentNode, entityContext, descriptor);
                associatedNode.LoadFolders(descriptor, DDMdlCache.Instance.GetModel(descriptor.ModelId), false);
                // recursive
                CheckForAndLoadAssociatedEntity(collection[0], associatedNode);
            }
            else if (collection.Count == 1 && string.Compare(collection[0].ModelId, KnownDataDrivenEntities.CONTACT_CONTEXT, true) == 0)
            {
                // display the contact as a node then recursive
                IDataDrivenAttribute contactAttribute = EntityUtil.GetAttribute("Contact Name", collection[0]);
                // A contact context is resolved in two steps, "Contact Name" and then "Entity"; if
                // the first attribute is missing or does not hold a record, nothing is added for
                // this collection.
                if (contactAttribute != null && (contactAttribute.Value is IDataDrivenInfo))
                {
                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute("Entity", (contactAttribute.Value as IDataDrivenInfo));
                    IDDInfoDescriptor descriptor = new DataDrivenEntityInfoDescriptor(EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.ENTITY, (attribute.Value as IDataDrivenInfo).ID));
                    AssociatedEntityTreeNode associatedNode = AddToTreeNode(parentNode, entityContext, descriptor);
                    associatedNode.LoadFolders(descriptor, DDMdlCache.Instance.GetModel(descriptor.ModelId), false);
                    // recursive
                    CheckForAndLoadAssociatedEntity(collection[0], associatedNode);
                }
            }
            else
            {
                // if the collection does contain an entity, create the node
                if (!CollectionContainsEntity(collection))
                    return;
                // Several items, or one item of another model, get a grouping node labelled with
                // the context, and each item is walked beneath it. This happens only when
                // CollectionContainsEntity finds a linked entity in the first item.
                OneToManyNode newNode = new OneToManyNode(entityContext);
                OneToManyNode oneToManyNode = AddToTreeNode(parentNode, entityContext, newNode);

                foreach (IDataDrivenInfo info in collection)
                {
                    // recursive
                    CheckForAndLoadAssociatedEntity(info, oneToManyNode);
                }
            }
        }

        /// <summary>
        /// Creates the node for desc labelled with entityContext and attaches it under parentNode,
        /// or under this node when parentNode is null. It returns the node so the caller can load
        /// its folders and recurse.
        /// </summary>
        private AssociatedEntityTreeNode AddToTreeNode(TreeNode parentNode, string entityContext, IDDInfoDescriptor desc)
        {
            AssociatedEntityTreeNode associatedNode = new AssociatedEntityTreeNode(desc, entityContext);
            if (associatedNode == null)
                return associatedNode;
            if (parentNode == null)
                Nodes.Add(associatedNode);
            else parentNode.Nodes.Add(associatedNode);
            return associatedNode;
        }

        /// <summary>
        /// Attaches a newly created OneToManyNode labelled with entityContext, using the same
        /// parent rule as the descriptor overload, and returns it as the parent for the
        /// collection's items.
        /// </summary>
        private OneToManyNode AddToTreeNode(TreeNode parentNode, string entityContext, OneToManyNode node)
        {
            OneToManyNode newNode = new OneToManyNode(entityContext);
            if (newNode == null)
                return newNode;
            if (parentNode == null)
                Nodes.Add(newNode);
            else
                parentNode.Nodes.Add(newNode);

            return newNode;
        }

        /// <summary>
        /// Double-clicking does nothing for this node type.
        /// </summary>
        override public void OnDoubleClick()
        {
        }

        /// <summary>
        /// Stops a lot of extra recursive calls create a One-To-Many node.
        /// </summary>
        private bool CollectionContainsEntity(OneToManyCollection collection)
        {
            // Only the first item is inspected, and a null first item gives false. It counts when
            // one of its attributes holds a single-item collection of an entity, contact or
            // contact context, or holds a record of one of those models directly. For example, an
            // attribute holding one contact record gives true, but an attribute holding a
            // collection of two entities does not.
            IDataDrivenInfo info = collection[0];
            if (info == null)
                return false;

            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                if (attribute.Value is OneToManyCollection)
                {
                    OneToManyCollection list = attribute.Value as OneToManyCollection;
                    if (list == null)
                        continue;
                    if (list.Count == 1 && string.Compare(list[0].ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
                        return true;
                    else if (list.Count == 1 && string.Compare(list[0].ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
                        return true;
                    else if (list.Count == 1 && string.Compare(list[0].ModelId, KnownDataDrivenEntities.CONTACT_CONTEXT, true) == 0)
                        return true;
                }
                else if (attribute.Value is IDataDrivenInfo)
                {
                    IDataDrivenInfo attrInfo = attribute.Value as IDataDrivenInfo;
                    if (attrInfo == null)
                        continue;

                    if (string.Compare(attrInfo.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
                        return true;
                    if (string.Compare(attrInfo.ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
                        return true;
                    if (string.Compare(attrInfo.ModelId, KnownDataDrivenEntities.CONTACT_CONTEXT, true) == 0)
                        return true;
                }
            }
            // Reached when no attribute of the first item links to an entity, contact or contact
            // context, so the caller adds no grouping node.
            return false;
        }

        /// <summary>
        /// Prefers the attribute's "label.title" UI setting, converted with ToString, over its
        /// model name; a null attribute gives an empty string.
        /// </summary>
        private string GetContextFromAttribute(IDataDrivenAttribute attribute)
        {
            if (attribute == null)
                return string.Empty;

            return attribute.Model.UiControl.Attributes.ContainsKey("label.title") ? attribute.Model.UiControl.Attributes["label.title"].ToString() : attribute.Model.Name;
        }
    }
}
