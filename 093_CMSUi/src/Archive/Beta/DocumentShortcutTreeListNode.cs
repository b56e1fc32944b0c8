/*
 * Once a node already holds a document, assigning one with a different ID keeps the existing
 * document object and copies into it the values of the new document's attributes, matched by model
 * name. Assigning the first document, or one with the same ID, replaces it outright.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Ui.Archive.Beta
{
    public class DocumentShortcutTreeListNode : DocumentTreeListNode
    {
        public DocumentShortcutTreeListNode(DocumentExplorerTreeListView treeListView) : base(treeListView) { }

        public override IDocumentInfo Document
        {
            get { return base.Document; }
            set
            {
                if (this.Document == null || this.Document.ID == value.ID)
                {
                    base.Document = value;
                }
                else
                {
                    IDocumentInfo doc = this.Document;

                    foreach (IDataDrivenAttribute attr in value.Attributes)
                    {
                        // ID and name attributes are left alone, so the node keeps its own
                        // identity and name. Attributes the existing document lacks are skipped.
                        if (EntityUtil.IsAttribute(KnownDocumentAttributeRoles.ID, attr, false) || EntityUtil.IsAttribute(KnownDocumentAttributeRoles.NAME, attr, false))
                        {
                        }
                        else
                        {
                            IDataDrivenAttribute attribute = EntityUtil.GetAttribute(attr.Model.Name, doc);
                            if (attribute != null)
                            {
                                attribute.Value = attr.Value;
                            }
                        }
                    }

                    // The same, now updated, object is assigned back so the base setter runs with
                    // it.
                    base.Document = doc;
                }
            }
        }
    }
}
