/*
 * Extends the dropped-document data with an email import mode, a list of attachment documents, and
 * a flag that the split-attachments command sets once those attachments have been added to the
 * list view.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Ui.DragAndDrop
{
    public class DragAndDropEmailDocument : DragAndDropDocument
    {

        /// <summary>
        /// New emails start in EMAIL mode; ImportEmailMenuCommand switches this between EMAIL and
        /// WORD and renames the document to match.
        /// </summary>
        private EmailImportType emailImportType = EmailImportType.EMAIL;
        public EmailImportType EmailType
        {
            get { return emailImportType; }
            set { emailImportType = value; }
        }

        /// <summary>
        /// Starts as an empty list, so iterating Attachments on a freshly built email yields
        /// nothing rather than failing.
        /// </summary>
        private List<DragAndDropDocument> attachments = new List<DragAndDropDocument>();
        public List<DragAndDropDocument> Attachments
        {
            get { return attachments; }
            set { attachments = value; }
        }

        private Boolean attachmentsSplit = false;
        public Boolean AttachmentsSplit
        {
            get { return attachmentsSplit; }
            set { attachmentsSplit = value; }
        }

        public DragAndDropEmailDocument()
        { }

        public DragAndDropEmailDocument(String name, String path, DocumentType type, EmailImportType emailType)
            : base(name, path, type)
        {
            this.EmailType = emailType;
        }
    }
}
