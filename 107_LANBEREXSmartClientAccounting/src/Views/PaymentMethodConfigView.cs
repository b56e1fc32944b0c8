/*
 * Shows the accounting service's payment methods in a grid, lets the user add, edit and remove
 * them through a modal edit view, and picks a default method. LoadSettings wraps the fetched
 * entities in a change-tracking list. That list feeds both the grid and the default lookup through
 * one binding source, and the current default ID goes into a field that the lookup's change
 * handler keeps in step. Commit validates, sends only the changed entries, writes the default into
 * a freshly fetched config, then reloads. LoadSettings must run before ValidateChildren, Commit or
 * the button handlers, since they all read the tracking list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using System.Linq;

using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class PaymentMethodConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        private PaymentMethodConfigViewPresenter _presenter;

        /// <summary>
        /// Holds wrapped entities and records which ones were added, updated or deleted, so Commit
        /// sends only those; it stays null until LoadSettings runs.
        /// </summary>
        private DecoratedItemTrackingList<PaymentMethod, UIPaymentMethod> paymentMethods;

        /// <summary>
        /// Null means no default, which the lookup shows as "[Not Set]"; Commit copies this value
        /// into the accounting config.
        /// </summary>
        private long? _defaultPaymentMethodID = null;

        public PaymentMethodConfigView()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Combines base control validation with Validate on each added or updated entry; deleted
        /// and unchanged entries are not checked, and the loop keeps going after a failure.
        /// </summary>
        public override Boolean ValidateChildren()
        {
            ErrorProvider.ClearErrors();

            Boolean allOK = base.ValidateChildren();

            foreach (UIPaymentMethod paymentMethod in paymentMethods.GetChanges(EntityChangeType.Added | EntityChangeType.Updated))
            {
                if (!paymentMethod.Validate())
                {
                    allOK = false;
                }
            }
            return allOK;
        }


        [CreateNew]
        public PaymentMethodConfigViewPresenter Presenter
        {
            set
            {
                // Links the presenter back to this view, then fills the Type column's lookup with
                // entries built from the PaymentMethodType enum.
                _presenter = value;
                _presenter.View = this;

                typeBindingSource.DataSource = EnumUtils.ToBindingList<PaymentMethodType, PaymentMethodTypeInfo>();
            }
        }

        public void LoadSettings()
        {

            // AddingNew supplies a wrapper around a fresh entity, so AddNew in the add handler
            // yields a UIPaymentMethod.
            paymentMethods = new DecoratedItemTrackingList<PaymentMethod, UIPaymentMethod>(
                AccountingService.FindPaymentMethods().ToList(), 
                entity => new UIPaymentMethod(entity));
            paymentMethods.AddingNew += (s, e) => e.NewObject = new UIPaymentMethod(new LANBEREX.Infrastructure.Domain.PaymentMethod());
            // The grid and the default lookup share this binding source, so an added or removed
            // method shows up in both.
            paymentMethodsBindingSource.DataSource = paymentMethods;

            var accountingConfig = AccountingService.GetAccountingConfig();
            _defaultPaymentMethodID = accountingConfig.DefaultPaymentMethodID;

            this.defaultPaymentMethodLookUpEdit.EditValue = _defaultPaymentMethodID;
 
        }



        /// <summary>
        /// Returns false without saving if validation fails; if a service call throws, it shows the
        /// message and returns false.
        /// </summary>
        public Boolean Commit()
        {
            if (!this.ValidateChildren())
            {
                return false;
            }

            try
            {
                // Added and updated entries are sent as their inner entities, and deleted ones by
                // ID only.
                AccountingService.SavePaymentMethods(
                    paymentMethods.GetChanges(EntityChangeType.Added | EntityChangeType.Updated).Select( 
                    defn => defn.Inner).ToArray(),
                    paymentMethods.GetChanges(EntityChangeType.Deleted).Select(
                    defn => defn.PaymentMethodID).ToArray());

                // The config is fetched again here, and only DefaultPaymentMethodID is changed
                // before saving. If this call or the save throws, the payment methods saved above
                // stay saved.
                AccountingConfig accountingConfigToUpdate = AccountingService.GetAccountingConfig();

                accountingConfigToUpdate.DefaultPaymentMethodID = _defaultPaymentMethodID;

                AccountingService.SaveAccountingConfig(accountingConfigToUpdate);

            }
            catch (Exception ex)
            {
                _presenter.MessageBoxService.Show(ex.Message,
                    "Edit Payment Method");

                return false;
            }
            // Builds a new tracking list from the service, so the saved changes are no longer
            // pending.
            LoadSettings();
            return true;
        }

        public void Cancel()
        {

        }

        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Adds the entry to the list before the dialog opens, so the edit view fills it in place.
        /// On OK, EndNew keeps it; otherwise, CancelNew drops it. The index is taken straight after
        /// AddNew because both calls take a position.
        /// </summary>
        private void addDefinitionButton_Click(object sender, EventArgs e)
        {
            Icon formIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16,
                16,
                16).GetHicon());

            PaymentMethodEditView view = WorkItem.SmartParts.AddNew<PaymentMethodEditView>();
            RibbonWindowSmartPartInfo info = new RibbonWindowSmartPartInfo
            {
                Title = "New Payment Method",
                Modal = true,
                Icon = formIcon
            };

            UIPaymentMethod paymentMethod = paymentMethods.AddNew();
            int newIndex = paymentMethods.IndexOf(paymentMethod);
            view.LoadPaymentMethod(paymentMethod);
            WorkItem.Workspaces["ModalWindows"].Show(view, info);

            if (view.DialogResult == DialogResult.OK)
            {
                paymentMethods.EndNew(newIndex);
            }
            else
            {
                paymentMethods.CancelNew(newIndex);
            }
        }

        /// <summary>
        /// Removal is allowed only if another entry of General type remains. For example, with one
        /// General entry and one other, the other can be removed but the General one cannot.
        /// </summary>
        private void removeDefinitionButton_Click(object sender, EventArgs e)
        {
            UIPaymentMethod definition =
                (UIPaymentMethod)paymentMethodsGridView.GetRow(paymentMethodsGridView.FocusedRowHandle);

            if(paymentMethods.Any(pm => pm.PaymentMethodType == (short)LANBEREX.Accounting.Interface.Constants.PaymentMethodType.General &&
                pm.PaymentMethodID != definition.PaymentMethodID))
            {
                paymentMethods.Remove(definition);
            }
            else
            {
                MessageBox.Show("There must be at least one General type of payment method.", "Invalid Methods", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The dialog result is not checked here, so the wrapper keeps whatever the edit view
        /// leaves on it.
        /// </summary>
        private void paymentMethodsGridView_DoubleClick(object sender, EventArgs e)
        {
            UIPaymentMethod paymentMethod =
                (UIPaymentMethod)paymentMethodsGridView.GetRow(paymentMethodsGridView.FocusedRowHandle);

            PaymentMethodEditView view = WorkItem.SmartParts.AddNew<PaymentMethodEditView>();
            Icon formIcon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16,
                16,
                16).GetHicon());

            RibbonWindowSmartPartInfo info = new RibbonWindowSmartPartInfo
            {
                Title = "Edit Payment Method",
                Modal = true,
                Icon = formIcon
            };

            view.LoadPaymentMethod(paymentMethod);
            WorkItem.Workspaces["ModalWindows"].Show(view, info);
        }

        private void defaultPaymentMethodLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Becomes null when the lookup is cleared or holds a value that is not a long, which
            // clears the default.
            _defaultPaymentMethodID = this.defaultPaymentMethodLookUpEdit.EditValue as long?;
        }
    }
}
