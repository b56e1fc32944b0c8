/*
 * Hosts the editor for a single lodgement inside a composite-UI work item and drives a presenter.
 * The injected presenter setter builds the payment and attachment child views. OnLoad then asks
 * the presenter for data and wires the matter, invoice and entity selectors. The presenter calls
 * back through OnUpdateLookUps and then OnUpdateData: the first caches the state list that the
 * second filters, and the second binds the lodgement and sets ribbon buttons by state and
 * permission. Ribbon handlers validate, commit through the presenter and then run the matching
 * workflow step.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.SmartClient.BusinessCore.Views;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using global::LANBEREX.SmartClient.Accounting.BusinessEntities;
    using Microsoft.Practices.ObjectBuilder;
    using DevExpress.XtraBars;
    using global::LANBEREX.Accounting.Interface.Constants;
    using global::LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using global::LANBEREX.SmartClient.Infrastructure.Interface;
    using global::LANBEREX.SmartClient.Infrastructure.Library.UI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using DevExpress.XtraEditors.Controls;
    using Task = System.Threading.Tasks.Task;
    using global::LANBEREX.Accounting.Interface.Security;
    using global::LANBEREX.Infrastructure.Domain;
    using global::LANBEREX.Infrastructure.Security;
    using global::LANBEREX.SmartClient.Accounting.Properties;
    using global::SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

    /// <summary>
    /// Marks the control as a composite-UI smart part so the work item can create and show it.
    /// </summary>
    [SmartPart]
    public class LodgementEditView : BaseView, ILodgementEditView
    {
        /// <summary>
        /// Set once CreateNew receives a commit callback; OnUpdateData then hides the Lodge,
        /// Process and Re-Lodge buttons.
        /// </summary>
        private bool _externalCommit;
        private LodgementEditViewPresenter _presenter;
        /// <summary>
        /// The lodgement currently bound to the form, assigned in OnUpdateData; the selector and
        /// ledger handlers write straight into it.
        /// </summary>
        private UILodgement _lodgement;
        private PaymentDetailsView _paymentInfoView;
        private AttachmentDetailsView _attachmentInfoView;

        /// <summary>
        /// One matter selector per allocation panel; each wraps a different search editor, all
        /// bound to the same Matter property.
        /// </summary>
        private MatterSelector _matterSelector;
        private InvoiceSelector _invoiceSelector;
        private EntitySelector _entitySelector;
        private MatterSelector _matterSelector1;
        private MatterSelector _matterSelector2;

        public LodgementEditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ObjectBuilder injects a new presenter through this setter when the view is built, so it
        /// runs before OnLoad, which relies on _presenter.
        /// </summary>
        [CreateNew]
        public LodgementEditViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
                // The child view is created through the work item's SmartParts collection, which
                // also registers it there, and is then placed inside the payment group box.
                this._paymentInfoView = this._presenter.WorkItem.SmartParts.AddNew<PaymentDetailsView>();
                _paymentInfoView.IsPaymentRequisition = true;
                _paymentInfoView.TransactionTypes = new[] { TransactionType.Payment };
                // Limits the payment editor to general, cheque and draft methods.
                _paymentInfoView.SetValidPaymentMethods(new[] { PaymentMethodType.General, PaymentMethodType.ChequePayment, PaymentMethodType.Draft });
                this._paymentInfoView.Dock = DockStyle.Fill;
                this.paymentMethodGroupControl.Controls.Add(this._paymentInfoView);

                this._attachmentInfoView = _presenter.WorkItem.SmartParts.AddNew<AttachmentDetailsView>();
                // The storage location string tells the attachment view where lodgement files are
                // kept.
                _attachmentInfoView.SetStorageLocation("Lodgement");
                this._attachmentInfoView.Dock = DockStyle.Fill;
                this.attachmentsGroupControl.Controls.Add(this._attachmentInfoView);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Requests the initial data first, which leads to the OnUpdateLookUps and OnUpdateData
            // callbacks.
            _presenter.OnViewReady();

            // Adds this view's ribbon page to the work item's contextual main menu extension site.
            this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(this.lodgementRibbonPage);

            // Each selector is added to the work item's Items, and all three matter selectors
            // share one handler, so a matter picked in any panel refreshes the same context
            // labels.
            _matterSelector = new MatterSelector(this.matterSearchLookUpEdit);
            _presenter.WorkItem.Items.Add(_matterSelector);
            _matterSelector.ItemSelectionCommitted += MatterSelector_ItemSelectionCommitted;

            _matterSelector1 = new MatterSelector(this.matterSearchLookUpEdit1);
            _presenter.WorkItem.Items.Add(_matterSelector1);
            _matterSelector1.ItemSelectionCommitted += MatterSelector_ItemSelectionCommitted;

            _matterSelector2 = new MatterSelector(this.matterSearchLookUpEdit2);
            _presenter.WorkItem.Items.Add(_matterSelector2);
            _matterSelector2.ItemSelectionCommitted += MatterSelector_ItemSelectionCommitted;

            _invoiceSelector = new InvoiceSelector(this.invoiceSearchLookUpEdit);
            _presenter.WorkItem.Items.Add(_invoiceSelector);
            _invoiceSelector.ItemSelectionCommitted += InvoiceSelector_ItemSelectionCommitted;

            _entitySelector = new EntitySelector(this.otherEntityButtonEdit);
            _presenter.WorkItem.Items.Add(this._entitySelector);
            this._entitySelector.ConvertSelectedItem += EntitySelector_ConvertSelectedItem;
            this._entitySelector.ItemSelectionCommitted += EntitySelector_ItemSelectionCommitted;
        }

        private void EntitySelector_ItemSelectionCommitted(object sender, LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs e)
        {
            // A null selection means the entity was cleared; any other item must be a
            // FormattedEntity or the cast throws.
            var newEntity = (FormattedEntity)e.SelectedItem;
            if (newEntity != null)
            {
                _lodgement.OtherEntityID = newEntity.EntityID;
                _lodgement.OtherEntityName = newEntity.FullName;
                _lodgement.OtherEntityAddress = newEntity.BillingAddress;
            }
            else
            {
                // Only the entity reference and ID are cleared; the bound name and address keep
                // their current text.
                _lodgement.OtherEntity = null;
                _lodgement.OtherEntityID = null;
            }
        }

        private void EntitySelector_ConvertSelectedItem(object sender, ConvertItemEventArgs e)
        {
        }

        private void MatterSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // The type pattern skips null or non-matter selections, so the context labels keep the
            // previous matter.
            if (e.SelectedItem is FormattedMatter matter)
            {
                this.UpdateMatterContext(matter);
            }
        }

        private void InvoiceSelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // The as-cast turns an unexpected item into null, which DisplayInvoice renders as
            // blank amounts.
            this.DisplayInvoice(e.SelectedItem as FormattedInvoice);
        }
        
        /// <summary>
        /// Delegates directly to the presenter with no seed lodgement or callback, so no editors
        /// are made read-only and the commit flag stays false.
        /// </summary>
        public Task CreateNew()
        {
            return this._presenter.CreateNew(null, null);
        }

        /// <summary>
        /// Opens a new lodgement, optionally pre-filled and with a callback that receives the
        /// committed update.
        /// </summary>
        public async Task CreateNew(UILodgement lodgement, Action<LodgementUpdate> onCommit)
        {
            try
            {
                // The editor panel is disabled while the presenter loads and re-enabled in
                // finally, even if the presenter throws.
                this.editorPanelControl.Enabled = false;
                if (onCommit != null)
                {
                    this._externalCommit = true;
                }

                if (lodgement != null)
                {
                    // A supplied lodgement locks the journal and account editors to the values it
                    // carries.
                    this.journalLookUpEdit.ReadOnly = this.accountLookUpEdit.ReadOnly = true;
                }
                

                await _presenter.CreateNew(lodgement, onCommit);
            }
            finally
            {
                this.editorPanelControl.Enabled = true;
            }
        }

        /// <summary>
        /// Loads an existing lodgement by ID, showing the busy cursor and disabling the editors
        /// until the presenter finishes.
        /// </summary>
        public async Task Modify(long lodgementId)
        {
            try
            {
                Cursor.Current = Cursors.AppStarting;
                this.editorPanelControl.Enabled = false;
                await this._presenter.Modify(lodgementId);
            }
            finally
            {
                this.editorPanelControl.Enabled = true;
                Cursor.Current = Cursors.Default;
            }
        }

        public override bool ValidateChildren()
        {
            return base.ValidateChildren();
        }

        /// <summary>
        /// Called by the presenter with the lodgement to show; it sets the state list, binds the
        /// data, fills the dependent views and decides which ribbon buttons appear.
        /// </summary>
        void ILodgementEditView.OnUpdateData(UILodgement lodgement)
        {
            var managePerm = new LodgementPermission { CanModifyAll = true };
            managePerm.IsGranted();

            // An ID of zero means an unsaved lodgement, whose state may be chosen only from
            // Received and Needs_Authorisation; if no states have been cached yet, the list is
            // empty.
            if (lodgement.LodgementID == 0)
            {
                this.stateLookUpEdit.ReadOnly = false;
                this.statesBindingSource.DataSource = (this._states ?? new LodgementStateInfo[] { }).Where(s => new[] { LodgementState.Received, LodgementState.Needs_Authorisation }.Contains(((LodgementState)s.Value))).ToList();
            }
            else
            {
                // Saved lodgements show the full state list but cannot change state here.
                this.stateLookUpEdit.ReadOnly = true;
                this.statesBindingSource.DataSource = this._states;

                this._attachmentInfoView.LoadAttachments(lodgement.StorageID);
            }

            // Stores the field and rebinds all editors in one step, since every data-bound control
            // reads from this binding source.
            this.lodgementBindingSource.DataSource = this._lodgement = lodgement;

            if (this._lodgement.Invoice != null)
            {
                this.invoiceSearchLookUpEdit.EditValue = this._lodgement.Invoice;
                this.DisplayInvoice(_lodgement.Invoice);
            }

            if (this._lodgement.Matter != null)
            {
                // All three matter editors receive the matter, so whichever panel the type makes
                // visible already shows it.
                this.matterSearchLookUpEdit.EditValue = this.matterSearchLookUpEdit1.EditValue = this.matterSearchLookUpEdit2.EditValue = this._lodgement.Matter;
                this.UpdateMatterContext(this._lodgement.Matter);
                // Controlled-money ledgers are loaded only for that lodgement type, as
                // LoadMatterCMAs also checks.
                if (this._lodgement.Type == (short)LodgementType.ControlledMoney)
                {
                    this.LoadMatterCMAs();
                }
            }

            if (_lodgement.Account != null)
            {
                this.cmLedgerLookUpEdit.EditValue = this._lodgement.Account;
                this.DisplayAccount(this._lodgement.Account);
            }

            this._paymentInfoView.LoadPayment(this._lodgement.Payment);
            this._attachmentInfoView.LoadAttachments(this._lodgement.StorageID);

            // Example: a Lodged lodgement opened without a commit callback hides Lodge and shows
            // Process and Re-Lodge; with a callback, all three are hidden.
            this.lodgeBarButton.Visibility = ((this._lodgement.State == (short)LodgementState.Received || this._lodgement.State == (short)LodgementState.Needs_Authorisation) && !_externalCommit) ? BarItemVisibility.Always : BarItemVisibility.Never;
            this.processBarButton.Visibility = this.relodgeBarButtonItem.Visibility = (this._lodgement.State == (short)LodgementState.Lodged && !_externalCommit) ? BarItemVisibility.Always : BarItemVisibility.Never;
            // Save is hidden only for Pending_Rectification, which also makes the attachments
            // read-only on the next line.
            this.commitBarButton.Visibility = this._lodgement.State == (short)LodgementState.Pending_Rectification ? BarItemVisibility.Never : BarItemVisibility.Always;

            this._attachmentInfoView.SetReadOnly(this._lodgement.State == (short)LodgementState.Pending_Rectification);

            // permissions
            {
                var canLodge = new LodgementPermission
                {
                    CanLodge = true
                }.IsGranted();
                // Lodge is also hidden here when the user lacks the lodge permission, keeping the
                // state-based value above otherwise.
                if (!canLodge)
                    this.lodgeBarButton.Visibility = BarItemVisibility.Never;
                // Permissions are checked by name through PostingPermission.
                var undoOfficeReceipt = new PostingPermission("P:Accounting.OfficePosting").IsGranted();
                var undoTrustReceipt = new PostingPermission("P:Accounting.TrustPosting").IsGranted();
                // Process stays visible for trust or controlled-money lodgements only when the
                // office-posting permission is granted, and for any other type only when the
                // trust-posting permission is granted; otherwise it is hidden.
                if (!((this._lodgement.Type == (short)LodgementType.Trust || this._lodgement.Type == (short)LodgementType.ControlledMoney) && undoOfficeReceipt) &&
                    !(!new[] {LodgementType.Trust, LodgementType.ControlledMoney}.Contains((LodgementType)this._lodgement.Type) && undoTrustReceipt))
                    this.processBarButton.Visibility = BarItemVisibility.Never;
            }
        }

        private void DisplayAccount(FormattedAccount account)
        {
            
        }

        /// <summary>
        /// Cached by OnUpdateLookUps so that OnUpdateData can filter it for new lodgements.
        /// </summary>
        IList<LodgementStateInfo> _states;

        /// <summary>
        /// Fills the lookup data sources; the presenter must call this before OnUpdateData, or a
        /// new lodgement sees an empty state list.
        /// </summary>
        void ILodgementEditView.OnUpdateLookUps(IList<LodgementStateInfo> states, IList<LodgementTypeInfo> types, IList<FormattedJournal> journals)
        {
            this._states = states;
            this.statesBindingSource.DataSource = this._states;
            this.typesBindingSource.DataSource = types;
            this.journalBindingSource.DataSource = journals;
        }

        /// <summary>
        /// Shows the allocation panel matching the lodgement type; the four panels share one
        /// location, so at most one is visible.
        /// </summary>
        private void lodgementTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var type = default(LodgementType);
            // The bound Type arrives as a boxed short; any other value, such as null, leaves the
            // enum's default type.
            if (this.lodgementTypeLookUpEdit.EditValue is short)
            {
                type = (LodgementType)(short)this.lodgementTypeLookUpEdit.EditValue;
            }

            this.invoiceAllocationPanel.Visible = type == LodgementType.Invoice;
            this.trustPanelControl.Visible = type == LodgementType.Trust;
            this.matterOfficePanelControl.Visible = type == LodgementType.General;
            this.cmaPanelControl.Visible = type == LodgementType.ControlledMoney;
        }

        /// <summary>
        /// Saves and closes; a failed validation returns before anything is committed, and if
        /// Commit throws, CloseView is not reached.
        /// </summary>
        private async void commitBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.ValidateChildren() == false)
            {
                return;
            }

            await this._presenter.Commit();
            base.CloseView();
        }

        private void cancelBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            base.CloseView();
        }

        private void MatterLookUpEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // Shows the bound object's own ToString text, keeping the editor's text when the value
            // is null; the invoice editor uses this handler as well.
            e.DisplayText = e.Value?.ToString() ?? e.DisplayText;
        }

        /// <summary>
        /// Writes the matter name and details to the labels of every panel and points the
        /// attachment view at that matter.
        /// </summary>
        private void UpdateMatterContext(FormattedMatter matter)
        {
            this.labelControl10.Text = matter.DisplayName;
            this.labelControl14.Text = this.labelControl21.Text = this.labelControl19.Text = matter.Details;

            this._attachmentInfoView.SetContext(new AttachmentViewContext(AttachmentContextType.Matter, matter.MatterID));
        }

        /// <summary>
        /// Example: with a total of 150 the "c2" format gives a two-decimal currency string; a null
        /// invoice or balance sets the label text to null.
        /// </summary>
        private void DisplayInvoice(FormattedInvoice invoice)
        {
            this.labelControl16.Text = invoice?.TotalAmount.ToString("c2");
            this.labelControl18.Text = invoice?.Balance?.ToString("c2");
            
            if (invoice != null)
            {
                // Selecting an invoice also switches the matter context to the invoice's matter.
                this.UpdateMatterContext(invoice.Matter);
            }
        }

        /// <summary>
        /// Validates, saves any edits, then runs Process with no extra argument; the cursor is
        /// restored in finally whether or not either call throws.
        /// </summary>
        private async void processBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!this.ValidateChildren()) return;
            
            try
            {
                Cursor.Current = Cursors.AppStarting;
                await this._presenter.Commit();
                await this._presenter.Process(null);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Validates and commits before lodging, so the lodge step works on the saved record.
        /// </summary>
        private async void lodgeBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.ValidateChildren() == false)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.AppStarting;
                await this._presenter.Commit();
                await this._presenter.Lodge();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs from the Process drop-down's Record Receipt item and calls the presenter without
        /// validating or committing first.
        /// </summary>
        private void recordReceiptBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.AdvancedProcess();
        }

        /// <summary>
        /// Same validate, commit, then act sequence as Lodge, ending in ReLodge.
        /// </summary>
        private async void reLodgeBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.ValidateChildren() == false)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.AppStarting;
                await this._presenter.Commit();
                await this._presenter.ReLodge();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void journalLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var journal = this.journalLookUpEdit.EditValue as FormattedJournal;
            // A cleared journal returns early and keeps the previous account list.
            if (journal == null) return;

            // Sorting descending on a bool puts the journal's default accounts (true) ahead of the
            // others (false).
            var cashAccounts = journal.GetAccounts().Select(a => new FormattedAccount(a)).OrderByDescending(ac => ac.IsDefault).ToList();
            this.cashAccountBindingSource.DataSource = cashAccounts;
        }

        /// <summary>
        /// Reloads the ledger list each time the controlled-money matter editor passes validation,
        /// so a new matter replaces the list.
        /// </summary>
        private void matterSearchLookUpEdit2_Validated(object sender, EventArgs e)
        {
            this.LoadMatterCMAs();
        }

        private void LoadMatterCMAs()
        {
            // The items are cleared first, so a missing matter or a non-controlled-money type
            // leaves the list empty.
            this.cmLedgerLookUpEdit.Properties.Items.Clear();
            if (_lodgement.MatterID.HasValue && _lodgement.Type == (short)LodgementType.ControlledMoney)
            {
                // Calls the accounting service synchronously on the UI thread, translating each
                // result into a ControlledMoneyLedger and wrapping it for display.
                var cmLedgers = this._presenter.AccountingService.FindControlledMoneyLedgers(_lodgement.MatterID.Value).Select(
                    cma => new FormattedControlledMoneyLedger(this._presenter.EntityTranslatorService.Translate<ControlledMoneyLedger>(cma))).ToList();
                this.cmLedgerLookUpEdit.Properties.Items.AddRange(cmLedgers);
            }
        }

        private void cmLedgerLookUpEdit_SelectedValueChanged(object sender, EventArgs e)
        {
            // Picking a ledger sets the lodgement's account to that ledger's account; clearing it
            // sets the account to null.
            _lodgement.Account = this.cmLedgerLookUpEdit.EditValue is FormattedControlledMoneyLedger ledger ? new FormattedAccount(ledger.Account) : null;
        }

        /// <summary>
        /// Printing requires valid input and a bound lodgement; it prints the in-memory object
        /// without committing.
        /// </summary>
        private void printBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!ValidateChildren())
                return;
            
            if (this._lodgement != null)
            {
                this._presenter.Print(this._lodgement);
            }
        }

        private void stateLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // DBNull returns early while the binding has no state to show.
            if (this.stateLookUpEdit.EditValue == DBNull.Value) return;
            var state = (LodgementState)(short)this.stateLookUpEdit.EditValue;
            // Journal and account editors are shown only for Needs_Authorisation and
            // Pending_Rectification; for example, Received hides all four controls.
            this.accountLabelControl.Visible = this.journalLabelControl.Visible = this.journalLookUpEdit.Visible = this.accountLookUpEdit.Visible = (state == LodgementState.Needs_Authorisation || state == LodgementState.Pending_Rectification);
        }

        /// <summary>
        /// Returns the string produced when the attachment view commits its data.
        /// </summary>
        public string GetAttachments()
        {
            return this._attachmentInfoView.CommitAttachmentData();
        }

        /// <summary>
        /// Owns the binding sources and popup menu created with it; Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LookUpEdit lodgementTypeLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.MemoEdit memoEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.MemoEdit memoEdit3;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LookUpEdit stateLookUpEdit;
        private DevExpress.XtraEditors.GroupControl paymentMethodGroupControl;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.DateEdit dateEdit2;
        private DevExpress.XtraEditors.CheckEdit isProtectedCheckEdit;
        protected DevExpress.XtraEditors.MemoEdit addressMemoEdit;
        protected DevExpress.XtraEditors.ButtonEdit otherEntityButtonEdit;
        protected DevExpress.XtraEditors.LabelControl addressLabelControl;
        protected DevExpress.XtraEditors.LabelControl fromLabelControl;
        private DevExpress.XtraEditors.PanelControl trustPanelControl;
        private DevExpress.XtraEditors.PanelControl invoiceAllocationPanel;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.PanelControl editorPanelControl;
        protected DevExpress.XtraEditors.PanelControl leftPanelControl;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private System.Windows.Forms.BindingSource statesBindingSource;
        private System.Windows.Forms.BindingSource typesBindingSource;
        /// <summary>
        /// Matter editor for the trust panel; it is the one of the three matter editors sharing the
        /// Matter binding that sits next to the protected-funds check box.
        /// </summary>
        private DevExpress.XtraEditors.SearchLookUpEdit matterSearchLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView searchLookUpEdit1View;
        private DevExpress.XtraEditors.SearchLookUpEdit invoiceSearchLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Typed to UILodgement at design time; OnUpdateData replaces its data source with the live
        /// instance.
        /// </summary>
        private System.Windows.Forms.BindingSource lodgementBindingSource;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.BarButtonItem commitBarButton;
        private DevExpress.XtraBars.BarButtonItem cancelBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPage lodgementRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraEditors.PanelControl matterOfficePanelControl;
        private DevExpress.XtraEditors.SearchLookUpEdit matterSearchLookUpEdit1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraBars.BarButtonItem lodgeBarButton;
        private DevExpress.XtraBars.BarButtonItem relodgeBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem recordReceiptBarButton;
        private DevExpress.XtraEditors.LabelControl accountLabelControl;
        private DevExpress.XtraEditors.LabelControl journalLabelControl;
        private DevExpress.XtraEditors.LookUpEdit accountLookUpEdit;
        private DevExpress.XtraEditors.LookUpEdit journalLookUpEdit;
        private System.Windows.Forms.BindingSource cashAccountBindingSource;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraBars.BarButtonItem processBarButton;
        /// <summary>
        /// Drop-down of the Process button, holding the Record Receipt item.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu processPopupMenu;
        private DevExpress.XtraEditors.PanelControl cmaPanelControl;
        /// <summary>
        /// Matter editor for the controlled-money panel; its Validated event drives the ledger
        /// reload.
        /// </summary>
        private DevExpress.XtraEditors.SearchLookUpEdit matterSearchLookUpEdit2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private System.Windows.Forms.BindingSource cmLedgerBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        /// <summary>
        /// A combo box whose items are added by LoadMatterCMAs rather than coming from a binding
        /// source.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmLedgerLookUpEdit;
        private DevExpress.XtraBars.BarButtonItem printBarButtonItem;
        private DevExpress.XtraEditors.GroupControl attachmentsGroupControl;

        /// <summary>
        /// Disposes the designer container, and with it the components it owns, before the base
        /// control is disposed.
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
        /// Builds the layout and data bindings; most editors bind EditValue to a lodgement
        /// property, and the four allocation panels are placed at the same point so that type-based
        /// visibility swaps them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.lodgementBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lodgementTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.typesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit2 = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit3 = new DevExpress.XtraEditors.MemoEdit();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.stateLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.statesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.paymentMethodGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.accountLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.journalLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.accountLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.cashAccountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.addressMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.otherEntityButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.addressLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.fromLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.cmaPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.cmLedgerLookUpEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.commitBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.cancelBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.lodgeBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.relodgeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.recordReceiptBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.processBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.processPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.printBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.lodgementRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.matterSearchLookUpEdit2 = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.trustPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.matterSearchLookUpEdit = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.searchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.isProtectedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.invoiceAllocationPanel = new DevExpress.XtraEditors.PanelControl();
            this.invoiceSearchLookUpEdit = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.matterOfficePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.matterSearchLookUpEdit1 = new DevExpress.XtraEditors.SearchLookUpEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.cmLedgerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.editorPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.leftPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.attachmentsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgementBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgementTypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentMethodGroupControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherEntityButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmaPanelControl)).BeginInit();
            this.cmaPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmLedgerLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.processPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trustPanelControl)).BeginInit();
            this.trustPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.isProtectedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceAllocationPanel)).BeginInit();
            this.invoiceAllocationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceSearchLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterOfficePanelControl)).BeginInit();
            this.matterOfficePanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmLedgerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorPanelControl)).BeginInit();
            this.editorPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).BeginInit();
            this.leftPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentsGroupControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            this.SuspendLayout();
            // 
            // textEdit1
            // 
            this.textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Amount", true));
            this.textEdit1.Location = new System.Drawing.Point(124, 148);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.DisplayFormat.FormatString = "c2";
            this.textEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit1.Properties.EditFormat.FormatString = "n2";
            this.textEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit1.Properties.Mask.EditMask = "n2";
            this.textEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEdit1.Size = new System.Drawing.Size(118, 20);
            this.textEdit1.TabIndex = 9;
            // 
            // lodgementBindingSource
            // 
            this.lodgementBindingSource.DataSource = typeof(UILodgement);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(22, 150);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(41, 13);
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = "Amount:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(24, 150);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(40, 13);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Reason:";
            // 
            // lodgementTypeLookUpEdit
            // 
            this.lodgementTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Type", true));
            this.lodgementTypeLookUpEdit.Location = new System.Drawing.Point(126, 35);
            this.lodgementTypeLookUpEdit.Name = "lodgementTypeLookUpEdit";
            this.lodgementTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lodgementTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.lodgementTypeLookUpEdit.Properties.DataSource = this.typesBindingSource;
            this.lodgementTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.lodgementTypeLookUpEdit.Properties.ShowFooter = false;
            this.lodgementTypeLookUpEdit.Properties.ShowHeader = false;
            this.lodgementTypeLookUpEdit.Properties.ValueMember = "Value";
            this.lodgementTypeLookUpEdit.Size = new System.Drawing.Size(248, 20);
            this.lodgementTypeLookUpEdit.TabIndex = 1;
            this.lodgementTypeLookUpEdit.EditValueChanged += new System.EventHandler(this.lodgementTypeLookUpEdit_EditValueChanged);
            // 
            // typesBindingSource
            // 
            this.typesBindingSource.DataSource = typeof(LodgementTypeInfo);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(24, 38);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(84, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Lodgement Type:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(22, 38);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(86, 13);
            this.labelControl4.TabIndex = 0;
            this.labelControl4.Text = "Lodgement State:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(22, 176);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(81, 13);
            this.labelControl5.TabIndex = 10;
            this.labelControl5.Text = "Allocation Memo:";
            // 
            // memoEdit2
            // 
            this.memoEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "AllocationMemo", true));
            this.memoEdit2.Location = new System.Drawing.Point(124, 174);
            this.memoEdit2.Name = "memoEdit2";
            this.memoEdit2.Size = new System.Drawing.Size(210, 66);
            this.memoEdit2.TabIndex = 11;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(24, 175);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(32, 13);
            this.labelControl6.TabIndex = 8;
            this.labelControl6.Text = "Memo:";
            // 
            // memoEdit3
            // 
            this.memoEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Memo", true));
            this.memoEdit3.Location = new System.Drawing.Point(126, 173);
            this.memoEdit3.Name = "memoEdit3";
            this.memoEdit3.Size = new System.Drawing.Size(248, 54);
            this.memoEdit3.TabIndex = 9;
            // 
            // textEdit3
            // 
            this.textEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Reason", true));
            this.textEdit3.Location = new System.Drawing.Point(126, 147);
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Size = new System.Drawing.Size(248, 20);
            this.textEdit3.TabIndex = 7;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(0, 4);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(36, 13);
            this.labelControl7.TabIndex = 1;
            this.labelControl7.Text = "Matter:";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(0, 3);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(39, 13);
            this.labelControl8.TabIndex = 0;
            this.labelControl8.Text = "Invoice:";
            // 
            // stateLookUpEdit
            // 
            this.stateLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "State", true));
            this.stateLookUpEdit.Location = new System.Drawing.Point(124, 35);
            this.stateLookUpEdit.Name = "stateLookUpEdit";
            this.stateLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.stateLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 74, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.stateLookUpEdit.Properties.DataSource = this.statesBindingSource;
            this.stateLookUpEdit.Properties.DisplayMember = "DisplayName";
            this.stateLookUpEdit.Properties.NullText = "-";
            this.stateLookUpEdit.Properties.ShowFooter = false;
            this.stateLookUpEdit.Properties.ShowHeader = false;
            this.stateLookUpEdit.Properties.ValueMember = "Value";
            this.stateLookUpEdit.Size = new System.Drawing.Size(210, 20);
            this.stateLookUpEdit.TabIndex = 1;
            this.stateLookUpEdit.EditValueChanged += new System.EventHandler(this.stateLookUpEdit_EditValueChanged);
            // 
            // statesBindingSource
            // 
            this.statesBindingSource.DataSource = typeof(LodgementStateInfo);
            // 
            // paymentMethodGroupControl
            // 
            this.paymentMethodGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.paymentMethodGroupControl.AppearanceCaption.Options.UseFont = true;
            this.paymentMethodGroupControl.Location = new System.Drawing.Point(5, 267);
            this.paymentMethodGroupControl.Name = "paymentMethodGroupControl";
            this.paymentMethodGroupControl.Size = new System.Drawing.Size(352, 214);
            this.paymentMethodGroupControl.TabIndex = 1;
            this.paymentMethodGroupControl.Text = "Payment Method";
            // 
            // groupControl2
            // 
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.accountLabelControl);
            this.groupControl2.Controls.Add(this.journalLabelControl);
            this.groupControl2.Controls.Add(this.accountLookUpEdit);
            this.groupControl2.Controls.Add(this.journalLookUpEdit);
            this.groupControl2.Controls.Add(this.memoEdit2);
            this.groupControl2.Controls.Add(this.labelControl5);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.labelControl11);
            this.groupControl2.Controls.Add(this.stateLookUpEdit);
            this.groupControl2.Controls.Add(this.dateEdit2);
            this.groupControl2.Controls.Add(this.textEdit1);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Location = new System.Drawing.Point(5, 5);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(352, 256);
            this.groupControl2.TabIndex = 0;
            this.groupControl2.Text = "Lodgement Details";
            // 
            // accountLabelControl
            // 
            this.accountLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.accountLabelControl.Location = new System.Drawing.Point(22, 90);
            this.accountLabelControl.Name = "accountLabelControl";
            this.accountLabelControl.Size = new System.Drawing.Size(43, 13);
            this.accountLabelControl.TabIndex = 4;
            this.accountLabelControl.Text = "Account:";
            // 
            // journalLabelControl
            // 
            this.journalLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.journalLabelControl.Location = new System.Drawing.Point(22, 64);
            this.journalLabelControl.Name = "journalLabelControl";
            this.journalLabelControl.Size = new System.Drawing.Size(39, 13);
            this.journalLabelControl.TabIndex = 2;
            this.journalLabelControl.Text = "Journal:";
            // 
            // accountLookUpEdit
            // 
            this.accountLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.accountLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Account", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.accountLookUpEdit.Location = new System.Drawing.Point(124, 87);
            this.accountLookUpEdit.Name = "accountLookUpEdit";
            this.accountLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "Display Name", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BankName", "Bank Name", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BankBSB", "Bank BSB", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BankAccountNumber", "Bank Account Number", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("BankAccountName", "Bank Account Name", 5, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.accountLookUpEdit.Properties.DataSource = this.cashAccountBindingSource;
            this.accountLookUpEdit.Properties.DisplayMember = "AccountName";
            this.accountLookUpEdit.Properties.NullText = "";
            this.accountLookUpEdit.Properties.PopupWidth = 300;
            this.accountLookUpEdit.Size = new System.Drawing.Size(210, 20);
            this.accountLookUpEdit.TabIndex = 5;
            // 
            // cashAccountBindingSource
            // 
            this.cashAccountBindingSource.DataSource = typeof(FormattedAccount);
            // 
            // journalLookUpEdit
            // 
            this.journalLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.journalLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Journal", true));
            this.journalLookUpEdit.Location = new System.Drawing.Point(124, 61);
            this.journalLookUpEdit.Name = "journalLookUpEdit";
            this.journalLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.journalLookUpEdit.Properties.DataSource = this.journalBindingSource;
            this.journalLookUpEdit.Properties.DisplayMember = "JournalName";
            this.journalLookUpEdit.Properties.NullText = "";
            this.journalLookUpEdit.Properties.ShowFooter = false;
            this.journalLookUpEdit.Properties.ShowHeader = false;
            this.journalLookUpEdit.Size = new System.Drawing.Size(210, 20);
            this.journalLookUpEdit.TabIndex = 3;
            this.journalLookUpEdit.EditValueChanged += new System.EventHandler(this.journalLookUpEdit_EditValueChanged);
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(FormattedJournal);
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(22, 125);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(65, 13);
            this.labelControl11.TabIndex = 6;
            this.labelControl11.Text = "Received On:";
            // 
            // dateEdit2
            // 
            this.dateEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "ReceivedOn", true));
            this.dateEdit2.EditValue = null;
            this.dateEdit2.Location = new System.Drawing.Point(124, 122);
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Size = new System.Drawing.Size(118, 20);
            this.dateEdit2.TabIndex = 7;
            // 
            // groupControl3
            // 
            this.groupControl3.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl3.AppearanceCaption.Options.UseFont = true;
            this.groupControl3.Controls.Add(this.addressMemoEdit);
            this.groupControl3.Controls.Add(this.lodgementTypeLookUpEdit);
            this.groupControl3.Controls.Add(this.labelControl3);
            this.groupControl3.Controls.Add(this.otherEntityButtonEdit);
            this.groupControl3.Controls.Add(this.addressLabelControl);
            this.groupControl3.Controls.Add(this.fromLabelControl);
            this.groupControl3.Controls.Add(this.textEdit3);
            this.groupControl3.Controls.Add(this.labelControl2);
            this.groupControl3.Controls.Add(this.memoEdit3);
            this.groupControl3.Controls.Add(this.labelControl6);
            this.groupControl3.Controls.Add(this.cmaPanelControl);
            this.groupControl3.Controls.Add(this.trustPanelControl);
            this.groupControl3.Controls.Add(this.invoiceAllocationPanel);
            this.groupControl3.Controls.Add(this.matterOfficePanelControl);
            this.groupControl3.Location = new System.Drawing.Point(363, 5);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(398, 476);
            this.groupControl3.TabIndex = 2;
            this.groupControl3.Text = "Allocation Details";
            // 
            // addressMemoEdit
            // 
            this.addressMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.addressMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "OtherEntityAddress", true));
            this.addressMemoEdit.EditValue = "";
            this.addressMemoEdit.Location = new System.Drawing.Point(126, 87);
            this.addressMemoEdit.Name = "addressMemoEdit";
            this.addressMemoEdit.Size = new System.Drawing.Size(248, 54);
            this.addressMemoEdit.TabIndex = 5;
            // 
            // otherEntityButtonEdit
            // 
            this.otherEntityButtonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.otherEntityButtonEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "OtherEntityName", true));
            this.otherEntityButtonEdit.Location = new System.Drawing.Point(126, 61);
            this.otherEntityButtonEdit.Name = "otherEntityButtonEdit";
            this.otherEntityButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.otherEntityButtonEdit.Size = new System.Drawing.Size(248, 20);
            this.otherEntityButtonEdit.TabIndex = 3;
            // 
            // addressLabelControl
            // 
            this.addressLabelControl.Location = new System.Drawing.Point(24, 90);
            this.addressLabelControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.addressLabelControl.Name = "addressLabelControl";
            this.addressLabelControl.Size = new System.Drawing.Size(43, 13);
            this.addressLabelControl.TabIndex = 4;
            this.addressLabelControl.Text = "Address:";
            // 
            // fromLabelControl
            // 
            this.fromLabelControl.Location = new System.Drawing.Point(24, 64);
            this.fromLabelControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.fromLabelControl.Name = "fromLabelControl";
            this.fromLabelControl.Size = new System.Drawing.Size(28, 13);
            this.fromLabelControl.TabIndex = 2;
            this.fromLabelControl.Text = "From:";
            // 
            // cmaPanelControl
            // 
            this.cmaPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmaPanelControl.Controls.Add(this.cmLedgerLookUpEdit);
            this.cmaPanelControl.Controls.Add(this.matterSearchLookUpEdit2);
            this.cmaPanelControl.Controls.Add(this.labelControl13);
            this.cmaPanelControl.Controls.Add(this.labelControl24);
            this.cmaPanelControl.Controls.Add(this.labelControl23);
            this.cmaPanelControl.Location = new System.Drawing.Point(24, 233);
            this.cmaPanelControl.Name = "cmaPanelControl";
            this.cmaPanelControl.Size = new System.Drawing.Size(350, 128);
            this.cmaPanelControl.TabIndex = 14;
            // 
            // cmLedgerLookUpEdit
            // 
            this.cmLedgerLookUpEdit.Location = new System.Drawing.Point(102, 28);
            this.cmLedgerLookUpEdit.MenuManager = this.ribbonControl;
            this.cmLedgerLookUpEdit.Name = "cmLedgerLookUpEdit";
            this.cmLedgerLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmLedgerLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmLedgerLookUpEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmLedgerLookUpEdit.Size = new System.Drawing.Size(248, 20);
            this.cmLedgerLookUpEdit.TabIndex = 12;
            this.cmLedgerLookUpEdit.SelectedValueChanged += new System.EventHandler(this.cmLedgerLookUpEdit_SelectedValueChanged);
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ribbonControl.SearchEditItem,
            this.commitBarButton,
            this.cancelBarButton,
            this.lodgeBarButton,
            this.relodgeBarButtonItem,
            this.recordReceiptBarButton,
            this.processBarButton,
            this.printBarButtonItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 6;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.lodgementRibbonPage});
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(953, 100);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // commitBarButton
            // 
            this.commitBarButton.Caption = "Save";
            this.commitBarButton.Id = 1;
            this.commitBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Save_32;
            this.commitBarButton.Name = "commitBarButton";
            this.commitBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.commitBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.commitBarButton_ItemClick);
            // 
            // cancelBarButton
            // 
            this.cancelBarButton.Caption = "Cancel";
            this.cancelBarButton.Id = 2;
            this.cancelBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Close_32;
            this.cancelBarButton.Name = "cancelBarButton";
            this.cancelBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.cancelBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cancelBarButton_ItemClick);
            // 
            // lodgeBarButton
            // 
            this.lodgeBarButton.Caption = "Lodge";
            this.lodgeBarButton.Id = 3;
            this.lodgeBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Note_Ok_16;
            this.lodgeBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Note_Ok_32;
            this.lodgeBarButton.Name = "lodgeBarButton";
            this.lodgeBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.lodgeBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lodgeBarButton_ItemClick);
            // 
            // relodgeBarButtonItem
            // 
            this.relodgeBarButtonItem.Caption = "Re-Lodge";
            this.relodgeBarButtonItem.Id = 6;
            this.relodgeBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementModify_16;
            this.relodgeBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.LodgementModify_32;
            this.relodgeBarButtonItem.Name = "relodgeBarButtonItem";
            this.relodgeBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.relodgeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reLodgeBarButton_ItemClick);
            // 
            // recordReceiptBarButton
            // 
            this.recordReceiptBarButton.Caption = "Record Receipt";
            this.recordReceiptBarButton.Id = 3;
            this.recordReceiptBarButton.Name = "recordReceiptBarButton";
            this.recordReceiptBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.recordReceiptBarButton_ItemClick);
            // 
            // processBarButton
            // 
            this.processBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.processBarButton.Caption = "Process";
            this.processBarButton.DropDownControl = this.processPopupMenu;
            this.processBarButton.Id = 4;
            this.processBarButton.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_16;
            this.processBarButton.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.OfficeReceipt_32;
            this.processBarButton.Name = "processBarButton";
            this.processBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.processBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.processBarButton_ItemClick);
            // 
            // processPopupMenu
            // 
            this.processPopupMenu.ItemLinks.Add(this.recordReceiptBarButton);
            this.processPopupMenu.Name = "processPopupMenu";
            this.processPopupMenu.Ribbon = this.ribbonControl;
            // 
            // printBarButtonItem
            // 
            this.printBarButtonItem.Caption = "Print";
            this.printBarButtonItem.Id = 5;
            this.printBarButtonItem.ImageOptions.Image = global::LANBEREX.SmartClient.Accounting.IconResources.Print_16;
            this.printBarButtonItem.ImageOptions.LargeImage = global::LANBEREX.SmartClient.Accounting.IconResources.Print_32;
            this.printBarButtonItem.Name = "printBarButtonItem";
            this.printBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.printBarButtonItem_ItemClick);
            // 
            // lodgementRibbonPage
            // 
            this.lodgementRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.lodgementRibbonPage.Name = "lodgementRibbonPage";
            this.lodgementRibbonPage.Text = "Lodgement";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup1.ItemLinks.Add(this.lodgeBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.processBarButton);
            this.ribbonPageGroup1.ItemLinks.Add(this.relodgeBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.commitBarButton, true);
            this.ribbonPageGroup1.ItemLinks.Add(this.printBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.cancelBarButton);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Lodgement";
            // 
            // matterSearchLookUpEdit2
            // 
            this.matterSearchLookUpEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Matter", true));
            this.matterSearchLookUpEdit2.EditValue = "";
            this.matterSearchLookUpEdit2.Location = new System.Drawing.Point(102, 1);
            this.matterSearchLookUpEdit2.Name = "matterSearchLookUpEdit2";
            this.matterSearchLookUpEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterSearchLookUpEdit2.Properties.NullText = "[Select Matter]";
            this.matterSearchLookUpEdit2.Properties.PopupView = this.gridView3;
            this.matterSearchLookUpEdit2.Size = new System.Drawing.Size(248, 20);
            this.matterSearchLookUpEdit2.TabIndex = 11;
            this.matterSearchLookUpEdit2.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.MatterLookUpEdit_CustomDisplayText);
            this.matterSearchLookUpEdit2.Validated += new System.EventHandler(this.matterSearchLookUpEdit2_Validated);
            // 
            // gridView3
            // 
            this.gridView3.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl13.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl13.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.lodgementBindingSource, "Account", true));
            this.labelControl13.Location = new System.Drawing.Point(102, 53);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(245, 56);
            this.labelControl13.TabIndex = 10;
            this.labelControl13.Text = "-";
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point(0, 31);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(43, 13);
            this.labelControl24.TabIndex = 1;
            this.labelControl24.Text = "Account:";
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(0, 4);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(36, 13);
            this.labelControl23.TabIndex = 1;
            this.labelControl23.Text = "Matter:";
            // 
            // trustPanelControl
            // 
            this.trustPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.trustPanelControl.Controls.Add(this.matterSearchLookUpEdit);
            this.trustPanelControl.Controls.Add(this.labelControl19);
            this.trustPanelControl.Controls.Add(this.labelControl7);
            this.trustPanelControl.Controls.Add(this.isProtectedCheckEdit);
            this.trustPanelControl.Location = new System.Drawing.Point(24, 233);
            this.trustPanelControl.Name = "trustPanelControl";
            this.trustPanelControl.Size = new System.Drawing.Size(350, 128);
            this.trustPanelControl.TabIndex = 12;
            // 
            // matterSearchLookUpEdit
            // 
            this.matterSearchLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Matter", true));
            this.matterSearchLookUpEdit.EditValue = "";
            this.matterSearchLookUpEdit.Location = new System.Drawing.Point(102, 1);
            this.matterSearchLookUpEdit.Name = "matterSearchLookUpEdit";
            this.matterSearchLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterSearchLookUpEdit.Properties.NullText = "[Select Matter]";
            this.matterSearchLookUpEdit.Properties.PopupView = this.searchLookUpEdit1View;
            this.matterSearchLookUpEdit.Size = new System.Drawing.Size(248, 20);
            this.matterSearchLookUpEdit.TabIndex = 11;
            this.matterSearchLookUpEdit.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.MatterLookUpEdit_CustomDisplayText);
            // 
            // searchLookUpEdit1View
            // 
            this.searchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.searchLookUpEdit1View.Name = "searchLookUpEdit1View";
            this.searchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.searchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Options.UseTextOptions = true;
            this.labelControl19.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl19.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl19.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl19.Location = new System.Drawing.Point(102, 53);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(245, 56);
            this.labelControl19.TabIndex = 10;
            this.labelControl19.Text = "-";
            // 
            // isProtectedCheckEdit
            // 
            this.isProtectedCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "IsProtected", true));
            this.isProtectedCheckEdit.Location = new System.Drawing.Point(102, 27);
            this.isProtectedCheckEdit.Name = "isProtectedCheckEdit";
            this.isProtectedCheckEdit.Properties.Caption = "Receive as Protected Funds";
            this.isProtectedCheckEdit.Size = new System.Drawing.Size(203, 20);
            this.isProtectedCheckEdit.TabIndex = 9;
            // 
            // invoiceAllocationPanel
            // 
            this.invoiceAllocationPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.invoiceAllocationPanel.Controls.Add(this.invoiceSearchLookUpEdit);
            this.invoiceAllocationPanel.Controls.Add(this.labelControl18);
            this.invoiceAllocationPanel.Controls.Add(this.labelControl16);
            this.invoiceAllocationPanel.Controls.Add(this.labelControl14);
            this.invoiceAllocationPanel.Controls.Add(this.labelControl10);
            this.invoiceAllocationPanel.Controls.Add(this.labelControl17);
            this.invoiceAllocationPanel.Controls.Add(this.labelControl15);
            this.invoiceAllocationPanel.Controls.Add(this.labelControl12);
            this.invoiceAllocationPanel.Controls.Add(this.labelControl9);
            this.invoiceAllocationPanel.Controls.Add(this.labelControl8);
            this.invoiceAllocationPanel.Location = new System.Drawing.Point(24, 233);
            this.invoiceAllocationPanel.Name = "invoiceAllocationPanel";
            this.invoiceAllocationPanel.Size = new System.Drawing.Size(350, 172);
            this.invoiceAllocationPanel.TabIndex = 10;
            // 
            // invoiceSearchLookUpEdit
            // 
            this.invoiceSearchLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Invoice", true));
            this.invoiceSearchLookUpEdit.Location = new System.Drawing.Point(102, 1);
            this.invoiceSearchLookUpEdit.Name = "invoiceSearchLookUpEdit";
            this.invoiceSearchLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.invoiceSearchLookUpEdit.Properties.NullText = "[Select Invoice]";
            this.invoiceSearchLookUpEdit.Properties.PopupView = this.gridView1;
            this.invoiceSearchLookUpEdit.Size = new System.Drawing.Size(248, 20);
            this.invoiceSearchLookUpEdit.TabIndex = 1;
            this.invoiceSearchLookUpEdit.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.MatterLookUpEdit_CustomDisplayText);
            // 
            // gridView1
            // 
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(102, 115);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(4, 13);
            this.labelControl18.TabIndex = 6;
            this.labelControl18.Text = "-";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(102, 93);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(4, 13);
            this.labelControl16.TabIndex = 6;
            this.labelControl16.Text = "-";
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl14.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl14.Location = new System.Drawing.Point(102, 51);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(248, 36);
            this.labelControl14.TabIndex = 6;
            this.labelControl14.Text = "-";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(102, 30);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(4, 13);
            this.labelControl10.TabIndex = 3;
            this.labelControl10.Text = "-";
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(0, 115);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(41, 13);
            this.labelControl17.TabIndex = 6;
            this.labelControl17.Text = "Balance:";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(0, 93);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(66, 13);
            this.labelControl15.TabIndex = 6;
            this.labelControl15.Text = "Invoice Total:";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(0, 51);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(59, 13);
            this.labelControl12.TabIndex = 6;
            this.labelControl12.Text = "Matter Title:";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(0, 30);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(36, 13);
            this.labelControl9.TabIndex = 2;
            this.labelControl9.Text = "Matter:";
            // 
            // matterOfficePanelControl
            // 
            this.matterOfficePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.matterOfficePanelControl.Controls.Add(this.matterSearchLookUpEdit1);
            this.matterOfficePanelControl.Controls.Add(this.labelControl21);
            this.matterOfficePanelControl.Controls.Add(this.labelControl22);
            this.matterOfficePanelControl.Location = new System.Drawing.Point(24, 233);
            this.matterOfficePanelControl.Name = "matterOfficePanelControl";
            this.matterOfficePanelControl.Size = new System.Drawing.Size(350, 128);
            this.matterOfficePanelControl.TabIndex = 13;
            // 
            // matterSearchLookUpEdit1
            // 
            this.matterSearchLookUpEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lodgementBindingSource, "Matter", true));
            this.matterSearchLookUpEdit1.EditValue = "[Select Matter]";
            this.matterSearchLookUpEdit1.Location = new System.Drawing.Point(102, 1);
            this.matterSearchLookUpEdit1.Name = "matterSearchLookUpEdit1";
            this.matterSearchLookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.matterSearchLookUpEdit1.Properties.NullText = "[Select Matter]";
            this.matterSearchLookUpEdit1.Properties.PopupView = this.gridView2;
            this.matterSearchLookUpEdit1.Size = new System.Drawing.Size(248, 20);
            this.matterSearchLookUpEdit1.TabIndex = 11;
            this.matterSearchLookUpEdit1.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.MatterLookUpEdit_CustomDisplayText);
            // 
            // gridView2
            // 
            this.gridView2.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Options.UseTextOptions = true;
            this.labelControl21.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl21.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl21.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl21.Location = new System.Drawing.Point(102, 29);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(245, 56);
            this.labelControl21.TabIndex = 10;
            this.labelControl21.Text = "-";
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(0, 4);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(36, 13);
            this.labelControl22.TabIndex = 1;
            this.labelControl22.Text = "Matter:";
            // 
            // cmLedgerBindingSource
            // 
            this.cmLedgerBindingSource.DataSource = typeof(FormattedControlledMoneyLedger);
            // 
            // editorPanelControl
            // 
            this.editorPanelControl.Controls.Add(this.groupControl2);
            this.editorPanelControl.Controls.Add(this.groupControl3);
            this.editorPanelControl.Controls.Add(this.paymentMethodGroupControl);
            this.editorPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editorPanelControl.Location = new System.Drawing.Point(182, 100);
            this.editorPanelControl.Name = "editorPanelControl";
            this.editorPanelControl.Size = new System.Drawing.Size(771, 495);
            this.editorPanelControl.TabIndex = 1;
            // 
            // leftPanelControl
            // 
            this.leftPanelControl.Appearance.BackColor = System.Drawing.Color.DimGray;
            this.leftPanelControl.Appearance.BackColor2 = System.Drawing.Color.Gainsboro;
            this.leftPanelControl.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.leftPanelControl.Appearance.Options.UseBackColor = true;
            this.leftPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.leftPanelControl.Controls.Add(this.attachmentsGroupControl);
            this.leftPanelControl.Controls.Add(this.groupControl4);
            this.leftPanelControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanelControl.Location = new System.Drawing.Point(0, 100);
            this.leftPanelControl.Margin = new System.Windows.Forms.Padding(0);
            this.leftPanelControl.Name = "leftPanelControl";
            this.leftPanelControl.Padding = new System.Windows.Forms.Padding(6);
            this.leftPanelControl.Size = new System.Drawing.Size(182, 495);
            this.leftPanelControl.TabIndex = 0;
            // 
            // attachmentsGroupControl
            // 
            this.attachmentsGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attachmentsGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.attachmentsGroupControl.AppearanceCaption.Options.UseFont = true;
            this.attachmentsGroupControl.ContentImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.clipboard1;
            this.attachmentsGroupControl.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.attachmentsGroupControl.Location = new System.Drawing.Point(9, 304);
            this.attachmentsGroupControl.Name = "attachmentsGroupControl";
            this.attachmentsGroupControl.Size = new System.Drawing.Size(164, 177);
            this.attachmentsGroupControl.TabIndex = 2;
            this.attachmentsGroupControl.Text = "Attachments";
            // 
            // groupControl4
            // 
            this.groupControl4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.ContentImage = global::LANBEREX.SmartClient.Accounting.Properties.Resources.book_blue1;
            this.groupControl4.ContentImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.groupControl4.Controls.Add(this.labelControl20);
            this.groupControl4.Location = new System.Drawing.Point(9, 9);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(164, 289);
            this.groupControl4.TabIndex = 1;
            this.groupControl4.Text = "Lodgement";
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl20.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl20.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl20.Location = new System.Drawing.Point(9, 61);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(150, 210);
            this.labelControl20.TabIndex = 0;
            this.labelControl20.Text = "Lodgements can be thought of as a draft receipt.\r\n\r\nIt allows the accounts department to gather allocation details and purposes from those who may have that information elsewhere in the firm.";
            // 
            // LodgementEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editorPanelControl);
            this.Controls.Add(this.leftPanelControl);
            this.Controls.Add(this.ribbonControl);
            this.MinimumSize = new System.Drawing.Size(953, 467);
            this.Name = "LodgementEditView";
            this.Size = new System.Drawing.Size(953, 595);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgementBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lodgementTypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentMethodGroupControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cashAccountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addressMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherEntityButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmaPanelControl)).EndInit();
            this.cmaPanelControl.ResumeLayout(false);
            this.cmaPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmLedgerLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.processPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trustPanelControl)).EndInit();
            this.trustPanelControl.ResumeLayout(false);
            this.trustPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.isProtectedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceAllocationPanel)).EndInit();
            this.invoiceAllocationPanel.ResumeLayout(false);
            this.invoiceAllocationPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceSearchLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterOfficePanelControl)).EndInit();
            this.matterOfficePanelControl.ResumeLayout(false);
            this.matterOfficePanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterSearchLookUpEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmLedgerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editorPanelControl)).EndInit();
            this.editorPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.leftPanelControl)).EndInit();
            this.leftPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.attachmentsGroupControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
