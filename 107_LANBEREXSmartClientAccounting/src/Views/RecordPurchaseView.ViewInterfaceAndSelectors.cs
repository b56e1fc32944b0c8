/*
 * Code-behind for the purchase and supplier credit note entry screen. The interface methods start,
 * load or refresh a disbursement set, and the presenter sends data back through UpdateView and
 * UpdateLookUps. The _disbursementSet field is assigned only in UpdateView and is then shared by
 * the selector handlers, the supplier logic and the attachment loader, so UpdateView must run
 * before them. Selector callbacks for disbursements, matters and suppliers write into the focused
 * allocation grid row or into the set, and query the presenter for cost centres and billing
 * stages.
 */
using System;
using System.Collections.Generic;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Data;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using Spring.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.SmartClient.BusinessCore.Constants;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSpellChecker;
using SelbeRa.SmartClient.Accounting.Interface;

namespace LANBEREX.SmartClient.Accounting.Views {
    public partial class RecordPurchaseView : BaseView, IRecordPurchaseView  {


        /// <summary>
        /// Does nothing if the chosen disbursement's ID is already in the set, so the same
        /// disbursement is not allocated twice. Otherwise it fills the focused row's allocation,
        /// division and cost centre cells from the selection.
        /// </summary>
        private void DisbursementSelector_ItemSelectionCommitted(object sender, SelectEventArgs e) {
            if (!this._disbursementSet.Disbursements.Any(ed => ed.DisbursementID == ((FormattedDisbursement)e.SelectedItem).DisbursementID)) {
                var selecteditem = (FormattedDisbursement)e.SelectedItem;
                allocationGridView.SetFocusedRowCellValue(colAllocateTo, selecteditem);
                allocationGridView.SetFocusedRowCellValue(colDivisionID, selecteditem.DivisionID);
                allocationGridView.SetFocusedRowCellValue(colCostCentre, _presenter.GetCostCentreFromId(selecteditem.CostCentreID));
            }
            
        }

        /// <summary>
        /// Each selection is wrapped in a new FormattedDisbursement built from its Inner value. The
        /// wrapper gets tax expressions from one fetch of tax code definitions, and its Target is
        /// fixed to the original item.
        /// </summary>
        private void DisbursementSelector_MultipleSelectionsCommitted(object sender, SelectEventArgs e) {
            var taxCodeDefns = _presenter.AccountingClientServices.FindTaxCodeDefinitions();
            var itemsToAdd = e.SelectedItems.Select(da  => new FormattedDisbursement(((FormattedDisbursement)da).Inner)
                        { TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                          TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns),
                          Target = da,IsTargetFixed = true}).ToList();

           // Counts only items that pass the duplicate filter. For example, if three items are
           // picked and the first is already in the set, the second goes into the focused row and
           // the third is appended.
           int index=0;
            itemsToAdd.Where(fd => !(from ed in _disbursementSet.Disbursements
                 where ed.DisbursementID == fd.DisbursementID 
                 select ed).Any()).ForEach(fd => {
                     // The first new item fills the focused row's allocation cell instead of being
                     // added, so that row is reused rather than left blank next to an appended
                     // copy.
                     if (index == 0)
                     {
                         allocationGridView.SetFocusedRowCellValue(colAllocateTo, fd);
                     }
                     else {
                         _disbursementSet.Disbursements.Add(fd);
                     }
                     index++;
                 }
                       );
        }


        /// <summary>
        /// The null-conditional call means committing with no subscribers raises nothing.
        /// </summary>
        protected virtual void OnTransactionCommitted(EventArgs<long> e)
        {
            TransactionCommitted?.Invoke(this, e);
        }

        #region IRecordPurchaseView Interface
        /// <summary>
        /// Returns the field as it stands after the overload and the presenter have run. The field
        /// is only set by UpdateView, so it is whatever set was last bound.
        /// </summary>
        public virtual FormattedDisbursementSet CreatePurchase() 
        {
           
            _creditNoteMode = false;
            CreatePurchase(null);

            return _disbursementSet;
        }

        /// <summary>
        /// With a matter, the screen is tied to it. The matter editor becomes read-only, the
        /// allocation target and type columns are hidden, and the stage lookup is loaded for that
        /// matter. With null, the matter stays editable.
        /// </summary>
        public virtual void CreatePurchase(FormattedMatter matter) 
        {
            _creditNoteMode = false;

            if ( matter != null ) {
                matterButtonEdit.ReadOnly = true;

                _contextMatter = matter;
                colAllocateTo.Visible = false;
                colAllocationType.Visible = false;
                var billingstage = _presenter.FindBillingStages(matter.MatterID, null);
                stageTreeLookUpEdit.DataSource = billingstage;
            }
            else {
                matterButtonEdit.ReadOnly = false;
            }
            // Editability is set before the presenter creates the disbursements and before the
            // purchase layout is applied.
            SetEditability(true);
            

            _presenter.CreateDisbursements(matter);
            SetViewForPurchase();
        }

