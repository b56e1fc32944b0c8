/*
 * Wraps a Task and exposes its matter, client, employee and assigning employee as formatted
 * wrappers, along with derived status values. OnDecorate builds the wrappers after the base
 * decoration has run. Each reference setter keeps a wrapper and the inner Task reference in step.
 * OnValidate adds a required Title to the base checks. Completed and Overdue are computed from
 * TaskStatus and DueOn on every read.
 */
using System;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    public class FormattedTask : TaskDecorator
    {
        public FormattedTask( Task inner )
            : base(inner)
        {
        }

        /// <summary>
        /// Wrappers are built only for references that are present, AssignerEmployee included.
        /// </summary>
        protected override void OnDecorate( Task inner )
        {
            base.OnDecorate(inner);
            if( inner.Matter != null )
            {
                formattedMatter = new FormattedMatter(inner.Matter);
            }

            if( inner.Client != null )
            {
                formattedClient = new FormattedClient(inner.Client);
            }

            if( inner.Employee != null )
            {
                formattedEmployee = new FormattedEmployee(inner.Employee);
            }

            if( inner.AssignerEmployee != null )
            {
                assignerEmployee = new FormattedEmployee(inner.AssignerEmployee);
            }
        }

        /// <summary>
        /// Clears errors before running the base validation so that messages from an earlier pass
        /// do not linger. The base result is kept, so a blank Title can only turn it false, never
        /// true.
        /// </summary>
        protected override bool OnValidate()
        {
            ClearErrors();
            bool result = base.OnValidate();

            if(string.IsNullOrEmpty(Title))
            {
                result = false;
                SetPropertyError("Title", "Title cannot be blank.");
            }

            return result;
        }

        #region Member Variables
        /// <summary>
        /// Each field stays null until OnDecorate or a setter assigns it, so the matching getters
        /// can return null.
        /// </summary>
        FormattedMatter formattedMatter;
        FormattedClient formattedClient;
        FormattedEmployee formattedEmployee;
        FormattedEmployee assignerEmployee;
        #endregion

        #region Properties

        /// <summary>
        /// Does nothing when the same instance is assigned. Otherwise it stores the wrapper and
        /// pushes its inner Matter to the base, and null clears both. The Client, Employee and
        /// AssignerEmployee setters follow the same pattern, and none of them raises change
        /// notifications.
        /// </summary>
        public virtual FormattedMatter Matter
        {
            get { return formattedMatter; }
            set
            {
                if( formattedMatter != value )
                {
                    formattedMatter = value;
                    base.Matter = value == null ? null : value.Inner;
                }
            }
        }

        public virtual FormattedClient Client
        {
            get { return formattedClient; }
            set
            {
                if( formattedClient != value )
                {
                    formattedClient = value;
                    base.Client = value == null ? null : value.Inner;
                }
            }
        }

        public virtual FormattedEmployee Employee
        {
            get { return formattedEmployee; }
            set
            {
                if( formattedEmployee != value )
                {
                    formattedEmployee = value;
                    base.Employee = value == null ? null : value.Inner;
                }
            }
        }

        public virtual FormattedEmployee AssignerEmployee
        {
            get { return assignerEmployee; }
            set
            {
                if( assignerEmployee != value )
                {
                    assignerEmployee = value;
                    base.AssignerEmployee = value == null ? null : value.Inner;
                }
            }
        }
        
        // ADDITIONAL PROPERTIES

        public virtual string TaskStatusName
        {
            // Casts the stored short status to TaskStatusType to look up its display name.
            get
            {
                return LANBEREX.Infrastructure.Interface.EnumUtils.GetDisplayName((TaskStatusType)TaskStatus);
            }
        }

        public bool Completed
        {
            get { 
                return TaskStatus == (short) TaskStatusType.Completed;
            }
            // Unchecking always sets InProgress (the enum has no NotStarted), so Awaiting or On Hold is lost.
            // Notifications are raised only when the status actually changes.
            set
            {
                short statusToSet = (short) (value ? TaskStatusType.Completed : TaskStatusType.InProgress);
                if (TaskStatus != statusToSet)
                {
                    NotifyPropertyChanging("Completed");
                    TaskStatus = statusToSet;
                    NotifyPropertyChanged("Completed");
                }
            }
        }

        /// <summary>
        /// Compares DueOn against midnight today, so a task due at any time today is not overdue.
        /// DueOn yesterday with status InProgress gives true, DueOn today gives false, and any
        /// Completed task gives false.
        /// </summary>
        public bool Overdue { get { return DueOn < DateTime.Today && TaskStatus != (short) TaskStatusType.Completed; } }
        #endregion
    }
}
