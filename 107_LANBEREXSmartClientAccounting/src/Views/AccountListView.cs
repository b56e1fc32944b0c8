/*
 * Shows accounts and their categories as one expandable tree, filtered by a journal, account types
 * and categories, and returns the accounts the user selects. The injected presenter makes the
 * service calls and answers through OnUpdateLookUp, which fills the journal drop-down, and
 * OnUpdateData, which fills the tree. LoadAccounts, picking a new journal in the drop-down and
 * running a search all query again with the filters kept in the context fields. Tree layouts are
 * saved and restored per list mode through a serialized config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class AccountListView : ItemListView, IAccountListView
    {
        AccountListViewPresenter _presenter;
        /// <summary>
        /// Filter context kept from LoadAccounts so a journal change or a search can repeat the
        /// same query; while contextJournalId is null, searches return without querying.
        /// </summary>
        long? contextJournalId;
        AccountType[] contextTypes;
        AccountCategoryIDs[] contextCategories;

        /// <summary>
        /// Created or loaded in OnApplySettings and written back in OnSaveSettings.
        /// </summary>
        AccountListViewConfig _config;
        IList<FormattedJournal> _allJournals;
        bool _allowJournalChange;

        /// <summary>
        /// Holds one saved tree layout per list mode, as the bytes written by SaveLayoutToStream.
        /// </summary>
        [DataContract]
        class AccountListViewConfig : BaseConfig
        {
            [DataMember]
            public byte[] ManageViewLayout { get; set; }
            [DataMember]
            public byte[] SelectorViewLayout { get; set; }
        }

        public long? SourceJournalId
        {
            get { return _presenter?.SourceJournalId; }
            set { _presenter.SourceJournalId = value; }
        }

        public AccountListView()
        {
            InitializeComponent();
            EntityXtraTreeList = accountTreeList;
        }

        /// <summary>
        /// Assigning SourceJournalId makes the presenter query linked journals and call back
        /// OnUpdateLookUp, so View must be set before it; the value passed is whatever journal
        /// context this view already holds.
        /// </summary>
        [CreateNew]
        public AccountListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                _presenter.SourceJournalId = contextJournalId;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
        }

        // Restore Configuration
        protected override void OnApplySettings()
        {
            // With no stored config a fresh one is created so OnSaveSettings has an object to
            // fill, and no layout is restored.
            _config = GetViewConfig<AccountListViewConfig>();

            if (_config == null)
            {
                _config = new AccountListViewConfig();
                return;
            }
            // Restore Tree Layouts
            if (_config.ManageViewLayout != null)
            {
                // A stored layout that fails to load is ignored, and the designer layout stays in
                // place.
                try
                {
                    accountTreeList.RestoreLayoutFromStream(new MemoryStream(_config.ManageViewLayout));
                }
                catch
                { }
            }

            // Both layouts are applied to the same tree, so when both are stored the selector
            // layout, applied last, is the one that remains.
            if (_config.SelectorViewLayout != null)
            {
                try
                {
                    accountTreeList.RestoreLayoutFromStream(new MemoryStream(_config.SelectorViewLayout));
                }
                catch
                { }
            }
        }

        // Capture Configuration Data
        protected override void OnSaveSettings()
        {
            // Save Layouts
            var layoutStream = new MemoryStream();
            // The current layout is stored only in the slot of the active ListViewMode; in any
            // other mode the config is saved with its layouts unchanged.
            accountTreeList.SaveLayoutToStream(layoutStream);

            if (ListViewMode == Infrastructure.Interface.Constants.ListViewModes.Manage)
            {
                _config.ManageViewLayout = layoutStream.ToArray();
            }
            else if (ListViewMode == Infrastructure.Interface.Constants.ListViewModes.Selector)
            {
                _config.SelectorViewLayout = layoutStream.ToArray();
            }
            // Save View Configuration
            SaveViewConfig(_config);
        }


        void IAccountListView.OnUpdateLookUp(IList<FormattedJournal> journals)
        {
            // Keeping the list lets SetJournalDrop decide whether there is more than one journal
            // to choose from.
            _allJournals = journals;
            journalBindingSource.DataSource = journals;
            SetJournalDrop();
        }

        void IAccountListView.OnUpdateData(FormattedJournal contextJournal, IList<AccountListNode> accounts)
        {
            // Binding the nodes lets the tree build its hierarchy from UniqueID and
            // ParentCategoryID. Assigning a different EditValue below raises EditValueChanged,
            // whose handler asks the presenter to query again for that journal.
            itemBindingSource.DataSource = accounts;

            // Set Journal based on Update Data Parameter
            if (contextJournal == null)
            {
                journalLookUpEdit.EditValue = null;
            }
            else
            {
                journalLookUpEdit.EditValue = contextJournal;
            }
            // Every category node is opened so all accounts are visible at once.
            accountTreeList.ExpandAll();
        }

        public void LoadAccounts(long journalId, AccountType[] types, AccountCategoryIDs[] categories)
        {
            // Stored so later journal changes and searches reuse the same filters.
            contextJournalId = journalId;
            contextTypes = types;
            contextCategories = categories;
            _presenter.FindAccounts(contextJournalId.Value, contextTypes, contextCategories);
        }

        public bool AllowJournalChange
        {
            get
            {
                return _allowJournalChange;
            }
            set
            {
                _allowJournalChange = value;
                SetJournalDrop();
            }
        }

        void SetJournalDrop()
        {
            // Shown only when there is a real choice and changes are allowed: with a single
            // journal, or with AllowJournalChange false, the panel stays hidden.
            panelControl1.Visible = ((_allJournals != null) && (_allJournals.Count > 1) && AllowJournalChange);
        }

        private void journalLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var journal = (FormattedJournal)journalLookUpEdit.EditValue;
            // A cleared selection leaves the context without a journal; no query runs now, and
            // later searches also return early.
            contextJournalId = journal?.JournalID;
            if (!contextJournalId.HasValue)
            {
                return;
            }
            _presenter.FindAccounts(contextJournalId.Value, contextTypes, contextCategories);
        }

        public override object[] GetSelectedEntities()
        {
            // Selected tree nodes are mapped back to their bound AccountListNode records.
            var items = accountTreeList.Selection.Cast<TreeListNode>().Select(n => accountTreeList.GetDataRecordByNode(n)).ToList();
            if (items == null || items.Count == 0)
                return new object[] { };

            // Nodes with no Account are left out, so selecting two account rows and one node
            // without an account returns two entries.
            return items.Cast<AccountListNode>().Where(si => si.Account != null).Select(si => si.Account).ToArray();
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            if (!contextJournalId.HasValue)
            {
                return;
            }
            // The search text is passed as keywords together with the stored journal, types and
            // categories.
            _presenter.FindAccounts(contextJournalId.Value, contextTypes, contextCategories, e.SearchText);
        }
    }
}
