/*
 * Subclass of the dropped-document data that adds no members; its four-argument constructor passes
 * only name, path and type to the base.
 */
using CMS.Business.Doc;
using System;

namespace CMS.Ui.DragAndDrop
{
    public class DragAndDropAttachmentDocument : DragAndDropDocument
    {

        public DragAndDropAttachmentDocument()
        { }

        public DragAndDropAttachmentDocument(String name, String path, DocumentType type, EmailImportType emailType)
            : base(name, path, type)
        {
        }
    }
}
