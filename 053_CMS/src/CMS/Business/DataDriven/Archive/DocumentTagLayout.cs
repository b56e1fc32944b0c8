/*
 * Builds a serialisable, flat description of the tags in one document. DocumentTagLayout walks a
 * tag tree depth first and adds one tag node per tag, placing each tag before its children, and
 * each node points to the node of its enclosing tag. Section nodes are named groupings that carry
 * no tag of their own. Instead they expose a new primitive tag built from their label. Both node
 * kinds deep-copy through EntityUtil.DeepCopy.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Tag.Language;

namespace CMS.Business.DataDriven.Archive
{
    [Serializable]
    public class DocumentTagLayoutTagNode : IDocumentTagLayoutNode
    {
        private ITag tag = null;
        private string label = string.Empty;
        private int order = 0;
        private DocumentTagLayoutNodeType type = DocumentTagLayoutNodeType.Tag;
        private IDocumentTagLayoutNode parentNode = null;

        public ITag Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        public DocumentTagLayoutNodeType Type
        {
            get { return type; }
            set { type = value; }
        }

        public IDocumentTagLayoutNode ParentNode
        {
            get { return parentNode; }
            set { parentNode = value; }
        }

        /// <summary>
        /// A node for a WhenTag is typed TagStructure and any other tag is typed Tag. The label
        /// starts as the tag name, and Order stays 0 until it is set.
        /// </summary>
        public DocumentTagLayoutTagNode(ITag tag, IDocumentTagLayoutNode parentNode)
        {
            ParentNode = parentNode;
            Tag = tag;
            Label = tag.Name;
            Type = tag is WhenTag ? DocumentTagLayoutNodeType.TagStructure : DocumentTagLayoutNodeType.Tag;
        }

        public IDocumentTagLayoutNode Clone()
        {
            return EntityUtil.DeepCopy<IDocumentTagLayoutNode>(this);
        }
        private DocumentTagLayoutTagNode()
        {
            // For deserialisation
        }

        /// <summary>
        /// Shows the wrapped tag's text and ignores Label, so renaming the node does not change
        /// what this returns.
        /// </summary>
        public override string ToString()
        {
            return Tag.ToString();
        }
    }
    [Serializable]
    public class DocumentTagLayoutSectionNode : IDocumentTagLayoutNode
    {
        private string label = string.Empty;
        private int order = 0;
        private DocumentTagLayoutNodeType type = DocumentTagLayoutNodeType.Section;
        private IDocumentTagLayoutNode parentNode = null;

        public ITag Tag
        {
            // Created the OPENING/CLOSING property here
            // so that the item appears in the "Found Tags" list.
            get { return new PrimitiveTag(label, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING); }
            // The setter discards the value, so Tag always reflects the current Label.
            set { }
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        public DocumentTagLayoutNodeType Type
        {
            get { return type; }
            set { type = value; }
        }

        public IDocumentTagLayoutNode ParentNode
        {
            get { return parentNode; }
            set { parentNode = value; }
        }

        public DocumentTagLayoutSectionNode(string sectionName)
        {
            Label = sectionName;
        }

        public IDocumentTagLayoutNode Clone()
        {
            return EntityUtil.DeepCopy<IDocumentTagLayoutNode>(this);
        }
        private DocumentTagLayoutSectionNode()
        {
            // For deserialisation
        }
        public override string ToString()
        {
            return label;
        }
    }
    [Serializable]
    public class DocumentTagLayout : IDocumentTagLayout
    {
        /// <summary>
        /// Stays -1 when a layout is built with the empty constructor and DocumentId is never set.
        /// </summary>
        private int documentId = -1;
        private List<IDocumentTagLayoutNode> layouts = new List<IDocumentTagLayoutNode>();

        /// <summary>
        /// The property has no setter, but the list it returns can still be changed;
        /// DocumentTagLayoutWrapper.Layout fills it this way.
        /// </summary>
        public List<IDocumentTagLayoutNode> Layouts
        {
            get { return layouts; }
        }

        public int DocumentId
        {
            get { return documentId; }
            set { documentId = value; }
        }
        public DocumentTagLayout()
        { }

        public DocumentTagLayout(int documentId, List<ITag> tags)
        {
            this.documentId = documentId;
            AddTags(tags, null);
        }
        /// <summary>
        /// Creates a new list that holds the same node objects, which are not cloned, so a change
        /// to a node shows in both layouts.
        /// </summary>
        public DocumentTagLayout(IDocumentTagLayout layout)
        {
            documentId = layout.DocumentId;
            foreach (IDocumentTagLayoutNode node in layout.Layouts)
            {
                layouts.Add(node);
            }
        }

        /// <summary>
        /// Example: for tags [A with child B, C], the nodes come out as A, B, C, with B's parent
        /// set to A and A's and C's parent null. A directive tag is skipped together with all of
        /// its children, because the recursion never reaches them.
        /// </summary>
        private void AddTags(List<ITag> tags, IDocumentTagLayoutNode parentNode)
        {
            foreach (ITag tag in tags)
            {
                // Document Tags are supposed to be hidden
                if (PrimitiveTagHelper.IsDocumentDirectiveTag(tag))
                {
                    continue;
                }
                DocumentTagLayoutTagNode node = new DocumentTagLayoutTagNode(tag, parentNode);

                layouts.Add(node);

                AddTags(tag.Tags, node);
            }
        }
    }
}
