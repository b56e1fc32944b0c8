using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Forms;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Editors.Forms
{
    /// <summary>
    /// The data-driven models whose attributes a workflow step can read: the client's, each matter
    /// type's and, with Documents, the document's. Each attribute node is tagged with its
    /// BranchAttribute (the attribute's name and where it is read from); with Subs, an attribute that
    /// links a one-to-one model shows that model's attributes below it (read as "link.attribute");
    /// with AllowTag, a Tag node stands for a tag value. An attribute node can be dragged as its
    /// BranchAttribute.
    /// </summary>
    public class DataDrivenModelTreeView : BaseTreeView
    {
        public bool Documents { get; set; }

        public bool Subs { get; set; }

        public bool AllowTag { get; set; }

        /// <summary>
        /// Loads the tree with only the attributes that link filterModel (when given) and are shown
        /// by the renderer filterUIRender (when given).
        /// </summary>
        public void Load(string filterModel, string filterUIRender)
        {
            Load(filterModel, string.IsNullOrEmpty(filterUIRender) ? null : new List<string> { filterUIRender });
        }

        public void Load(string filterModel, List<string> filterUIRenders)
        {
            BeginUpdate();
            try
            {
                Nodes.Clear();
                TreeNode client = Nodes.Add("Client");
                foreach (IDataDrivenClientModel model in DDMdlCache.Instance.GetModels<IDataDrivenClientModel>(false).Values)
                    AddAttributes(client.Nodes, model, BranchAttribute.DependencyType.Client, filterModel, filterUIRenders);

                TreeNode matter = Nodes.Add("Matter");
                foreach (IDataDrivenCaseModel model in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(false).Values)
                    AddAttributes(matter.Nodes.Add(string.IsNullOrEmpty(model.ModelName) ? model.ID : model.ModelName).Nodes, model, BranchAttribute.DependencyType.Case, filterModel, filterUIRenders);

                if (Documents)
                {
                    IDataDrivenModel document = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
                    if (document != null)
                        AddAttributes(Nodes.Add("Document").Nodes, document, BranchAttribute.DependencyType.Document, filterModel, filterUIRenders);
                }

                if (AllowTag)
                    Nodes.Add(new TreeNode("Tag") { Tag = new BranchAttribute(string.Empty, BranchAttribute.DependencyType.Tag) });
            }
            finally
            {
                EndUpdate();
            }
        }

        private void AddAttributes(TreeNodeCollection nodes, IDataDrivenModel model, BranchAttribute.DependencyType dependency, string filterModel, List<string> filterUIRenders)
        {
            foreach (IDataDrivenAttributeModel attribute in model.AttributeModels)
            {
                string linked = LinkedModel(attribute);
                if (!string.IsNullOrEmpty(filterModel) && string.Compare(filterModel, linked, true) != 0)
                    continue;
                if (filterUIRenders != null && !filterUIRenders.Exists(render => SameRenderer(render, attribute)))
                    continue;

                TreeNode node = nodes.Add(attribute.Name);
                node.Tag = new BranchAttribute(attribute.Name, dependency);

                IDataDrivenModel sub = (Subs && linked != null) ? DDMdlCache.Instance.GetModel(linked) : null;
                if (sub == null)
                    continue;
                foreach (IDataDrivenAttributeModel subAttribute in sub.AttributeModels)
                    node.Nodes.Add(new TreeNode(subAttribute.Name) { Tag = new BranchAttribute(subAttribute.Name, dependency) });
            }
        }

        /// <summary>
        /// The model a one-to-one attribute links, as its SQL class names it; null for other attributes.
        /// </summary>
        private static string LinkedModel(IDataDrivenAttributeModel attribute)
        {
            if (!attribute.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE) || attribute.SqlClass == null || attribute.SqlClass.Attributes == null || !attribute.SqlClass.Attributes.ContainsKey(OneToManyConstants.MODEL))
                return null;
            return Convert.ToString(attribute.SqlClass.Attributes[OneToManyConstants.MODEL]);
        }

        private static bool SameRenderer(string render, IDataDrivenAttributeModel attribute)
        {
            return attribute.UiControl != null && string.Compare(render.Replace(" ", string.Empty), attribute.UiControl.ClassName.Replace(" ", string.Empty), true) == 0;
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            TreeNode node = e.Item as TreeNode;
            BranchAttribute attribute = node == null ? null : node.Tag as BranchAttribute;
            if (attribute == null)
                return;
            // A sub-attribute is dragged under its path, as a double click in the forms reads it.
            string path = attribute.Attribute;
            for (TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
                if (parent.Tag is BranchAttribute)
                    path = string.Format("{0}.{1}", ((BranchAttribute)parent.Tag).Attribute, path);
            DoDragDrop(new BranchAttribute(path, attribute.Dependency), DragDropEffects.Copy);
        }
    }
}
