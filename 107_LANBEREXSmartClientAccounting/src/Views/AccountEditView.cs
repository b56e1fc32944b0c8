/*
 * Edits one journal account in a dialog-style view. LoadData opens edit sessions on the journal
 * account and its inner account, points the binding sources at them and at the category and
 * tax-code lists, and loads the EFT payment number sequence for an existing cash account. Changing
 * the account type shows one of three panels, and the inter-journal case loads the other journals
 * once. OK validates, saves the EFT sequence for cash accounts, ends both edits and closes with
 * OK. Cancel rolls both edits back and closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class AccountEditView : BaseView
    {

        /// <summary>
        /// Set only by LoadData; both buttons dereference it, so LoadData must run before either
        /// button is clicked.
        /// </summary>
        private FormattedJournalAccount _account;
        /// <summary>
        /// Holds the enum default (DialogResult.None) until the OK or Cancel handler sets it.
        /// </summary>
        private DialogResult _dialogResult;
        /// <summary>
        /// Other journals for the associated-journal lookup. It is filled the first time the type
        /// becomes InterJournalTransfer and reused on later type changes, so switching back and
        /// forth does not query again.
        /// </summary>
        private IList<FormattedJournal> _journalList;
        /// <summary>
        /// Non-null only when LoadData sees a cash account with a nonzero AccountID.
        /// </summary>
        private FormattedNumberSequence _eftPaymentSequence;

        /// <summary>
        /// Starts as Office only; the inter-journal branch replaces it with Office and Trust before
        /// building the journal search criteria.
        /// </summary>
        public List<short> JournalTypes = new List<short>
                                              {
                                                  (short) JournalType.Office,
                                              };

        [InjectionConstructor]
        public AccountEditView([ServiceDependency] WorkItem workItem)
        {
            InitializeComponent();

            // Binding Enabled to the checkbox's Checked keeps the feed fields disabled until the
            // box is ticked.
            bankFeedTabPage.PageVisible = false;

            bankFeedPanel.DataBindings.Add("Enabled", enableBankFeedCheckEdit, "Checked");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Fired after the base load, with Global scope, so subscribers receive this view and
            // its WorkItem.
            WorkItem.EventTopics["Accounting.AccountEditViewOpened"].Fire(this, e,  WorkItem, PublicationScope.Global);

        }

        public override bool ValidateChildren()
        {
            // Clears errors from the previous pass so only the current failures are shown.
            ErrorProvider.ClearErrors();

            bool valid = base.ValidateChildren();
            // An inter-journal transfer account needs an associated journal.
            if (((AccountType)accountTypeLookUpEdit.EditValue) == AccountType.InterJournalTransfer && associatedJournalLookUpEdit.EditValue == null)
            {
                ErrorProvider.SetError(associatedJournalLookUpEdit, "Specify the associated journal");
                valid = false;
            }
            // A blank or whitespace-only code such as "  " fails here.
            if (string.IsNullOrWhiteSpace(textEdit7.Text))
            {
                ErrorProvider.SetError(textEdit7, "Specify an account code");
                valid = false;
            }
            return valid;
        }

        public void LoadData(FormattedJournalAccount account, IList<AccountCategory> categories, IList<TaxCodeDefinition> taxCodes)
        {
            // The type list and categories are bound before the account, so the lookup and tree
            // already hold their items when the account's values bind.
            accountTypeBindingSource.DataSource = EnumUtils.ToBindingList<AccountType, AccountTypeInfo>();
            accountCategoryBindingSource.DataSource = categories;

            _account = account;
            // Both levels begin an edit so that CancelEdit can restore the journal account and its
            // inner account.
            _account.BeginEdit();
            _account.Account.BeginEdit();
            journalAccountBindingSource.DataSource = _account;
            accountBindingSource.DataSource = account.Account;
            taxCodeBindingSource.DataSource = taxCodes;
            // Expands every level so that nested categories can be found and shown.
            categoryTreeList.ExpandAll();



            var ja = journalAccountBindingSource.Current as FormattedJournalAccount;

            if (ja != null)
            {

                accountBindingSource.DataSource = ja.Account;




                // Focuses the account's current category in the popup tree.
                var category = categoryTreeList.FindNodeByKeyID(ja.Account.AccountCategoryID);
                categoryTreeList.MakeNodeVisible(category);
                categoryTreeList.FocusedNode = category;


                // An AccountID of 0 skips the sequence lookup, so _eftPaymentSequence stays null.
                if (ja.AccountID != 0)
                {

                    bankFeedTabPage.PageVisible = false;
                    if (ja.AccountType == (short)AccountType.Cash)
                    {


                        _eftPaymentSequence = new FormattedNumberSequence(BusinessCoreService.GetNumberSequenceByName("sequence://EFTPaymentNumber/Account[" + ja.AccountID + "]"));




                    }

                }
            }

            // The empty fallback lets the EFT fields bind for new or non-cash accounts. The commit
            // step never saves it, because the field stays null.
            eftNumberBindingSource.DataSource = _eftPaymentSequence ?? new FormattedNumberSequence(new NumberSequence());
        }

        /// <summary>
        /// Lets the caller find out which button closed the view.
        /// </summary>
        public DialogResult DialogResult
        {
            get { return _dialogResult; }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            CancelEdit();
            _dialogResult = DialogResult.Cancel;
            CloseView();
        }

        /// <summary>
        /// Undoes changes on both the journal account and its inner account.
        /// </summary>
        public void CancelEdit()
        {
            _account.CancelEdit();
            _account.Account.CancelEdit();
        }

        private void commitButton_Click(object sender, EventArgs e)
        {
            // If validation fails, nothing is saved and the view stays open, with the errors shown
            // by ErrorProvider.
            if (ValidateChildren())
            {
                ConfigureBankFeed();

                // Checks the type at commit time, so an account changed away from Cash during the
                // edit does not save its sequence.
                if (_eftPaymentSequence != null && _account.AccountType == (short)AccountType.Cash)
                {
                    BusinessCoreService.SaveNumberSequence(_eftPaymentSequence.Inner);
                }




                    // The edits end only after the sequence save; if that save throws, both edit
                    // sessions stay open.
                    _account.EndEdit();
                _account.Account.EndEdit();
                _dialogResult = DialogResult.OK;
                CloseView();
            }
        }

        private void ConfigureBankFeed()
        {

        }

        private void PrepareBankFeedLookUp()
        {
        }

        private void FindBanks(string keyword)
        {



            // Requests sites matching the keyword with PageInfo(0, 100).
            BankFeedService.FindSites(keyword, new PageInfo(0, 100));
        }





        private void categoryTreeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // Closing on focus change makes a single click pick a category; CloseUp then reads the
            // selection.
            categoryPopupEdit.ClosePopup();
        }


        private void categoryPopupEdit_QueryDisplayText(object sender, DevExpress.XtraEditors.Controls.QueryDisplayTextEventArgs e)
        {
            // Maps the stored category ID to its name. A value that isn't a long, or has no match,
            // leaves the default text.
            var value = accountCategoryBindingSource.Cast<AccountCategory>().FirstOrDefault(ac => ac.AccountCategoryID == e.EditValue as long?);
            if(value != null)
            {
                e.DisplayText = value.CategoryName;
            }
        }

        private void categoryPopupEdit_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // Applies the same ID-to-name mapping for the editor's displayed text.
            var value = accountCategoryBindingSource.Cast<AccountCategory>().FirstOrDefault(ac => ac.AccountCategoryID == e.Value as long?);
            if (value != null)
            {
                e.DisplayText = value.CategoryName;
            }
        }

        private void categoryPopupEdit_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // Replaces the edit value with the category name and marks it handled only when a
            // category matches.
            var value = accountCategoryBindingSource.Cast<AccountCategory>().FirstOrDefault(ac => ac.AccountCategoryID == e.Value as long?);
            if (value != null)
            {
                e.Value = value.CategoryName;
                e.Handled = true;
            }
        }

        private void categoryPopupEdit_QueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            // Takes the first selected node. With no selection, the record is null and the result
            // value is left unchanged.
            var selected = categoryTreeList.Selection.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().FirstOrDefault();
            var value = categoryTreeList.GetDataRecordByNode(selected) as AccountCategory;
            if(value != null)
            {
                e.Value = value.AccountCategoryID;
            }
        }

        private void categoryPopupEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            // Opens the popup with the current category shown, focused and selected, so the
            // selection matches the bound ID.
            var node = categoryTreeList.FindNodeByKeyID(categoryPopupEdit.EditValue);
            if(node != null)
            {
                categoryTreeList.MakeNodeVisible(node);
                categoryTreeList.FocusedNode = node;
                node.Selected = true;
            }
        }

        private void accountCategoryLookUpEdit1_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void categoryPopupEdit_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            // Uses the same selection rule as QueryResultValue, so the closing value is the chosen
            // category's ID.
            var selected = categoryTreeList.Selection.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().FirstOrDefault();
            var value = categoryTreeList.GetDataRecordByNode(selected) as AccountCategory;
            if (value != null)
            {
                e.Value = value.AccountCategoryID;
            }
        }


        private void accountTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var accountType = (AccountType) accountTypeLookUpEdit.EditValue;

            // Hides all three panels first, so only the panel chosen below stays visible.
            bankPanelControl.Visible = false;
            standardPanelControl.Visible = false;
            interJournalTransferPanelControl.Visible = false;

            switch (accountType)
            {
                case AccountType.Cash:                
                    bankPanelControl.Visible = true;
                    break;

                case AccountType.InterJournalTransfer:
                    JournalTypes = new List<short>();
                    JournalTypes.Add((short)JournalType.Office);
                    JournalTypes.Add((short)JournalType.Trust);

                    if(_journalList == null)
                    {
                        // Excludes the account's own journal, then translates each result to a
                        // Journal wrapped in FormattedJournal.
                        _journalList = AccountingService.FindJournalsByCriteria(new JournalSearchCriteria()
                                                                                                {
                                                                                                    JournalTypes = JournalTypes.ToArray()
                                                                                                })
                                                                                                .Where(j => j.Journal.JournalID != _account.JournalID)
                                                                                                .Select(ja => new FormattedJournal(EntityTranslator.Translate<Journal>(ja)))
                                                                                                .ToList();
                    }
                    journalBindingSource.DataSource = _journalList;

                    interJournalTransferPanelControl.Visible = true;
                    break;

                default:
                    standardPanelControl.Visible = true;
                    break;
            }
        }

        private void isControlCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // A control account cannot take an associated journal, so the lookup is disabled while
            // this box is ticked.
            if(isControlCheckEdit.Checked)
            {
                associatedJournalLookUpEdit.Enabled = false;
            }
            else
            {
                associatedJournalLookUpEdit.Enabled = true;
            }
        }

        /// <summary>
        /// Filled by the container through ServiceDependency and used by the handlers after
        /// construction.
        /// </summary>
        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslator { get; set; }

        [ServiceDependency]
        public IBankFeedService BankFeedService { get; set; }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
        }
    }
}
