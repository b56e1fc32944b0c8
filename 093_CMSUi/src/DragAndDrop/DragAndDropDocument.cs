/*
 * Holds the name, file path and document type of one dropped item as a plain mutable object. The
 * menu commands in this folder read it from, and write it back to, a ListViewItem's Tag.
 */
using System;
using CMS.Business.Doc;

namespace CMS.Ui.DragAndDrop
{
    public class DragAndDropDocument
    {
        private String documentName = String.Empty;
        public String DocumentName
        {
            get { return documentName; }
            set { documentName = value; }
        }

        private String filepath = String.Empty;
        public String FilePath
        {
            get { return filepath; }
            set { filepath = value; }
        }

        private DocumentType type = default(DocumentType);
        public DocumentType DocumentType
        {
            get { return type; }
            set { type = value; }
        }

        public DragAndDropDocument()
        { }

        /// <summary>
        /// Assigns through the properties rather than the fields, so any logic later added to the
        /// setters also runs on construction.
        /// </summary>
        public DragAndDropDocument(String name, String path, DocumentType type)
        {
            DocumentName = name;
            FilePath = path;
            DocumentType = type;
        }
    }

}
