/*
 * Lays out the entity's main fields in a FieldTable bound to a single FormattedEntity through one
 * BindingSource. It reports what the user does as events rather than calling the presenter. The
 * presenter arrives through the Presenter setter. OnLoad then registers an EntitySelector for the
 * existing-entity editor in the presenter's WorkItem and calls OnViewReady. The presenter fills
 * the view through UpdateLookUpData and UpdateView and switches the picker on or off with
 * SetCreateMode and SetEditMode. ValidateChildren checks only the one name field that the entity's
 * type requires.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The entity editor's main details: the kind of entity, salutation, names and the preferred
    /// name. While creating, an existing entity can be picked instead of entering a new one.
    /// </summary>
    [SmartPart]
    public class EntityMainDetailsView : BaseView, IEntityMainDetailsView
    {
        private EntityMainDetailsViewPresenter _presenter;
        /// <summary>
        /// Typing the source as FormattedEntity lets the constructor's bindings resolve their
        /// member names before any entity exists; UpdateView later replaces it with the real
        /// instance.
        /// </summary>
        private readonly BindingSource entityBindingSource = new BindingSource { DataSource = typeof(FormattedEntity) };
        private readonly LookUpEdit entityTypeLookUpEdit = new LookUpEdit();
        private readonly ComboBoxEdit salutationComboBoxEdit = new ComboBoxEdit();
        private readonly TextEdit lastNameTextEdit = new TextEdit();
        private readonly TextEdit organisationNameTextEdit = new TextEdit();
        private readonly ButtonEdit existingEntityButtonEdit = new ButtonEdit();
        private readonly SimpleButton newEntityButton = new SimpleButton { Text = "New Entity" };
        private readonly FieldTable fields = new FieldTable { Dock = DockStyle.Top };

        public EntityMainDetailsView()
        {
            // The first two rows have no binding source or member: the picker and the New Entity
            // button act through events, not through data binding.
            fields.Add("Existing entity", existingEntityButtonEdit, null, null);
            fields.Add("", newEntityButton, null, null);
            fields.Add("Type", entityTypeLookUpEdit, entityBindingSource, "EntityTypeID");
            fields.Add("Salutation", salutationComboBoxEdit, entityBindingSource, "Salutation");
            fields.Add("First name", new TextEdit(), entityBindingSource, "FirstName");
            fields.Add("Middle name", new TextEdit(), entityBindingSource, "MiddleName");
            fields.Add("Last name", lastNameTextEdit, entityBindingSource, "LastName");
            fields.Add("Organisation", organisationNameTextEdit, entityBindingSource, "OrganisationName");
            fields.Add("Preferred name", new TextEdit(), entityBindingSource, "PreferredName");
            // The look-up lists each EntityTypeInfo by DisplayName and writes its Value into
            // EntityTypeID.
            entityTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
            entityTypeLookUpEdit.Properties.ValueMember = "Value";
            // With no subscriber the null-conditional invoke makes the click do nothing.
            newEntityButton.Click += (s, e) => CreateEntityRequested?.Invoke(this, EventArgs.Empty);
            Controls.Add(fields);
        }

        [CreateNew]
        public EntityMainDetailsViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The design-mode return keeps the WorkItem wiring below out of the designer.
            if (DesignMode)
                return;
            var selector = new EntitySelector(existingEntityButtonEdit);
            // Only a committed item that is a FormattedEntity raises ExistingEntitySelected, and
            // the event carries only its EntityID; any other item is ignored.
            selector.ItemSelectionCommitted += (s, args) =>
            {
                var entity = args.SelectedItem as FormattedEntity;
                if (entity != null)
                    ExistingEntitySelected?.Invoke(this, new EventArgs<long>(entity.EntityID));
            };
            // Adding the selector to the WorkItem is what supplies its ServiceDependency
            // properties, which its parsing uses.
            _presenter.WorkItem.Items.Add(selector);
            _presenter.OnViewReady();
        }

        public event EventHandler<EventArgs<long>> ExistingEntitySelected;
        public event EventHandler CreateEntityRequested;

        /// <summary>A person needs a last name, any other entity an organisation name.</summary>
        public override bool ValidateChildren()
        {
            // With no current entity there is nothing to check, so validation passes. Otherwise,
            // an EntityTypeID equal to Individual requires the last name and any other type
            // requires the organisation name; the other field is never checked.
            var entity = entityBindingSource.Current as FormattedEntity;
            if (entity == null)
                return true;
            return ValidateRequired(entity.EntityTypeID == (short)EntityType.Individual ? lastNameTextEdit : organisationNameTextEdit);
        }

        public void SetCreateMode()
        {
            // Create mode enables both the picker and New Entity, and edit mode disables both, so
            // the entity being edited can't be exchanged for another.
            existingEntityButtonEdit.Enabled = newEntityButton.Enabled = true;
        }

        public void SetEditMode()
        {
            existingEntityButtonEdit.Enabled = newEntityButton.Enabled = false;
        }

        public void UpdateLookUpData(IList<EntityTypeInfo> entityTypes, IList<string> salutations)
        {
            entityTypeLookUpEdit.Properties.DataSource = entityTypes;
            // Clearing first makes a repeated call replace the salutation list instead of
            // appending to it.
            salutationComboBoxEdit.Properties.Items.Clear();
            foreach (string salutation in salutations)
                salutationComboBoxEdit.Properties.Items.Add(salutation);
        }

        public void UpdateView(FormattedEntity formattedEntity)
        {
            // A BindingSource wraps a single object in a one-item list, so Current becomes this
            // entity, which ValidateChildren reads.
            entityBindingSource.DataSource = formattedEntity;
        }
    }
}
