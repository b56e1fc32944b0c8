/*
 * Runs a generic entity editor in the main workspace. At run start it creates the view through a
 * virtual factory and builds window info through a virtual getter, then wires optional handlers
 * from EntityEditWorkItemArgs and shows the view. It ties the work item's lifetime to the view's
 * disposal. Selections arriving on EntityEditEntitySelected are stored, used to retitle the
 * window, and re-fired to descendants whenever a smart part is added. Subclasses override
 * CreateEntityEditView, GetSmartPartInfo and OnSmartPartAdded to supply their own view and title
 * behaviour.
 */
using System;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.BusinessCore.Constants;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.Views;
using IconResources = LANBEREX.Infrastructure.Resources.IconResources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;
using System.Drawing;

namespace LANBEREX.SmartClient.BusinessCore.WorkItems
{
    public class EntityEditWorkItem : WorkItem
    {
        public const string EntityItemName = "EntityItemName";

        private IEntityEditView entityEditView;
        private IWorkspace workspace;

        //The Arguments to be used to Launch the Entity Editor.
        private EntityEditWorkItemArgs args;

        /// <summary>
        /// Most recent selection; while it is null, adding smart parts triggers no rebroadcast.
        /// </summary>
        private FormattedEntity formattedEntity;

        /// <summary>
        /// Set only by the base GetSmartPartInfo and then reused by OnEntityChanged for title
        /// updates.
        /// </summary>
        private SmartPartInfo editViewSpInfo;

        /// <summary>
        /// Without args, no external EntitySelected or EntityCommitted handlers are attached to the
        /// view.
        /// </summary>
        public EntityEditWorkItem() : this(null)
        {
        }

        public EntityEditWorkItem(EntityEditWorkItemArgs args)
        {
            this.args = args;
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // Routes every smart part added to this work item through the virtual
            // OnSmartPartAdded, so subclasses can extend the rebroadcast.
            this.SmartParts.Added += delegate(object s, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Object> e)
            {
                this.OnSmartPartAdded(e.Data);
            };
        }

        protected virtual void OnSmartPartAdded(object smartPart)
        {
            if (formattedEntity == null)
            {
                return;
            }

            // Sends the current entity to this work item's descendants so a view added after the
            // selection is brought up to date.
            EventTopics[EventTopicNames.EntityEditEntitySelected].Fire(this, new EventArgs<FormattedEntity>(formattedEntity), this, PublicationScope.Descendants);
        }

        protected virtual IEntityEditView CreateEntityEditView()
        {
            // Subclasses override this to supply a specialized view; OnRunStarted and the
            // EntityEditView property both call it.
            return SmartParts.AddNew<EntityEditView>();
        }

        protected virtual SmartPartInfo GetSmartPartInfo()
        {
            if (editViewSpInfo == null)
            {
                editViewSpInfo = new RibbonWindowSmartPartInfo
                {
                    Title = "Entity [Loading...]",
                    Icon = Icon.FromHandle(IconResources.Entity_Open_16.GetHicon())
                };
            }

            return editViewSpInfo;
        }

        protected override void OnRunStarted()
        {
            try
            {
                entityEditView = CreateEntityEditView();

                entityEditView.Disposed += delegate
                {
                    Dispose();
                };

                // This local hides the field of the same name; with the base GetSmartPartInfo both
                // refer to the same cached object.
                SmartPartInfo editViewSpInfo = GetSmartPartInfo();

                if (args != null)
                {
                    if (args.EntitySelectedEventHandler != null)
                    {
                        entityEditView.EntitySelected += args.EntitySelectedEventHandler;
                    }

                    if (args.EntityCommittedEventHandler != null)
                    {
                        entityEditView.EntityCommitted += args.EntityCommittedEventHandler;
                    }
                }

                workspace = Workspaces.Get("MainWorkspace");
                // The view must be shown before its icon is disposed below, since Show receives
                // the info carrying that icon.
                workspace.Show(entityEditView, editViewSpInfo);

                // Only window infos carry an icon here, so other info types skip the disposal.
                if (editViewSpInfo is WindowSmartPartInfo)
                {
                    Icon icon = ((WindowSmartPartInfo)editViewSpInfo).Icon;
                    if (icon != null)
                    {
                        icon.Dispose();
                    }
                }

                base.OnRunStarted();
            }
            catch
            {
                // A failure disposes the work item and is not rethrown, so the caller sees no
                // exception.
                Dispose();
            }

        }

        protected override void OnActivated()
        {
            base.OnActivated();

            // Skips re-showing when OnRunStarted failed before a view was created.
            if (entityEditView != null)
            {
                workspace.Show(entityEditView);
            }
        }

        [EventSubscription(EventTopicNames.EntityEditEntitySelected)]
        public void OnEntityChanged(object sender, EventArgs<FormattedEntity> e)
        {
            this.formattedEntity = e.Data;

            // The exact type comparison excludes subclasses that create a different view, such as
            // EmployeeEditView, whose own GetSmartPartInfo leaves the editViewSpInfo field null.
            if (entityEditView.GetType() == typeof(EntityEditView))
            {
                // An EntityID of 0 gives "Entity [New]"; otherwise the title is "Entity [" plus
                // FullName plus "]".
                if (formattedEntity.EntityID != 0)
                {
                    editViewSpInfo.Title = "Entity [" + formattedEntity.FullName + "]";
                }

                else
                {
                    editViewSpInfo.Title = "Entity [New]";
                }

                Workspaces["MainWorkspace"].ApplySmartPartInfo(entityEditView, editViewSpInfo);
            }
        }

        #region IEmployeeEditView Members

        public virtual void CreateEntity()
        {
            entityEditView.CreateEntity();
        }

        public virtual void EditEntity(long entityId)
        {
            // Editing an existing entity means asking the view to load it by ID.
            entityEditView.LoadEntity(entityId);
        }

        #endregion
        

        protected IEntityEditView EntityEditView
        {
            get
            {
                // Creates the view on first access if OnRunStarted has not already done so.
                if (entityEditView == null)
                {
                    entityEditView = CreateEntityEditView();
                }

                return entityEditView;
            }
        }
    }
}
