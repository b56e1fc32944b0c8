/*
 * Keeps a matter cover view in step with the matter being edited, reloading whenever a matter
 * changed or committed event replaces the current matter. LoadData runs DoLoadData in the
 * background, which loads property and association lookups once and then builds one property value
 * row per matter property, and CompleteLoadData then pushes the associates and rows to the view. A
 * second keyed background task fetches the matter's notifications. On committing, the presenter
 * cancels while a load runs or validation fails, appends user property values the matter lacks,
 * and rebuilds the inner associate list. The loading and initialized flags and the lookup fields
 * are shared by these paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.WorkItems;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class MatterCoverViewPresenter : BaseBusinessCorePresenter<IMatterCoverView>
    {
        /// <summary>
        /// Set only after LoadLookUpData returns, so lookups load once per presenter; if that load
        /// throws, it stays false and the next DoLoadData tries again.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// True while DoLoadData runs; LoadData returns early and OnMatterCommitting cancels the
        /// commit while it is set.
        /// </summary>
        private bool loading;
        private FormattedMatter matter;
        private IList<FormattedMatterPropertyValue> matterPropertyValues;
        private IDictionary<string, MatterProperty> matterProperties;
        /// <summary>
        /// Keyed by property name; each entry lists the values a user may choose for that property.
        /// </summary>
        private IDictionary<string, IList<PropertyValue>> propertyValuesLookup;
        private List<DirectedAssociationType> directedAssociationTypes;
        /// <summary>
        /// A key made once per presenter instance and passed to ExecuteAsync for the notification
        /// task.
        /// </summary>
        private readonly string LoadNotificationTaskID = Guid.NewGuid().ToString();

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public void LoadLookUpData()
        {
            // Find all matter properties
            var propertyAggregates = BusinessCoreService.FindProperties(1L);
            // ToDictionary throws on a repeated property name, and the cast throws if a property
            // is not a MatterProperty.
            matterProperties = propertyAggregates.ToDictionary(pa => pa.Property.Property.PropertyName, pa => (MatterProperty)pa.Property.Property);
            propertyValuesLookup = propertyAggregates.ToDictionary(pa => pa.Property.Property.PropertyName, pa => (IList<PropertyValue>)pa.PropertyValues.Select(ag => EntityTranslatorService.Translate<PropertyValue>(ag)).ToList());
            directedAssociationTypes = new List<DirectedAssociationType>();

            // Only association types whose Category equals "MA" are kept, each wrapped as a
            // DirectedAssociationType with false as its second argument.
            var associationTypes = BusinessCoreService.FindAssociationTypes().Where(at => at.Category == "MA").ToArray();
            directedAssociationTypes.AddRange(associationTypes.Select(at => new DirectedAssociationType(at, false)));

            // The view's lookup update is posted to the synchronization context; with no context
            // the view is not given the association types.
            if (SynchronizationContext != null)
                SynchronizationContext.Post(s =>
                                            View.UpdateLookUp(directedAssociationTypes)
                                            , null);
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        #region Event Handlers

        // Event handler for incoming matter changed events

        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            // The incoming matter replaces the current one before reloading; LoadData ignores a
            // null matter.
            matter = e.Data;
            LoadData();
        }

        [EventSubscription("BusinessCore.MatterEditMatterCommitting", ThreadOption.UserInterface)]
        public void OnMatterCommitting(object sender, MatterCommittingEventArgs e)
        {
            // Committing while the background load is rebuilding matterPropertyValues, or with
            // invalid child controls, is vetoed before anything is changed.
            if (loading || !View.ValidateChildren())
            {
                e.Cancel = true;

                return;
            }

            // Set matter property values specified by the user
            if (matterPropertyValues != null)
            {
                //we only need to add to matterpropertyvalues
                (matter).MatterPropertyValues.AddRange(matterPropertyValues.Where(nmpv => (matter).MatterPropertyValues.Any(empv => empv.PropertyID == nmpv.PropertyID) == false).Select(pv => pv.Inner));
            }

            if ((matter).MatterAssociates != null)
            {
                // Each associate without an entity gets a field error and marks the commit
                // cancelled, but the loop carries on and the rebuild below still runs.
                foreach (var ea in (matter).MatterAssociates.Where(ma => ma.Entity == null))
                {
                    ea.SetPropertyError("Entity", "Please specify the associated entity");
                    e.AddErrorSmartPart(View);
                    e.Cancel = true;
                }

                // AssociationTypeID is found by matching the associate's AssociationName to a
                // ForwardName; with no match FirstOrDefault yields 0.
                var associates = (matter).MatterAssociates.Select(ea => new MatterAssociate
                {
                    MatterID = matter.MatterID,
                    EntityID = ea.EntityID,
                    AssociationTypeID = directedAssociationTypes.Where(da => da.ForwardName == ea.AssociationName)
                                                                .Select(da => da.AssociationTypeID)
                                                                .FirstOrDefault(),
                    AssociationName = ea.AssociationName,
                    Description = ea.Description

                }).ToArray();

                // Clearing and then adding replaces the inner list, so it holds one rebuilt
                // MatterAssociate per formatted associate, in the same order.
                matter.Inner.MatterAssociates.Clear();
                matter.Inner.MatterAssociates.AddRange(associates);
            }
        }

        [EventSubscription("BusinessCore.MatterEditMatterCommitted", ThreadOption.UserInterface)]
        public void OnMatterCommitted(object sender, EventArgs<FormattedMatter> e)
        {
            // Reloading after the commit shows the matter as it was saved.
            matter = e.Data;
            LoadData();
        }


        #endregion

        #region UI Logic

        // Methods that represent UI logic

        public void LoadData()
        {
            // Nothing is started while a load is in progress or before any matter has arrived.
            if (loading)
                return;

            if (matter == null)
                return;

            // DoLoadData is the background work and CompleteLoadData its completion.
            ExecuteAsync(DoLoadData,
                         CompleteLoadData);

            // The notification search result is stored in AsyncLoadArgs.State; the completion
            // reports an error as a status message instead of throwing, and a null result leaves
            // the view unchanged.
            ExecuteAsync(LoadNotificationTaskID,
                         e => ((AsyncLoadArgs<MatterNotification[]>)e).State = BusinessCoreService.FindMatterNotifications(matter.MatterID, new LANBEREX.WebService.ServiceContracts.DataTypes.MatterNotificationSearchCriteria()),
                         e =>
                         {
                             if (e.Error != null)
                             {
                                 ShowStatusMessage("Cannot load matter notifications.", e.Error, StatusMessageType.Error);

                                 return;
                             }

                             var args = (AsyncLoadArgs<MatterNotification[]>)e;

                             if (args.State == null)
                                 return;

                             // Each notification is wrapped and the whole set is handed to the
                             // view as a binding list.
                             View.UpdateData(new BindingList<FormattedMatterNotification>(args.State.Select(mn => new FormattedMatterNotification(mn)).ToList()));
                         },
                         new AsyncLoadArgs<MatterNotification[]>());
        }

        private void DoLoadData(ExecutionState args)
        {
            // The flag is set inside the background work, and the finally block clears it even if
            // the lookup load throws.
            loading = true;

            try
            {
                if (!initialized)
                {
                    LoadLookUpData();

                    initialized = true;
                }

                // One row per entry in matterProperties, using the last existing value with the
                // same PropertyID or a new empty MatterPropertyValue; for example, a matter
                // holding two values for one property shows the later one, and a property with no
                // value gets a blank row.
                matterPropertyValues = new BindingList<FormattedMatterPropertyValue>(matterProperties.Values.Select(mp => new FormattedMatterPropertyValue(matter.MatterPropertyValues.LastOrDefault(mpv => mpv.PropertyID == mp.PropertyID) ??
                                                                                                                                                          new MatterPropertyValue())
                                                                                                                                                              {
                                                                                                                                                                  Property = new UIProperty(mp)
                                                                                                                                                              })
                                                                                                    .ToList());
            }
            finally
            {
                loading = false;
            }
        }

        /// <summary>
        /// Completes loaddata, handles errors
        /// </summary>
        /// <param name="args"></param>
        private void CompleteLoadData(ExecutionState args)
        {
            // A background error is rethrown here, before either view update runs.
            if (args.Error != null)
                throw args.Error;
            // Associates are sent to the view first, then the matter together with its property
            // value rows.
            View.UpdateData(matter.MatterAssociates);
            View.UpdateData(matter, matterPropertyValues);
        }

        /// <summary>
        /// Returns all Property lookup data - the Property and the valid list of PropertyValues that the users can select from
        /// </summary>
        public IDictionary<string, IList<PropertyValue>> PropertyValues
        {
            get { return propertyValuesLookup; }
        }

        public void CreateEmployeeAssociation(FormattedEmployee formattedEmployee)
        {

        }

        /// <summary>
        /// The new associate uses type ID 17 and takes its name from the first directed type with
        /// that ID, or null if none is loaded.
        /// </summary>
        public FormattedMatterAssociate CreateAssociation(FormattedEntity entity)
        {
            //Create a new association, and set it to the current matter
            FormattedMatterAssociate ma = new FormattedMatterAssociate(new MatterAssociate())
            {
                AssociationTypeID = 17L,
                AssociationName = directedAssociationTypes.Where(da => da.AssociationTypeID == 17L)
                                                          .Select(da => da.ForwardName)
                                                          .FirstOrDefault(),
                Matter = matter.Inner,
                Entity = entity
            };

            // Inserting at index 0 puts the newest associate first; the same object is returned to
            // the caller.
            matter.MatterAssociates.Insert(0, ma);
            return ma;
        }

        public void CreateEntity()
        {
            // When the new entity is committed, the handler passes it to CreateAssociation, so it
            // joins this matter as an associate.
            ActionCatalog.Execute("O:BusinessCore.CreateEntity",
                                  WorkItem,
                                  this,
                                  new EntityEditWorkItemArgs
                                      {
                                          EntityCommittedEventHandler = (sender, e) => CreateAssociation(e.Data)
                                      });
        }

        public FormattedEntity GetEntity(long entityId)
        {
            // The entity is fetched by ID with true as the second argument, then translated to the
            // domain Entity type before being wrapped.
            var entity = BusinessCoreService.GetEntityByID(entityId, true);
            return new FormattedEntity(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Entity>(entity));
        }

        public void OpenEntity(FormattedMatterAssociate selected)
        {
            // Only the selected associate's EntityID is passed as the action argument.
            ActionCatalog.Execute("O:BusinessCore.OpenEntity", WorkItem, this, selected.EntityID);
        }

        public FormattedEmployee GetFormattedEmployee(Employee employee)
        {
            // Wraps the employee for the view without any service call.
            return new FormattedEmployee(employee);
        }


        #endregion
    }
}
