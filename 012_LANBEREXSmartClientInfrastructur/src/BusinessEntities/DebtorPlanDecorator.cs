/*
 * Presents a DebtorPlan domain entity to the frontend by forwarding its fields and collections to
 * the wrapped Inner object. Scalar setters share one pattern: when the incoming value differs from
 * the stored one, call NotifyPropertyChanging, write it to Inner, then call NotifyPropertyChanged.
 * Equal values leave everything untouched. The four collection properties follow the same pattern
 * but react only when a whole set is assigned. None of the collections is a data-contract member,
 * so serialization carries the plan's scalars without its related accounting matters, clients,
 * stages or invoices.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// Decorator to Entity DebtorPlan for Frontend Services.
    /// </summary>
    [DataContract]
    public class DebtorPlanDecorator : Decorator<DebtorPlan>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DebtorPlanDecorator"/> class.
        /// </summary>
        /// <param name="inner">The inner entity.</param>
        public DebtorPlanDecorator(DebtorPlan inner)
            : base(inner)
        {
        }

        /// <summary>
        /// Gets or sets DebtorPlanID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long DebtorPlanID
        {
            // The getter passes straight through, so reading DebtorPlanID never raises a
            // notification.
            get
            {
                return Inner.DebtorPlanID;
            }

            set
            {
                // Both notifications sit inside the guard, so assigning the key already stored
                // leaves listeners silent.
                if (Inner.DebtorPlanID != value)
                {
                    NotifyPropertyChanging("DebtorPlanID");

                    Inner.DebtorPlanID = value;

                    NotifyPropertyChanged("DebtorPlanID");
                }
            }
        }

        /// <summary>
        /// Gets or sets Enabled
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool Enabled
        {
            get
            {
                return Inner.Enabled;
            }

            set
            {
                // Enabled only changes the flag on Inner. Nothing in this class ties it to
                // IsDeleted or to the collections.
                if (Inner.Enabled != value)
                {
                    NotifyPropertyChanging("Enabled");

                    Inner.Enabled = value;

                    NotifyPropertyChanged("Enabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets PlanName
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string PlanName
        {
            get
            {
                return Inner.PlanName;
            }

            set
            {
                // Plan names compare by content. An equal name from another string instance is
                // ignored, while null against a stored name is a change.
                if (Inner.PlanName != value)
                {
                    NotifyPropertyChanging("PlanName");

                    Inner.PlanName = value;

                    NotifyPropertyChanged("PlanName");
                }
            }
        }

        /// <summary>
        /// Gets or sets IsDeleted
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsDeleted
        {
            get
            {
                return Inner.IsDeleted;
            }

            set
            {
                // IsDeleted is a separate flag from Enabled, and each raises notifications under
                // its own name.
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");

                    Inner.IsDeleted = value;

                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Gets or sets Timestamp
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }

            set
            {
                // Timestamp is compared by array reference. A new array with identical bytes still
                // fires both events and replaces the stored one.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");

                    Inner.Timestamp = value;

                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// Gets or sets CreatedOn
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }

            set
            {
                // Values with equal ticks compare equal regardless of their Kind, so they are not
                // written.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");

                    Inner.CreatedOn = value;

                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        /// <summary>
        /// Gets or sets CreatedBy
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy
        {
            get
            {
                return Inner.CreatedBy;
            }

            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");

                    Inner.CreatedBy = value;

                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

        /// <summary>
        /// Gets or sets LastUpdatedOn
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime LastUpdatedOn
        {
            get
            {
                return Inner.LastUpdatedOn;
            }

            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");

                    Inner.LastUpdatedOn = value;

                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

        /// <summary>
        /// Gets or sets LastUpdatedBy
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy
        {
            get
            {
                return Inner.LastUpdatedBy;
            }

            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");

                    Inner.LastUpdatedBy = value;

                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

        /// <summary>
        /// Gets or sets UniqueID
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }

            set
            {
                // Guid equality is by value, so only a different identifier reaches Inner.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");

                    Inner.UniqueID = value;

                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// Gets or sets InterestApplicable
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool InterestApplicable
        {
            get
            {
                return Inner.InterestApplicable;
            }

            set
            {
                // As with the other bool flags, toggling the value fires the pair of
                // notifications, and assigning the current value fires none.
                if (Inner.InterestApplicable != value)
                {
                    NotifyPropertyChanging("InterestApplicable");

                    Inner.InterestApplicable = value;

                    NotifyPropertyChanged("InterestApplicable");
                }
            }
        }

        /// <summary>
        /// Gets or sets AccountingMatters
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<AccountingMatter> AccountingMatters
        {
            // The getter returns the set Inner holds. Items added or removed through that set
            // bypass the setter below, so these notifications cover only a replacement of the
            // whole set.
            get
            {
                return Inner.AccountingMatters;
            }

            set
            {
                // There is no null check, so a null set is stored like any other value, and later
                // reads return null.
                if (Inner.AccountingMatters != value)
                {
                    NotifyPropertyChanging("AccountingMatters");

                    Inner.AccountingMatters = value;

                    NotifyPropertyChanged("AccountingMatters");
                }
            }
        }

        /// <summary>
        /// Gets or sets Clients
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<Client> Clients
        {
            // There is no DataMember here either, so data-contract serialization of the plan
            // leaves out its clients.
            get
            {
                return Inner.Clients;
            }

            set
            {
                // Replacing the set writes nothing else on Inner; no key or count field is kept in
                // step with it.
                if (Inner.Clients != value)
                {
                    NotifyPropertyChanging("Clients");

                    Inner.Clients = value;

                    NotifyPropertyChanged("Clients");
                }
            }
        }

        /// <summary>
        /// Gets or sets DebtorPlanStages
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<DebtorPlanStage> DebtorPlanStages
        {
            // Code that holds the old set keeps it after a swap. It learns of the new set only
            // through the changed notification raised last.
            get
            {
                return Inner.DebtorPlanStages;
            }

            set
            {
                // Only DebtorPlanStages notifications are raised. Other properties of the plan are
                // not reported as changed when the stage set is replaced.
                if (Inner.DebtorPlanStages != value)
                {
                    NotifyPropertyChanging("DebtorPlanStages");

                    Inner.DebtorPlanStages = value;

                    NotifyPropertyChanged("DebtorPlanStages");
                }
            }
        }

        /// <summary>
        /// Gets or sets Invoices
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<Invoice> Invoices
        {
            get
            {
                return Inner.Invoices;
            }

            set
            {
                // Because the changing notification comes before the write, a handler can still
                // reach the old invoice set while it runs.
                if (Inner.Invoices != value)
                {
                    NotifyPropertyChanging("Invoices");

                    Inner.Invoices = value;

                    NotifyPropertyChanged("Invoices");
                }
            }
        }
    }
}
