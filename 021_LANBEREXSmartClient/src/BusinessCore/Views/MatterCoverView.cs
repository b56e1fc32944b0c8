/*
 * Builds the matter's cover page from four BindingSources, one per section. The presenter feeds
 * each through a separate UpdateData or UpdateLookUp overload. On load the associates grid's
 * entity column gets an EntitySelector, so text typed there resolves to an entity. The association
 * column offers the forward names of the association types. New Associate and CreateAssociation
 * both hand off to the presenter, which owns creating entities and associations. The presenter is
 * injected through its setter, and OnLoad ends with OnViewReady.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The matter's cover page: its comments and client reference, its property values, its
    /// associates (entities in a matter association type; New adds one) and its notifications.
    /// </summary>
    [SmartPart]
    public class MatterCoverView : BaseView, IMatterCoverView
    {
        private MatterCoverViewPresenter _presenter;
        /// <summary>
        /// Typing the source as FormattedMatter lets the field bindings resolve before a matter is
        /// set.
        /// </summary>
        private readonly BindingSource matterBindingSource = new BindingSource { DataSource = typeof(FormattedMatter) };
        private readonly BindingSource propertyValueBindingSource = new BindingSource();
        private readonly BindingSource associateBindingSource = new BindingSource();
        private readonly BindingSource notificationBindingSource = new BindingSource();
        private readonly RepositoryItemComboBox associationTypeItem = new RepositoryItemComboBox();
        private readonly DevExpress.XtraGrid.Columns.GridColumn entityColumn;

        public MatterCoverView()
        {
            var fields = new FieldTable { Dock = DockStyle.Top };
            fields.Add("Client reference", new TextEdit(), matterBindingSource, "ClientRef");
            fields.Add("Comments", new MemoEdit { Height = 60 }, matterBindingSource, "Comments");
            var propertyGroup = new GroupControl { Text = "Properties", Dock = DockStyle.Top, Height = 140 };
            FieldTable.Grid(propertyValueBindingSource, propertyGroup, false, "Property", "PropertyValue");
            var associateGroup = new GroupControl { Text = "Associates", Dock = DockStyle.Fill };
            var associateView = FieldTable.Grid(associateBindingSource, associateGroup, false, "AssociationName", "Entity", "Description");
            // The association cell edits through a plain combo box, so its value is the chosen
            // forward name itself rather than an ID.
            associateView.Columns["AssociationName"].ColumnEdit = associationTypeItem;
            // Kept in a field so that OnLoad can attach the EntitySelector once the presenter's
            // WorkItem is available.
            entityColumn = associateView.Columns["Entity"];
            var newAssociateButton = new SimpleButton { Text = "New Associate", Dock = DockStyle.Bottom };
            // The click needs the presenter, so it only works after injection.
            newAssociateButton.Click += (s, e) => _presenter.CreateEntity();
            associateGroup.Controls.Add(newAssociateButton);
            var notificationGroup = new GroupControl { Text = "Notifications", Dock = DockStyle.Bottom, Height = 90 };
            FieldTable.Grid(notificationBindingSource, notificationGroup, true, "NotificationDisplayName");
            // WinForms resolves docking from the last-added control backwards. The fields go first
            // at the top, the properties below them and the notifications at the bottom, and the
            // associates, added first, fill what is left.
            Controls.AddRange(new Control[] { associateGroup, notificationGroup, propertyGroup, fields });
        }

        [CreateNew]
        public MatterCoverViewPresenter Presenter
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
            if (DesignMode)
                return;
            // Registering the selector in the WorkItem gives it the services it searches with.
            _presenter.WorkItem.Items.Add(new EntitySelector(entityColumn));
            _presenter.OnViewReady();
        }

        public void UpdateData(FormattedMatter matter, IList<FormattedMatterPropertyValue> matterProperties)
        {
            matterBindingSource.DataSource = matter;
            propertyValueBindingSource.DataSource = matterProperties;
        }

        public void UpdateLookUp(IList<DirectedAssociationType> associationTypes)
        {
            associationTypeItem.Items.Clear();
            // The cast to object is needed because AddRange takes an object array; clearing first
            // keeps repeated calls from stacking names.
            associationTypeItem.Items.AddRange(associationTypes.Select(t => (object)t.ForwardName).ToArray());
        }

        public void UpdateData(ItemTrackingList<FormattedMatterAssociate> associations)
        {
            associateBindingSource.DataSource = associations;
        }

        public void UpdateData(IList<FormattedMatterNotification> notifications)
        {
            notificationBindingSource.DataSource = notifications;
        }

        public FormattedMatterAssociate CreateAssociation(FormattedEntity entity)
        {
            // Creating the association is the presenter's job; the view only passes the entity
            // through.
            return _presenter.CreateAssociation(entity);
        }
    }
}
