/*
 * A WinForms view for editing one paper document held in safe custody: its details, optional
 * cheque data, an attachment, and its check-in, check-out or dispatch movement. The injected
 * presenter is linked in the Presenter setter, and OnLoad fills the number-sequence and reviewer
 * lists. SetContext supplies packet, matter and client, then Receive (new document) or Modify
 * (existing) runs, and OnUpdateLookUp and OnUpdateData bind the document and keep cloned
 * originals. Commit validates, compares the originals with the edited object to build an activity
 * text, adds a movement event chosen from the three movement boxes, and hands everything to the
 * presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.BusinessCore.Interface.Constants;
using SelbeRa.Client.BusinessCore.BusinessEntities;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace SelbeRa.Client.BusinessCore.Views
{
    /// <summary>
    /// Most state lives in fields shared across methods. PrepareMovementPanel and Commit read
    /// document, and Commit also reads packet, so OnUpdateData and SetContext must have set them
    /// before these run.
    /// </summary>
    [SmartPart]
    public class SafeCustodyEditView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView, ISafeCustodyEditView, IRibbonTabPageView
    {

        #region variables
        /// <summary>
        /// Set only through the Presenter setter; every lifecycle method and handler calls through
        /// it, so it must be injected before OnLoad.
        /// </summary>
        private SafeCustodyEditViewPresenter _presenter;
        private FormattedClient client;
        private FormattedMatter matter;

        private DocumentPacket packet;
        /// <summary>
        /// Maps each sequence's document and transit-money sequence names to the next deed number
        /// peeked from the presenter. Receive is the only method that fills it. Dictionary.Add
        /// throws on a repeated key, so every name must be distinct across all sequences and
        /// Receive must run only once per instance.
        /// </summary>
        private Dictionary<string, string> numberSequencePreview = new Dictionary<string, string>();
        /// <summary>
        /// The bound document; null until OnUpdateData, and the object Commit edits and hands to
        /// the presenter.
        /// </summary>
        private FormattedPaperDocument document;
        /// <summary>
        /// Snapshot cloned in OnUpdateData before binding, so user edits do not reach it; Commit
        /// diffs against it.
        /// </summary>
        private PaperDocument originalDocument;
        /// <summary>
        /// Cheque snapshot, set only when OnUpdateData receives a cheque; Commit diffs against it
        /// instead of originalDocument when the document's Inner is a TransitCheque.
        /// </summary>
        private TransitCheque originalTransitCheque;
        private UITransitMoney transit;
        /// <summary>
        /// Last entity committed in the dispatch selector.
        /// </summary>
        private FormattedEntity formattedEntity;
        /// <summary>
        /// Local file name picked in SelectAttachment; passed to the presenter in Commit together
        /// with the caption.
        /// </summary>
        private string attachmentFileName;
        /// <summary>
        /// Type name to stored value, used by the Parse handler; OnUpdateLookUp builds it, and
        /// ToLookup tolerates repeated names, of which the handlers take the first.
        /// </summary>
        private ILookup<string, object> propertyValuesValues;
        /// <summary>
        /// Stored value as a string to type name, used by the Format handler; built alongside
        /// propertyValuesValues.
        /// </summary>
        private ILookup<string, string> propertyValuesDescription;
        /// <summary>
        /// Sequences sorted by name in OnLoad; Receive, SetSelectedNumberSequence and Commit read
        /// it, so they need OnLoad to have run first.
        /// </summary>
        private IList<SafeCustodySequence> numberSequences;
        /// <summary>
        /// Property name to label, handed to DetailedCompare in Commit so that each changed
        /// property appears under its label; a changed Memo, for example, is reported as "Details".
        /// </summary>
        private Dictionary<string, string> PropertiesToCheck = new Dictionary<string, string>
        {
            { "DeedNumber", "Deed Number" },
            { "Description", "Summary" },
            { "DivisionID", "Division" },
            { "NumberSequenceID", "Number Sequence" },
            { "DocumentName", "Document Name" },
            { "DocumentType", "Type" },
            { "Memo", "Details" },
            { "ReceivedFrom", "Received From" },
            { "ReceivedOn", "Received On" },
            { "ReviewedBy", "Reviewed By" },
            { "ReviewedOn", "Reviewed On" },
            { "DocumentDate", "Document Date" },
            { "AccountNumber", "Account Number" },
            { "Amount", "Amount" },
            { "BankName", "Bank Name" },
            { "BSBCode", "BSB" },
            { "ChequeDate", "Cheque Date" },
            { "ChequeMemo" , "Reason" },
            { "ChequeNumber", "Cheque Number"},
            { "PaidFrom", "Paid From" },
            { "PaidTo", "Paid To" },
            { "SentOutOn", "Dispatched On" },
            { "SentOutTo", "Dispatched To" },
            { "SentToAddress", "Addressed To" }
        };
        #endregion

        #region constructor
        public SafeCustodyEditView()
        {
            InitializeComponent();
        }
        #endregion

        #region properties
        /// <summary>
        /// The CreateNew attribute makes the ObjectBuilder container build a fresh presenter and
        /// assign it here.
        /// </summary>
        [CreateNew]
        public SafeCustodyEditViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The back-reference lets the presenter call the ISafeCustodyEditView methods on
                // this view.
                _presenter.View = this;
            }
        }
        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The presenter is told the view is ready before the lists below are filled.
            _presenter.OnViewReady();
            // Parse turns a type name typed or chosen in the combo into the stored value, and
            // Format turns the stored value back into its name. The bindings are created in
            // InitializeComponent, so they exist by now.
            documentTypeComboBoxEdit.DataBindings["EditValue"].Parse += getDocumentTypeValue;
            documentTypeComboBoxEdit.DataBindings["EditValue"].Format += getDocumentTypeDescription;

            // populate number sequences
            SafeCustodyConfig config = _presenter.BusinessCoreService.GetSafeCustodyConfig();
            // Sorting by name makes the alphabetically first sequence the default that Receive
            // selects.
            numberSequences = config.NumberSequences
                .OrderBy(ns => ns.Name)
                .Select(ns => ns).ToList();
            numberSequenceBindingSource.DataSource = numberSequences;

            // populate account executives
            IList<FormattedEmployee> employees = _presenter.ModuleService.FindEmployeesByCriteria(new EmployeeSearchCriteria(), false);
            // Reviewer choices are employee full names sorted alphabetically; the combo binds to
            // ReviewedBy as plain text, so a name not in the list can still be typed.
            reviewedByComboBoxEdit.Properties.Items.Clear();
            reviewedByComboBoxEdit.Properties.Items.AddRange(employees
                .Select(ae => ae.FullName).OrderBy(em => em).ToArray());

            // Without check-out permission the whole movement group is hidden, though Commit still
            // reads the hidden boxes.
            if (!_presenter.CanCheckOut)
            {
                documentMovementGroupControl.Visible = false;
            }
        }

        /// <summary>
        /// Every rule runs even after one fails, so all bad fields get an error mark in one pass;
        /// the result is true only when the base check and every rule pass.
        /// </summary>
        public override bool ValidateChildren()
        {
            ErrorProvider.ClearErrors();
            var value = base.ValidateChildren();

            // validate Document name
            if (string.IsNullOrEmpty(documentNameMemoEdit.Text))
            {
                ErrorProvider.SetError(documentNameMemoEdit, "Enter a document name");
                value = false;
            }
            // validate document type
            if (string.IsNullOrEmpty(documentTypeComboBoxEdit.Text))
            {
                ErrorProvider.SetError(documentTypeComboBoxEdit, "Enter a document type");
                value = false;
            }
            // validate SafeCustody movement
            if (checkOutCheckEdit.Checked || dispatchCheckEdit.Checked)
            {
                // Check-out and dispatch share the check-out date and employee editors, so both
                // cases are checked here.
                if (checkOutDateEdit.EditValue == null)
                {
                    ErrorProvider.SetError(checkOutDateEdit, "Enter a valid date");
                    value = false;
                }
                // The editor must hold a FormattedEmployee object rather than typed text, because
                // Commit casts EditValue to that type.
                if (checkOutButtonEdit.EditValue == null || !(checkOutButtonEdit.EditValue is FormattedEmployee))
                {
                    ErrorProvider.SetError(checkOutButtonEdit, "Enter a valid employee");
                    value = false;
                }
            }
            // Same rule for check-in; the three movement boxes share a radio group, so at most one
            // branch applies.
            if (checkInCheckEdit.Checked)
            {
                if (checkInDateEdit.EditValue == null)
                {
                    ErrorProvider.SetError(checkInDateEdit, "Enter a valid date");
                    value = false;
                }
                if (checkInButtonEdit.EditValue == null || !(checkInButtonEdit.EditValue is FormattedEmployee))
                {
                    ErrorProvider.SetError(checkInButtonEdit, "Enter a valid employee");
                    value = false;
                }
            }

            return value;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base class may already have cancelled the close, in which case no prompt is
            // shown.
            base.OnClosing(e);

            // this may cancel out a close event so handle appropriately
            // ask to save pending changes if has changes
            if (!e.Cancel)
            {
                // have changes, save?
                if (HasChanges)
                {
                    // Answering No lets the close proceed and discards the edits.
                    if (_presenter.ShowMessageDialog("Changes have been made to this entry. Do you want to save it?", 
                        "Save Changes?",
                        MessageBoxButtons.YesNo,
                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        try
                        {
                            // The close is cancelled before saving, so the view stays open after a
                            // save, after a save blocked by validation, and after an exception,
                            // which the catch swallows.
                            e.Cancel = true;
                            Commit();
                        }
                        catch
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Starts a new document: the client name passed on comes from the matter when there is
        /// one, otherwise from the client, and is null when neither was given to SetContext.
        /// </summary>
        public void Receive()
        {
            string clientName = null;
            if (matter != null)
            {
                clientName = matter.ClientName;
            }
            else if (client != null)
            {
                clientName = client.FullName;
            }
            // The document must be in place by the time this returns, because PrepareMovementPanel
            // below reads document.DeedStatus.
            _presenter.CreateDocument(packet, clientName, null);

            PrepareMovementPanel();
            // Two previews are peeked for each sequence, one for documents and one for transit
            // money, so that UpdateDeedNumberPreview can switch between them without another call.
            numberSequences.ForEach(ns =>
            {
                numberSequencePreview.Add(ns.DocumentSequenceName, _presenter.PeekNextDeedNumber(ns.DocumentSequenceName));
                numberSequencePreview.Add(ns.TransitMoneySequenceName, _presenter.PeekNextDeedNumber(ns.TransitMoneySequenceName));
            }
            );
            // Selects the first sequence by name; with an empty list FirstOrDefault gives
            // Guid.Empty and nothing is selected.
            numberSequenceLookUpEdit.EditValue = numberSequences.Select(sq => sq.ID).FirstOrDefault();
            UpdateDeedNumberPreview();
        }

        public void Dispatch(PaperDocument paperDocument)
        {
            // Not used at this time
        }

        /// <summary>
        /// Existing-document path: the presenter loads the document, and it must be bound before
        /// PrepareMovementPanel reads its status.
        /// </summary>
        public void Modify(PaperDocument paperDocument)
        {
            _presenter.LoadDocument(paperDocument);
            PrepareMovementPanel();
        }

        /// <summary>
        /// A null argument leaves the earlier value and its binding in place instead of clearing
        /// them.
        /// </summary>
        public void SetContext(DocumentPacket packet, FormattedMatter matter, FormattedClient client)
        {
            if (matter != null)
            {
                matterBindingSource.DataSource = this.matter = matter;
            }
            if (client != null)
            {
                clientBindingSource.DataSource = this.client = client;
            }
            if (packet != null)
            {
                packetBindingSource.DataSource = this.packet = packet;
            }
            // Runs again in OnUpdateData; here the document may not be loaded yet, so the packet's
            // sequence can be the one chosen.
            SetSelectedNumberSequence();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Walks the control tree depth-first and sets every DevExpress editor to read-only; labels
        /// and panels are only recursed into. The values stay visible because Enabled is left
        /// untouched.
        /// </summary>
        private void disableControls(Control control)
        {
            DevExpress.XtraEditors.BaseEdit edit = control as DevExpress.XtraEditors.BaseEdit;
            if (edit != null)
            {
                edit.Properties.ReadOnly = true;
            }
            foreach (Control ctrl in control.Controls)
            {
                disableControls(ctrl);
            }
        }
        private void PrepareMovementPanel()
        {
            // default to todays date and current user
            checkOutDateEdit.EditValue = checkInDateEdit.EditValue = DateTime.Now;
            // The check-in and check-out pickers go into the view's WorkItem, while the entity
            // picker below goes into the presenter's WorkItem.
            EmployeeSelector checkInEmployeeSelector = new EmployeeSelector(checkInButtonEdit);
            WorkItem.Items.Add(checkInEmployeeSelector);
            EmployeeSelector checkOutEmployeeSelector = new EmployeeSelector(checkOutButtonEdit);
            WorkItem.Items.Add(checkOutEmployeeSelector);
            // configure dispatch box
            EntitySelector entitySelector = new EntitySelector(entityTextBox);
            // With parsing on lost focus turned off, text typed in the dispatch box is not
            // resolved to an entity; the document changes only when a selection is committed.
            entitySelector.ParseOnLostFocus = false;
            entitySelector.ItemSelectionCommitted += entitySelector_ItemSelectionCommitted;
            _presenter.WorkItem.Items.Add(entitySelector);

            // Both employee editors default to the signed-in user; the status switch below may
            // replace them with stored values.
            checkOutButtonEdit.EditValue = checkInButtonEdit.EditValue = new FormattedEmployee(BDIdentity.GetCurrent().Employee);
            // only enable if user is permitted to enter custom dates
            if (!_presenter.CanChangeCheckOutOn)
            {
                checkOutDateEdit.Properties.ReadOnly = checkInDateEdit.Properties.ReadOnly = true;
            }
            if (!_presenter.CanChangeCheckOutBy)
            {
                checkOutButtonEdit.Properties.ReadOnly = checkInButtonEdit.Properties.ReadOnly = true;
            }
            // DeedStatus is a nullable short, so it is widened through int? to the enum. A null
            // status matches no case, leaving a new document with today's date, the current user
            // and no box ticked.
            switch ((PaperDocumentStatus?)(int?)document.DeedStatus)
            {
                // Already checked in: the check-in box is ticked, its panel becomes read-only and
                // shows the stored date and employee, resolved by ID through the business service.
                case PaperDocumentStatus.CheckedIn:
                    checkInCheckEdit.Checked = true;
                    disableControls(checkInPanelControl);
                    if (document.CheckInOn.HasValue)
                    {
                        checkInDateEdit.EditValue = document.CheckInOn;
                    }
                    if (document.CheckInBy.HasValue)
                    {
                        checkInButtonEdit.EditValue = new FormattedEmployee(_presenter.EntityTranslatorService
                            .Translate<LANBEREX.Infrastructure.Domain.Employee>(_presenter.BusinessCoreService.GetEmployeeByID(document.CheckInBy.Value)));
                    }
                    break;
                // Archived ticks check-in but leaves the panel editable and keeps the default date
                // and user.
                case PaperDocumentStatus.Archived:
                    checkInCheckEdit.Checked = true;
                    break;
                // Already checked out: the check-out panel is locked with the stored values, while
                // the other two boxes stay selectable.
                case PaperDocumentStatus.CheckedOut:
                    checkOutCheckEdit.Checked = true;
                    disableControls(checkOutPanelControl);
                    if (document.CheckOutOn.HasValue)
                    {
                        checkOutDateEdit.EditValue = document.CheckOutOn;
                    }
                    if (document.CheckOutBy.HasValue)
                    {
                        checkOutButtonEdit.EditValue = new FormattedEmployee(_presenter.EntityTranslatorService
                            .Translate<LANBEREX.Infrastructure.Domain.Employee>(_presenter.BusinessCoreService.GetEmployeeByID(document.CheckOutBy.Value)));
                    }
                    break;
                // Dispatched: the check-out box is disabled and both panels are locked, since
                // dispatch reuses the check-out date and employee.
                case PaperDocumentStatus.Dispatched:
                    dispatchCheckEdit.Checked = true;
                    checkOutCheckEdit.Enabled = false;
                    disableControls(checkOutPanelControl);
                    disableControls(dispatchPanelControl);
                    if (document.CheckOutOn.HasValue)
                    {
                        checkOutDateEdit.EditValue = document.CheckOutOn;
                    }
                    if (document.CheckOutBy.HasValue)
                    {
                        checkOutButtonEdit.EditValue = new FormattedEmployee(_presenter.EntityTranslatorService
                            .Translate<LANBEREX.Infrastructure.Domain.Employee>(_presenter.BusinessCoreService.GetEmployeeByID(document.CheckOutBy.Value)));
                    }
                    break;
            }
        }

        /// <summary>
        /// The document's sequence wins over the packet's, and Guid.Empty is used when neither has
        /// one. An ID not found in numberSequences also gives Guid.Empty, so the lookup shows no
        /// selection instead of an unknown value.
        /// </summary>
        private void SetSelectedNumberSequence()
        {
            Guid defaultSequenceID = Guid.Empty;
            if (document != null && document.NumberSequenceID.HasValue)
            {
                defaultSequenceID = document.NumberSequenceID.Value;
            }
            else if (packet != null && packet.NumberSequenceID.HasValue)
            {
                defaultSequenceID = packet.NumberSequenceID.Value;
            }
            numberSequenceLookUpEdit.EditValue = numberSequences
                .Where(sq => sq.ID == defaultSequenceID)
                .Select(sq => sq.ID).FirstOrDefault();
        }

        private void entitySelector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // A direct cast; the selector's SelectedItem must be a FormattedEntity or null.
            formattedEntity = (FormattedEntity)e.SelectedItem;
            OnEntitySelectionCommitted(formattedEntity);
        }

        /// <summary>
        /// A committed entity copies its ID, full name and billing address onto the document, and a
        /// null selection clears only SentOutToID, leaving the name and address text. Nothing
        /// happens before a document is bound.
        /// </summary>
        protected virtual void OnEntitySelectionCommitted(FormattedEntity formattedEntity)
        {
            if (document != null)
            {
                if (formattedEntity != null)
                {
                    document.SentOutToID = formattedEntity.EntityID;
                    document.SentOutTo = formattedEntity.FullName;
                    document.SentToAddress = formattedEntity.BillingAddress;
                    return;
                }
                document.SentOutToID = null;
            }
        }
        #endregion

        #region ISafeCustodyEditView methods

        void ISafeCustodyEditView.OnUpdateLookUp(IList<PropertyValue> documentTypes)
        {
            // The combo lists type names sorted alphabetically, so SelectedIndex 0 in OnUpdateData
            // picks the first name.
            documentTypeComboBoxEdit.Properties.Items.Clear();
            documentTypeComboBoxEdit.Properties.Items.AddRange(documentTypes
                .Select(dt => dt.Name).OrderBy(dt => dt).ToArray());

            // Keyed by name with the raw value; for example, if the name "Transit Money" maps to
            // the stored value "TransitMoney", Parse writes "TransitMoney" to the document.
            propertyValuesValues = documentTypes.ToLookup(v => v.Name, v => v.Value.Value);
            // The reverse key uses the value's string form, which is what the Format handler
            // receives from the bound property.
            propertyValuesDescription = documentTypes.ToLookup(v => v.Value.StringValue, v => v.Name);
        }

        void ISafeCustodyEditView.OnUpdateData(FormattedPaperDocument document, UITransitMoney transitCheque)
        {
            // A DocumentID of 0 means the document has not been saved yet.
            bool createNew = document.DocumentID == 0;

            originalDocument = document.Inner.Clone();
            if (transitCheque != null)
            {
                // Without a cheque the previous snapshot is left as it was, which is null on first
                // use.
                originalTransitCheque = transitCheque.Inner.Clone();
            }

            this.documentBindingSource.DataSource = this.document = document;
            this.transit = transitCheque;
            // With no cheque the binding source gets only the type, so the cheque editors have a
            // schema but no object to write to.
            this.transitChequeBindingSource.DataSource = this.transit ?? (object)typeof(UITransitMoney);

            if (document.DeedStatus.HasValue)
            {
                deedStatusLabel.Text = EnumUtils.GetDisplayName(
                    (PaperDocumentStatus)document.DeedStatus.Value);
            }

            if (!createNew)
            {
                // Both the raw value and its display name are tested, since EditValue can hold
                // either depending on whether Format has converted it. A saved transit-money
                // document keeps its type locked.
                if ((string)documentTypeComboBoxEdit.EditValue == "TransitMoney" || (string)documentTypeComboBoxEdit.EditValue == LANBEREX.Infrastructure.Interface.EnumUtils.GetDisplayName<SelbeRa.BusinessCore.Interface.Constants.PaperDocumentType>("TransitMoney"))
                {
                    documentTypeComboBoxEdit.Properties.ReadOnly = true;
                }
                else
                {
                    // remove transit money from the list of available options
                    object itemToRemove = null;
                    // Removal happens after the loop, because changing the item collection inside
                    // foreach would throw; if several items match, only the last one is removed.
                    foreach (object item in documentTypeComboBoxEdit.Properties.Items)
                    {
                        if ((string)item == "TransitMoney" || (string)item == LANBEREX.Infrastructure.Interface.EnumUtils.GetDisplayName<SelbeRa.BusinessCore.Interface.Constants.PaperDocumentType>("TransitMoney"))
                        {
                            itemToRemove = item;
                        }
                    }
                    if (itemToRemove != null) documentTypeComboBoxEdit.Properties.Items.Remove(itemToRemove);
                }
            }
            else
            {
                // A new document with an empty type gets the first listed type, which also fires
                // the type-changed handler.
                if (documentTypeComboBoxEdit.EditValue == null || documentTypeComboBoxEdit.EditValue == System.DBNull.Value || string.IsNullOrWhiteSpace((string)documentTypeComboBoxEdit.EditValue))
                {
                    documentTypeComboBoxEdit.SelectedIndex = 0;
                }
            }

            // The hyperlink caption holds the attachment's file name and EditValue holds the
            // storage ID used to open or remove it.
            if (!string.IsNullOrWhiteSpace(document.StorageID))
            {
                attachmentHyperLinkEdit.Properties.Caption = _presenter.GetAttachmentFileName(document.StorageID);
                attachmentHyperLinkEdit.EditValue = document.StorageID;
            }

            SetSelectedNumberSequence();
            // Runs after every programmatic value set above.
            MonitorChanges();
        }

        public void OnUpdateHistory(IList<FormattedSafeCustodyHistory> history)
        {
        }

        #endregion

        #region IRibbonTabPageView

        /// <summary>
        /// The ribbon check item the host uses for this view's tab.
        /// </summary>
        public BarCheckItem TabBarItem
        {
            get { return tabBarCheckItem; }
        }

        public void OnPageActivate()
        {
            // Not used at this point
        }

        public void OnPageDeactivate()
        {
            // Not used at this point
        }

        public void OnPageLoad()
        {
            // Not used at this point
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// The ribbon Save button runs the same path as the save prompt in OnClosing.
        /// </summary>
        private void saveBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            Commit();
        }

        public void Commit()
        {
            // When validation fails nothing is changed or sent; the error marks stay visible.
            if (ValidateChildren())
            {
                // packet must already be set through SetContext, otherwise this line throws a
                // NullReferenceException.
                document.PacketID = packet.PacketID;
                // Guid.Empty is stored when no sequence is selected.
                document.NumberSequenceID = GetNumberSequenceID();

                // prepare SafeCustodyUpdateAggregate
                SafeCustodyUpdateAggregate aggregate = new SafeCustodyUpdateAggregate();

                // The diff runs before the movement fields below are changed, so those changes do
                // not appear in it. The ID-to-name map turns a sequence change into names rather
                // than GUIDs. Each difference becomes "Label: old >> new", or "Label: new" when
                // the old value is blank: Memo going from "A" to "B" gives "Details: A >> B".
                string[] list = ((document.Inner is TransitCheque) ? originalTransitCheque : originalDocument)
                            .DetailedCompare((document.Inner), PropertiesToCheck, numberSequences.ToDictionary(ns => ns.ID, ns => ns.Name))
                            .Select(ag => $"{ag.Prop}: {ag.valA}{ (string.IsNullOrWhiteSpace(ag.valA?.ToString()) ? string.Empty : " >> ") }{ag.valB}").ToArray();
                aggregate.Activity = string.Join(Environment.NewLine, list);

                if (checkOutCheckEdit.Checked || dispatchCheckEdit.Checked)
                {
                    // The casts rely on ValidateChildren having checked that both editors hold
                    // values of these types.
                    document.CheckOutBy = ((FormattedEmployee)checkOutButtonEdit.EditValue).EmployeeID;
                    document.CheckOutOn = (DateTime)checkOutDateEdit.EditValue;
                    document.CheckInBy = null;
                    document.CheckInOn = null;
                    // && binds tighter than ||, so an event is recorded only for checked-in to
                    // checked-out or dispatched, and for checked-out to dispatched. Saving a
                    // checked-out document with Check Out still ticked updates the fields but
                    // records no event, and so does a new document, whose status is null.
                    if (document.DeedStatus == (short)PaperDocumentStatus.CheckedIn ||
                        document.DeedStatus == (short)PaperDocumentStatus.CheckedOut && dispatchCheckEdit.Checked)
                    {
                        aggregate.EventDate = document.CheckOutOn.Value;
                        aggregate.EmployeeID = document.CheckOutBy.Value;
                        aggregate.ActionType = dispatchCheckEdit.Checked ? "Dispatched" : "CheckedOut";
                    }
                }
                else if (checkInCheckEdit.Checked)
                {
                    // no need to set entity dispatch data as its not used here
                    document.CheckInBy = ((FormattedEmployee)checkInButtonEdit.EditValue).EmployeeID;
                    document.CheckInOn = (DateTime)checkInDateEdit.EditValue;
                    // Checking in clears every check-out and dispatch field, including the
                    // recipient chosen in OnEntitySelectionCommitted.
                    document.CheckOutBy = document.SentOutToID = null;
                    document.SentOutTo = document.SentToAddress = null;
                    document.CheckOutOn = document.SentOutOn = null;
                    // A null status also differs from CheckedIn, so a new document that is checked
                    // in does record an event.
                    if (document.DeedStatus != (short)PaperDocumentStatus.CheckedIn)
                    {
                        aggregate.EventDate = (DateTime)checkInDateEdit.EditValue;
                        aggregate.EmployeeID = ((FormattedEmployee)checkInButtonEdit.EditValue).EmployeeID;
                        aggregate.ActionType = "CheckedIn";
                    }
                }


                // The notes go with the aggregate even when no movement event was set.
                aggregate.Notes = movementMemoEdit.Text;

                // The caption (the displayed file name) and the local file name from
                // SelectAttachment go to the presenter with the aggregate.
                _presenter.Commit(aggregate, attachmentHyperLinkEdit.Properties.Caption, attachmentFileName);
                // Cleared only after the presenter returns; if it throws, HasChanges stays set and
                // the exception reaches the caller, which OnClosing catches.
                HasChanges = false;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Convert events to pass FormattedPaperDocument.DocumentType to PaperDocument.DocumentType instead of PaperDocument.DocumentType.DisplayName
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getDocumentTypeValue(object sender, ConvertEventArgs e)
        {
            // Text that is not a known type name passes through unchanged. propertyValuesValues
            // must have been built by OnUpdateLookUp before the binding parses anything.
            string value = null;
            if (propertyValuesValues.Contains((string)e.Value))
            {
                value = propertyValuesValues[(string)e.Value].First().ToString();
            }
            e.Value = value ?? e.Value;
        }

        /// <summary>
        /// Convert events to pass FormattedPaperDocument.DocumentType.DisplayName to PaperDocument.DocumentType
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getDocumentTypeDescription(object sender, ConvertEventArgs e)
        {
            // Same pass-through rule for values with no matching name; this converts the bound
            // value to its display name on the way into the combo.
            string value = null;
            if (propertyValuesDescription.Contains((string)e.Value))
            {
                value = propertyValuesDescription[(string)e.Value].First().ToString();
            }
            e.Value = value ?? e.Value;
        }

        /// <summary>
        /// Closing is left to the presenter; OnClosing still prompts for unsaved changes when the
        /// view actually closes.
        /// </summary>
        private void closeBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.OnCloseView();
        }

        /// <summary>
        /// The lookup's ValueMember is the sequence ID, so a non-null EditValue is a Guid; null
        /// maps to Guid.Empty.
        /// </summary>
        private Guid GetNumberSequenceID()
        {
            Guid selectedNumberSequence = Guid.Empty;
            if (numberSequenceLookUpEdit.EditValue != null)
            {
                selectedNumberSequence = (Guid)numberSequenceLookUpEdit.EditValue;
            }
            return selectedNumberSequence;
        }

        private void UpdateDeedNumberPreview()
        {
            // A preview appears only for an unsaved document and only after Receive has filled the
            // previews; in other cases the deed number field keeps its current prompt.
            if (document != null && document.DocumentID == 0 && numberSequencePreview.Count != 0)
            {
                // The cast needs a Guid in the lookup, which Receive sets before its first call
                // here.
                SafeCustodySequence ns = numberSequences.Where(sq => sq.ID == (Guid)numberSequenceLookUpEdit.EditValue).FirstOrDefault();
                string value = "";

                if (ns != null)
                {
                    // document.DocumentType holds the parsed raw value, so only "TransitMoney"
                    // selects the transit sequence; every other type uses the document sequence.
                    if (document.DocumentType == "TransitMoney" && numberSequencePreview.ContainsKey(ns.TransitMoneySequenceName))
                    {
                        value = numberSequencePreview[ns.TransitMoneySequenceName];
                    }
                    else if (numberSequencePreview.ContainsKey(ns.DocumentSequenceName)) 
                    {
                        value = numberSequencePreview[ns.DocumentSequenceName];
                    }
                    // NullText is the prompt shown while the deed number is empty; if no preview
                    // is found, the prompt still appears with a blank number.
                    deedNumberTextEdit.Properties.NullText = $"<Auto Generate: {value}>";
                }
            }
        }

        #endregion

        private void documentNameTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            // The name error set by ValidateChildren is cleared as soon as the name is edited.
            ErrorProvider.SetError(documentNameMemoEdit, null);
        }

        private void documentTypeComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(documentTypeComboBoxEdit.EditValue.ToString()))
            {
                // The cheque group shows for either the raw value or its display name, matching
                // the checks in OnUpdateData.
                transitGroupControl.Visible = (documentTypeComboBoxEdit.EditValue.ToString() == "TransitMoney" || documentTypeComboBoxEdit.EditValue.ToString() == LANBEREX.Infrastructure.Interface.EnumUtils.GetDisplayName<SelbeRa.BusinessCore.Interface.Constants.PaperDocumentType>("TransitMoney"));
                // The presenter learns of the new type before the preview is refreshed.
                _presenter.ChangeDocumentType(documentTypeComboBoxEdit.EditValue.ToString());
                UpdateDeedNumberPreview();
            }

        }

        private void sequenceLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Switching sequence picks the preview that belongs to the newly selected sequence.
            UpdateDeedNumberPreview();

        }

        private void checkInCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The check-in and check-out panels sit at the same position; sharing RadioGroupIndex
            // 1 keeps only one box ticked, so only one panel shows.
            checkInPanelControl.Visible = checkInCheckEdit.Checked;
        }


        private void checkOutCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            checkOutPanelControl.Visible = checkOutCheckEdit.Checked;
        }

        private void dispatchCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (dispatchCheckEdit.Checked)
            {
                // Ticking dispatch stamps now as the dispatched-on date when none is set.
                // Unticking clears it.
                if (dispatchedOnDateEdit.EditValue == null || dispatchedOnDateEdit.EditValue == System.DBNull.Value)
                {
                    dispatchedOnDateEdit.EditValue = DateTime.Now;
                }
            }
            else
            {
                dispatchedOnDateEdit.EditValue = null;
            }
            // Dispatch shows the check-out panel as well, since the dispatch date and employee are
            // taken from it.
            checkOutPanelControl.Visible = dispatchPanelControl.Visible = dispatchCheckEdit.Checked;
        }

        #region attachment methods
        private void SelectAttachment()
        {
            // MatterID and ClientID are null when SetContext received no matter or client.
            SelectDocumentTarget actionTarget = new SelectDocumentTarget
            {
                StorageID = new Uri("jalravel:///SafeCustodyDocument/").ToString(),
                MatterID = matter?.MatterID,
                ClientID = client?.ClientID
            };

            // FileName is read right after this call, so the action fills actionTarget in place
            // before returning.
            _presenter.ActionCatalog.Execute("O:Infrastructure.SelectDocument", WorkItem, this, actionTarget);

            // A cancelled or empty selection leaves the current attachment untouched.
            if (String.IsNullOrWhiteSpace(actionTarget.FileName)) return;

            attachmentFileName = actionTarget.FileName;
            attachmentHyperLinkEdit.Properties.Caption = actionTarget.SafeFileName;
            // The presenter gets the storage ID that the action wrote back into actionTarget.
            _presenter.PrepareAttachment(actionTarget.StorageID);

            // Setting EditValue last fires attachmentHyperLinkEdit_EditValueChanged, which shows
            // the remove button instead of the add button.
            attachmentHyperLinkEdit.EditValue = actionTarget.StorageID;
        }
        #endregion
        private void attachmentHyperLinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
        {
            // With no value the event is left unhandled, so the editor's own link handling
            // applies.
            if (attachmentHyperLinkEdit.EditValue == System.DBNull.Value) { return; }
            // Marked handled so the editor does not try to open the storage ID itself.
            e.Handled = true;
            string storageID = (string)attachmentHyperLinkEdit.EditValue;
            if (String.IsNullOrWhiteSpace(storageID)) return;
            _presenter.OpenAttachment(new Uri(storageID), attachmentHyperLinkEdit.Properties.Caption);
        }

        private void attachmentHyperLinkEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            EditorButton button = e.Button;
            // The Close button removes the attachment and the Plus button adds one; the two are
            // never shown together.
            if (button.Kind == ButtonPredefines.Close)
            {
                // The editor then shows the document's storage ID, shared with the presenter:
                // empty once the removal is confirmed, unchanged when it is declined.
                _presenter.MarkAttachmentForDeletion(new Uri((string)attachmentHyperLinkEdit.EditValue));
                attachmentHyperLinkEdit.EditValue = document.StorageID;
                if (String.IsNullOrWhiteSpace(document.StorageID))
                {
                    attachmentHyperLinkEdit.Properties.Caption = null;
                }
            }
            else if (button.Kind == ButtonPredefines.Plus)
            {
                SelectAttachment();
            }
        }

        private void attachmentHyperLinkEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Buttons[0] is the Close button and Buttons[1] the Plus button, in the order
            // InitializeComponent adds them: with no storage ID only add is offered, otherwise
            // only remove.
            if (attachmentHyperLinkEdit.EditValue == System.DBNull.Value || String.IsNullOrWhiteSpace((string)attachmentHyperLinkEdit.EditValue))
            {
                attachmentHyperLinkEdit.Properties.Buttons[0].Visible = false;
                attachmentHyperLinkEdit.Properties.Buttons[1].Visible = true;
                return;
            }

            attachmentHyperLinkEdit.Properties.Buttons[0].Visible = true;
            attachmentHyperLinkEdit.Properties.Buttons[1].Visible = false;
        }
        /// <summary>
        /// Releases the components container when there is one, then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeCustodyEditView));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            this.documentInfoGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.documentBindingSource = new System.Windows.Forms.BindingSource();
            this.documentNameMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.numberSequenceLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.documentRibbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.saveBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.closeBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.tabBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.documentRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.documentRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.numberSequenceBindingSource = new System.Windows.Forms.BindingSource();
            this.labelControl39 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.documentTypeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.summaryMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.deedNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.transitChequeBindingSource = new System.Windows.Forms.BindingSource();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.transitGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.labelControl38 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit10 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit9 = new DevExpress.XtraEditors.TextEdit();
            this.memoEdit3 = new DevExpress.XtraEditors.MemoEdit();
            this.chequeDate = new DevExpress.XtraEditors.DateEdit();
            this.textEdit7 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl35 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit8 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl36 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl33 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.attachmentHyperLinkEdit = new DevExpress.XtraEditors.HyperLinkEdit();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.reviewedByComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.dateEdit3 = new DevExpress.XtraEditors.DateEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.documentMovementGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.movementMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.dispatchCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.deedStatusLabel = new DevExpress.XtraEditors.LabelControl();
            this.checkOutCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.dispatchPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.entityTextBox = new DevExpress.XtraEditors.ButtonEdit();
            this.dispatchedOnDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit2 = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.checkInCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.checkInPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.checkInButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.checkInDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.checkOutPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.checkOutButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.checkOutDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.packetBindingSource = new System.Windows.Forms.BindingSource();
            this.clientBindingSource = new System.Windows.Forms.BindingSource();
            this.matterBindingSource = new System.Windows.Forms.BindingSource();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentInfoGroupControl)).BeginInit();
            this.documentInfoGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentNameMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentRibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentTypeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deedNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transitChequeBindingSource)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.transitGroupControl)).BeginInit();
            this.transitGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentHyperLinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reviewedByComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentMovementGroupControl)).BeginInit();
            this.documentMovementGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.movementMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchPanelControl)).BeginInit();
            this.dispatchPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedOnDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedOnDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInPanelControl)).BeginInit();
            this.checkInPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkInButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutPanelControl)).BeginInit();
            this.checkOutPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // documentInfoGroupControl
            // 
            this.documentInfoGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.documentInfoGroupControl.AppearanceCaption.Options.UseFont = true;
            this.documentInfoGroupControl.Controls.Add(this.labelControl14);
            this.documentInfoGroupControl.Controls.Add(this.dateEdit2);
            this.documentInfoGroupControl.Controls.Add(this.documentNameMemoEdit);
            this.documentInfoGroupControl.Controls.Add(this.numberSequenceLookUpEdit);
            this.documentInfoGroupControl.Controls.Add(this.labelControl39);
            this.documentInfoGroupControl.Controls.Add(this.labelControl29);
            this.documentInfoGroupControl.Controls.Add(this.memoEdit1);
            this.documentInfoGroupControl.Controls.Add(this.documentTypeComboBoxEdit);
            this.documentInfoGroupControl.Controls.Add(this.summaryMemoEdit);
            this.documentInfoGroupControl.Controls.Add(this.deedNumberTextEdit);
            this.documentInfoGroupControl.Controls.Add(this.labelControl9);
            this.documentInfoGroupControl.Controls.Add(this.labelControl18);
            this.documentInfoGroupControl.Controls.Add(this.labelControl8);
            this.documentInfoGroupControl.Controls.Add(this.labelControl7);
            this.documentInfoGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentInfoGroupControl.Location = new System.Drawing.Point(0, 0);
            this.documentInfoGroupControl.Name = "documentInfoGroupControl";
            this.documentInfoGroupControl.Size = new System.Drawing.Size(446, 259);
            this.documentInfoGroupControl.TabIndex = 0;
            this.documentInfoGroupControl.Text = "Document Info";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(5, 57);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(78, 13);
            this.labelControl14.TabIndex = 2;
            this.labelControl14.Text = "Document Date:";
            // 
            // dateEdit2
            // 
            this.dateEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "DocumentDate", true));
            this.dateEdit2.EditValue = null;
            this.dateEdit2.Location = new System.Drawing.Point(98, 54);
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit2.Size = new System.Drawing.Size(117, 20);
            this.dateEdit2.TabIndex = 3;
            // 
            // documentBindingSource
            // 
            this.documentBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.PaperDocument);
            // 
            // documentNameMemoEdit
            // 
            this.documentNameMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.documentNameMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "DocumentName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.documentNameMemoEdit.Location = new System.Drawing.Point(98, 80);
            this.documentNameMemoEdit.Name = "documentNameMemoEdit";
            this.documentNameMemoEdit.Properties.NullValuePrompt = "Short description identifying the document.";
            this.documentNameMemoEdit.Size = new System.Drawing.Size(343, 38);
            this.documentNameMemoEdit.TabIndex = 5;
            // 
            // numberSequenceLookUpEdit
            // 
            this.numberSequenceLookUpEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numberSequenceLookUpEdit.Location = new System.Drawing.Point(98, 124);
            this.numberSequenceLookUpEdit.MenuManager = this.documentRibbonControl;
            this.numberSequenceLookUpEdit.Name = "numberSequenceLookUpEdit";
            this.numberSequenceLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.numberSequenceLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 37, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.numberSequenceLookUpEdit.Properties.DataSource = this.numberSequenceBindingSource;
            this.numberSequenceLookUpEdit.Properties.DisplayMember = "Name";
            this.numberSequenceLookUpEdit.Properties.ValueMember = "ID";
            this.numberSequenceLookUpEdit.Size = new System.Drawing.Size(343, 20);
            this.numberSequenceLookUpEdit.TabIndex = 7;
            this.numberSequenceLookUpEdit.EditValueChanged += new System.EventHandler(this.sequenceLookUpEdit_EditValueChanged);
            // 
            // documentRibbonControl
            // 
            this.documentRibbonControl.ApplicationButtonText = null;
            // 
            // 
            // 
            this.documentRibbonControl.ExpandCollapseItem.Id = 0;
            this.documentRibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.documentRibbonControl.ExpandCollapseItem,
            this.saveBarButton,
            this.closeBarButton,
            this.tabBarCheckItem});
            this.documentRibbonControl.Location = new System.Drawing.Point(0, 0);
            this.documentRibbonControl.MaxItemId = 3;
            this.documentRibbonControl.Name = "documentRibbonControl";
            this.documentRibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.documentRibbonPage});
            this.documentRibbonControl.Size = new System.Drawing.Size(905, 116);
            this.documentRibbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.documentRibbonControl.Visible = false;
            // 
            // saveBarButton
            // 
            this.saveBarButton.Caption = "Save Document";
            this.saveBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("saveBarButton.Glyph")));
            this.saveBarButton.Id = 0;
            this.saveBarButton.Name = "saveBarButton";
            this.saveBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.saveBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButton_ItemClick);
            // 
            // closeBarButton
            // 
            this.closeBarButton.Caption = "Close";
            this.closeBarButton.Glyph = ((System.Drawing.Image)(resources.GetObject("closeBarButton.Glyph")));
            this.closeBarButton.Id = 1;
            this.closeBarButton.Name = "closeBarButton";
            this.closeBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.closeBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.closeBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.closeBarButton_ItemClick);
            // 
            // tabBarCheckItem
            // 
            this.tabBarCheckItem.Caption = "Document Edit";
            this.tabBarCheckItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.tabBarCheckItem.Glyph = global::LANBEREX.SmartClient.BusinessCore.IconResources.AnticipatedDisbursement_Edit_32;
            this.tabBarCheckItem.Id = 2;
            this.tabBarCheckItem.Name = "tabBarCheckItem";
            this.tabBarCheckItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // documentRibbonPage
            // 
            this.documentRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.documentRibbonPageGroup});
            this.documentRibbonPage.Name = "documentRibbonPage";
            this.documentRibbonPage.Text = "Document";
            // 
            // documentRibbonPageGroup
            // 
            this.documentRibbonPageGroup.AllowTextClipping = false;
            this.documentRibbonPageGroup.ItemLinks.Add(this.saveBarButton);
            this.documentRibbonPageGroup.ItemLinks.Add(this.closeBarButton);
            this.documentRibbonPageGroup.Name = "documentRibbonPageGroup";
            this.documentRibbonPageGroup.ShowCaptionButton = false;
            this.documentRibbonPageGroup.Text = "Document";
            // 
            // numberSequenceBindingSource
            // 
            this.numberSequenceBindingSource.DataSource = typeof(LANBEREX.BusinessCore.Interface.Configuration.SafeCustodySequence);
            // 
            // labelControl39
            // 
            this.labelControl39.Location = new System.Drawing.Point(5, 127);
            this.labelControl39.Name = "labelControl39";
            this.labelControl39.Size = new System.Drawing.Size(91, 13);
            this.labelControl39.TabIndex = 6;
            this.labelControl39.Text = "Number Sequence:";
            // 
            // labelControl29
            // 
            this.labelControl29.Location = new System.Drawing.Point(3, 223);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(36, 13);
            this.labelControl29.TabIndex = 12;
            this.labelControl29.Text = "Details:";
            // 
            // memoEdit1
            // 
            this.memoEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memoEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "Memo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.memoEdit1.Location = new System.Drawing.Point(98, 221);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(343, 33);
            this.memoEdit1.TabIndex = 13;
            // 
            // documentTypeComboBoxEdit
            // 
            this.documentTypeComboBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.documentTypeComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "DocumentType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.documentTypeComboBoxEdit.Location = new System.Drawing.Point(98, 28);
            this.documentTypeComboBoxEdit.MenuManager = this.documentRibbonControl;
            this.documentTypeComboBoxEdit.Name = "documentTypeComboBoxEdit";
            this.documentTypeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.documentTypeComboBoxEdit.Size = new System.Drawing.Size(343, 20);
            this.documentTypeComboBoxEdit.TabIndex = 1;
            this.documentTypeComboBoxEdit.EditValueChanged += new System.EventHandler(this.documentTypeComboBoxEdit_EditValueChanged);
            // 
            // summaryMemoEdit
            // 
            this.summaryMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.summaryMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "Description", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.summaryMemoEdit.Location = new System.Drawing.Point(98, 176);
            this.summaryMemoEdit.Name = "summaryMemoEdit";
            this.summaryMemoEdit.Properties.NullValuePrompt = "Short description identifying the document.";
            this.summaryMemoEdit.Size = new System.Drawing.Size(343, 39);
            this.summaryMemoEdit.TabIndex = 11;
            // 
            // deedNumberTextEdit
            // 
            this.deedNumberTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deedNumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "DeedNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.deedNumberTextEdit.Location = new System.Drawing.Point(98, 150);
            this.deedNumberTextEdit.Name = "deedNumberTextEdit";
            this.deedNumberTextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.deedNumberTextEdit.Size = new System.Drawing.Size(343, 20);
            this.deedNumberTextEdit.TabIndex = 9;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(5, 178);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(48, 13);
            this.labelControl9.TabIndex = 10;
            this.labelControl9.Text = "Summary:";
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(5, 153);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(69, 13);
            this.labelControl18.TabIndex = 8;
            this.labelControl18.Text = "Deed Number:";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(5, 31);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(28, 13);
            this.labelControl8.TabIndex = 0;
            this.labelControl8.Text = "Type:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(5, 83);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(82, 13);
            this.labelControl7.TabIndex = 4;
            this.labelControl7.Text = "Document Name:";
            // 
            // transitChequeBindingSource
            // 
            this.transitChequeBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.TransitCheque);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 116);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(200, 300);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(905, 564);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.documentInfoGroupControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.transitGroupControl);
            this.splitContainer1.Size = new System.Drawing.Size(446, 558);
            this.splitContainer1.SplitterDistance = 259;
            this.splitContainer1.TabIndex = 0;
            // 
            // transitGroupControl
            // 
            this.transitGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.transitGroupControl.AppearanceCaption.Options.UseFont = true;
            this.transitGroupControl.Controls.Add(this.labelControl38);
            this.transitGroupControl.Controls.Add(this.textEdit10);
            this.transitGroupControl.Controls.Add(this.labelControl37);
            this.transitGroupControl.Controls.Add(this.textEdit9);
            this.transitGroupControl.Controls.Add(this.memoEdit3);
            this.transitGroupControl.Controls.Add(this.chequeDate);
            this.transitGroupControl.Controls.Add(this.textEdit7);
            this.transitGroupControl.Controls.Add(this.labelControl35);
            this.transitGroupControl.Controls.Add(this.textEdit8);
            this.transitGroupControl.Controls.Add(this.labelControl31);
            this.transitGroupControl.Controls.Add(this.labelControl36);
            this.transitGroupControl.Controls.Add(this.labelControl30);
            this.transitGroupControl.Controls.Add(this.textEdit6);
            this.transitGroupControl.Controls.Add(this.labelControl32);
            this.transitGroupControl.Controls.Add(this.labelControl34);
            this.transitGroupControl.Controls.Add(this.labelControl33);
            this.transitGroupControl.Controls.Add(this.textEdit5);
            this.transitGroupControl.Controls.Add(this.textEdit3);
            this.transitGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transitGroupControl.Location = new System.Drawing.Point(0, 0);
            this.transitGroupControl.Name = "transitGroupControl";
            this.transitGroupControl.Size = new System.Drawing.Size(446, 295);
            this.transitGroupControl.TabIndex = 0;
            this.transitGroupControl.Text = "Cheque Details";
            this.transitGroupControl.Visible = false;
            // 
            // labelControl38
            // 
            this.labelControl38.Location = new System.Drawing.Point(8, 184);
            this.labelControl38.Name = "labelControl38";
            this.labelControl38.Size = new System.Drawing.Size(83, 13);
            this.labelControl38.TabIndex = 12;
            this.labelControl38.Text = "Account Number:";
            // 
            // textEdit10
            // 
            this.textEdit10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit10.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transitChequeBindingSource, "AccountNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit10.Location = new System.Drawing.Point(98, 181);
            this.textEdit10.MenuManager = this.documentRibbonControl;
            this.textEdit10.Name = "textEdit10";
            this.textEdit10.Size = new System.Drawing.Size(343, 20);
            this.textEdit10.TabIndex = 13;
            // 
            // labelControl37
            // 
            this.labelControl37.Location = new System.Drawing.Point(7, 106);
            this.labelControl37.Name = "labelControl37";
            this.labelControl37.Size = new System.Drawing.Size(57, 13);
            this.labelControl37.TabIndex = 6;
            this.labelControl37.Text = "Bank Name:";
            // 
            // textEdit9
            // 
            this.textEdit9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit9.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transitChequeBindingSource, "BankName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit9.Location = new System.Drawing.Point(98, 103);
            this.textEdit9.MenuManager = this.documentRibbonControl;
            this.textEdit9.Name = "textEdit9";
            this.textEdit9.Size = new System.Drawing.Size(343, 20);
            this.textEdit9.TabIndex = 7;
            // 
            // memoEdit3
            // 
            this.memoEdit3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memoEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transitChequeBindingSource, "ChequeMemo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.memoEdit3.Location = new System.Drawing.Point(98, 232);
            this.memoEdit3.MenuManager = this.documentRibbonControl;
            this.memoEdit3.Name = "memoEdit3";
            this.memoEdit3.Size = new System.Drawing.Size(343, 31);
            this.memoEdit3.TabIndex = 17;
            // 
            // chequeDate
            // 
            this.chequeDate.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transitChequeBindingSource, "ChequeDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chequeDate.EditValue = null;
            this.chequeDate.Location = new System.Drawing.Point(98, 25);
            this.chequeDate.MenuManager = this.documentRibbonControl;
            this.chequeDate.Name = "chequeDate";
            this.chequeDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.chequeDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.chequeDate.Size = new System.Drawing.Size(107, 20);
            this.chequeDate.TabIndex = 1;
            // 
            // textEdit7
            // 
            this.textEdit7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit7.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transitChequeBindingSource, "BSBCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit7.Location = new System.Drawing.Point(98, 129);
            this.textEdit7.MenuManager = this.documentRibbonControl;
            this.textEdit7.Name = "textEdit7";
            this.textEdit7.Size = new System.Drawing.Size(343, 20);
            this.textEdit7.TabIndex = 9;
            // 
            // labelControl35
            // 
            this.labelControl35.Location = new System.Drawing.Point(8, 209);
            this.labelControl35.Name = "labelControl35";
            this.labelControl35.Size = new System.Drawing.Size(41, 13);
            this.labelControl35.TabIndex = 14;
            this.labelControl35.Text = "Amount:";
            // 
            // textEdit8
            // 
            this.textEdit8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit8.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transitChequeBindingSource, "Amount", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit8.Location = new System.Drawing.Point(98, 206);
            this.textEdit8.MenuManager = this.documentRibbonControl;
            this.textEdit8.Name = "textEdit8";
            this.textEdit8.Properties.DisplayFormat.FormatString = "c2";
            this.textEdit8.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit8.Properties.EditFormat.FormatString = "n2";
            this.textEdit8.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEdit8.Properties.Mask.EditMask = "n2";
            this.textEdit8.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEdit8.Size = new System.Drawing.Size(343, 20);
            this.textEdit8.TabIndex = 15;
            // 
            // labelControl31
            // 
            this.labelControl31.Location = new System.Drawing.Point(8, 28);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(27, 13);
            this.labelControl31.TabIndex = 0;
            this.labelControl31.Text = "Date:";
            // 
            // labelControl36
            // 
            this.labelControl36.Location = new System.Drawing.Point(8, 235);
            this.labelControl36.Name = "labelControl36";
            this.labelControl36.Size = new System.Drawing.Size(40, 13);
            this.labelControl36.TabIndex = 16;
            this.labelControl36.Text = "Reason:";
            // 
            // labelControl30
            // 
            this.labelControl30.Location = new System.Drawing.Point(8, 54);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(41, 13);
            this.labelControl30.TabIndex = 2;
            this.labelControl30.Text = "Number:";
            // 
            // textEdit6
            // 
            this.textEdit6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit6.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transitChequeBindingSource, "PaidFrom", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit6.Location = new System.Drawing.Point(98, 155);
            this.textEdit6.MenuManager = this.documentRibbonControl;
            this.textEdit6.Name = "textEdit6";
            this.textEdit6.Size = new System.Drawing.Size(343, 20);
            this.textEdit6.TabIndex = 11;
            // 
            // labelControl32
            // 
            this.labelControl32.Location = new System.Drawing.Point(8, 132);
            this.labelControl32.Name = "labelControl32";
            this.labelControl32.Size = new System.Drawing.Size(22, 13);
            this.labelControl32.TabIndex = 8;
            this.labelControl32.Text = "BSB:";
            // 
            // labelControl34
            // 
            this.labelControl34.Location = new System.Drawing.Point(8, 158);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(51, 13);
            this.labelControl34.TabIndex = 10;
            this.labelControl34.Text = "Paid From:";
            // 
            // labelControl33
            // 
            this.labelControl33.Location = new System.Drawing.Point(8, 80);
            this.labelControl33.Name = "labelControl33";
            this.labelControl33.Size = new System.Drawing.Size(39, 13);
            this.labelControl33.TabIndex = 4;
            this.labelControl33.Text = "Paid To:";
            // 
            // textEdit5
            // 
            this.textEdit5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit5.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transitChequeBindingSource, "PaidTo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit5.Location = new System.Drawing.Point(98, 77);
            this.textEdit5.MenuManager = this.documentRibbonControl;
            this.textEdit5.Name = "textEdit5";
            this.textEdit5.Size = new System.Drawing.Size(343, 20);
            this.textEdit5.TabIndex = 5;
            // 
            // textEdit3
            // 
            this.textEdit3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.transitChequeBindingSource, "ChequeNumber", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit3.Location = new System.Drawing.Point(98, 51);
            this.textEdit3.MenuManager = this.documentRibbonControl;
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Size = new System.Drawing.Size(343, 20);
            this.textEdit3.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupControl2);
            this.panel1.Controls.Add(this.documentMovementGroupControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(455, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(447, 558);
            this.panel1.TabIndex = 1;
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.attachmentHyperLinkEdit);
            this.groupControl2.Controls.Add(this.labelControl20);
            this.groupControl2.Controls.Add(this.reviewedByComboBoxEdit);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Controls.Add(this.labelControl23);
            this.groupControl2.Controls.Add(this.dateEdit3);
            this.groupControl2.Controls.Add(this.labelControl2);
            this.groupControl2.Controls.Add(this.dateEdit1);
            this.groupControl2.Controls.Add(this.textEdit1);
            this.groupControl2.Controls.Add(this.labelControl24);
            this.groupControl2.Location = new System.Drawing.Point(0, 0);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(447, 166);
            this.groupControl2.TabIndex = 0;
            this.groupControl2.Text = "Receipt Info";
            // 
            // attachmentHyperLinkEdit
            // 
            this.attachmentHyperLinkEdit.Location = new System.Drawing.Point(87, 132);
            this.attachmentHyperLinkEdit.Name = "attachmentHyperLinkEdit";
            this.attachmentHyperLinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close, "", -1, true, false, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Permanently remove the attachment from the requisition", null, superToolTip2, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject7, serializableAppearanceObject8, serializableAppearanceObject9, serializableAppearanceObject10, "Upload a document to the request", null, null, true)});
            this.attachmentHyperLinkEdit.Size = new System.Drawing.Size(287, 20);
            this.attachmentHyperLinkEdit.TabIndex = 9;
            this.attachmentHyperLinkEdit.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.attachmentHyperLinkEdit_OpenLink);
            this.attachmentHyperLinkEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.attachmentHyperLinkEdit_ButtonClick);
            this.attachmentHyperLinkEdit.EditValueChanged += new System.EventHandler(this.attachmentHyperLinkEdit_EditValueChanged);
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point(5, 135);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(60, 13);
            this.labelControl20.TabIndex = 8;
            this.labelControl20.Text = "Attachment:";
            // 
            // reviewedByComboBoxEdit
            // 
            this.reviewedByComboBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.reviewedByComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "ReviewedBy", true));
            this.reviewedByComboBoxEdit.Location = new System.Drawing.Point(87, 80);
            this.reviewedByComboBoxEdit.MenuManager = this.documentRibbonControl;
            this.reviewedByComboBoxEdit.Name = "reviewedByComboBoxEdit";
            this.reviewedByComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reviewedByComboBoxEdit.Size = new System.Drawing.Size(287, 20);
            this.reviewedByComboBoxEdit.TabIndex = 5;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 31);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(75, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Received From:";
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(5, 83);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(66, 13);
            this.labelControl23.TabIndex = 4;
            this.labelControl23.Text = "Reviewed By:";
            // 
            // dateEdit3
            // 
            this.dateEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "ReviewedOn", true));
            this.dateEdit3.EditValue = null;
            this.dateEdit3.Location = new System.Drawing.Point(87, 106);
            this.dateEdit3.Name = "dateEdit3";
            this.dateEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit3.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit3.Size = new System.Drawing.Size(117, 20);
            this.dateEdit3.TabIndex = 7;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(5, 57);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(65, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Received On:";
            // 
            // dateEdit1
            // 
            this.dateEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "ReceivedOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dateEdit1.EditValue = null;
            this.dateEdit1.Location = new System.Drawing.Point(87, 54);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit1.Size = new System.Drawing.Size(117, 20);
            this.dateEdit1.TabIndex = 3;
            // 
            // textEdit1
            // 
            this.textEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "ReceivedFrom", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit1.Location = new System.Drawing.Point(87, 28);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(287, 20);
            this.textEdit1.TabIndex = 1;
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point(5, 109);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(68, 13);
            this.labelControl24.TabIndex = 6;
            this.labelControl24.Text = "Reviewed On:";
            // 
            // documentMovementGroupControl
            // 
            this.documentMovementGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.documentMovementGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.documentMovementGroupControl.AppearanceCaption.Options.UseFont = true;
            this.documentMovementGroupControl.Controls.Add(this.dispatchPanelControl);
            this.documentMovementGroupControl.Controls.Add(this.checkInPanelControl);
            this.documentMovementGroupControl.Controls.Add(this.labelControl12);
            this.documentMovementGroupControl.Controls.Add(this.movementMemoEdit);
            this.documentMovementGroupControl.Controls.Add(this.dispatchCheckEdit);
            this.documentMovementGroupControl.Controls.Add(this.deedStatusLabel);
            this.documentMovementGroupControl.Controls.Add(this.checkOutCheckEdit);
            this.documentMovementGroupControl.Controls.Add(this.labelControl15);
            this.documentMovementGroupControl.Controls.Add(this.checkInCheckEdit);
            this.documentMovementGroupControl.Controls.Add(this.checkOutPanelControl);
            this.documentMovementGroupControl.Location = new System.Drawing.Point(0, 172);
            this.documentMovementGroupControl.Name = "documentMovementGroupControl";
            this.documentMovementGroupControl.Size = new System.Drawing.Size(447, 292);
            this.documentMovementGroupControl.TabIndex = 1;
            this.documentMovementGroupControl.Text = "Document Movement Info";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(6, 127);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(32, 13);
            this.labelControl12.TabIndex = 1;
            this.labelControl12.Text = "Notes:";
            // 
            // movementMemoEdit
            // 
            this.movementMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.movementMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "Notes", true));
            this.movementMemoEdit.Location = new System.Drawing.Point(87, 124);
            this.movementMemoEdit.Name = "movementMemoEdit";
            this.movementMemoEdit.Size = new System.Drawing.Size(355, 46);
            this.movementMemoEdit.TabIndex = 2;
            // 
            // dispatchCheckEdit
            // 
            this.dispatchCheckEdit.Location = new System.Drawing.Point(164, 47);
            this.dispatchCheckEdit.Name = "dispatchCheckEdit";
            this.dispatchCheckEdit.Properties.Caption = "Dispatch";
            this.dispatchCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.dispatchCheckEdit.Properties.RadioGroupIndex = 1;
            this.dispatchCheckEdit.Size = new System.Drawing.Size(72, 19);
            this.dispatchCheckEdit.TabIndex = 4;
            this.dispatchCheckEdit.TabStop = false;
            this.dispatchCheckEdit.CheckedChanged += new System.EventHandler(this.dispatchCheckEdit_CheckedChanged);
            // 
            // deedStatusLabel
            // 
            this.deedStatusLabel.Location = new System.Drawing.Point(87, 25);
            this.deedStatusLabel.Name = "deedStatusLabel";
            this.deedStatusLabel.Size = new System.Drawing.Size(69, 13);
            this.deedStatusLabel.TabIndex = 1;
            this.deedStatusLabel.Text = "labelControl15";
            // 
            // checkOutCheckEdit
            // 
            this.checkOutCheckEdit.Location = new System.Drawing.Point(4, 47);
            this.checkOutCheckEdit.Name = "checkOutCheckEdit";
            this.checkOutCheckEdit.Properties.Caption = "Check Out";
            this.checkOutCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkOutCheckEdit.Properties.RadioGroupIndex = 1;
            this.checkOutCheckEdit.Size = new System.Drawing.Size(76, 19);
            this.checkOutCheckEdit.TabIndex = 2;
            this.checkOutCheckEdit.TabStop = false;
            this.checkOutCheckEdit.CheckedChanged += new System.EventHandler(this.checkOutCheckEdit_CheckedChanged);
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(5, 25);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(63, 13);
            this.labelControl15.TabIndex = 0;
            this.labelControl15.Text = "Deed Status:";
            // 
            // dispatchPanelControl
            // 
            this.dispatchPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dispatchPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dispatchPanelControl.Controls.Add(this.entityTextBox);
            this.dispatchPanelControl.Controls.Add(this.dispatchedOnDateEdit);
            this.dispatchPanelControl.Controls.Add(this.labelControl3);
            this.dispatchPanelControl.Controls.Add(this.labelControl6);
            this.dispatchPanelControl.Controls.Add(this.memoEdit2);
            this.dispatchPanelControl.Controls.Add(this.labelControl4);
            this.dispatchPanelControl.Location = new System.Drawing.Point(5, 176);
            this.dispatchPanelControl.Name = "dispatchPanelControl";
            this.dispatchPanelControl.Size = new System.Drawing.Size(442, 107);
            this.dispatchPanelControl.TabIndex = 6;
            this.dispatchPanelControl.Visible = false;
            // 
            // entityTextBox
            // 
            this.entityTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.entityTextBox.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "SentOutTo", true));
            this.entityTextBox.Location = new System.Drawing.Point(82, 27);
            this.entityTextBox.Name = "entityTextBox";
            this.entityTextBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.entityTextBox.Size = new System.Drawing.Size(286, 20);
            this.entityTextBox.TabIndex = 3;
            // 
            // dispatchedOnDateEdit
            // 
            this.dispatchedOnDateEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "SentOutOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dispatchedOnDateEdit.EditValue = null;
            this.dispatchedOnDateEdit.Location = new System.Drawing.Point(82, 1);
            this.dispatchedOnDateEdit.Name = "dispatchedOnDateEdit";
            this.dispatchedOnDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dispatchedOnDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dispatchedOnDateEdit.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.dispatchedOnDateEdit.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.dispatchedOnDateEdit.Size = new System.Drawing.Size(122, 20);
            this.dispatchedOnDateEdit.TabIndex = 1;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(0, 4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(74, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Dispatched On:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(0, 56);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(70, 13);
            this.labelControl6.TabIndex = 4;
            this.labelControl6.Text = "Addressed To:";
            // 
            // memoEdit2
            // 
            this.memoEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memoEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentBindingSource, "SentToAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.memoEdit2.Location = new System.Drawing.Point(82, 53);
            this.memoEdit2.Name = "memoEdit2";
            this.memoEdit2.Size = new System.Drawing.Size(355, 46);
            this.memoEdit2.TabIndex = 5;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(0, 30);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(72, 13);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "Dispatched To:";
            // 
            // checkInCheckEdit
            // 
            this.checkInCheckEdit.Location = new System.Drawing.Point(86, 47);
            this.checkInCheckEdit.MenuManager = this.documentRibbonControl;
            this.checkInCheckEdit.Name = "checkInCheckEdit";
            this.checkInCheckEdit.Properties.Caption = "Check In";
            this.checkInCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.checkInCheckEdit.Properties.RadioGroupIndex = 1;
            this.checkInCheckEdit.Size = new System.Drawing.Size(72, 19);
            this.checkInCheckEdit.TabIndex = 3;
            this.checkInCheckEdit.TabStop = false;
            this.checkInCheckEdit.CheckedChanged += new System.EventHandler(this.checkInCheckEdit_CheckedChanged);
            // 
            // checkInPanelControl
            // 
            this.checkInPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.checkInPanelControl.Controls.Add(this.labelControl13);
            this.checkInPanelControl.Controls.Add(this.checkInButtonEdit);
            this.checkInPanelControl.Controls.Add(this.labelControl17);
            this.checkInPanelControl.Controls.Add(this.checkInDateEdit);
            this.checkInPanelControl.Location = new System.Drawing.Point(6, 69);
            this.checkInPanelControl.Name = "checkInPanelControl";
            this.checkInPanelControl.Size = new System.Drawing.Size(441, 53);
            this.checkInPanelControl.TabIndex = 5;
            this.checkInPanelControl.Visible = false;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(0, 6);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(72, 13);
            this.labelControl13.TabIndex = 0;
            this.labelControl13.Text = "Check In Date:";
            // 
            // checkInButtonEdit
            // 
            this.checkInButtonEdit.Location = new System.Drawing.Point(81, 29);
            this.checkInButtonEdit.MenuManager = this.documentRibbonControl;
            this.checkInButtonEdit.Name = "checkInButtonEdit";
            this.checkInButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.checkInButtonEdit.Size = new System.Drawing.Size(287, 20);
            this.checkInButtonEdit.TabIndex = 3;
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(0, 32);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(61, 13);
            this.labelControl17.TabIndex = 2;
            this.labelControl17.Text = "Check In By:";
            // 
            // checkInDateEdit
            // 
            this.checkInDateEdit.EditValue = null;
            this.checkInDateEdit.Location = new System.Drawing.Point(81, 3);
            this.checkInDateEdit.Name = "checkInDateEdit";
            this.checkInDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkInDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.checkInDateEdit.Size = new System.Drawing.Size(117, 20);
            this.checkInDateEdit.TabIndex = 1;
            // 
            // checkOutPanelControl
            // 
            this.checkOutPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.checkOutPanelControl.Controls.Add(this.labelControl10);
            this.checkOutPanelControl.Controls.Add(this.checkOutButtonEdit);
            this.checkOutPanelControl.Controls.Add(this.labelControl11);
            this.checkOutPanelControl.Controls.Add(this.checkOutDateEdit);
            this.checkOutPanelControl.Location = new System.Drawing.Point(6, 69);
            this.checkOutPanelControl.Name = "checkOutPanelControl";
            this.checkOutPanelControl.Size = new System.Drawing.Size(441, 53);
            this.checkOutPanelControl.TabIndex = 5;
            this.checkOutPanelControl.Visible = false;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(0, 6);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(80, 13);
            this.labelControl10.TabIndex = 0;
            this.labelControl10.Text = "Check Out Date:";
            // 
            // checkOutButtonEdit
            // 
            this.checkOutButtonEdit.Location = new System.Drawing.Point(81, 29);
            this.checkOutButtonEdit.MenuManager = this.documentRibbonControl;
            this.checkOutButtonEdit.Name = "checkOutButtonEdit";
            this.checkOutButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.checkOutButtonEdit.Size = new System.Drawing.Size(286, 20);
            this.checkOutButtonEdit.TabIndex = 3;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(0, 32);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(69, 13);
            this.labelControl11.TabIndex = 2;
            this.labelControl11.Text = "Check Out By:";
            // 
            // checkOutDateEdit
            // 
            this.checkOutDateEdit.EditValue = null;
            this.checkOutDateEdit.Location = new System.Drawing.Point(81, 3);
            this.checkOutDateEdit.Name = "checkOutDateEdit";
            this.checkOutDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkOutDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.checkOutDateEdit.Size = new System.Drawing.Size(117, 20);
            this.checkOutDateEdit.TabIndex = 1;
            // 
            // packetBindingSource
            // 
            this.packetBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.DocumentPacket);
            // 
            // clientBindingSource
            // 
            this.clientBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedClient);
            // 
            // matterBindingSource
            // 
            this.matterBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter);
            // 
            // SafeCustodyEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.documentRibbonControl);
            this.MinimumSize = new System.Drawing.Size(605, 414);
            this.Name = "SafeCustodyEditView";
            this.Size = new System.Drawing.Size(905, 680);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentInfoGroupControl)).EndInit();
            this.documentInfoGroupControl.ResumeLayout(false);
            this.documentInfoGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentNameMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentRibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberSequenceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentTypeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summaryMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deedNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transitChequeBindingSource)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.transitGroupControl)).EndInit();
            this.transitGroupControl.ResumeLayout(false);
            this.transitGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chequeDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentHyperLinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reviewedByComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentMovementGroupControl)).EndInit();
            this.documentMovementGroupControl.ResumeLayout(false);
            this.documentMovementGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.movementMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchPanelControl)).EndInit();
            this.dispatchPanelControl.ResumeLayout(false);
            this.dispatchPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entityTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedOnDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedOnDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInPanelControl)).EndInit();
            this.checkInPanelControl.ResumeLayout(false);
            this.checkInPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkInButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkInDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutPanelControl)).EndInit();
            this.checkOutPanelControl.ResumeLayout(false);
            this.checkOutPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOutDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl documentInfoGroupControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.BindingSource documentBindingSource;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.MemoEdit summaryMemoEdit;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        /// <summary>
        /// Hidden inside this control; TabBarItem exposes its check item to the host.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl documentRibbonControl;
        private DevExpress.XtraBars.BarButtonItem saveBarButton;
        private DevExpress.XtraBars.BarButtonItem closeBarButton;
        private DevExpress.XtraBars.Ribbon.RibbonPage documentRibbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup documentRibbonPageGroup;
        private System.Windows.Forms.BindingSource matterBindingSource;
        private System.Windows.Forms.BindingSource clientBindingSource;
        private DevExpress.XtraEditors.TextEdit deedNumberTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        /// <summary>
        /// Bound to DocumentType with OnPropertyChanged updates; OnLoad adds the Parse and Format
        /// handlers that convert between names and stored values.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit documentTypeComboBoxEdit;
        private System.Windows.Forms.BindingSource packetBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private System.Windows.Forms.BindingSource transitChequeBindingSource;
        private DevExpress.XtraEditors.GroupControl transitGroupControl;
        private DevExpress.XtraEditors.MemoEdit memoEdit3;
        private DevExpress.XtraEditors.DateEdit chequeDate;
        private DevExpress.XtraEditors.TextEdit textEdit7;
        private DevExpress.XtraEditors.LabelControl labelControl35;
        /// <summary>
        /// Amount editor: edited with the n2 numeric mask and displayed in c2 currency format.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textEdit8;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.TextEdit textEdit6;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.TextEdit textEdit5;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraEditors.LabelControl labelControl38;
        private DevExpress.XtraEditors.TextEdit textEdit10;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.TextEdit textEdit9;
        private DevExpress.XtraEditors.LabelControl labelControl39;
        /// <summary>
        /// ValueMember is ID and DisplayMember is Name, which is why the code casts its EditValue
        /// to Guid.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit numberSequenceLookUpEdit;
        private System.Windows.Forms.BindingSource numberSequenceBindingSource;
        private DevExpress.XtraBars.BarCheckItem tabBarCheckItem;
        private DevExpress.XtraEditors.MemoEdit documentNameMemoEdit;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.DateEdit dateEdit2;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl documentMovementGroupControl;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.MemoEdit movementMemoEdit;
        /// <summary>
        /// Shares RadioGroupIndex 1 with the check-out and check-in boxes, so ticking one clears
        /// the others.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit dispatchCheckEdit;
        private DevExpress.XtraEditors.LabelControl deedStatusLabel;
        private DevExpress.XtraEditors.CheckEdit checkOutCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.PanelControl dispatchPanelControl;
        protected DevExpress.XtraEditors.ButtonEdit entityTextBox;
        private DevExpress.XtraEditors.DateEdit dispatchedOnDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.MemoEdit memoEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.CheckEdit checkInCheckEdit;
        /// <summary>
        /// Overlaps checkOutPanelControl at the same location; the CheckedChanged handlers decide
        /// which one is visible.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl checkInPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.ButtonEdit checkInButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.DateEdit checkInDateEdit;
        private DevExpress.XtraEditors.PanelControl checkOutPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        /// <summary>
        /// Not data-bound; Commit copies its FormattedEmployee into CheckOutBy by hand, as it does
        /// for the check-in editor.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit checkOutButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.DateEdit checkOutDateEdit;

        #endregion

        /// <summary>
        /// EditValue holds the storage ID string and Caption the file name; Commit passes the
        /// caption on to the presenter.
        /// </summary>
        private DevExpress.XtraEditors.HyperLinkEdit attachmentHyperLinkEdit;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        /// <summary>
        /// Bound to ReviewedBy as free text; its items are the employee names loaded in OnLoad.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit reviewedByComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.DateEdit dateEdit3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl24;
    }
}