        /// <summary>
        /// The mode flag is set first because SetSelectedSupplier reads it. In credit note mode
        /// that method takes its else branch, so the supplier name and address become empty and the
        /// selector's context supplier is cleared.
        /// </summary>
        public virtual void CreateCreditNote(FormattedSupplier supplier)
        {
            _creditNoteMode = true;

            _presenter.CreateCreditNote();
            SetViewForCreditNote();
            SetSelectedSupplier(supplier);
        }

        public virtual void LoadPurchase(long disbursementSetId, bool editable) {

            // Editability is applied before loading, so the loaded data lands in editors that are
            // already locked or unlocked.
            SetEditability(editable);
            _presenter.LoadPurchase(disbursementSetId);
        }




        void IRecordPurchaseView.UpdateView(FormattedDisbursementSet disbursementSet) 
        {
           
            // Binds the set and stores it in the shared field in one step. The prepayment schedule
            // list is replaced with a new empty list on every call.
            disbursementSetBindingSource.DataSource = _disbursementSet = disbursementSet;
            scheduleList = new List<LANBEREX.Accounting.Interface.DataTypes.PrepaymentSchedule>();
            prepaymentBindingSource.DataSource = scheduleList;
           

             _disbursementSet.PropertyChanged += OnDisbursementSetPropertyChanged;



            // A division is restored only for a saved set (ID not 0) that has one. SingleOrDefault
            // throws if two divisions share that ID.
            if (disbursementSet.DisbursementSetID!=0) {
                if (disbursementSet.DivisionID != null)
                {
                    divisionLookUpEdit.EditValue =
                        divisionBindingSource.Cast<FormattedAccountingDivision>().SingleOrDefault(
                            dv => dv.DivisionID == disbursementSet.DivisionID);
                        
                }
            }
            // If nothing is selected yet, the first division is the default. A value already in
            // the editor is kept.
            if (divisionLookUpEdit.EditValue == null) {
                divisionLookUpEdit.EditValue =
                       divisionBindingSource.Cast<FormattedAccountingDivision>().FirstOrDefault();
            }

            if (disbursementSet.JournalID!=0) {
                officeJournalComboBox.EditValue =
       journalsBindingSource.Cast<FormattedJournal>().FirstOrDefault(
           jn => disbursementSet.JournalID == jn.JournalID);
            }
   

            // The account selector is scoped to the journal now shown, when both exist.
            if (_accountSelector != null && officeJournalComboBox.EditValue != null) {
                _accountSelector.ContextJournalID = (((FormattedJournal)(officeJournalComboBox.EditValue)).JournalID);   
            }
            

            UpdateAttachements();
            // Tax-inclusive is checked after every refresh, whatever the loaded set held.
            taxInclusiveCheckEdit.Checked = true;
        }

        
        private void UpdateAttachements() {
            string storageIds = CombineDisbursementSetStorageIDs(_disbursementSet);

             attachmentDetailsView.LoadAttachments(storageIds);
        }


        /// <summary>
        /// Starts from the set's own StorageID, with null read as empty, and folds in each
        /// disbursement's IDs in list order. The result is one semicolon-separated string passed to
        /// the attachment view.
        /// </summary>
        private string CombineDisbursementSetStorageIDs(FormattedDisbursementSet formattedDisbursementSet) {
            var storageID = (formattedDisbursementSet.StorageID??"");
            formattedDisbursementSet.Disbursements.ForEach(d => {
                storageID = AppendStorageIDs(storageID, d.StorageID);
            });
            return storageID;
        }

        /// <summary>
        /// A blank disbursement ID leaves the accumulator unchanged. An empty accumulator takes the
        /// disbursement's whole string as is. Otherwise only the text after the last '/' is split
        /// on ';'. Example: accumulator "A1" with "x/B2;A1" gives "A1;B2".
        /// </summary>
        private string AppendStorageIDs(string storageID, string disbursementStorageID) {
            if (!String.IsNullOrWhiteSpace(disbursementStorageID)) {
                if (String.IsNullOrWhiteSpace(storageID))
                {
                    storageID = disbursementStorageID;
                }
                else  {
                    var disbursementStorageIds = disbursementStorageID.Substring(disbursementStorageID.LastIndexOf('/') + 1).Split(';').ToList();

                    foreach (string id in disbursementStorageIds) {
                        // The check is a substring match on the whole accumulated string, so an ID
                        // found anywhere inside it is not appended.
                        if (!storageID.Contains(id))
                        {
                            storageID = storageID + ";" + id;
                        }
                    }
                }
            } 
            return storageID;
        }

