using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;
using CMS.Ui.Forms.Doc.Library;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// A booklet template selection form that filters views appropriately for the selection.
    /// </summary>
    public class BookletTemplateSelectionForm : DocumentLibrarySelectionForm
    {
        private IDDInfoDescriptor _infoDes = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Create the booklet template selection form.
        /// </summary>
        /// <param name="infoDes">The information descriptor for the multi vol description model.</param>
        public BookletTemplateSelectionForm(IDDInfoDescriptor infoDes)
        {
            // May be null. The Document Explorer entry then shows without a model name.
            _infoDes = infoDes;
            InitializeComponent();
            // Must follow InitializeComponent, which sets the designer title.
            this.Text = "Booklet Template Selection Form";
        }

        /// <summary>
        /// Access for the information descriptor.
        /// </summary>
        public IDDInfoDescriptor InfoDescriptor
        {
            get { return _infoDes; }
            set { _infoDes = value; }
        }

        /// <summary>
        /// Construct the combo box document libraries.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Runs first, so the Document Explorer entry is added after anything the base form
            // puts in the list.
            base.OnLoad(e);

            // Add the Document Explorer (which is the default view for a model)
            DocumentExplorerComboItem deci = new DocumentExplorerComboItem();
            // The item captures the descriptor at load time. Setting InfoDescriptor after load
            // does not change this entry.
            deci.InfoDescriptor = _infoDes;

            documentLibraryComboBox.Items.Add(deci);
        }


        /// <summary>
        /// Handle the document selection.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        protected override void OnDocumentLibraryChanged(object sender, EventArgs e)
        {
            try
            {
                // The Document Explorer item is not an IDocumentLibraryInfo, so it falls through
                // to the second branch. With no selection, neither branch runs, and the tree view
                // keeps its previous descriptor.
                IDocumentLibraryInfo info = documentLibraryComboBox.SelectedItem as IDocumentLibraryInfo;
                if (null != info)
                {
                    documentLibraryTreeView.InfoDes = new DocumentLibraryInfoDescriptor(info);
                } else {
                    DocumentExplorerComboItem deci = documentLibraryComboBox.SelectedItem as DocumentExplorerComboItem;
                    if (null != deci) {
                        documentLibraryTreeView.InfoDes = deci.InfoDescriptor;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "BookletTemplateSelectionForm";
        }

        /// <summary>
        /// A holder for the document explorer's information descriptor.
        /// </summary>
        private class DocumentExplorerComboItem
        {
            /// <summary>
            /// Return the name of the Document Explorer, including the model name.
            /// </summary>
            /// <returns>The name of the Document Explorer script we are to run against.</returns>
            public override string ToString()
            {
                // Without a descriptor, the label is only "Document Explorer".
                return ((null != InfoDescriptor) ? "Document Explorer: " + InfoDescriptor.Name : "Document Explorer");
            }

            /// <summary>
            /// The reference to the information descriptor.
            /// </summary>
            public IDDInfoDescriptor InfoDescriptor = null;
        }
    }
}
