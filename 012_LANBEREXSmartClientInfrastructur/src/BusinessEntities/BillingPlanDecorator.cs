/*
 * Wraps a BillingPlan entity so that its settings, audit fields and three relationship sets can be
 * bound and edited with change notification. All state stays on Inner, the wrapped entity from the
 * Decorator base; getters read it directly and setters write it. Each setter follows the same
 * order: compare with the current value and stop if equal. Otherwise it calls
 * NotifyPropertyChanging, assigns, and calls NotifyPropertyChanged with the property's name. Only
 * the scalar members take part in data-contract serialization, and none of them appear in
 * XmlSerializer output.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.Infrastructure.Domain;

    /// <summary>
    /// Decorator class adding extra properties to the BillingPlan entity
    /// </summary>
    [DataContract]
    public class BillingPlanDecorator : Decorator<BillingPlan>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// The given BillingPlan becomes the object every property here delegates to; the decorator
        /// adds notification around it but no storage.
        /// </summary>
        public BillingPlanDecorator(BillingPlan inner)
            : base(inner)
        {
        }

        /// <summary>
        /// DataMember makes DataContractSerializer include the ID and XmlIgnore makes XmlSerializer
        /// skip it; the other scalar properties below are marked the same way.
        /// </summary>
        [DataMember]
        [XmlIgnore()]
        public virtual long BillingPlanID
        {
            get
            {
                return Inner.BillingPlanID;
            }
            set
            {
                if (Inner.BillingPlanID != value)
                {
                    NotifyPropertyChanging("BillingPlanID");
                    Inner.BillingPlanID = value;
                    NotifyPropertyChanged("BillingPlanID");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual bool Enabled
        {
            get
            {
                return Inner.Enabled;
            }
            set
            {
                // A bool has two states, so any assignment that passes this check flips the flag
                // and raises both notifications, for example false to true.
                if (Inner.Enabled != value)
                {
                    // Listeners handling the Changing call can still read the old flag from
                    // Enabled, because the write to Inner happens only on the next line.
                    NotifyPropertyChanging("Enabled");
                    Inner.Enabled = value;
                    NotifyPropertyChanged("Enabled");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual bool OpenBilling
        {
            get
            {
                return Inner.OpenBilling;
            }
            set
            {
                if (Inner.OpenBilling != value)
                {
                    NotifyPropertyChanging("OpenBilling");
                    Inner.OpenBilling = value;
                    NotifyPropertyChanged("OpenBilling");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual bool MandatoryStages
        {
            get
            {
                return Inner.MandatoryStages;
            }
            set
            {
                if (Inner.MandatoryStages != value)
                {
                    NotifyPropertyChanging("MandatoryStages");
                    Inner.MandatoryStages = value;
                    NotifyPropertyChanged("MandatoryStages");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual string PlanName
        {
            get
            {
                return Inner.PlanName;
            }
            set
            {
                // PlanName is compared by string value, so re-entering the same text in a
                // different string instance does nothing; the name is written as given, with no
                // trimming or length check here.
                if (Inner.PlanName != value)
                {
                    NotifyPropertyChanging("PlanName");
                    Inner.PlanName = value;
                    NotifyPropertyChanged("PlanName");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual bool IsDeleted
        {
            get
            {
                return Inner.IsDeleted;
            }
            set
            {
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual byte[] Timestamp
        {
            get
            {
                return Inner.Timestamp;
            }
            set
            {
                // The timestamp array is compared by reference, so the setter treats a different
                // array object as a new value even when its bytes match.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
        public virtual DateTime CreatedOn
        {
            get
            {
                return Inner.CreatedOn;
            }
            set
            {
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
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

        [DataMember]
        [XmlIgnore()]
        public virtual DateTime LastUpdatedOn
        {
            get
            {
                return Inner.LastUpdatedOn;
            }
            set
            {
                // DateTime comparison ignores Kind: a local and a UTC value with equal ticks
                // compare equal, and the setter then keeps the one already stored.
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

        [DataMember]
        [XmlIgnore()]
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

        [DataMember]
        [XmlIgnore()]
        public virtual Guid UniqueID
        {
            get
            {
                return Inner.UniqueID;
            }
            set
            {
                // Guid != compares all sixteen bytes, so only a different identifier passes;
                // assigning the one already stored raises nothing.
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<AccountingMatter> AccountingMatters
        {
            // Without DataMember this set is outside the DataContract, so DataContractSerializer
            // leaves it out, and XmlIgnore removes it from XmlSerializer output too.
            get
            {
                return Inner.AccountingMatters;
            }
            set
            {
                // Adding or removing matters inside the current set does not pass through this
                // setter; only swapping in another set object notifies under the name
                // AccountingMatters.
                if (Inner.AccountingMatters != value)
                {
                    NotifyPropertyChanging("AccountingMatters");
                    Inner.AccountingMatters = value;
                    NotifyPropertyChanged("AccountingMatters");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<BillingPlanStage> BillingPlanStages
        {
            get
            {
                return Inner.BillingPlanStages;
            }
            set
            {
                // The BillingPlan setter on BillingPlanStageDecorator writes only that stage's
                // BillingPlan and BillingPlanID and never touches this set from the decorator
                // side.
                if (Inner.BillingPlanStages != value)
                {
                    NotifyPropertyChanging("BillingPlanStages");
                    Inner.BillingPlanStages = value;
                    NotifyPropertyChanged("BillingPlanStages");
                }
            }
        }

        /// <summary>
        /// marked as Xml ignored because the relationship is not needed at the transmitting end
        /// </summary>
        [XmlIgnore]
        public virtual ObservableSet<Client> Clients
        {
            get
            {
                return Inner.Clients;
            }
            set
            {
                // Passing the set instance already held returns at once; whether two different set
                // objects compare equal depends on ObservableSet's own != operator.
                if (Inner.Clients != value)
                {
                    NotifyPropertyChanging("Clients");
                    Inner.Clients = value;
                    NotifyPropertyChanged("Clients");
                }
            }
        }
    }
}
