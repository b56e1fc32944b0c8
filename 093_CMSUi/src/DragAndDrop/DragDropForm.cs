using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Ui.Scanning.Wizard;
using CMS.Ui.Scanning.Wizard.TreeView;

namespace CMS.Ui.DragAndDrop
{
    /// <summary>
    /// Holds dropped or scanned documents until they are filed: each is dragged from the list onto a
    /// folder of the client and matter tree beside it, which imports it and takes it off the list.
    /// The paths taken off are kept in DroppedDocuments; with CloseOnLastDrop the form closes when
    /// the list is empty.
    /// </summary>
    public class DragDropForm : Form
    {
        private readonly ScanDocumentListView documentList = new ScanDocumentListView();
        private readonly ScanCMSTreeView targetTree = new ScanCMSTreeView();
        private readonly List<string> droppedDocuments = new List<string>();

        public DragDropForm()
        {
            Text = DomainManager.Instance.Domain + " - File Documents";
            Width = 700;
            Height = 450;

            documentList.Dock = DockStyle.Left;
            documentList.Width = 280;
            documentList.FullRowSelect = true;
            documentList.ScanDocumentRemoved += OnDocumentRemoved;

            targetTree.Dock = DockStyle.Fill;
            Controls.Add(targetTree);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(documentList);
        }

        /// <summary>Closes the form once the last document has been filed.</summary>
        public bool CloseOnLastDrop { get; set; }

        /// <summary>Offers the internal mail to the chosen users when documents are filed.</summary>
        public bool EnableInternalMailDialog
        {
            get { return documentList.EnableInternalEmailDialog; }
            set { documentList.EnableInternalEmailDialog = value; }
        }

        /// <summary>The paths of the documents filed from the list.</summary>
        public List<string> DroppedDocuments
        {
            get { return droppedDocuments; }
        }

        public void AddDocuments(List<DragAndDropDocument> documents)
        {
            foreach (DragAndDropDocument document in documents)
            {
                documentList.AddDocument(document);
            }
        }

        private void OnDocumentRemoved(object sender, EventArgs e)
        {
            droppedDocuments.Add((e as ScanDocumentRemovedEventArgs).ScanDocumentFilepath);
            if (CloseOnLastDrop && documentList.Items.Count == 0)
            {
                Close();
            }
        }
    }
}
