/*
 * Lays out, in code, a division look-up, two account look-ups, and amount and memo boxes bound to
 * a payment through one BindingSource, then hands control to a presenter created for the view. The
 * presenter feeds data in through the interface methods: divisions, the two account lists, and a
 * payment object that the bound editors edit in place. InitializeFields picks a division from the
 * list already bound, so UpdateLookUp has to come first. Close is passed to the presenter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Label = System.Windows.Forms.Label;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    /// <summary>
    /// Records a transfer of trust interest: the division, the account the interest is moved from
    /// and the one it goes to, and the payment's amount and memo.
    /// </summary>
    [SmartPart]
    public class TrustInterestTransferView : BaseView, ITrustInterestTransferView
    {
        private TrustInterestTransferPresenter _presenter;
        /// <summary>
        /// One binding source serves both bound editors, so swapping its DataSource moves them to
        /// another payment without recreating the bindings.
        /// </summary>
        private readonly BindingSource paymentBindingSource = new BindingSource();
        private readonly LookUpEdit divisionLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit sourceAccountLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };
        private readonly LookUpEdit targetAccountLookUpEdit = new LookUpEdit { Dock = DockStyle.Fill };

        public TrustInterestTransferView()
        {
            divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            // Both account look-ups show DisplayName and store AccountID, so their EditValue is an
            // account ID.
            foreach (var accountLookUpEdit in new[] { sourceAccountLookUpEdit, targetAccountLookUpEdit })
            {
                accountLookUpEdit.Properties.DisplayMember = "DisplayName";
                accountLookUpEdit.Properties.ValueMember = "AccountID";
            }
            // With two columns, the panel pairs each label with its editor, one pair per row in
            // the order they are added.
            var fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 150 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Division", AutoSize = true }, divisionLookUpEdit,
                new Label { Text = "From account", AutoSize = true }, sourceAccountLookUpEdit,
                new Label { Text = "To account", AutoSize = true }, targetAccountLookUpEdit,
                new Label { Text = "Amount", AutoSize = true }, Bound(new TextEdit(), "Amount"),
                new Label { Text = "Memo", AutoSize = true }, Bound(new TextEdit(), "Memo")
            });
            var closeButton = new SimpleButton { Text = "Close", Dock = DockStyle.Right };
            // The presenter is injected after construction, and the lambda reads the field only at
            // click time.
            closeButton.Click += (s, e) => _presenter.OnCloseView();
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(closeButton);
            Controls.AddRange(new Control[] { fields, buttons });
        }

        /// <summary>
        /// [CreateNew] has the builder create a fresh presenter for this view. The setter links it
        /// back so the presenter can call the view's interface methods.
        /// </summary>
        [CreateNew]
        public TrustInterestTransferPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Starts a new transfer: the first division, and a new payment to fill in.
        /// </summary>
        public void InitializeFields()
        {
            // Reads the list back from the look-up. With no list, or an empty one, the division is
            // left null.
            var divisions = divisionLookUpEdit.Properties.DataSource as IList<FormattedAccountingDivision>;
            divisionLookUpEdit.EditValue = divisions?.FirstOrDefault()?.DivisionID;
            ((ITrustInterestTransferView)this).UpdateData(new FormattedPayment());
        }

        /// <summary>
        /// These members are explicit interface implementations, reachable only through
        /// ITrustInterestTransferView, which is why InitializeFields casts this.
        /// </summary>
        void ITrustInterestTransferView.UpdateLookUp(IList<FormattedAccountingDivision> divisions)
        {
            divisionLookUpEdit.Properties.DataSource = divisions;
        }

        void ITrustInterestTransferView.UpdateData(FormattedPayment paymentInfo)
        {
            // Rebinds the Amount and Memo editors to this payment, and from then on edits write
            // into it.
            paymentBindingSource.DataSource = paymentInfo;
        }

        void ITrustInterestTransferView.UpdateData(IList<FormattedAccount> sourceAccounts, IList<FormattedAccount> targetAccounts)
        {
            sourceAccountLookUpEdit.Properties.DataSource = sourceAccounts;
            targetAccountLookUpEdit.Properties.DataSource = targetAccounts;
        }

        private Control Bound(BaseEdit editor, string member)
        {
            editor.Dock = DockStyle.Fill;
            // With formatting on and OnPropertyChanged, the parsed value is written to the payment
            // property named by member as soon as EditValue changes, not when the editor loses
            // focus.
            editor.DataBindings.Add("EditValue", paymentBindingSource, member, true, DataSourceUpdateMode.OnPropertyChanged);
            return editor;
        }
    }
}
