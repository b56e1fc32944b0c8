/*
 * Lets the user pick an account from a pop-up AccountListView or by typing text into the editor.
 * The list view is created lazily in the work item, and journal settings given before that are
 * stored and copied in when it is made. Typed text becomes a keyword search in the context
 * journal. One match becomes the edit value, several open the list with the matches and reject the
 * text, and none rejects it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common.Logging;
using SelbeRa.Accounting;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using Microsoft.Practices.CompositeUI.WinForms;
using LANBEREX.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AccountSelector : ItemSelector<FormattedAccount>
    {
        AccountListView list;

        /// <summary>
        /// Journal that narrows keyword searches and labels the pop-up list; 0 means no journal
        /// filter.
        /// </summary>
        long contextJournalId;
        long? sourceJournalId;


        #region Constructors
        public AccountSelector()
        {
            this.Initialise();
        }

        public AccountSelector(RepositoryItemButtonEdit buttonEditor)
            : base(buttonEditor)
        {
            this.Initialise();
        }

        public AccountSelector(ButtonEdit buttonEditor)
            : base(buttonEditor)
        {
            this.Initialise();
            // With the text editor hidden, the value comes from the button's list rather than from
            // typed keywords.
            buttonEditor.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
        }

        public AccountSelector(GridColumn gridColumn)
            : base(gridColumn)
        {
            this.Initialise();
            gridColumn.ColumnEdit.ReadOnly = true;
        }

        private void Initialise()
        {
            // Copied to the list only when CreateItemListView first runs, so setting it later does
            // not reach a list that already exists.
            this.AllowJournalChange = true;
        }

        #endregion

        #region Public methods

        public long? SourceJournalId
        {
            set
            {
                // Kept so a list created later still gets the value. A list that already exists is
                // updated at once.
                this.sourceJournalId = value;

                if (this.list != null)
                {
                    this.list.SourceJournalId = value;
                }
            }
        }

        public long ContextJournalID
        {
            get { return this.contextJournalId; }
            set { this.contextJournalId = value; }
        }

        public void LoadAccounts(long journalId, AccountType[] types = null, AccountCategoryIDs[] categories = null)
        {
            // The journal is recorded for keyword searches; until CreateItemListView has run there
            // is no list to fill.
            this.contextJournalId = journalId;
            if (this.list == null)
            {
                return;
            }

            this.list.LoadAccounts(journalId, types, categories);
        }
        #endregion

        public override object GetKey(FormattedAccount item)
        {
            return item.AccountID;
        }

        public bool AllowJournalChange { get; set; }

        protected override IItemListView CreateItemListView()
        {
            if (this.list == null)
            {
                // Created once and reused. The size and Selector mode are set only here.
                this.list = this.WorkItem.SmartParts.AddNew<AccountListView>();
                this.list.AllowJournalChange = this.AllowJournalChange;
                this.list.SourceJournalId = this.sourceJournalId;
                ((IItemListView)this.list).ListViewMode = LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes.Selector;
                this.list.Size = new Size(300, 250);
            }

            return this.list;
        }

        protected override void OnParseEditValue(ConvertEditValueEventArgs e)
        {
            // Null and empty text both clear the value. Any other non-string value leaves Handled
            // false and goes to the base editor.
            if (e.Value == null)
            {
                e.Value = null;
                e.Handled = true;
            }
            else if (e.Value is string)
            {
                if (string.IsNullOrEmpty((string)e.Value))
                {
                    e.Value = null;
                    e.Handled = true;
                }
                else
                {

                    FormattedJournal journal = null;
                    IList<FormattedAccount> accounts;

                    try
                    {
                        // A context journal of 0 sends a null JournalID, which searches all
                        // journals. Any failure in the call is reported as a FormatException.
                        accounts = AccountingService.FindAccounts(new AccountSearchCriteria()
                        {
                             JournalID = contextJournalId != 0 ? contextJournalId : null,
                             Keywords = (string)e.Value
                        }).Select(ac => new FormattedAccount(ac)).ToList();
                    }
                    catch
                    {
                        throw new System.FormatException("Cannot find an account with the given search criteria.");
                    }

                    // The journal is fetched only to hand to the list when several accounts match.
                    if (this.contextJournalId != 0)
                    {
                        var journalAggregate = this.AccountingService.GetJournal(contextJournalId);
                        if (journalAggregate != null)
                        {
                            journal = new FormattedJournal(TranslatorSvc.Translate<Journal>(journalAggregate));
                        }
                    }


                    // Exactly one match is taken as the new value without showing the list.
                    if (accounts != null && accounts.Count() == 1)
                    {
                        e.Value = accounts.First();
                        e.Handled = true;
                    }
                    else if (accounts.Count > 0)
                    {
                        // With several matches the list is shown filled with them, and the throw
                        // rejects the typed text while the user chooses from the list.
                        this.Show();
                        this.AccountListView.OnUpdateData(journal, accounts.Select(ac => new AccountListNode(ac)).ToList());
                        this.list.Show();
                        throw new System.FormatException("Found multiple accounts matching the given search criteria.");
                    }
                    else
                    {
                        throw new System.FormatException("Cannot find an account with the given search criteria.");
                    }
                }
            }
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService TranslatorSvc { private get; set; }

        protected override string ItemSelectorTitle
        {
            get { return "Select Account"; }
        }

        /// <summary>
        /// Same object as list; null until CreateItemListView has run.
        /// </summary>
        public IAccountListView AccountListView
        {
            get { return this.list; }
        }
    }
}
