/*
 * Gathers the division, accounts, payment method, date and memo around the hosted trust-to-office
 * list, then commits the list's transfer target. Choosing a division calls SetTrustOfficeMode, and
 * the presenter answers through UpdateData with that division's accounts. Binding those, or
 * changing the source account, hands the division and source account to the list through
 * SetListContext. The list reports its running total into the bottom label, and Transfer awaits
 * Commit before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Transfers trust money to the office account to pay what the matters owe (written from its
    /// callers: the trust work item's trust-office transfer opens it; its presenter fills the
    /// divisions, payment methods and the division's trust and office bank accounts). It hosts the
    /// trust-to-office list, whose chosen invoices, disbursements and matters are the transfer.
    /// </summary>
    [SmartPart]
    public class TrustOfficeTransferView : BaseView, ITrustOfficeTransferView
    {
        private TrustOfficeTransferViewPresenter _presenter;
        /// <summary>
        /// Set in the Presenter setter to the TrustToOfficeView it creates; SetListContext casts it
        /// back to that type.
        /// </summary>
        private ITrustOfficeTransferSmartPart transferList;
        /// <summary>
        /// Only ChequeNumber is read from it, and that is null if the presenter has sent nothing
        /// before Transfer runs.
        /// </summary>
        private FormattedPayment paymentInfo;
        private readonly ComboBox divisionComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "DivisionName", Dock = DockStyle.Top };
        private readonly ComboBox sourceAccountComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "AccountName", Dock = DockStyle.Top };
        private readonly ComboBox targetAccountComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "AccountName", Dock = DockStyle.Top };
        private readonly ComboBox paymentMethodComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "PaymentMethodName", Dock = DockStyle.Top };
        private readonly DateTimePicker transferDatePicker = new DateTimePicker { Dock = DockStyle.Top };
        private readonly TextBox memoTextBox = new TextBox { Dock = DockStyle.Top };
        private readonly System.Windows.Forms.Label totalLabel = new System.Windows.Forms.Label { Dock = DockStyle.Bottom };
        private readonly Button transferButton = new Button { Text = "Transfer", Dock = DockStyle.Bottom };

        public TrustOfficeTransferView()
        {
            Width = 800;
            Height = 600;
            // Top docking works from the back of the collection, so the fields read downward as
            // division, source, target, payment method, date, memo; transferButton sits lowest
            // with totalLabel above it.
            foreach (Control control in new Control[] { memoTextBox, transferDatePicker, paymentMethodComboBox, targetAccountComboBox, sourceAccountComboBox, divisionComboBox, totalLabel, transferButton })
                Controls.Add(control);
            divisionComboBox.SelectedIndexChanged += (s, e) =>
            {
                if (divisionComboBox.SelectedItem != null)
                    _presenter.SetTrustOfficeMode((FormattedAccountingDivision)divisionComboBox.SelectedItem);
            };
            sourceAccountComboBox.SelectedIndexChanged += (s, e) => SetListContext();
            transferButton.Click += async (s, e) => await Transfer();
        }

        [CreateNew]
        public TrustOfficeTransferViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The list is created through the presenter's WorkItem, so this must run after the
                // presenter is injected.
                var list = _presenter.WorkItem.SmartParts.AddNew<TrustToOfficeView>();
                list.Dock = DockStyle.Fill;
                Controls.Add(list);
                // BringToFront puts the Fill list at the front of the z-order, so it is docked
                // last and takes only the space the other controls leave.
                list.BringToFront();
                transferList = list;
                // N2 gives two decimals with group separators, e.g. 1234.5 shows as 1,234.50 in an
                // English culture.
                transferList.TotalAmountChanged += (s, e) => totalLabel.Text = e.Data.ToString("N2");
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.OnViewReady();
        }

        public void UpdateLookUp(IList<FormattedAccountingDivision> divisions)
        {
            divisionComboBox.DataSource = divisions.ToList();
        }

        public void UpdateTransactionTypeLookup(IList<PaymentMethod> paymentTypes)
        {
            paymentMethodComboBox.DataSource = paymentTypes.ToList();
        }

        public void UpdateData(FormattedPayment paymentInfo)
        {
            this.paymentInfo = paymentInfo;
        }

        public void UpdateData(IList<FormattedAccount> sourceAccounts, IList<FormattedAccount> targetAccounts)
        {
            targetAccountComboBox.DataSource = targetAccounts.ToList();
            sourceAccountComboBox.DataSource = sourceAccounts.ToList();
            // Runs after both lists are bound so the list gets the new division's selected source
            // account.
            SetListContext();
        }

        private void SetListContext()
        {
            // Nothing is sent until both a division and a source account are selected.
            if (divisionComboBox.SelectedItem != null && sourceAccountComboBox.SelectedItem != null)
                ((TrustToOfficeView)transferList).SetContext((FormattedAccountingDivision)divisionComboBox.SelectedItem, (FormattedAccount)sourceAccountComboBox.SelectedItem);
        }

        /// <summary>Records the transfer of the list's chosen amounts from the trust account to the office account.</summary>
        public async System.Threading.Tasks.Task Transfer()
        {
            TransferTarget target = transferList.GetTransferTarget();
            var method = (PaymentMethod)paymentMethodComboBox.SelectedItem;
            // With no payment method selected, ID 0 is sent.
            target.PaymentInfo = new PaymentData { PaymentMethodID = method == null ? 0 : method.PaymentMethodID, ChequeNumber = paymentInfo?.ChequeNumber };
            target.Memo = memoTextBox.Text;
            // The time of day is dropped, and the view closes only after Commit completes, so a
            // commit that throws leaves it open with its entries.
            await _presenter.Commit((FormattedAccountingDivision)divisionComboBox.SelectedItem, (FormattedAccount)sourceAccountComboBox.SelectedItem,
                (FormattedAccount)targetAccountComboBox.SelectedItem, transferDatePicker.Value.Date, true, target);
            _presenter.OnCloseView();
        }
    }
}
