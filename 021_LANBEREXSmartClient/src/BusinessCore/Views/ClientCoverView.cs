/*
 * Shows a client through three BindingSources: plain fields bound to the FormattedClient, a grid
 * of its property values, and a grid of its associates. In the associates grid, the association
 * column is edited with a combo box of association type names. The presenter, injected through the
 * CreateNew setter, is told OnViewReady when the control loads at run time, and it sends data back
 * through UpdateData and OnUpdateLookUp.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The client tab of the client editor: the client's number and notes, its property values
    /// and its associates (entities in a client association type).
    /// </summary>
    [SmartPart]
    public class ClientCoverView : BaseView, IClientCoverView
    {
        private ClientCoverViewPresenter _presenter;
        /// <summary>
        /// Typed to FormattedClient, so the ClientNumber and Notes bindings resolve before any
        /// client is set.
        /// </summary>
        private readonly BindingSource clientBindingSource = new BindingSource { DataSource = typeof(FormattedClient) };
        private readonly BindingSource propertyValueBindingSource = new BindingSource();
        private readonly BindingSource associateBindingSource = new BindingSource();
        private readonly DevExpress.XtraEditors.Repository.RepositoryItemComboBox associationTypeItem = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();

        public ClientCoverView()
        {
            var fields = new FieldTable { Dock = DockStyle.Top };
            fields.Add("Client number", new TextEdit(), clientBindingSource, "ClientNumber");
            fields.Add("Notes", new MemoEdit { Height = 60 }, clientBindingSource, "Notes");
            var propertyGroup = new GroupControl { Text = "Properties", Dock = DockStyle.Top, Height = 150 };
            FieldTable.Grid(propertyValueBindingSource, propertyGroup, false, "Property", "PropertyValue");
            var associateGroup = new GroupControl { Text = "Associates", Dock = DockStyle.Fill };
            // The association column is edited with associationTypeItem, which is filled later by
            // OnUpdateLookUp.
            FieldTable.Grid(associateBindingSource, associateGroup, false, "AssociationName", "FullName", "Description").Columns["AssociationName"].ColumnEdit = associationTypeItem;
            // Docking is laid out from the last control backwards: the field table sits at the
            // top, the property group below it, and the associate group fills the rest.
            Controls.AddRange(new Control[] { associateGroup, propertyGroup, fields });
        }

        [CreateNew]
        public ClientCoverViewPresenter Presenter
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
            // The presenter is called only at run time, so the designer can load the control
            // without one.
            if (!DesignMode)
                _presenter.OnViewReady();
        }

        public void UpdateData(FormattedClient client, IList<FormattedClientPropertyValue> clientPropertyValues)
        {
            clientBindingSource.DataSource = client;
            propertyValueBindingSource.DataSource = clientPropertyValues;
            // The associate grid edits the client's own ClientAssociates list, so changes there
            // land in the same FormattedClient that the fields are bound to.
            associateBindingSource.DataSource = client.ClientAssociates;
        }

        public void UpdateLookUp(IDictionary<string, IList<PropertyValue>> clientPropertyValuesLookup)
        {
        }

        /// <summary>The association types an associate of the client can be in, by their names.</summary>
        public void OnUpdateLookUp(IList<DirectedAssociationType> associationTypes)
        {
            // Cleared first, so a repeated call replaces the list instead of appending; for
            // example, two calls with three types each leave three items, each showing its
            // ForwardName.
            associationTypeItem.Items.Clear();
            foreach (var type in associationTypes)
                associationTypeItem.Items.Add(type.ForwardName);
        }
    }
}
