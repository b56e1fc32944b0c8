/*
 * Drives the cheque-preparation screen for one account: it builds payment search criteria from the
 * filter controls, asks the presenter to find cheques, and enables the print and mark buttons by
 * the status of the selected rows. It also manages per-account cheque number sequences, whose
 * stored names are an account-specific prefix plus an optional "/name" suffix. The combo box shows
 * only the suffix, with "Default" standing for the bare prefix. SetContext must run before a
 * search, because both the prefix and the search criteria depend on the account id. Activating the
 * ribbon page adds the action group and runs a search, and deactivating removes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class PrepareChequeActionView : BaseView, IRibbonTabPageView
    {
        #region Constructor, Injection and UI Setup
        private PrepareChequeActionViewPresenter _presenter;
        private long _accountId;
        /// <summary>
        /// Last criteria built by LoadData; ReloadData reuses them so refreshes after printing or
        /// marking repeat the same search.
        /// </summary>
        private PaymentSearchCriteria criteria;
        /// <summary>
        /// Account-specific sequence prefix set by UpdateNumberSequence; the Parse/Format handlers
        /// and the add/remove buttons all build full names from it.
        /// </summary>
        string _currentNumberSequence;
        private bool _disposed;

        private PrepareChequeActionViewConfig config; 

        public PrepareChequeActionView()
        {
            InitializeComponent();

            // Binding Enabled to Checked means each filter input is usable only while its tick box
            // is ticked, and LoadData reads the inputs only in that case.
            dateCriteriaPanel.DataBindings.Add("Enabled", dateCriteriaCheckBox, "Checked");
            chequeNumberTextEdit.DataBindings.Add("Enabled", chequeNumberCheckEdit, "Checked");

            minEntryDatePicker.DateTime = DateTime.Today;
            maxEntryDatePicker.DateTime = DateTime.Today;
        }

        /// <summary>
        /// ObjectBuilder creates a fresh presenter on injection; the setter hands it this view so
        /// calls can flow both ways.
        /// </summary>
        [CreateNew]
        public PrepareChequeActionViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
            // The converters are attached after OnViewReady and before any sequence is shown, so
            // the combo edits a short name while the binding source holds the full name.
            numberSequenceComboBoxEdit.DataBindings["EditValue"].Parse += getNumberSequenceName;
            numberSequenceComboBoxEdit.DataBindings["EditValue"].Format += getNumberSequenceFriendlyName;
            var branches = _presenter.BusinessCoreService.FindDivisions(null).ToList();
            // Divisions come straight from the service and get a leading null entry added in
            // UpdateLookUp.
            UpdateLookUp(branches);

            // Relies on OnApplySettings having set config; a layout saved by OnSaveSettings is
            // replayed here, and unreadable bytes are ignored so the default grid layout remains.
            if(config.ChequeViewLayout != null)
            {
                try
                {
                    chequeGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.ChequeViewLayout));
                }
                catch
                {
                    //simply fail this is bad data
                } 
            }
        }

        /// <summary>
        /// Turns the short name shown in the combo back into a stored name: a trailing "/Default"
        /// (8 characters) is removed and the account prefix is put in front.
        /// </summary>
        private void getNumberSequenceName(object sender, ConvertEventArgs e)
        {
            string val = (string)e.Value;

            if (val.EndsWith("/Default"))
            {
                val = val.Substring(0, val.Length - 8);
            }

            e.Value = _currentNumberSequence + val;
        }

        /// <summary>
        /// Turns a stored name into the short name by cutting off the prefix; an empty remainder
        /// means the bare prefix and shows as "Default", and a leading "/" is dropped. With prefix
        /// P, "P/Payroll" shows as "Payroll" and "P" shows as "Default".
        /// </summary>
        private void getNumberSequenceFriendlyName(object sender, ConvertEventArgs e)
        {
            var substring = _currentNumberSequence.Length;

            e.Value = ((string)e.Value).Substring(substring, ((string)e.Value).Length - substring);

            if (string.IsNullOrEmpty((string)e.Value))
            {
                e.Value = "Default";
                return;
            }

            if(((string)e.Value).StartsWith("/"))
                e.Value = ((string)e.Value).Substring(1, ((string)e.Value).Length - 1);            
        }

        /// <summary>
        /// Changing the account rebuilds the sequence list; the next LoadData then filters on this
        /// account.
        /// </summary>
        public void SetContext(long accountId)
        {
            _accountId = accountId;
            UpdateNumberSequence();
        }

        public void LoadData()
        {
            // A new criteria object each time, so a filter that has been unticked no longer
            // applies.
            criteria = new PaymentSearchCriteria();
            criteria.AccountID = _accountId;
            if (dateCriteriaCheckBox.Checked)
            {
                criteria.IssueDateFrom = minEntryDatePicker.DateTime;
                criteria.IssueDateTo = maxEntryDatePicker.DateTime;
            }
            if (chequeNumberCheckEdit.Checked)
            {
                criteria.ChequeNumber = chequeNumberTextEdit.Text;
            }

            // Requested cheques are always included; ticking the box adds Issued ones as well.
            if (includeIssuedCheckEdit.Checked)
            {
                criteria.ChequeStatuses = new[]
                    {                        
                        ChequeStatusType.Issued, 
                        ChequeStatusType.Requested
                    };
            }
            else
            {
                criteria.ChequeStatuses = new[] { ChequeStatusType.Requested };
            }

            Division selectedDivision = divisionLookUpEdit.EditValue as Division;
            // The null first entry of the division list gives no division filter.
            criteria.DivisionID = selectedDivision != null ? selectedDivision.DivisionID : null;
            ReloadData();
        }

        private void UpdateNumberSequence()
        {
            // The prefix ends in the account id, so each account has its own set of sequences.
            _currentNumberSequence = "sequence://SelbeRa/Accounting/ChequeNumber/" + _accountId.ToString();

            _presenter.ChequeNumberSequence = _currentNumberSequence;
            var numberSequence = _presenter.BusinessCoreService.FindNumberSequencesByName(_currentNumberSequence).ToList();

            numberSequenceBindingSource.DataSource = numberSequence;

            int sequenceLength = _currentNumberSequence.Length;


            numberSequenceComboBoxEdit.Properties.Items.Clear();
            // Each item uses the same rule as the Format handler: a name equal to the prefix
            // becomes "Default", otherwise the prefix and the following "/" are cut off. With
            // prefix P, "P/Main" becomes "Main".
            numberSequenceComboBoxEdit.Properties.Items.AddRange(
                numberSequence.Select(
                    ns =>
                    string.IsNullOrEmpty(ns.SequenceName.Substring(sequenceLength, ns.SequenceName.Length - sequenceLength)) ? "Default" : ns.SequenceName.Substring(sequenceLength + 1, ns.SequenceName.Length - (sequenceLength + 1))).ToArray());
        }

        #endregion

        #region View Update Members

        /// <summary>
        /// The first template, if any, is preselected so printing has a template without a user
        /// choice.
        /// </summary>
        public void OnUpdateLookUp(IList<ReportInfo> chequeTemplates, IList<ChequeStatusTypeInfo> chequeStatus)
        {
            templateBindingSource.DataSource = chequeTemplates;
            if (chequeTemplates.Count > 0)
            {
                templateLookUpEdit.EditValue = chequeTemplates[0];
            }
            chequeStatusTypeInfoBindingSource.DataSource = chequeStatus;
        }

        public void OnUpdateData(IList<FormattedPayment> cheques)
        {
            // Rows are replaced, so selection-dependent buttons are recomputed at once.
            chequeBindingSource.DataSource = cheques;
            ProcessSelection();
        }

        #endregion

        private void reloadChequesBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReloadData();
        }

        private void UpdateLookUp(IList<Division> divisions)
        {
            // A null placed first lets the lookup offer "no division", which displays as its
            // NullText.
            IList<Division> data = new Division[] { null }.Concat(divisions).ToList();
            divisionsBindingSource.DataSource = data;
            divisionLookUpEdit.EditValue = null;
        }

        private void processButton_Click(object sender, EventArgs e)
        {
            PrintSelected();
        }

        IList<FormattedPayment> GetSelectedCheques()
        {
            // The grid is grouped and allows multiple selection, so selected group header rows are
            // dropped and only data rows are cast to payments.
            return chequeGridView.GetSelectedRows().Where(handle => !chequeGridView.IsGroupRow(handle)).Select(handle => (FormattedPayment)chequeGridView.GetRow(handle)).ToList();
        }

        private void chequeGridView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (e.HitInfo.InRowCell)
            {
                e.Allow = false;
                gridContextPopupMenu.ShowPopup(e.Point);
            }
        }

        private void printSelectedBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            PrintSelected();
        }

        /// <summary>
        /// Prints the selected cheques with the chosen template, then searches again so changed
        /// statuses show up.
        /// </summary>
        private void PrintSelected()
        {
            ReportInfo template = ((ReportInfo)templateLookUpEdit.EditValue);

            IList<FormattedPayment> payments = GetSelectedCheques();
            _presenter.PrintCheques(template, payments);
            ReloadData();
        }

        private void ProcessSelection()
        {
            IList<FormattedPayment> payments;

            payments = GetSelectedCheques();

            bool allPrepared = true;
            bool allIssued = true;

            // Any selected cheque that is not Requested clears allPrepared, which disables both
            // printing and marking as printed.
            foreach (FormattedPayment payment in payments)
            {
                if (payment.ChequeStatus != (short)ChequeStatusType.Requested)
                {
                    allPrepared = false;
                }
                else if (payment.ChequeStatus != (short)ChequeStatusType.Issued)
                {
                    allIssued = false;
                }
 
            }

            printSelectedBarButton.Enabled = allPrepared;
            markForReprintBarButton.Enabled = allIssued;
            markAsPrintedBarButton.Enabled = allPrepared;
        }

        protected override void OnApplySettings()
        {
            // A missing stored config is replaced by an empty one, so later reads of config need
            // no null check.
            config = GetViewConfig<PrepareChequeActionViewConfig>();
            if (config == null)
                config = new PrepareChequeActionViewConfig();
        }

        protected override void OnSaveSettings()
        {
            System.IO.MemoryStream memStream = new System.IO.MemoryStream();
            // The grid layout is stored as bytes in config, and OnLoad restores it from there.
            chequeGridView.SaveLayoutToStream(memStream);
            config.ChequeViewLayout = memStream.ToArray();
           
            SaveViewConfig(config);
        }

        #region IRibbonTabPageView Members

        BarCheckItem IRibbonTabPageView.TabBarItem
        {
            get { return tabBarCheckItem; }
        }


        /// <summary>
        /// The ribbon group is added to the shared contextual tab site and data is loaded, but only
        /// while the view is not yet disposed.
        /// </summary>
        void IRibbonTabPageView.OnPageActivate()
        {
            if (!_disposed)
            {
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(prepareChequeRibbonPageGroup);

                LoadData();
            }
        }


        void IRibbonTabPageView.OnPageDeactivate()
        {
            // Removes the group that OnPageActivate added, so that group appears only while this
            // page is active.
            _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(prepareChequeRibbonPageGroup);
        }


        void IRibbonTabPageView.OnPageLoad()
        {
        }

        #endregion

        private void markAsPrintedBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            IList<FormattedPayment> payments = GetSelectedCheques();
            _presenter.MarkAsPrinted(payments);
            ReloadData();
        }

        private void markForReprintBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            IList<FormattedPayment> payments = GetSelectedCheques();
            _presenter.MarkForReprint(payments);
            ReloadData();
        }

        private void setNextChequeNumberButton_Click(object sender, EventArgs e)
        {
            string chequeNumber = (string)nextChequeNumberTextEdit.EditValue;
            // The text is parsed as a whole number and passed to the presenter as the next cheque
            // number for the current sequence.
            _presenter.SetNextChequeNumber(long.Parse(chequeNumber));

            setNextChequeNumberButton.Enabled = false;
        }

        private void ShowNextChequeNumber()
        {
            // Shows the number the presenter reports for the current sequence and disables Change
            // until the text box is edited again.
            nextChequeNumberTextEdit.EditValue = _presenter.PeekNextChequeNumber();
            setNextChequeNumberButton.Enabled = false;
        }

        private void nextChequeNumberTextEdit_TextChanged(object sender, EventArgs e)
        {
            setNextChequeNumberButton.Enabled = true;
        }

        private void searchDropDownButton_Click(object sender, EventArgs e)
        {
            LoadData();            
        }

        /// <summary>
        /// Does nothing until LoadData has built criteria; otherwise it repeats that search and
        /// refreshes the next number shown.
        /// </summary>
        void ReloadData()
        {
            if (criteria == null)
                return;

            _presenter.FindCheques(criteria);
            ShowNextChequeNumber();
        }

        private void chequeGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            ProcessSelection();
        }

        private void numberSequenceComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Acts only on values already in the list, so free text typed while adding a sequence
            // does not switch the presenter's sequence.
            if(numberSequenceComboBoxEdit.Properties.Items.Contains(numberSequenceComboBoxEdit.EditValue))
            {
                _presenter.ChequeNumberSequence = _currentNumberSequence + @"/" + numberSequenceComboBoxEdit.EditValue;
                // Choosing "Default" gives prefix + "/Default", which is cut back to the bare
                // prefix here.
                if(_presenter.ChequeNumberSequence.EndsWith("/Default"))
                {
                    _presenter.ChequeNumberSequence = _presenter.ChequeNumberSequence.Substring(0, _presenter.ChequeNumberSequence.Length - 8);
                }

                ShowNextChequeNumber();
            }
        }

        private void addSimpleButton_Click(object sender, EventArgs e)
        {
            var newNumberSequence = ((string) numberSequenceComboBoxEdit.EditValue).Trim();

            // Spaces become underscores after trimming, so " Petty Cash " is stored as
            // "Petty_Cash"; a name already in the list is ignored.
            newNumberSequence = newNumberSequence.Replace(" ", "_");

            if (numberSequenceComboBoxEdit.Properties.Items.Contains(newNumberSequence))
            {
                return;
            }

            numberSequenceComboBoxEdit.Properties.Items.Add(newNumberSequence);
            _presenter.BusinessCoreService.SaveNumberSequence(new NumberSequence { SequenceName = _currentNumberSequence + @"/" + newNumberSequence });
            _presenter.ChequeNumberSequence = _currentNumberSequence + @"/" + newNumberSequence;

            // Setting the value after adding the item lets EditValueChanged accept it and set the
            // same sequence again.
            numberSequenceComboBoxEdit.EditValue = newNumberSequence;
            ShowNextChequeNumber();
        }

        private void removeSimpleButton_Click(object sender, EventArgs e)
        {
            var numberSequenceName = ((string) numberSequenceComboBoxEdit.EditValue).Trim();

            if (!numberSequenceComboBoxEdit.Properties.Items.Contains(numberSequenceName))
            {
                return;
            }

            // "Default" stands for the bare prefix and cannot be removed.
            if (numberSequenceName == @"Default")
            {
                _presenter.ShowMessageDialog("The 'Default' number sequence cannot be deleted", "Delete Number Sequence",
                                             MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                return;
            }

            // The confirmation defaults to No; on Yes the sequence is deleted from the service and
            // the list is rebuilt from it.
            if(_presenter.ShowMessageDialog(string.Format("Are you sure you want to permanently delete the '{0}' number sequence?", numberSequenceName), "Delete Number Sequence", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {

                numberSequenceComboBoxEdit.Properties.Items.Remove(numberSequenceName);
                _presenter.BusinessCoreService.DeleteNumberSequenceByName(_currentNumberSequence + @"/" + numberSequenceName);

                UpdateNumberSequence();
            }
        }
    }
}
