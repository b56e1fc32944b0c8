using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The attachments of one record (a payment, receipt, lodgement, requisition ...): the list of its
    /// documents, with buttons to add local files, open one and remove one. The files are stored
    /// under the storage location when the record is committed.
    /// </summary>
    [SmartPart]
    public class AttachmentDetailsView : BaseView, IAttachmentDetailsView
    {
        private AttachmentDetailsViewPresesenter _presenter;
        private AttachmentViewContext _context;
        private readonly ListBox attachmentListBox = new ListBox { Dock = DockStyle.Fill, DisplayMember = "DocumentName" };
        private readonly SimpleButton addButton = new SimpleButton { Text = "Add...", Dock = DockStyle.Left };
        private readonly SimpleButton openButton = new SimpleButton { Text = "Open", Dock = DockStyle.Left };
        private readonly SimpleButton removeButton = new SimpleButton { Text = "Remove", Dock = DockStyle.Left };
        private bool _readOnly;

        public AttachmentDetailsView()
        {
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 26 };
            buttons.Controls.AddRange(new Control[] { removeButton, openButton, addButton });
            Controls.Add(attachmentListBox);
            Controls.Add(buttons);
            addButton.Click += (s, e) => AddFiles();
            openButton.Click += (s, e) => _presenter.OpenAttachment(attachmentListBox.SelectedItem as AttachmentViewDataRow, _readOnly);
            attachmentListBox.DoubleClick += (s, e) => _presenter.OpenAttachment(attachmentListBox.SelectedItem as AttachmentViewDataRow, _readOnly);
            removeButton.Click += (s, e) =>
            {
                var row = attachmentListBox.SelectedItem as AttachmentViewDataRow;
                if (row != null)
                    _presenter.RemoveAttachment(row);
            };
        }

        [CreateNew]
        public AttachmentDetailsViewPresesenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>The folder of the storage the new files go to (e.g. "Payment", "Receipt").</summary>
        public void SetStorageLocation(string location)
        {
            _presenter._attachmentStorageLocation = location;
        }

        public void SetContext(AttachmentViewContext context)
        {
            _context = context;
        }

        /// <summary>Shows the documents of a stored record: its storage id names them, ';' between names.</summary>
        public void LoadAttachments(string storageId)
        {
            attachmentListBox.DataSource = null;
            _presenter.LoadAttachments(storageId);
        }

        public void SetReadOnly(bool readOnly)
        {
            _readOnly = readOnly;
            addButton.Enabled = removeButton.Enabled = !readOnly;
        }

        public void UpdateData(IList<AttachmentViewDataRow> storageList)
        {
            attachmentListBox.DataSource = storageList.ToList();
            attachmentListBox.DisplayMember = "DocumentName";
        }

        /// <summary>Stores the new files for the record's context; the storage id of all its documents.</summary>
        public string CommitAttachmentData()
        {
            bool hasItem = _context != null && _context.Context != AttachmentContextType.None;
            return _presenter.CommitAttachmentData(hasItem ? _context.Context.ToString() : null, hasItem ? _context.ContextItemId : null);
        }

        /// <summary>Stores the new files for the given record (the purchase screen names its supplier's entity).</summary>
        public string CommitAttachmentData(string objectType, long? itemId)
        {
            return _presenter.CommitAttachmentData(objectType, itemId);
        }

        private void AddFiles()
        {
            using (var dialog = new OpenFileDialog { Multiselect = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                _presenter.AddFilesToView(_presenter.GetUri().ToString(), string.Join(";", dialog.SafeFileNames), string.Join(";", dialog.FileNames));
            }
        }
    }
}
