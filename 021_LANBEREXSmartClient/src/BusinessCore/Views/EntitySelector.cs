/*
 * Turns text typed into a button editor or grid cell into a FormattedEntity, building on
 * ItemSelector. OnParseEditValue runs a quick search through the injected business core service
 * and translates each result with the translator service. A single match is accepted; several
 * matches open the list view with all of them. The services come through ServiceDependency, so the
 * selector has to be added to a WorkItem before it parses. The list view is created lazily and
 * reused, and an entity published on the committed topic becomes the selection.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Picks an entity (a person or an organisation) for an editor or a grid column: typed text
    /// is looked up by quick search, one match is taken, several open the entity list to choose
    /// from.
    /// </summary>
    public class EntitySelector : ItemSelector<FormattedEntity>
    {
        /// <summary>
        /// Null until first needed, and reset to null when the view is disposed so that the next
        /// request builds a new one.
        /// </summary>
        private EntityListView selectorView;

        public EntitySelector(ButtonEdit buttonEdit)
            : base(buttonEdit)
        {
        }

        public EntitySelector(RepositoryItemButtonEdit buttonEdit)
            : base(buttonEdit)
        {
        }

        public EntitySelector(GridColumn column)
            : base(column)
        {
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        protected override IItemListView CreateItemListView()
        {
            if (selectorView == null)
            {
                // The view is created through the WorkItem's SmartParts so that it gets its own
                // injections.
                selectorView = WorkItem.SmartParts.AddNew<EntityListView>();
                selectorView.Disposed += (s, e) => selectorView = null;
                selectorView.Size = new System.Drawing.Size(250, 250);
            }
            return selectorView;
        }

        protected override string ItemSelectorTitle
        {
            get { return "Select Entity"; }
        }

        /// <summary>
        /// Items are identified by EntityID.
        /// </summary>
        public override object GetKey(FormattedEntity item)
        {
            return item.EntityID;
        }

        /// <summary>
        /// Any publish on this topic commits its entity as this selector's selection.
        /// </summary>
        [EventSubscription("BusinessCore.EntityEditEntityCommitted")]
        public void OnEntityEditEntityCommitted(object sender, EventArgs<FormattedEntity> e)
        {
            CommitItemSelection(e.Data);
        }

        protected override void OnParseEditValue(ConvertEditValueEventArgs e)
        {
            // Null, an already parsed FormattedEntity and empty text need no search. The `as` cast
            // passes an entity through and turns empty text into null, and Handled stops any
            // further parsing.
            if (e.Value == null || e.Value is FormattedEntity || (e.Value is string && string.IsNullOrEmpty((string)e.Value)))
            {
                e.Value = e.Value as FormattedEntity;
                e.Handled = true;
                return;
            }
            // Values that are neither strings nor entities are left unhandled, so the editor's own
            // parsing applies.
            if (!(e.Value is string))
            {
                return;
            }

            IPagedList<FormattedEntity> entities;
            try
            {
                // The matches come back paged, and each raw result is translated to an Entity and
                // wrapped in a FormattedEntity.
                entities = PagedListBuilder.Build(BusinessCoreService.FindEntity(new EntitySearchCriteria { QuickSearchText = (string)e.Value }, new PageInfo(0, 200)),
                    ea => new FormattedEntity(EntityTranslatorService.Translate<Entity>(ea)));
            }
            catch
            {
                // Any failure in the search or the translation surfaces as the same not-found
                // FormatException that an empty result gives.
                throw new FormatException("Cannot find an entity with the given search criteria.");
            }

            // One match becomes the edit value. Three matches fill the list with all three and
            // still throw. Zero matches throw the not-found error.
            if (entities.Count == 1)
            {
                e.Value = entities[0];
                e.Handled = true;
            }
            else if (entities.Count > 0)
            {
                Show();
                ((IEntityListView)selectorView).UpdateView(entities);
                // Throwing after the list is shown keeps the typed text from being accepted while
                // the user chooses from the list.
                throw new FormatException("Found multiple entities matching the given search criteria.");
            }
            else
            {
                throw new FormatException("Cannot find an entity with the given search criteria.");
            }
        }
    }
}
