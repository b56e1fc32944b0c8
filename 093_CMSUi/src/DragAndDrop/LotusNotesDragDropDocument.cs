/*
 * A dropped document that also carries a Notes document identifier string, empty by default,
 * alongside the base name, path and type.
 */
using CMS.Business.Doc;
using System;


namespace CMS.Ui.DragAndDrop
{
    public class LotusNotesDragDropDocument : DragAndDropDocument
    {
        private String documentUnid = string.Empty;
        public String DocumentUnid
        {
            get { return documentUnid; }
            set { documentUnid = value; }
        }

        public LotusNotesDragDropDocument()
        {
        }

    }
}
