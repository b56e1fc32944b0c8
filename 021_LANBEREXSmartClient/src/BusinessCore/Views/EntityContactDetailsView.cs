/*
 * Edits the contact side of an entity. Addresses and contacts are edited in grids bound to
 * ItemTrackingLists, bank details in a field table bound to the FormattedEntity, and associations
 * in a grid with a button that asks the presenter to create an entity. The presenter fills the
 * combo boxes through UpdateLookUp and supplies data through the two UpdateView overloads. Commit
 * validates the control, then hands off to the presenter's Commit. ShowAssociationEditor and
 * ShowEntityBankDetails let callers hide the association group and the bank details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using LANBEREX.BusinessCore.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The entity editor's details tab: the addresses and contacts (edited in grids, written back
    /// to the entity on commit), the bank details and the associations with other entities.
    /// </summary>
    [SmartPart]
    public class EntityContactDetailsView : BaseView, IEntityContactDetailsView
    {
        private EntityContactDetailsViewPresenter _presenter;
        private readonly BindingSource addressBindingSource = new BindingSource();
        private readonly BindingSource contactBindingSource = new BindingSource();
        /// <summary>
        /// Typed to FormattedEntity, so the bank detail bindings resolve before any entity is set.
        /// </summary>
        private readonly BindingSource entityBindingSource = new BindingSource { DataSource = typeof(FormattedEntity) };
        private readonly BindingSource associationBindingSource = new BindingSource();
        private readonly FieldTable bankDetails = new FieldTable { Dock = DockStyle.Top };
        private readonly LookUpEdit paymentMethodLookUpEdit = new LookUpEdit();
        private readonly RepositoryItemComboBox addressTypeItem = new RepositoryItemComboBox();
        private readonly RepositoryItemComboBox countryItem = new RepositoryItemComboBox();
        private readonly RepositoryItemComboBox contactTypeItem = new RepositoryItemComboBox();
        private readonly GroupControl associationGroupControl = new GroupControl { Text = "Associations", Dock = DockStyle.Bottom, Height = 160 };

        public EntityContactDetailsView()
        {
            var addressGroup = new GroupControl { Text = "Addresses", Dock = DockStyle.Top, Height = 140 };
            // Grid returns the grid view, so the type and country columns can be given their combo
            // box editors.
            var addressView = FieldTable.Grid(addressBindingSource, addressGroup, false, "AddressType", "AttentionOf", "AddressLine", "Suburb", "State", "PostCode", "Country");
            addressView.Columns["AddressType"].ColumnEdit = addressTypeItem;
            addressView.Columns["Country"].ColumnEdit = countryItem;
            var contactGroup = new GroupControl { Text = "Contacts", Dock = DockStyle.Top, Height = 120 };
            FieldTable.Grid(contactBindingSource, contactGroup, false, "ContactType", "Value", "IsPrimary").Columns["ContactType"].ColumnEdit = contactTypeItem;
            bankDetails.Add("Financial institution", new TextEdit(), entityBindingSource, "FinancialInstitution");
            bankDetails.Add("BSB", new TextEdit(), entityBindingSource, "BSBCode");
            bankDetails.Add("Account number", new TextEdit(), entityBindingSource, "AccountNumber");
            bankDetails.Add("Account name", new TextEdit(), entityBindingSource, "AccountName");
            bankDetails.Add("Payment method", paymentMethodLookUpEdit, entityBindingSource, "PreferredPaymentMethod");
            // The lookup displays each method's PaymentMethodName but writes its PaymentMethodID
            // into PreferredPaymentMethod; the list of methods arrives in UpdateView.
            paymentMethodLookUpEdit.Properties.DisplayMember = "PaymentMethodName";
            paymentMethodLookUpEdit.Properties.ValueMember = "PaymentMethodID";
            FieldTable.Grid(associationBindingSource, associationGroupControl, true, "AssociationType", "OtherFullName");
            var newAssociateButton = new SimpleButton { Text = "New Associate", Dock = DockStyle.Bottom };
            // Creating the associate is left entirely to the presenter; the button is docked at
            // the bottom of the association group.
            newAssociateButton.Click += (s, e) => _presenter.CreateEntity();
            associationGroupControl.Controls.Add(newAssociateButton);
            // Docking is laid out from the last control backwards: addresses take the top, with
            // contacts and then bank details below them, and associations at the bottom.
            Controls.AddRange(new Control[] { associationGroupControl, bankDetails, contactGroup, addressGroup });
        }

        [CreateNew]
        public EntityContactDetailsViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public bool ShowAssociationEditor
        {
            // Hiding the group also hides the New Associate button inside it.
            get { return associationGroupControl.Visible; }
            set { associationGroupControl.Visible = value; }
        }

        public bool ShowEntityBankDetails
        {
            get { return bankDetails.Visible; }
            set { bankDetails.Visible = value; }
        }

        /// <summary>The address and contact types and the countries offered in the grids.</summary>
        public void UpdateLookUp(IList<TypedPropertyValue<string>> addressTypes, IList<TypedPropertyValue<string>> contactTypes, IList<LocationCountry> countryStates)
        {
            // The (object) casts make each array an object[] for AddRange; the items are each
            // type's Value and each country's Name.
            addressTypeItem.Items.AddRange(addressTypes.Select(t => (object)t.Value).ToArray());
            contactTypeItem.Items.AddRange(contactTypes.Select(t => (object)t.Value).ToArray());
            countryItem.Items.AddRange(countryStates.Select(c => (object)c.Name).ToArray());
        }

        public void UpdateLookUp(IList<DirectedAssociationType> associationTypes)
        {
        }

        public void UpdateView(ItemTrackingList<FormattedAddress> addresses, ItemTrackingList<FormattedContact> contacts, IList<UIPaymentMethod> paymentMethods)
        {
            // The grids edit these tracking lists in place, so the presenter sees the edits
            // through its own references to them.
            addressBindingSource.DataSource = addresses;
            contactBindingSource.DataSource = contacts;
            paymentMethodLookUpEdit.Properties.DataSource = paymentMethods;
        }

        public void UpdateView(FormattedEntity entity, ItemTrackingList<FormattedEntityAssociation> associations, IList<FormattedEntity> associates)
        {
            // Rebinds the bank fields to this entity and the association grid to its tracking
            // list.
            entityBindingSource.DataSource = entity;
            associationBindingSource.DataSource = associations;
        }

        public void LoadEntity(Entity entity)
        {
        }

        /// <summary>Writes the edited addresses and contacts back to the entity.</summary>
        public bool Commit()
        {
            // Validating first runs the focused editor's validation, which pushes any pending
            // value into its bound object before the presenter commits.
            Validate();
            _presenter.Commit();
            return true;
        }

        public void Cancel()
        {
        }
    }
}