        void IRecordPurchaseView.UpdateView(FormattedDisbursementSet disbursementSet, IList<FormattedLedgerEntry> paymentEntries) {
            ((IRecordPurchaseView)this).UpdateView(disbursementSet);
            ledgerEntryBindingSource.DataSource = paymentEntries;
            paymentsXtraTabPage.PageVisible = true;
            if (_accountSelector != null && disbursementSet != null && disbursementSet.JournalID != 0) {
                _accountSelector.ContextJournalID = disbursementSet.JournalID;
            }

            // Division and journal default to the first entries when the set has none. This is why
            // the payments variant works for sets that lack them.
            if (disbursementSet.DivisionID==null) {
                divisionLookUpEdit.EditValue = divisionBindingSource.Cast<FormattedAccountingDivision>().FirstOrDefault();
                }
            if (disbursementSet.JournalID == 0) {
                officeJournalComboBox.EditValue = journalsBindingSource.Cast<FormattedJournal>().FirstOrDefault();
                }

            // Cost centre objects are resolved by ID against the list from UpdateLookUps. If that
            // lookup has not run yet, the disbursements keep their current CostCentre.
            if (_costCentres != null) {
                foreach (FormattedDisbursement uiItem in disbursementSet.Disbursements.Where(item => item.CostCentreID != null))
                {
                    uiItem.CostCentre =
                        _costCentres.Where(cc => cc.CostCentreID == uiItem.CostCentreID).FirstOrDefault();
                }
            }

        }

        /// <summary>
        /// The set's division and journal change only when the division is found, and a null
        /// journal ID is stored as 0. The journal editor is updated on its own, even when the
        /// division is not found.
        /// </summary>
        public void SetDivisionJournal(long? divisionId, long? journalId)
        {
            var division = divisionBindingSource.Cast<FormattedAccountingDivision>().Where(dv => dv.DivisionID == divisionId)
                .FirstOrDefault();

            if (division != null) {
                if (_disbursementSet != null) {
                    _disbursementSet.DivisionID = divisionId;
                    _disbursementSet.JournalID = journalId??0;
                }
                divisionLookUpEdit.EditValue = division;
            }

            var journal = journalsBindingSource.Cast<FormattedJournal>()
                .Where(jn => jn.JournalID == journalId)?.FirstOrDefault();

            if (journal!=null) {
                officeJournalComboBox.EditValue = journal;
            }

        }

        void IRecordPurchaseView.UpdateLookUps(IList<BillingStatusTypeInfo> billingStatusTypes, IList<AllocationTargetTypeInfo> targetTypes, IList<TaxCodeDefinition> taxCodes, IList<UICostCentre> costCentres, IList<FormattedDisbursementCategory> categories) {
            targetTypeBindingSource.DataSource = targetTypes;
            billingStatusTypesBindingSource.DataSource = billingStatusTypes;
            taxCodeBindingSource.DataSource = taxCodes;
            // The cost centre column is shown only when at least one cost centre exists.
            colCostCentre.Visible = costCentres.Count > 0;
            costCentreBindingSource.DataSource = _costCentres = costCentres;
            // new FormattedDisbursementCategory[1] adds a single null element in front of the
            // categories.
            disbursementCategoryBindingSource.DataSource = new FormattedDisbursementCategory[1].Concat(categories).ToList();
        }

        void IRecordPurchaseView.UpdateLookUps(IList<FormattedAccountingDivision> divisions, IList<FormattedJournal> journals) {
            // Divisions are copied into a new list. UpdateView and SetDivisionJournal search this
            // binding for their matches.
            divisionBindingSource.DataSource = divisions.ToList();
            journalsBindingSource.DataSource = journals;
        }


        #endregion


        #region Search Selectors Events

        private void SupplierSelector_ItemSelectionCommitted(object sender, SelectEventArgs e) {
            _selectedSupplier = (FormattedSupplier)e.SelectedItem;
            SetSelectedSupplier(_selectedSupplier);
        }

        /// <summary>
        /// The invoice number check runs first, for every supplier, including null. Anticipated
        /// disbursements are loaded only when a journal is selected and the caller allows it,
        /// because the presenter needs that journal's ID.
        /// </summary>
        private void SetSelectedSupplier(FormattedSupplier selectedSupplier, bool loadAnticipatedDisbursement = true) {
            ValidateSupplierInvoiceNumber(selectedSupplier);

            if (selectedSupplier != null && _creditNoteMode == false) {
                supplierButtonEdit.EditValue = selectedSupplier;
                _supplierTaxCode = selectedSupplier.DefaultTaxCode;
                // A supplier without an entity leaves the name null.
                _disbursementSet.SupplierName = selectedSupplier.Entity?.PreferredName;
                _disbursementSet.SupplierAddress = selectedSupplier.Entity != null?selectedSupplier.Entity.BillingAddress : null;
                if (officeJournalComboBox.EditValue!=null  && loadAnticipatedDisbursement) {
                    _presenter.LoadSupplierAnticipatedDisbursements(selectedSupplier,((FormattedJournal)(officeJournalComboBox.EditValue)).JournalID);
                }
            _disbursementSelector.SetContextSupplier(selectedSupplier.SupplierID);
            SetDueDateBasedOnSupplierCreditTerms(selectedSupplier.SupplierID);
            }
            else {
                // The chained assignment sets both name and address to the empty string.
                _disbursementSet.SupplierName = _disbursementSet.SupplierAddress = "";
                _disbursementSelector.SetContextSupplier(null);
            }
            
        }

