/*
 * A CAB work item that shows one entity edit view in the main workspace and keeps that window's
 * title in step with the entity being edited. When the run starts, it creates the view through an
 * overridable factory and ties its own disposal to the view's. It then wires optional selection
 * and commit handlers from the constructor arguments and shows the view. Selection news arrives on
 * "BusinessCore.EntityEditEntitySelected", which stores the entity and retitles the window. Once
 * an entity is stored, each later smart part addition re-publishes it to descendant work items.
 * Subclasses override the factory and info methods to use their own view.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.WorkItems;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Library.Expressions;
using LANBEREX.Infrastructure.Library;
using System.Drawing;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using IxmeVex.BusinessCore.Client.Views;
using CMS.Business.Util;

namespace IxmeVex.BusinessCore.Client.WorkItems
{
    /// <summary>
    /// Workitem for viewing and editing an entity
    /// </summary>
    public class EntityEditWorkItem : WorkItem                  
    {
        public const string EntityItemName = "EntityItemName";

        /// <summary>
        /// Entity edit view
        /// </summary>
        private IIntegratedEntityEditView entityEditView;

        /// <summary>
        /// Main workspace
        /// </summary>
        private IWorkspace workspace;

        /// <summary>
        /// Optional arguments given at construction; null when built through the parameterless
        /// constructor, in which case no extra view handlers are attached at run start.
        /// </summary>
        private EntityEditWorkItemArgs args;
        
        /// <summary>
        /// Last entity received on the selected topic; null until the first publication, and while
        /// null nothing is re-published when smart parts are added.
        /// </summary>
        private FormattedEntity formattedEntity;

        /// <summary>
        /// Built lazily by GetSmartPartInfo and retitled in OnEntityChanged; the same instance is
        /// reused, so title changes reach the window already shown.
        /// </summary>
        private SmartPartInfo editViewSpInfo = null;

        /// <summary>
        /// Instantiates an edit workitem
        /// </summary>
        public EntityEditWorkItem() : this(null)
        {
        }

        /// <summary>
        /// Instantiates an edit workitem
        /// </summary>
        public EntityEditWorkItem(EntityEditWorkItemArgs args)
        {
            this.args = args;
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Forwards every smart part addition to the virtual OnSmartPartAdded, so subclasses
            // override that method instead of subscribing themselves.
            this.SmartParts.Added += delegate(object s, DataEventArgs<object> e)
            {
                this.OnSmartPartAdded(e.Data);
            };
        }

        /// <summary>
        /// Raised when any smart part is added.
        /// </summary>
        /// <param name="smartPart"></param>
        protected virtual void OnSmartPartAdded(object smartPart)
        {
            if (formattedEntity == null) return; //abort

            // Scoped to this work item with Descendants, so only child work items receive it,
            // letting a newly added view learn the current entity.
            EventTopics["BusinessCore.EntityEditEntitySelected"].Fire(this, new EventArgs<FormattedEntity>(formattedEntity), this, PublicationScope.Descendants);
        }

        /// <summary>
        /// Create Entity Edit View
        /// </summary>
        protected virtual IIntegratedEntityEditView CreateEntityEditView()
        {
            return SmartParts.AddNew<IntegratedEntityEditView>();
        }

        /// <summary>
        /// Get the info which describes the entity edit view
        /// </summary>
        /// <returns></returns>
        protected virtual SmartPartInfo GetSmartPartInfo()
        {
            // Built on the first call and cached; later calls return the cached instance. The
            // title reads "Loading" until an entity is selected.
            return editViewSpInfo ?? (editViewSpInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Entity [Loading...]",
                Icon = Icon.FromHandle(IconResources.Entity_Open_16.GetHicon())
            });
        }

        /// <summary>
        /// Start the module
        /// </summary>
        protected override void OnRunStarted()
        {
            try
            {
                // Adding the view to SmartParts raises the Added event, so OnSmartPartAdded runs
                // during this call.
                this.entityEditView = this.CreateEntityEditView();
                // Closing the view disposes the whole work item, so the work item lives only as
                // long as its view.
                this.entityEditView.Disposed += delegate
                {
                    this.Dispose();
                };

                SmartPartInfo smartPartInfo = this.GetSmartPartInfo();

                if (args != null)
                {
                    if (args.EntitySelectedEventHandler != null)
                        this.entityEditView.EntitySelected += args.EntitySelectedEventHandler;

                    if (args.EntityCommittedEventHandler != null)
                        this.entityEditView.EntityCommitted += args.EntityCommittedEventHandler;
                }

                this.workspace = Workspaces.Get("MainWorkspace");

                // The workspace is kept in a field so OnActivated can bring the view forward again
                // later.
                this.workspace.Show(this.entityEditView, smartPartInfo);

                // Reached only after the view is shown; any earlier failure logs the exception and
                // disposes the work item instead of leaving a half-built window.
                base.OnRunStarted();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                this.Dispose();
            }
        }

        /// <summary>
        /// Ensure the main window opens 
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();

            //have to get focus too, in case main window is hidden
            if (this.entityEditView != null)
                this.workspace.Show(entityEditView);
        }

        /// <summary>
        /// An Entity has been opened in the same workspace
        /// </summary>
        /// <param name="e"></param>
        [EventSubscription("BusinessCore.EntityEditEntitySelected")]        
        public void OnEntityChanged(object sender, EventArgs<FormattedEntity> e)
        {
            formattedEntity = e.Data;
            // An exact type check, not an is-check, so subclasses whose factory returns another
            // view type skip this retitling and set their own titles.
            if (this.entityEditView.GetType() == typeof(IntegratedEntityEditView))
            {
                // EntityID 0 marks an unsaved entity, titled "Entity [New]"; otherwise the sort
                // name from EntityExpressions goes in the brackets.
                if (formattedEntity.EntityID != 0L)
                    editViewSpInfo.Title = "Entity [" + EntityExpressions.EntitySortName().Invoke(formattedEntity.Inner) + "]";
                else
                    editViewSpInfo.Title = "Entity [New]";
                // Reapplying the changed info pushes the new title to the window that is already
                // shown.
                this.Workspaces["MainWorkspace"].ApplySmartPartInfo(this.entityEditView, editViewSpInfo );
            }
        }

        /// <summary>
        /// Create a new entity
        /// </summary>
        public virtual void CreateEntity()
        {
            this.entityEditView.CreateEntity();
        }

        /// <summary>
        /// Edit an entity
        /// </summary>
        /// <param name="oeEntityId"></param>
        public virtual void EditEntity(int oeEntityId)
        {
            this.entityEditView.LoadEntity(oeEntityId);
        }
    }
}
