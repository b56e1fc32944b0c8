/*
 * Edits the method-specific details of one FormattedPayment. A method lookup sits above several
 * detail panels that share the same location, and only the panels that match the chosen method and
 * transaction direction are shown. The injected presenter fills the lookups through UpdateLookUp
 * and hands payments to UpdateData. UpdateData rebinds paymentBindingSource, decides which fields
 * can be edited, shows the right panel and applies configured defaults. The Presenter setter must
 * run before OnLoad, LoadPayment or the TransactionTypes setter, because each of them dereferences
 * _presenter.
 */
using System;
using ChequeStatus = LANBEREX.Accounting.Interface.Constants.ChequeStatusType;
using EFTProcessStatus = LANBEREX.Accounting.Interface.Constants.EftProcessStatus;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Accounting.Interface;
using System.Linq;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class PaymentDetailsView : BaseView, IPaymentDetailsView
	{
		PaymentDetailsViewPresenter _presenter;
		/// <summary>
		/// Set only in UpdateData, which also binds it to paymentBindingSource. The check-box
		/// handlers write status codes straight into this object.
		/// </summary>
		FormattedPayment _payment;
		IList<TransactionType> _transactionTypes;
		/// <summary>
		/// Re-entrancy guard. While it is true, paymentMethodLookUpEdit_SelectedIndexChanged
		/// returns at once. This stops UpdateData's own write to transactionTypeComboBox from
		/// calling back into the presenter's SetMethod.
		/// </summary>
		bool _updatingData;
		/// <summary>
		/// Read together with _isReceipt only in SetPaymentPanel, so a change takes effect at the
		/// next UpdateData.
		/// </summary>
		bool _fromBankReconciliation;
		bool _isReceipt;
		bool _readonly;
		bool _isPaymentRequisition;

		/// <summary>
		/// Null until UpdateData has run once.
		/// </summary>
		public FormattedPayment Payment
		{
			get { return _payment; }
		}

		public bool FromBankReconciliation
		{
			set { _fromBankReconciliation = value; }
		}

		public bool IsReceipt
		{
			set { _isReceipt = value; }
		}

		#region Contructors
		/// <summary>
		/// Initializes a new instance of the <see cref="PaymentDetailsView"/> class.
		/// </summary>
		public PaymentDetailsView()
		{
			// Required to support the form designer.
			InitializeComponent();

			// Replaces the designer's literal prompt with the resource string.
			eFTBSBCodeTextBox.Properties.NullValuePrompt = UIResources.BSBCode;
		}
		#endregion Contructors

		#region CAB/Object Builder Dependencies

		/// <summary>
		/// Object Builder creates a new presenter for each view. The setter links it back so the
		/// presenter can call UpdateData and UpdateLookUp on this view.
		/// </summary>
		[CreateNew]
		public PaymentDetailsViewPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
		}
		#endregion CAB/Object Builder Dependencies

		#region Event Handlers

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The presenter gets its ready call before the country, purpose-code and currency
			// sources are filled.
			_presenter.OnViewReady();
			CountryData countryData = _presenter.AccountingClientServices.FindCountries();
			// An empty list is used when no country data comes back, so the lookup always has a
			// list source.
			countryBindingSource.DataSource = countryData?.Countries ?? new List<CountryAggregate>();

			// The property values are translated and sorted by Name. The designer sets this
			// lookup's ValueMember to "Name" and its DisplayMember to "Value.Value". UpdateData
			// repeats the same query.
			var pj = _presenter.BusinessCoreService.FindPropertyValues(32L)
								.Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(pva => pva.Name).ToList();
			eftPurposeCodeLookUpEdit.Properties.DataSource = pj;


			// If the dictionary is null, the currency source keeps the designer's type-only
			// DataSource.
			CurrencyRepository cr = new CurrencyRepository();
			if (cr.CurrencyDictionary != null)
				currencyBindingSource.DataSource = cr.CurrencyDictionary.Values;
		}

		public override bool ValidateChildren()
		{
			var valid = base.ValidateChildren();
			// Clears earlier errors before this method sets its own.
			ErrorProvider.ClearErrors();
			if ((transactionTypeComboBox.EditValue == null) || (transactionTypeComboBox.ItemIndex == -1))
			{
				ErrorProvider.SetError(transactionTypeComboBox, Resources.Validation_PaymentMethodNotSpecified);
				// With no method chosen it returns false at once, whatever base validation said.
				return false;
			}

			// The method type comes from the bound payment's PaymentMethodID, not from the
			// lookup's current text.
			var mType = ((PaymentMethodType)_presenter.GetMethod(_payment.PaymentMethodID).PaymentMethodType);

			// Checks cheque receipts first, so when TransactionTypes holds both Receipt and
			// Payment only the receipt fields are required.
			if (mType == PaymentMethodType.ChequePayment && TransactionTypes != null && TransactionTypes.Contains(TransactionType.Receipt))
			{
				if (string.IsNullOrEmpty(chequeBankTextBox.Text))
				{
					ErrorProvider.SetError(chequeBankTextBox, Resources.Validation_NoChequeBankEntered);
					valid = false;
				}
				if (string.IsNullOrEmpty(chequeBranchTextBox.Text))
				{
					ErrorProvider.SetError(chequeBranchTextBox, Resources.Validation_NoChequeBranchEntered);
					valid = false;
				}
				if (string.IsNullOrEmpty(chequeNumberTextEdit.Text))
				{
					ErrorProvider.SetError(chequeNumberTextEdit, Resources.Validation_NoChequeNumberEntered);
					valid = false;
				}
			}
			else if (mType == PaymentMethodType.ChequePayment && TransactionTypes != null && TransactionTypes.Contains(TransactionType.Payment))
			{
				// For a cheque payment the number is required only when automatic assignment is
				// off.
				if (!autoAssignChequeCheckEdit.Checked && string.IsNullOrEmpty(textEdit2.Text))
				{
					ErrorProvider.SetError(textEdit2, Resources.Validation_NoChequeNumberEntered);
					valid = false;
				}
			}
			else if (TransactionTypes != null && TransactionTypes.Contains(TransactionType.Payment) && mType == PaymentMethodType.EFTPayment)
			{
				// EFT details are required only for payments; EFT receipts pass without these
				// checks.
				if (string.IsNullOrEmpty(eFTBSBCodeTextBox.Text))
				{
					ErrorProvider.SetError(eFTBSBCodeTextBox, Resources.Validation_NoEFTBSBCode);
					valid = false;
				}
				if (string.IsNullOrEmpty(eFTAccountNumberTextBox.Text))
				{
					ErrorProvider.SetError(eFTAccountNumberTextBox, Resources.Validation_NoEFTAccountNumber);
					valid = false;
				}
				if (string.IsNullOrEmpty(eFTAccountNameTextBox.Text))
				{
					ErrorProvider.SetError(eFTAccountNameTextBox, Resources.Validation_NoEFTAccountName);
					valid = false;
				}
			}
			else if (TransactionTypes != null && mType == PaymentMethodType.IFTPayment)
			{
				// IFT details are checked for either direction, but only when TransactionTypes is
				// non-null.
				if (string.IsNullOrEmpty(countryLookUpEdit.Text))
				{
					ErrorProvider.SetError(countryLookUpEdit, Resources.Validation_NoCountry);
					valid = false;
				}
				if (string.IsNullOrEmpty(foreignBankMemoEdit.Text))
				{
					ErrorProvider.SetError(foreignBankMemoEdit, Resources.Validation_NoForeignBankBranch);
					valid = false;
				}

				if (string.IsNullOrEmpty(swiftTextEdit.Text))
				{
					ErrorProvider.SetError(swiftTextEdit, Resources.Validation_NoSWIFTCode);
					valid = false;
				}
			}

			return valid;
		}

		#endregion Event Handlers

		#region Private Methods

		#region Interface Implementation

		public void LoadPayment(FormattedPayment payment)
		{
			// The current read-only flag goes along, so set ReadOnly before calling this.
			_presenter.LoadPayment(payment, _readonly);
		}

		public IList<TransactionType> TransactionTypes
		{
			get { return _transactionTypes; }
			set
			{
				_transactionTypes = value;
				// Rebinds the current payment so the panels follow the new directions.
				_presenter.SetTransactionTypes(value);
				if (_payment != null)
				{
					((IPaymentDetailsView)this).UpdateData(this._payment);
				}
			}
		}

		public bool ReadOnly
		{
			get { return _readonly; }
			set
			{
				_readonly = value;
				// Walks the whole control tree under this view.
				SetReadOnly(this, _readonly);
			}
		}

		private void SetReadOnly(Control control, bool isReadOnly)
		{
			//If the control has properties for a repository item, set their read-only state
			var editControl = control as BaseEdit;
			if (editControl != null)
			{
				// Only editors whose runtime Properties value is a RepositoryItem are changed.
				// Panels and labels are skipped, but their children are still visited.
				var propertiesProperty = control.GetType().GetMostSpecificProperty("Properties");
				if (propertiesProperty != null)
				{
					var propertiesObject = propertiesProperty.GetValue(control, null);
					if (propertiesObject is RepositoryItem)
						((RepositoryItem)propertiesObject).ReadOnly = isReadOnly;
				}
			}

			//If the control has childen, set their read-only state.
			foreach (Control childControl in control.Controls)
			{
				SetReadOnly(childControl, isReadOnly);
			}
		}

		void IPaymentDetailsView.UpdateData(FormattedPayment payment)
		{
			// The finally block resets the guard even if a step throws.
			_updatingData = true;
			try
			{
				paymentBindingSource.DataSource = _payment = payment;
				UIPaymentMethod method = _presenter.GetMethod(payment.PaymentMethodID);

				// Every panel is hidden first. If the method cannot be found, none is shown again.
				otherPaymentDetailPanelControl.Visible = creditCardDetailsPanel.Visible = chequeReceiptDetailsPanel.Visible
					= chequePaymentDetailsPanel.Visible = eftPaymentPanel.Visible = ddReceiptDetailsPanelControl.Visible
					= eftReceiptPanel.Visible = cashPanelControl.Visible = iftPanel.Visible = false;

				var pj = _presenter.BusinessCoreService.FindPropertyValues(32L)
								.Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(pva => pva.Name).ToList();
				eftPurposeCodeLookUpEdit.Properties.DataSource = pj;

				//Fields that will always be read only are set to this.
				eFTAccountNameTextBox.ReadOnly = !String.IsNullOrEmpty(payment.AccountName);
				// Bank fields that already hold values are locked.
				eFTBSBCodeTextBox.ReadOnly = !String.IsNullOrEmpty(payment.BSBCode);
				eFTAccountNumberTextBox.ReadOnly = !String.IsNullOrEmpty(payment.AccountNumber);

				if (IsPaymentRequisition)
				{
					var chequeRequisition = _presenter.AccountingService.GetChequeRequisitionByPaymentId(payment.PaymentID);
					if (chequeRequisition != null)
					{
						// A pending or rejected requisition with no OtherEntityID reopens those
						// three fields for editing.
						if (chequeRequisition.ChequeRequisition.Status == (short)ChequeRequisitionStatus.Pending || chequeRequisition.ChequeRequisition.Status == (short)ChequeRequisitionStatus.Rejected)
						{
							if (chequeRequisition.ChequeRequisition.OtherEntityID == null)
							{
								eFTAccountNameTextBox.ReadOnly = false;
								eFTBSBCodeTextBox.ReadOnly = false;
								eFTAccountNumberTextBox.ReadOnly = false;
							}
						}
					}
				}

				//Conditionally hide and show panels.
				if (method != null)
				{
					SetPaymentPanel(method);					
				}

				//Set default payment method
				if ((transactionTypeComboBox.EditValue == null) && (methodsBindingSource.Count > 0))
				{
					// An empty method lookup takes the first loaded method. The guard keeps this
					// write from reaching the presenter.
					transactionTypeComboBox.EditValue = methodsBindingSource.Cast<UIPaymentMethod>().Select(pm => pm.PaymentMethodID).First();
				}

				//Set default cheque type
				if ((chequeTypeLookUpEdit.EditValue == null) && (chequeTypeBindingSource.Count > 0))
				{
					// The default cheque type is the Value of the first ChequeTypeInfo.
					chequeTypeLookUpEdit.EditValue = chequeTypeBindingSource.Cast<ChequeTypeInfo>().First().Value;
				}

				//Reminder to set default values to remove from the ToConfirm queue
				if (_presenter.AccountingConfig.UsePrePrintedCheques && (_transactionTypes == null || !_transactionTypes.Contains(TransactionType.Receipt)))
				{
					// This runs on every UpdateData unless the view is receipt-only, and it
					// overwrites any stored status. Checking the boxes also fires their
					// CheckedChanged handlers. Those write the same status again and clear the
					// cheque number, making it read-only.
					payment.ChequeStatus = (short)ChequeStatus.Requested;
					queueForPrintCheckEdit.Checked = true;
					autoAssignChequeCheckEdit.Checked = true;
				}
				if (_presenter.AccountingConfig.UseABAForEFTPayments)
				{
					// Every call sets this status to Requested, and the box handler writes it once
					// more.
					payment.EftProcessStatus = (short)EFTProcessStatus.Requested;
					queueForAbaExportCheckEdit.Checked = true;
				}
			}
			finally
			{
				_updatingData = false;
			}
		}

		/// <summary>
		/// Reconciling a receipt shows only the receipt panel for a cheque or EFT method and
		/// returns. Other methods fall through to the general rules below.
		/// </summary>
		private void SetPaymentPanel(UIPaymentMethod method)
		{			
			if (_fromBankReconciliation && _isReceipt)
			{
				SetAllPanelsNotVisible();

				if (method.PaymentMethodType == (byte)PaymentMethodType.ChequePayment)
				{
					chequeReceiptDetailsPanel.Visible = (_transactionTypes == null || _transactionTypes.Contains(TransactionType.Receipt));
					return;
				}
				if (method.PaymentMethodType == (byte)PaymentMethodType.EFTPayment)
				{
					eftReceiptPanel.Visible = (_transactionTypes == null || _transactionTypes.Contains(TransactionType.Receipt));
					return;
				}
			}

			// In the general rules, a null TransactionTypes counts as both directions. For
			// example, a cheque method with TransactionTypes = {Payment} shows only
			// chequePaymentDetailsPanel, while null shows both cheque panels.
			creditCardDetailsPanel.Visible = (method.PaymentMethodType == (byte)PaymentMethodType.CreditCard);
			chequeReceiptDetailsPanel.Visible = (method.PaymentMethodType == (byte)PaymentMethodType.ChequePayment
				&& (_transactionTypes == null || _transactionTypes.Contains(TransactionType.Receipt)));
			chequePaymentDetailsPanel.Visible = (method.PaymentMethodType == (byte)PaymentMethodType.ChequePayment
				&& (_transactionTypes == null || _transactionTypes.Contains(TransactionType.Payment)));
			eftReceiptPanel.Visible = (method.PaymentMethodType == (byte)PaymentMethodType.EFTPayment
				&& (_transactionTypes == null || _transactionTypes.Contains(TransactionType.Receipt)));
			eftPaymentPanel.Visible = (method.PaymentMethodType == (byte)PaymentMethodType.EFTPayment
				&& (_transactionTypes == null || _transactionTypes.Contains(TransactionType.Payment)));
			ddReceiptDetailsPanelControl.Visible = (method.PaymentMethodType == (byte)PaymentMethodType.DirectDeposit
				&& (_transactionTypes == null || _transactionTypes.Contains(TransactionType.Receipt)));
			cashPanelControl.Visible = (method.PaymentMethodType == (byte)PaymentMethodType.CashPayment
				&& (_transactionTypes == null || _transactionTypes.Contains(TransactionType.Receipt)));
			// Direct-deposit payments share the free-text panel with OtherPayment.
			otherPaymentDetailPanelControl.Visible = ((method.PaymentMethodType == (byte)PaymentMethodType.DirectDeposit
				&& (_transactionTypes == null || _transactionTypes.Contains(TransactionType.Payment)))
				|| method.PaymentMethodType == (byte)PaymentMethodType.OtherPayment);
			// The IFT panel ignores the transaction direction.
			iftPanel.Visible = method.PaymentMethodType == (byte)PaymentMethodType.IFTPayment;
		}

		private void SetAllPanelsNotVisible()
		{
			chequeReceiptDetailsPanel.Visible = false;
			chequePaymentDetailsPanel.Visible = false;
			eftReceiptPanel.Visible = false;
			eftPaymentPanel.Visible = false;
			creditCardDetailsPanel.Visible = false;
			ddReceiptDetailsPanelControl.Visible = false;
			cashPanelControl.Visible = false;
			otherPaymentDetailPanelControl.Visible = false;
			iftPanel.Visible = false;
		}
 
		void IPaymentDetailsView.UpdateLookUp(IList<UIPaymentMethod> paymentMethods, IList<ChequeTypeInfo> chequeTypes)
		{
			// The method and cheque-type lists feed the lookups that UpdateData uses to pick its
			// defaults.
			methodsBindingSource.DataSource = paymentMethods;
			chequeTypeBindingSource.DataSource = chequeTypes;
		}

		public void SetValidPaymentMethods(IList<PaymentMethodType> methods)
		{
			_presenter.SetValidPaymentMethods(methods);
		}

		public void SetDefaultPaymentType(PaymentMethodType method)
		{
			_presenter.SetDefaultPaymentType(method);
		}

		public void SetDefaultChequeType(ChequeType chequeMethod)
		{
			_presenter.SetDefaultChequeType(chequeMethod);
		}
		#endregion Interface Implementation

		private void paymentMethodLookUpEdit_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_updatingData) return;
			_updatingData = true;
			// An EditValue that is not a long is ignored.
			long? methodID = ((LookUpEdit)sender).EditValue as long?;
			if (methodID.HasValue)
			{
				_presenter.SetMethod(methodID.Value);
			}
			_updatingData = false;
		}

		private void autoAssignChequeCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			bool autoNumber = autoAssignChequeCheckEdit.Checked;
			// Turning auto-assign on empties the number and makes it read-only. Turning it off
			// leaves the field empty but editable.
			textEdit2.EditValue = autoNumber ? null : textEdit2.EditValue;
			textEdit2.Properties.ReadOnly = autoNumber;
		}

		private void queueForPrintCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecked maps to Issued, and checked maps to Requested.
			_payment.ChequeStatus = (short)(queueForPrintCheckEdit.Checked ? ChequeStatus.Requested : ChequeStatus.Issued);
		}

		private void queueForAbaExportCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecked maps to Processed, and checked maps to Requested.
			_payment.EftProcessStatus = (short)(queueForAbaExportCheckEdit.Checked ? EFTProcessStatus.Requested : EFTProcessStatus.Processed);
		}

		public bool IsPaymentRequisition
		{
			get { return _isPaymentRequisition; }
			set
			{
				// Acts only when the value changes. It hides the manual cheque number, issue date
				// and both queue toggles for requisitions. UpdateData also reads this flag when it
				// decides whether the bank fields stay read-only.
				if (_isPaymentRequisition != value)
				{
					_isPaymentRequisition = value;

					autoAssignChequeCheckEdit.Visible = !value;
					label2.Visible = textEdit2.Visible = !value;
					label3.Visible = dateEdit2.Visible = !value;
					label6.Visible = queueForPrintCheckEdit.Visible = !value;
					label14.Visible = queueForAbaExportCheckEdit.Visible = !value;
				}
			}
		}

		#endregion Private Methods

		#region Services

		/// <summary>
		/// Injected by CAB and used to translate property values in OnLoad and UpdateData.
		/// </summary>
		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		#endregion Services
	}
}