        /// <summary>
        /// A possible duplicate puts an error on the reference editor and returns early, so
        /// existing errors stay. In every other case, all errors on the provider are cleared.
        /// </summary>
        private void ValidateSupplierInvoiceNumber(FormattedSupplier selectedSupplier) {
            if (selectedSupplier != null && !string.IsNullOrWhiteSpace(supplierReferenceTextEdit.Text)) {
                 bool isInvalid = _presenter.PurchaseMayAlreadyExists(selectedSupplier.SupplierID,
                    supplierReferenceTextEdit.Text);
                if (isInvalid){
                    var warningMsg = "Another purchase with the specified invoice number already exists for this supplier.";
                    ErrorProvider.SetError(supplierReferenceTextEdit, warningMsg);
                    return;}
            }
            ErrorProvider.ClearErrors();
        }

         /// <summary>
         /// Fills the focused row from the matter. The cost centre is looked up from the matter's
         /// client's cost centre and the matter ID. The cell editor is then reopened, and the stage
         /// lookup is narrowed to the matter.
         /// </summary>
         private void MatterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e) {
             allocationGridView.SetFocusedRowCellValue(colAllocateTo, (FormattedMatter)e.SelectedItem);
             var selectedmatter = (FormattedMatter)e.SelectedItem;
             allocationGridView.SetFocusedRowCellValue(colDivisionID, selectedmatter.DivisionID);
             allocationGridView.SetFocusedRowCellValue(colCostCentre, _presenter.GetCostCentreFromId(selectedmatter.Client.CostCentreID,selectedmatter.MatterID));
             allocationGridView.ShowEditor();
             ShowValidBillingStages(selectedmatter);
        }

        /// <summary>
        /// A stage already on the focused row is passed to FindBillingStages only for these three
        /// target types. Other types, or a row that is not a FormattedAllocationTarget, pass null.
        /// </summary>
        private void ShowValidBillingStages(FormattedMatter matter) {
            var valiTypeToAssociate = new List<AllocationTargetTypes>() {
                AllocationTargetTypes.MatterBillingStage,
                AllocationTargetTypes.MatterDisbursement,
                AllocationTargetTypes.DisbursementNarrativeOnly
            };
            var selectedRow = allocationGridView.GetRow(allocationGridView.FocusedRowHandle) as FormattedAllocationTarget;
            if (matter != null)
            {
                long? billingStageId=null;
                if (selectedRow != null && valiTypeToAssociate.Contains(selectedRow.AllocationTargetType)) {
                    billingStageId = selectedRow.Inner.BillingStageID;
                }
                var dataSource = _presenter.FindBillingStages(matter.MatterID,billingStageId);
                stageTreeLookUpEdit.DataSource = dataSource;
            }
            else {
                
                // Without a matter, no matter-specific stages are loaded. The lookup is bound to
                // the stage type instead of a list.
                stageTreeLookUpEdit.DataSource = typeof(UIMatterBillingStage);
            }
        }

        private void stageTreeLookUpEdit_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e) {
            var editor = (TreeListLookUpEdit)sender;
        }

        /// <summary>
        /// Copies the chosen stage straight onto the focused row, which is cast to
        /// FormattedDisbursement.
        /// </summary>
        private void stageTreeLookUpEdit_EditValueChanged(object sender, EventArgs e) {
            var editor = (TreeListLookUpEdit)sender;
            var selectedRow = (FormattedDisbursement)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            var billingStage = (UIMatterBillingStage)editor.EditValue;
            selectedRow.BillingStage = billingStage;

        }


        /// <summary>
        /// The editor value is read as a nullable long and written to the focused row's category
        /// ID.
        /// </summary>
        private void disbursementCategoryRepositoryItemLookUpEdit_EditValueChanged(object sender, EventArgs e) {
            var editor = (LookUpEdit)sender;
            var selectedRow = (FormattedDisbursement)allocationGridView.GetRow(allocationGridView.FocusedRowHandle);
            var disbursementCategoryId = (long?)editor.EditValue;
            selectedRow.DisbursementCategoryID = disbursementCategoryId;
            
        }

        #endregion

        



    }
}
