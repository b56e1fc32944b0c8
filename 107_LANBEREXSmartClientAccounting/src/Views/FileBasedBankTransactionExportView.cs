/*
 * Dialog that lets the user choose one bank file exporter from those registered in the root work
 * item. OK validates that an exporter is selected and closes; Cancel just closes. The caller reads
 * ExportTo and Cancelled after the view closes, and Cancelled starts true, so closing by any other
 * route counts as a cancel.
 */
using SelbeRa.SmartClient.Accounting.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System;
using System.Threading.Tasks;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class FileBasedBankTransactionExportView : BaseView
	{
		private IList<IBankTransactionFileExporter> _fileReaders;
		public IBankTransactionFileExporter ExportTo;
	    /// <summary>
	    /// Starts true so only a successful OK reports the dialog as not cancelled.
	    /// </summary>
	    private bool _cancelRequested = true;

		public FileBasedBankTransactionExportView()
		{
			InitializeComponent();
		}
		protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);
			fileReadersBindingSource.DataSource = FileReaders;
           
            // Preselects the first exporter; with none registered this stays null and validation
            // rejects OK.
            if(readerLookUpEdit.EditValue == null)
            {
                readerLookUpEdit.EditValue = FileReaders.FirstOrDefault();

                this.ExportTo = FileReaders.FirstOrDefault();
            }
            
            // The view stays disabled until the continuation re-enables it on the UI
            // synchronization context, and stays disabled if the task faults.
            Enabled = false;

            var showForm = Task.Factory.StartNew(() =>
            {
                return;

            });

            showForm.ContinueWith(task =>
            {
                if (task.IsFaulted)
                    return;

                Enabled = true;

            }, TaskScheduler.FromCurrentSynchronizationContext());
		}

        private IList<IBankTransactionFileExporter> FileReaders
		{
			get
			{
				// Looked up once from the root work item and cached for later reads.
				if (_fileReaders == null)
					_fileReaders = WorkItem.RootWorkItem.Items.FindByType<IBankTransactionFileExporter>().ToList();
				return _fileReaders;
			}
		}
	
		public override bool ValidateChildren()
		{
			ErrorProvider.ClearErrors();
			// Base validation runs first; the missing-exporter error is added on top and also
			// makes the result false.
			var valid = base.ValidateChildren();
			if (readerLookUpEdit.EditValue == null)
			{
				ErrorProvider.SetError(readerLookUpEdit, "Select a valid reader");
				valid = false;
			}
		    return valid;
		}


		private void readerLookUpEdit_EditValueChanged(object sender, EventArgs e)
		{
			var fileExporter = readerLookUpEdit.EditValue as IBankTransactionFileExporter;
			// A null or non-exporter value leaves ExportTo at its previous selection.
			if (fileExporter == null)
				return;

			ExportTo = fileExporter;
		}
	    
	    public bool Cancelled { get { return _cancelRequested; } }

        private void importButton_Click(object sender, EventArgs e)
        {
            // Cleared before validating, so if validation fails the view stays open with Cancelled
            // reading false.
            _cancelRequested = false;
            if(ValidateChildren())
                CloseView();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            _cancelRequested = true;

            CloseView();
        }
        [ServiceDependency]
        public IBankFeedService BankFeedService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService TranslatorService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
    }
}
