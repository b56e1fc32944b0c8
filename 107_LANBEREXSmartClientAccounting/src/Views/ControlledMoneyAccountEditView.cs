/*
 * Edits one controlled money account that belongs to a matter, either as a details form or, when
 * linking, as a picker for an existing ledger account. The presenter is injected through the
 * Presenter setter, which links it back to this view and builds the two selectors. OnLoad then
 * asks the presenter to ready the view and places the ribbon page in the shell's contextual menu.
 * The presenter pushes look-up lists through UpdateLookUp and the ledger and matter through
 * UpdateData, and data binding carries edits into the bound ledger object. Save validates the
 * required fields before it commits and closes, and the chosen account type is kept in a per-view
 * config between sessions.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class ControlledMoneyAccountEditView :
        BaseView, IControlledMoneyAccountEditView, IRibbonTabPageView
    {
        private ControlledMoneyAccountEditPresenter _presenter;
        private FormattedControlledMoneyLedger controlledMoneyLedger;
        private EntitySelector entitySelector;
        private AccountSelector accountSelector;
        private FormattedMatter matter;
        /// <summary>
        /// Trust journal of the matter's accounting division, set in UpdateData; it stays null when
        /// no division matches, and then the account selector refuses to open.
        /// </summary>
        private long? _contextJournalId;
        /// <summary>
        /// Assigned only in OnApplySettings; OnSaveSettings writes through it, so it relies on
        /// settings having been applied first.
        /// </summary>
        private ControlledMoneyAccountEditViewConfig _config;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource controlledMoneyLedgerBindingSource;
        private DevExpress.XtraEditors.GroupControl detailsGroupControl;
        private DevExpress.XtraBars.Ribbon.RibbonControl accountRibbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage accountRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup controlledMoneyRibbonPageGroup;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ButtonEdit financialInstitutionButtonEdit;
        private DevExpress.XtraEditors.MemoEdit financialInstitutionAddressMemoEdit;
        private DevExpress.XtraEditors.TextEdit bsbCodeTextEdit;
        private DevExpress.XtraEditors.LabelControl bsbLabelControl;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit accountNameTextEdit;
        private DevExpress.XtraEditors.TextEdit accountNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.MemoEdit memoEdit2;
        private DevExpress.XtraBars.BarButtonItem saveBarButton;
        private DevExpress.XtraBars.BarButtonItem closeBarButton;
        private DevExpress.XtraEditors.LookUpEdit statusLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private System.Windows.Forms.BindingSource accountStatusBindingSource;
        private System.Windows.Forms.BindingSource matterBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        protected DevExpress.XtraEditors.PanelControl leftPanelControl;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraEditors.TextEdit ownerTextEdit;
        private DevExpress.XtraEditors.PanelControl contentPanelControl;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.DateEdit dateEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.TextEdit durationTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit3;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LookUpEdit accountTypeLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private System.Windows.Forms.BindingSource accountTypeBindingSource;
        private DevExpress.XtraEditors.MemoEdit textEdit5;
        private DevExpress.XtraEditors.DateEdit dateEdit3;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.PanelControl useExistingPanelControl;
        private DevExpress.XtraEditors.GroupControl useExistingGroupControl;
        private DevExpress.XtraEditors.ButtonEdit accountButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl26;

        public ControlledMoneyAccountEditView()
        {
            // Captions are overwritten after InitializeComponent because the designer sets its own
            // literal texts while it creates the controls.
            InitializeComponent();
            controlledMoneyRibbonPageGroup.Text = SelbeRa.Accounting.Resources.UIResources.ControlledMoniesAccount;
            groupControl4.Text = SelbeRa.Accounting.Resources.UIResources.ControlledMonies;
            detailsGroupControl.Text = SelbeRa.Accounting.Resources.UIResources.ControlledMonies;
            bsbLabelControl.Text = SelbeRa.Accounting.Resources.UIResources.ControlledMoniesBSBCode;
        }

        /// <summary>
        /// Setting the presenter does all the wiring, because the selectors must be registered in
        /// the presenter's WorkItem, which does not exist when the constructor runs.
        /// </summary>
        [CreateNew]
        public ControlledMoneyAccountEditPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;

                entitySelector = new EntitySelector(financialInstitutionButtonEdit);
                entitySelector.ItemSelectionCommitted += 
                    entitySelector_ItemSelectionCommitted;
                // A fresh GUID is used as the item name so that each view instance registers its
                // selector under a distinct key.
                _presenter.WorkItem.Items.Add(entitySelector, Guid.NewGuid().ToString());

                accountSelector = new AccountSelector(accountButtonEdit);
                _presenter.WorkItem.Items.Add(accountSelector);
                // The account list is reloaded every time the selector opens, limited to
                // ControlledMoniesControl accounts in the ControlledMonies category of the
                // matter's trust journal; with no journal known, opening is cancelled.
                accountSelector.ShowingSelector += (s, e) => {
                    if (!_contextJournalId.HasValue) {
                        e.Cancel = true;
                        return;
                    }
                    accountSelector.LoadAccounts(
                        _contextJournalId.Value, new[] { AccountType.ControlledMoniesControl },
                        new[] { AccountCategoryIDs.ControlledMonies });
                    };
                accountSelector.ItemSelectionCommitted += 
                    accountSelector_ItemSelectionCommitted;
            }
        }

        /// <summary>
        /// Selections that are not FormattedAccount, or that arrive before UpdateData has supplied
        /// a matter, are ignored; otherwise the account is linked and the details group, which
        /// CreateAccount hid in use-existing mode, is shown.
        /// </summary>
        void accountSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            var ledgerAccountEntity = e.SelectedItem as FormattedAccount;
            if (ledgerAccountEntity == null || matter == null)
                return;
            _presenter.UseExistingAccount(matter.MatterID, ledgerAccountEntity.AccountID);

            detailsGroupControl.Visible = true;
        }

        /// <summary>
        /// The base load runs first, then the presenter readies the view, and only then is the
        /// hidden ribbon's page added to the shell's contextual menu.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(accountRibbonPage);
        }

        /// <summary>
        /// Earlier errors are cleared first so that marks from a previous attempt don't linger.
        /// Each of the four required-field checks sets its own error without returning early, so
        /// every empty field is flagged in one pass. Text made only of spaces passes, since only
        /// null or empty text counts as missing.
        /// </summary>
        public override bool ValidateChildren()
        {
            ErrorProvider.ClearErrors();
            bool valid = base.ValidateChildren();

            if (String.IsNullOrEmpty(ownerTextEdit.Text))
            {
                valid = false;
                ErrorProvider.SetError(ownerTextEdit, "Account owner must be specified.");
            }

            if (String.IsNullOrEmpty(financialInstitutionButtonEdit.Text))
            {
                valid = false;
                ErrorProvider.SetError(financialInstitutionButtonEdit,
                                       "Financial institution name must be specified.");
            }

            if (String.IsNullOrEmpty(accountNameTextEdit.Text))
            {
                valid = false;
                ErrorProvider.SetError(accountNameTextEdit, "Account name must be specified.");
            }

            if (String.IsNullOrEmpty(accountNumberTextEdit.Text))
            {
                valid = false;
                ErrorProvider.SetError(accountNumberTextEdit,
                                       "Account identification number must be specified.");
            }

            return valid;
        }

        /// <summary>
        /// An empty editor is skipped so that it doesn't overwrite the stored default. Otherwise
        /// the shown display name is mapped back to its CMAccountType info Name. If no display name
        /// matches, FirstOrDefault yields null and null is saved.
        /// </summary>
        protected override void OnSaveSettings()
        {
            if (string.IsNullOrWhiteSpace(accountTypeLookUpEdit.Text))
                return;
            _config.DefaultAccountType = EnumUtils.ToBindingList<CMAccountType, CMAccountTypeInfo>()
                .Where(ti => ti.DisplayName == accountTypeLookUpEdit.Text)
                .Select(ti => ti.Name).FirstOrDefault();
            SaveViewConfig(_config);
        }

        /// <summary>
        /// Loads the stored config and hands its default account type to the presenter.
        /// </summary>
        protected override void OnApplySettings()
        {
            _config = GetViewConfig<ControlledMoneyAccountEditViewConfig>();
            _presenter.DefaultAccountType = _config.DefaultAccountType;
        }

        /// <summary>
        /// With useExisting true, only the link panel shows, and the details group appears later
        /// once an account is picked in the account selector. With false, the details form shows at
        /// once.
        /// </summary>
        public void CreateAccount(long matterId, bool useExisting)
        {
            _presenter.CreateAccount(matterId);

            if (useExisting)
            {
                useExistingPanelControl.Visible = true;
                detailsGroupControl.Visible = false;
            }
            else
            {
                useExistingPanelControl.Visible = false;
                detailsGroupControl.Visible = true;
            }
        }

        /// <summary>
        /// Editing an existing ledger always shows the details form and never the link panel.
        /// </summary>
        public void EditAccount(long controlledMoneyLedgerId)
        {
            _presenter.EditAccount(controlledMoneyLedgerId);
            useExistingPanelControl.Visible = false;
            detailsGroupControl.Visible = true;
        }

        void IControlledMoneyAccountEditView.UpdateLookUp(
            System.Collections.Generic.IList<AccountStatusTypeInfo> accountStatuses,
            System.Collections.Generic.IList<CMAccountTypeInfo> accountTypes)
        {
            accountStatusBindingSource.DataSource = accountStatuses;
            accountTypeBindingSource.DataSource = accountTypes;
        }

        /// <summary>
        /// The chained assignments keep each field and its binding source in step. The journal
        /// lookup reads matter.DivisionID, so matter must not be null here; when no division
        /// matches, the null-conditional leaves _contextJournalId null.
        /// </summary>
        void IControlledMoneyAccountEditView.UpdateData(
            FormattedControlledMoneyLedger account, FormattedMatter matter)
        {
            controlledMoneyLedgerBindingSource.DataSource = controlledMoneyLedger = account;
            matterBindingSource.DataSource = this.matter = matter;
            _contextJournalId = _presenter.AccountingService.FindAccountingDivisions()
                .FirstOrDefault(ad => ad.Division.DivisionID == matter.DivisionID)
                ?.AccountingDivision.TrustJournalID;
        }

        /// <summary>
        /// When validation fails, nothing is committed, the view stays open and the error marks
        /// remain visible.
        /// </summary>
        private void saveBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ValidateChildren())
            {
                _presenter.Commit();
                _presenter.OnViewClose();
            }
        }

        private void closeBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.OnViewClose();
        }

        /// <summary>
        /// The selected item is cast straight to FormattedEntity, so anything else throws; the name
        /// and billing address go into the loaded ledger's Account, so UpdateData must have run
        /// before this.
        /// </summary>
        void entitySelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            if (e.SelectedItem == null)
                return;

            var ledgerEntity = (FormattedEntity)e.SelectedItem;
            controlledMoneyLedger.Account.BankName = ledgerEntity.FullName;
            controlledMoneyLedger.Account.BankAddress = ledgerEntity.BillingAddress;
        }

        #region IRibbonTabPageView Members

        /// <summary>
        /// No tab bar item is offered for this view.
        /// </summary>
        public BarCheckItem TabBarItem
        {
            get { return null; }
        }

        /// <summary>
        /// Adds the ribbon group to the contextual tab on activation; OnPageDeactivate removes the
        /// same group, so these two calls must stay paired.
        /// </summary>
        public void OnPageActivate()
        {
            _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(
                controlledMoneyRibbonPageGroup);
        }

        public void OnPageDeactivate()
        {
            _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(
                controlledMoneyRibbonPageGroup);
        }

        public void OnPageLoad()
        {
        }

        #endregion

        /// <summary>
        /// Disposes designer components, such as the binding sources created with this.components,
        /// before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binding rules set here: the owner, address, institution, status and memo editors push to
        /// the ledger on every property change, and the rest push on validation. comboBoxEdit2
        /// binds SelectedIndex to DurationUnit, so the item order Days, Months, Years stores 0, 1,
        /// 2, and reordering the items changes the stored values. textEdit1 uses the p4 format, so
        /// 0.05 shows as 5.0000 %. accountRibbonControl stays hidden, and only its page is moved
        /// into the shell.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.controlledMoneyLedgerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.detailsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.accountRibbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.saveBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.accountRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.controlledMoneyRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dateEdit3 = new DevExpress.XtraEditors.DateEdit();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.ownerTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.accountTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.accountTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.accountStatusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.bsbLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.financialInstitutionButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.memoEdit2 = new DevExpress.XtraEditors.MemoEdit();
            this.financialInstitutionAddressMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.accountNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.accountNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.durationTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.bsbCodeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.textEdit5 = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.matterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.leftPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.contentPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.useExistingPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.useExistingGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.accountButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.controlledMoneyLedgerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsGroupControl)).BeginInit();
            this.detailsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ownerTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountStatusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.financialInstitutionButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.financialInstitutionAddressMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.durationTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsbCodeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).BeginInit();
            this.leftPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanelControl)).BeginInit();
            this.contentPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useExistingPanelControl)).BeginInit();
            this.useExistingPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useExistingGroupControl)).BeginInit();
            this.useExistingGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountButtonEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // controlledMoneyLedgerBindingSource
            // 
            this.controlledMoneyLedgerBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedControlledMoneyLedger);
            // 
            // detailsGroupControl
            // 
            this.detailsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.detailsGroupControl.AppearanceCaption.Options.UseFont = true;
            this.detailsGroupControl.Controls.Add(this.dateEdit2);
            this.detailsGroupControl.Controls.Add(this.comboBoxEdit2);
            this.detailsGroupControl.Controls.Add(this.comboBoxEdit3);
            this.detailsGroupControl.Controls.Add(this.comboBoxEdit1);
            this.detailsGroupControl.Controls.Add(this.dateEdit3);
            this.detailsGroupControl.Controls.Add(this.dateEdit1);
            this.detailsGroupControl.Controls.Add(this.ownerTextEdit);
            this.detailsGroupControl.Controls.Add(this.accountTypeLookUpEdit);
            this.detailsGroupControl.Controls.Add(this.statusLookUpEdit);
            this.detailsGroupControl.Controls.Add(this.labelControl6);
            this.detailsGroupControl.Controls.Add(this.labelControl5);
            this.detailsGroupControl.Controls.Add(this.labelControl4);
            this.detailsGroupControl.Controls.Add(this.bsbLabelControl);
            this.detailsGroupControl.Controls.Add(this.labelControl15);
            this.detailsGroupControl.Controls.Add(this.labelControl2);
            this.detailsGroupControl.Controls.Add(this.labelControl18);
            this.detailsGroupControl.Controls.Add(this.labelControl21);
            this.detailsGroupControl.Controls.Add(this.labelControl19);
            this.detailsGroupControl.Controls.Add(this.labelControl23);
            this.detailsGroupControl.Controls.Add(this.labelControl25);
            this.detailsGroupControl.Controls.Add(this.labelControl22);
            this.detailsGroupControl.Controls.Add(this.labelControl17);
            this.detailsGroupControl.Controls.Add(this.labelControl20);
            this.detailsGroupControl.Controls.Add(this.labelControl16);
            this.detailsGroupControl.Controls.Add(this.labelControl24);
            this.detailsGroupControl.Controls.Add(this.labelControl7);
            this.detailsGroupControl.Controls.Add(this.labelControl14);
            this.detailsGroupControl.Controls.Add(this.labelControl1);
            this.detailsGroupControl.Controls.Add(this.financialInstitutionButtonEdit);
            this.detailsGroupControl.Controls.Add(this.memoEdit1);
            this.detailsGroupControl.Controls.Add(this.memoEdit2);
            this.detailsGroupControl.Controls.Add(this.financialInstitutionAddressMemoEdit);
            this.detailsGroupControl.Controls.Add(this.accountNameTextEdit);
            this.detailsGroupControl.Controls.Add(this.accountNumberTextEdit);
            this.detailsGroupControl.Controls.Add(this.durationTextEdit);
            this.detailsGroupControl.Controls.Add(this.textEdit4);
            this.detailsGroupControl.Controls.Add(this.textEdit1);
            this.detailsGroupControl.Controls.Add(this.bsbCodeTextEdit);
            this.detailsGroupControl.Controls.Add(this.textEdit5);
            this.detailsGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsGroupControl.Location = new System.Drawing.Point(5, 105);
            this.detailsGroupControl.Name = "detailsGroupControl";
            this.detailsGroupControl.Size = new System.Drawing.Size(581, 431);
            this.detailsGroupControl.TabIndex = 0;
            this.detailsGroupControl.Text = "Account Details";
            // 
            // dateEdit2
            // 
            this.dateEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "InterestPayableFrom", true));
            this.dateEdit2.EditValue = new System.DateTime(2012, 8, 12, 21, 48, 29, 0);
            this.dateEdit2.Location = new System.Drawing.Point(435, 273);
            this.dateEdit2.MenuManager = this.accountRibbonControl;
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit2.Size = new System.Drawing.Size(134, 20);
            this.dateEdit2.TabIndex = 33;
            // 
            // accountRibbonControl
            // 
            this.accountRibbonControl.ApplicationButtonText = null;
            this.accountRibbonControl.ExpandCollapseItem.Id = 0;
            this.accountRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.accountRibbonControl.ExpandCollapseItem,
            this.saveBarButton,
            this.closeBarButton});
            this.accountRibbonControl.Location = new System.Drawing.Point(0, 0);
            this.accountRibbonControl.MaxItemId = 2;
            this.accountRibbonControl.Name = "accountRibbonControl";
            this.accountRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.accountRibbonPage});
            this.accountRibbonControl.Size = new System.Drawing.Size(770, 116);
            this.accountRibbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.accountRibbonControl.Visible = false;
            // 
            // saveBarButton
            // 
            this.saveBarButton.Caption = "Save";
            this.saveBarButton.Glyph = LANBEREX.SmartClient.Accounting.IconResources.Save_32;
            this.saveBarButton.Id = 0;
            this.saveBarButton.Name = "saveBarButton";
            this.saveBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.saveBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButton_ItemClick);
            // 
            // closeBarButton
            // 
            this.closeBarButton.Caption = "Close";
            this.closeBarButton.Glyph = LANBEREX.SmartClient.Accounting.IconResources.Close_32;
            this.closeBarButton.Id = 1;
            this.closeBarButton.Name = "closeBarButton";
            this.closeBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.closeBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButton_ItemClick);
            // 
            // accountRibbonPage
            // 
            this.accountRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.controlledMoneyRibbonPageGroup});
            this.accountRibbonPage.Name = "accountRibbonPage";
            this.accountRibbonPage.Text = "Investment/CMA";
            // 
            // controlledMoneyRibbonPageGroup
            // 
            this.controlledMoneyRibbonPageGroup.AllowTextClipping = false;
            this.controlledMoneyRibbonPageGroup.ItemLinks.Add(this.saveBarButton);
            this.controlledMoneyRibbonPageGroup.ItemLinks.Add(this.closeBarButton);
            this.controlledMoneyRibbonPageGroup.Name = "controlledMoneyRibbonPageGroup";
            this.controlledMoneyRibbonPageGroup.ShowCaptionButton = false;
            this.controlledMoneyRibbonPageGroup.Text = "Investment/CMA";
            // 
            // comboBoxEdit2
            // 
            this.comboBoxEdit2.DataBindings.Add(new System.Windows.Forms.Binding("SelectedIndex", this.controlledMoneyLedgerBindingSource, "DurationUnit", true));
            this.comboBoxEdit2.Location = new System.Drawing.Point(503, 300);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            "Days",
            "Months",
            "Years"});
            this.comboBoxEdit2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit2.Size = new System.Drawing.Size(66, 20);
            this.comboBoxEdit2.TabIndex = 36;
            // 
            // comboBoxEdit3
            // 
            this.comboBoxEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "ExpiryAction", true));
            this.comboBoxEdit3.EditValue = "Terminate";
            this.comboBoxEdit3.Location = new System.Drawing.Point(118, 326);
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit3.Properties.Items.AddRange(new object[] {
            "Terminate",
            "Reinvest"});
            this.comboBoxEdit3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit3.Size = new System.Drawing.Size(116, 20);
            this.comboBoxEdit3.TabIndex = 29;
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "InterestPayablePeriod", true));
            this.comboBoxEdit1.EditValue = "On Maturity";
            this.comboBoxEdit1.Location = new System.Drawing.Point(435, 247);
            this.comboBoxEdit1.MenuManager = this.accountRibbonControl;
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "On Maturity",
            "Monthly",
            "Yearly"});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(134, 20);
            this.comboBoxEdit1.TabIndex = 31;
            // 
            // dateEdit3
            // 
            this.dateEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "DateOpened", true));
            this.dateEdit3.EditValue = new System.DateTime(2012, 8, 12, 21, 48, 40, 0);
            this.dateEdit3.Location = new System.Drawing.Point(118, 274);
            this.dateEdit3.Name = "dateEdit3";
            this.dateEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit3.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit3.Size = new System.Drawing.Size(116, 20);
            this.dateEdit3.TabIndex = 25;
            // 
            // dateEdit1
            // 
            this.dateEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "MaturesOn", true));
            this.dateEdit1.EditValue = new System.DateTime(2012, 8, 12, 21, 48, 40, 0);
            this.dateEdit1.Location = new System.Drawing.Point(118, 300);
            this.dateEdit1.MenuManager = this.accountRibbonControl;
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit1.Size = new System.Drawing.Size(116, 20);
            this.dateEdit1.TabIndex = 27;
            // 
            // ownerTextEdit
            // 
            this.ownerTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "Owner", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.ownerTextEdit.Location = new System.Drawing.Point(118, 70);
            this.ownerTextEdit.Name = "ownerTextEdit";
            this.ownerTextEdit.Size = new System.Drawing.Size(167, 20);
            this.ownerTextEdit.TabIndex = 5;
            // 
            // accountTypeLookUpEdit
            // 
            this.accountTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "AccountType", true));
            this.accountTypeLookUpEdit.Location = new System.Drawing.Point(118, 31);
            this.accountTypeLookUpEdit.Name = "accountTypeLookUpEdit";
            this.accountTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.accountTypeLookUpEdit.Properties.DataSource = this.accountTypeBindingSource;
            this.accountTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.accountTypeLookUpEdit.Properties.ShowFooter = false;
            this.accountTypeLookUpEdit.Properties.ShowHeader = false;
            this.accountTypeLookUpEdit.Properties.ValueMember = "InternalValue";
            this.accountTypeLookUpEdit.Size = new System.Drawing.Size(167, 20);
            this.accountTypeLookUpEdit.TabIndex = 1;
            // 
            // accountTypeBindingSource
            // 
            this.accountTypeBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.CMAccountTypeInfo);
            // 
            // statusLookUpEdit
            // 
            this.statusLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "LedgerStatus", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.statusLookUpEdit.Location = new System.Drawing.Point(397, 31);
            this.statusLookUpEdit.Name = "statusLookUpEdit";
            this.statusLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.statusLookUpEdit.Properties.DataSource = this.accountStatusBindingSource;
            this.statusLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.statusLookUpEdit.Properties.ShowFooter = false;
            this.statusLookUpEdit.Properties.ShowHeader = false;
            this.statusLookUpEdit.Properties.ValueMember = "Value";
            this.statusLookUpEdit.Size = new System.Drawing.Size(172, 20);
            this.statusLookUpEdit.TabIndex = 3;
            // 
            // accountStatusBindingSource
            // 
            this.accountStatusBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.AccountStatusTypeInfo);
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl6.Location = new System.Drawing.Point(17, 360);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(95, 45);
            this.labelControl6.TabIndex = 37;
            this.labelControl6.Text = "Memo: \r\n(Additional Notes)";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(308, 209);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(73, 13);
            this.labelControl5.TabIndex = 20;
            this.labelControl5.Text = "Account Name:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(308, 183);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(83, 13);
            this.labelControl4.TabIndex = 18;
            this.labelControl4.Text = "Account Number:";
            // 
            // bsbLabelControl
            // 
            this.bsbLabelControl.Location = new System.Drawing.Point(308, 157);
            this.bsbLabelControl.Name = "bsbLabelControl";
            this.bsbLabelControl.Size = new System.Drawing.Size(50, 13);
            this.bsbLabelControl.TabIndex = 16;
            this.bsbLabelControl.Text = "BSB Code:";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(15, 99);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(43, 13);
            this.labelControl15.TabIndex = 6;
            this.labelControl15.Text = "Address:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(15, 183);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(95, 13);
            this.labelControl2.TabIndex = 14;
            this.labelControl2.Text = "Institution Address:";
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(15, 329);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(48, 13);
            this.labelControl18.TabIndex = 28;
            this.labelControl18.Text = "At Expiry:";
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(308, 303);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(45, 13);
            this.labelControl21.TabIndex = 34;
            this.labelControl21.Text = "Duration:";
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(308, 250);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(84, 13);
            this.labelControl19.TabIndex = 30;
            this.labelControl19.Text = "Interest Payable:";
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(308, 99);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(64, 13);
            this.labelControl23.TabIndex = 10;
            this.labelControl23.Text = "Beneficiaries:";
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new System.Drawing.Point(15, 277);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(68, 13);
            this.labelControl25.TabIndex = 24;
            this.labelControl25.Text = "Date Opened:";
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(308, 73);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(81, 13);
            this.labelControl22.TabIndex = 8;
            this.labelControl22.Text = "Tax File Number:";
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(15, 303);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(60, 13);
            this.labelControl17.TabIndex = 26;
            this.labelControl17.Text = "Matures On:";
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point(308, 276);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(111, 13);
            this.labelControl20.TabIndex = 32;
            this.labelControl20.Text = "Interest Payable From:";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(15, 250);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(69, 13);
            this.labelControl16.TabIndex = 22;
            this.labelControl16.Text = "Interest Rate:";
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point(15, 34);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(70, 13);
            this.labelControl24.TabIndex = 0;
            this.labelControl24.Text = "Account Type:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(308, 34);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(77, 13);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "Account Status:";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(15, 73);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(86, 13);
            this.labelControl14.TabIndex = 4;
            this.labelControl14.Text = "Held on behalf of:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(15, 157);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(97, 13);
            this.labelControl1.TabIndex = 12;
            this.labelControl1.Text = "Financial Institution:";
            // 
            // financialInstitutionButtonEdit
            // 
            this.financialInstitutionButtonEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "FinancialInstitution", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.financialInstitutionButtonEdit.Location = new System.Drawing.Point(118, 154);
            this.financialInstitutionButtonEdit.Name = "financialInstitutionButtonEdit";
            this.financialInstitutionButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.financialInstitutionButtonEdit.Size = new System.Drawing.Size(167, 20);
            this.financialInstitutionButtonEdit.TabIndex = 13;
            // 
            // memoEdit1
            // 
            this.memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "OwnerAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.memoEdit1.Location = new System.Drawing.Point(118, 96);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(167, 40);
            this.memoEdit1.TabIndex = 7;
            // 
            // memoEdit2
            // 
            this.memoEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "Description", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.memoEdit2.Location = new System.Drawing.Point(118, 360);
            this.memoEdit2.Name = "memoEdit2";
            this.memoEdit2.Size = new System.Drawing.Size(451, 52);
            this.memoEdit2.TabIndex = 38;
            // 
            // financialInstitutionAddressMemoEdit
            // 
            this.financialInstitutionAddressMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "FinancialInstitutionAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.financialInstitutionAddressMemoEdit.Location = new System.Drawing.Point(118, 180);
            this.financialInstitutionAddressMemoEdit.Name = "financialInstitutionAddressMemoEdit";
            this.financialInstitutionAddressMemoEdit.Size = new System.Drawing.Size(167, 43);
            this.financialInstitutionAddressMemoEdit.TabIndex = 15;
            // 
            // accountNameTextEdit
            // 
            this.accountNameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "BankAccountName", true));
            this.accountNameTextEdit.Location = new System.Drawing.Point(397, 206);
            this.accountNameTextEdit.Name = "accountNameTextEdit";
            this.accountNameTextEdit.Size = new System.Drawing.Size(172, 20);
            this.accountNameTextEdit.TabIndex = 21;
            // 
            // accountNumberTextEdit
            // 
            this.accountNumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "BankAccountNumber", true));
            this.accountNumberTextEdit.Location = new System.Drawing.Point(397, 180);
            this.accountNumberTextEdit.Name = "accountNumberTextEdit";
            this.accountNumberTextEdit.Size = new System.Drawing.Size(172, 20);
            this.accountNumberTextEdit.TabIndex = 19;
            // 
            // durationTextEdit
            // 
            this.durationTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "Duration", true));
            this.durationTextEdit.Location = new System.Drawing.Point(435, 300);
            this.durationTextEdit.Name = "durationTextEdit";
            this.durationTextEdit.Size = new System.Drawing.Size(62, 20);
            this.durationTextEdit.TabIndex = 35;
            // 
            // textEdit4
            // 
            this.textEdit4.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "TaxFileNumber", true));
            this.textEdit4.Location = new System.Drawing.Point(397, 70);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Size = new System.Drawing.Size(172, 20);
            this.textEdit4.TabIndex = 9;
            // 
            // textEdit1
            // 
            this.textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "InterestRate", true));
            this.textEdit1.Location = new System.Drawing.Point(118, 247);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.DisplayFormat.FormatString = "p4";
            this.textEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit1.Properties.EditFormat.FormatString = "p4";
            this.textEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit1.Size = new System.Drawing.Size(116, 20);
            this.textEdit1.TabIndex = 23;
            // 
            // bsbCodeTextEdit
            // 
            this.bsbCodeTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "BankBSBCode", true));
            this.bsbCodeTextEdit.Location = new System.Drawing.Point(397, 154);
            this.bsbCodeTextEdit.Name = "bsbCodeTextEdit";
            this.bsbCodeTextEdit.Size = new System.Drawing.Size(172, 20);
            this.bsbCodeTextEdit.TabIndex = 17;
            // 
            // textEdit5
            // 
            this.textEdit5.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controlledMoneyLedgerBindingSource, "Beneficiaries", true));
            this.textEdit5.Location = new System.Drawing.Point(397, 96);
            this.textEdit5.Name = "textEdit5";
            this.textEdit5.Size = new System.Drawing.Size(172, 40);
            this.textEdit5.TabIndex = 11;
            // 
            // labelControl13
            // 
            this.labelControl13.AutoEllipsis = true;
            this.labelControl13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl13.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "ClientName", true));
            this.labelControl13.Location = new System.Drawing.Point(5, 188);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(151, 13);
            this.labelControl13.TabIndex = 5;
            this.labelControl13.Text = "<Client Name>";
            // 
            // matterBindingSource
            // 
            this.matterBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter);
            // 
            // labelControl11
            // 
            this.labelControl11.AutoEllipsis = true;
            this.labelControl11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl11.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "Details", true));
            this.labelControl11.Location = new System.Drawing.Point(5, 138);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(151, 13);
            this.labelControl11.TabIndex = 3;
            this.labelControl11.Text = "<Matter Title>";
            // 
            // labelControl9
            // 
            this.labelControl9.AutoEllipsis = true;
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl9.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.matterBindingSource, "MatterNumber", true));
            this.labelControl9.Location = new System.Drawing.Point(5, 86);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(151, 13);
            this.labelControl9.TabIndex = 1;
            this.labelControl9.Text = "<Matter Number>";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl12.Location = new System.Drawing.Point(5, 172);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(70, 13);
            this.labelControl12.TabIndex = 4;
            this.labelControl12.Text = "Client Name:";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl10.Location = new System.Drawing.Point(5, 119);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(70, 13);
            this.labelControl10.TabIndex = 2;
            this.labelControl10.Text = "Matter Title:";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl8.Location = new System.Drawing.Point(5, 67);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(89, 13);
            this.labelControl8.TabIndex = 0;
            this.labelControl8.Text = "Matter Number:";
            // 
            // leftPanelControl
            // 
            this.leftPanelControl.Appearance.BackColor = System.Drawing.Color.DimGray;
            this.leftPanelControl.Appearance.BackColor2 = System.Drawing.Color.Gainsboro;
            this.leftPanelControl.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.leftPanelControl.Appearance.Options.UseBackColor = true;
            this.leftPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.leftPanelControl.Controls.Add(this.groupControl4);
            this.leftPanelControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanelControl.Location = new System.Drawing.Point(0, 116);
            this.leftPanelControl.Margin = new System.Windows.Forms.Padding(0);
            this.leftPanelControl.Name = "leftPanelControl";
            this.leftPanelControl.Padding = new System.Windows.Forms.Padding(6);
            this.leftPanelControl.Size = new System.Drawing.Size(179, 541);
            this.leftPanelControl.TabIndex = 0;
            // 
            // groupControl4
            // 
            this.groupControl4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.AppearanceCaption.Options.UseTextOptions = true;
            this.groupControl4.AppearanceCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.groupControl4.ContentImage = LANBEREX.SmartClient.Accounting.IconResources.ControlledMoney_32;
            this.groupControl4.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.groupControl4.Controls.Add(this.labelControl13);
            this.groupControl4.Controls.Add(this.labelControl9);
            this.groupControl4.Controls.Add(this.labelControl11);
            this.groupControl4.Controls.Add(this.labelControl8);
            this.groupControl4.Controls.Add(this.labelControl10);
            this.groupControl4.Controls.Add(this.labelControl12);
            this.groupControl4.Location = new System.Drawing.Point(9, 6);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(161, 229);
            this.groupControl4.TabIndex = 0;
            this.groupControl4.Text = "Owner";
            // 
            // contentPanelControl
            // 
            this.contentPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.contentPanelControl.Controls.Add(this.detailsGroupControl);
            this.contentPanelControl.Controls.Add(this.useExistingPanelControl);
            this.contentPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanelControl.Location = new System.Drawing.Point(179, 116);
            this.contentPanelControl.Name = "contentPanelControl";
            this.contentPanelControl.Padding = new System.Windows.Forms.Padding(5);
            this.contentPanelControl.Size = new System.Drawing.Size(591, 541);
            this.contentPanelControl.TabIndex = 1;
            // 
            // useExistingPanelControl
            // 
            this.useExistingPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.useExistingPanelControl.Controls.Add(this.useExistingGroupControl);
            this.useExistingPanelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.useExistingPanelControl.Location = new System.Drawing.Point(5, 5);
            this.useExistingPanelControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.useExistingPanelControl.Name = "useExistingPanelControl";
            this.useExistingPanelControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.useExistingPanelControl.Size = new System.Drawing.Size(581, 100);
            this.useExistingPanelControl.TabIndex = 39;
            // 
            // useExistingGroupControl
            // 
            this.useExistingGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.useExistingGroupControl.AppearanceCaption.Options.UseFont = true;
            this.useExistingGroupControl.Controls.Add(this.accountButtonEdit);
            this.useExistingGroupControl.Controls.Add(this.labelControl26);
            this.useExistingGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.useExistingGroupControl.Location = new System.Drawing.Point(0, 0);
            this.useExistingGroupControl.Name = "useExistingGroupControl";
            this.useExistingGroupControl.Size = new System.Drawing.Size(581, 94);
            this.useExistingGroupControl.TabIndex = 0;
            this.useExistingGroupControl.Text = "Use Existing Account";
            // 
            // accountButtonEdit
            // 
            this.accountButtonEdit.Location = new System.Drawing.Point(15, 35);
            this.accountButtonEdit.MenuManager = this.accountRibbonControl;
            this.accountButtonEdit.Name = "accountButtonEdit";
            this.accountButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.accountButtonEdit.Size = new System.Drawing.Size(239, 20);
            this.accountButtonEdit.TabIndex = 1;
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new System.Drawing.Point(15, 68);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(480, 13);
            this.labelControl26.TabIndex = 0;
            this.labelControl26.Text = "Link an existing investment or controlled money account to this matter, so it may transact against it.";
            // 
            // ControlledMoneyAccountEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.contentPanelControl);
            this.Controls.Add(this.leftPanelControl);
            this.Controls.Add(this.accountRibbonControl);
            this.MinimumSize = new System.Drawing.Size(770, 657);
            this.Name = "ControlledMoneyAccountEditView";
            this.Size = new System.Drawing.Size(770, 657);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.controlledMoneyLedgerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailsGroupControl)).EndInit();
            this.detailsGroupControl.ResumeLayout(false);
            this.detailsGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ownerTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountStatusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.financialInstitutionButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.financialInstitutionAddressMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.durationTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsbCodeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).EndInit();
            this.leftPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanelControl)).EndInit();
            this.contentPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.useExistingPanelControl)).EndInit();
            this.useExistingPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.useExistingGroupControl)).EndInit();
            this.useExistingGroupControl.ResumeLayout(false);
            this.useExistingGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountButtonEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Data-contract settings object for this view, saved and loaded through the base view's
        /// config methods.
        /// </summary>
        [DataContract]
        private class ControlledMoneyAccountEditViewConfig : BaseConfig
        {
            /// <summary>
            /// Holds the CMAccountType info Name rather than the display name, so it survives
            /// changes to the displayed text.
            /// </summary>
            [DataMember]
            public string DefaultAccountType { get; set; }
        }
    }
}
