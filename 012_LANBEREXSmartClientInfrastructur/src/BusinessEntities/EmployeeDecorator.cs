/*
 * Wraps a domain Employee object and exposes each of its fields through a property that reads from
 * and writes to the base Inner member, so the decorator keeps no employee data of its own. Every
 * setter compares the incoming value with the one currently on Inner. Only when they differ does
 * it raise a changing notification, write through to Inner, and then raise a changed notification,
 * in that order. Scalar fields are marked for data-contract serialization, and every property is
 * hidden from XmlSerializer. The CostCentre and Entity setters also copy the related object's key
 * into the matching ID field on Inner.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// DataContract makes serialization opt-in: DataContractSerializer writes only members marked
    /// DataMember. The collection and navigation properties further down lack that attribute, so
    /// they stay out of the contract. The notification calls in every setter go through
    /// NotifyPropertyChanging and NotifyPropertyChanged, which the base type supplies.
    /// </summary>
    [DataContract]
    public class EmployeeDecorator : Decorator<LANBEREX.Infrastructure.Domain.Employee>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        #region constructor
        /// <summary>
        /// The argument goes straight to the base constructor. Every getter and setter below
        /// reaches employee data only through the base Inner member, with no null check, so a null
        /// Inner makes any of them throw NullReferenceException on first use.
        /// </summary>
        public EmployeeDecorator(LANBEREX.Infrastructure.Domain.Employee inner) : base(inner) { }
        #endregion

        #region properties
        /// <summary>
        /// Shared pattern for every property below: the getter returns the field from Inner, and
        /// the setter does nothing when the new value equals the current one. Otherwise it notifies
        /// changing, assigns, and notifies changed. Because the comparison is against Inner and not
        /// a cached copy, assigning 5 twice in a row yields a single notification pair.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long EmployeeID
        {
            get
            {
                #region Employee EmployeeID getter (Business.Include.cs)
                // Nothing is cached, so a value written straight onto the wrapped Employee shows
                // up here at once, even though no notification was raised for it.
                return Inner.EmployeeID;
                #endregion
            }
            set
            {
                // For long the check is numeric: current 42 and incoming 42 skips the whole block,
                // while 42 to 43 runs it.
                if (Inner.EmployeeID != value)
                {
                    // Called while Inner still holds the old value, so anything reacting to this
                    // notification and reading EmployeeID still sees the previous number.
                    NotifyPropertyChanging("EmployeeID");
                    #region Employee EmployeeID setter (Business.Include.cs)
                    Inner.EmployeeID = value;
                    #endregion
                    // Raised only after Inner holds the new value, so a handler reading the
                    // property at this point sees the update.
                    NotifyPropertyChanged("EmployeeID");
                }
            }
        }

        /// <summary>
        /// Key of the related Entity. The Entity setter further down overwrites this field, but
        /// setting EntityID here leaves Inner.Entity alone. After assigning 7 here, the navigation
        /// object may still carry a different key until Entity is assigned again.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long EntityID
        {
            get
            {
                #region Employee EntityID getter (Business.Include.cs)
                return Inner.EntityID;
                #endregion
            }
            set
            {
                if (Inner.EntityID != value)
                {
                    // Only the name EntityID is announced from this setter, so listeners of Entity
                    // get no event when just the key changes.
                    NotifyPropertyChanging("EntityID");
                    #region Employee EntityID setter (Business.Include.cs)
                    Inner.EntityID = value;
                    #endregion
                    NotifyPropertyChanged("EntityID");
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros. With 150.0 stored, assigning 150.00 counts as
        /// equal, so no notification is raised and Inner keeps 150.0 with its original scale.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DefaultRate
        {
            get
            {
                #region Employee DefaultRate getter (Business.Include.cs)
                return Inner.DefaultRate;
                #endregion
            }
            set
            {
                if (Inner.DefaultRate != value)
                {
                    // Reached only for a numerically different rate, such as 150 to 175; a change
                    // in scale alone never gets here.
                    NotifyPropertyChanging("DefaultRate");
                    #region Employee DefaultRate setter (Business.Include.cs)
                    Inner.DefaultRate = value;
                    #endregion
                    NotifyPropertyChanged("DefaultRate");
                }
            }
        }

        /// <summary>
        /// With only two possible values, every accepted assignment is a flip, false to true or
        /// true to false, and each flip produces exactly one changing/changed pair.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsSystem
        {
            get
            {
                #region Employee IsSystem getter (Business.Include.cs)
                return Inner.IsSystem;
                #endregion
            }
            set
            {
                if (Inner.IsSystem != value)
                {
                    NotifyPropertyChanging("IsSystem");
                    #region Employee IsSystem setter (Business.Include.cs)
                    Inner.IsSystem = value;
                    #endregion
                    NotifyPropertyChanged("IsSystem");
                }
            }
        }

        /// <summary>
        /// Written through independently of IsSystem and IsDeleted; setting one flag never alters
        /// the others.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool Inactive
        {
            get
            {
                #region Employee Inactive getter (Business.Include.cs)
                return Inner.Inactive;
                #endregion
            }
            set
            {
                if (Inner.Inactive != value)
                {
                    NotifyPropertyChanging("Inactive");
                    #region Employee Inactive setter (Business.Include.cs)
                    Inner.Inactive = value;
                    #endregion
                    NotifyPropertyChanged("Inactive");
                }
            }
        }

        /// <summary>
        /// Arrays have no value equality operator in C#, so this check compares references.
        /// Assigning a new array holding the same bytes as the current one still counts as a change
        /// and raises both notifications.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get
            {
                #region Employee Timestamp getter (Business.Include.cs)
                return Inner.Timestamp;
                #endregion
            }
            set
            {
                // Changing bytes inside the array Inner already holds never passes through this
                // setter, so such edits go unannounced. A null to null assignment is skipped,
                // while replacing an array with null notifies.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    #region Employee Timestamp setter (Business.Include.cs)
                    Inner.Timestamp = value;
                    #endregion
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }

        /// <summary>
        /// DateTime equality compares Ticks only and ignores Kind. A Utc value and a Local value
        /// with the same tick count are equal, so the assignment is skipped and Inner keeps its
        /// original Kind.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get
            {
                #region Employee CreatedOn getter (Business.Include.cs)
                return Inner.CreatedOn;
                #endregion
            }
            set
            {
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    #region Employee CreatedOn setter (Business.Include.cs)
                    Inner.CreatedOn = value;
                    #endregion
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        /// <summary>
        /// String != compares contents ordinally and case-sensitively. Another instance with the
        /// same text is no change, while "Admin" to "admin" is a change. Null versus an empty
        /// string also counts as a change and notifies.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy
        {
            get
            {
                #region Employee CreatedBy getter (Business.Include.cs)
                return Inner.CreatedBy;
                #endregion
            }
            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    #region Employee CreatedBy setter (Business.Include.cs)
                    Inner.CreatedBy = value;
                    #endregion
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }

        /// <summary>
        /// Follows the same Ticks-only comparison as CreatedOn. Nothing in this class stamps this
        /// value when other properties change; it moves only when a caller assigns it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime LastUpdatedOn
        {
            get
            {
                #region Employee LastUpdatedOn getter (Business.Include.cs)
                return Inner.LastUpdatedOn;
                #endregion
            }
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    #region Employee LastUpdatedOn setter (Business.Include.cs)
                    Inner.LastUpdatedOn = value;
                    #endregion
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

        /// <summary>
        /// Set only by explicit assignment, like CreatedBy; no other setter here updates it as a
        /// side effect.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy
        {
            get
            {
                #region Employee LastUpdatedBy getter (Business.Include.cs)
                return Inner.LastUpdatedBy;
                #endregion
            }
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    #region Employee LastUpdatedBy setter (Business.Include.cs)
                    Inner.LastUpdatedBy = value;
                    #endregion
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }

        /// <summary>
        /// A plain flag written through to Inner. Setting it to true does not remove the employee
        /// from any of the collections below and does not touch any other field.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool IsDeleted
        {
            get
            {
                #region Employee IsDeleted getter (Business.Include.cs)
                return Inner.IsDeleted;
                #endregion
            }
            set
            {
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    #region Employee IsDeleted setter (Business.Include.cs)
                    Inner.IsDeleted = value;
                    #endregion
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Stored separately from LedesJobTitleCode; changing one never updates the other, so
        /// callers must keep both in step themselves.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string JobTitle
        {
            get
            {
                #region Employee JobTitle getter (Business.Include.cs)
                return Inner.JobTitle;
                #endregion
			}
            set
            {
                if (Inner.JobTitle != value)
                {
                    NotifyPropertyChanging("JobTitle");
                    #region Employee JobTitle setter (Business.Include.cs)
                    Inner.JobTitle = value;
                    #endregion
                    NotifyPropertyChanged("JobTitle");
                }
            }
        }

        /// <summary>
        /// Held as text, so a value such as "007" keeps its leading zeros. Equality is by content,
        /// as for the other string properties.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string EmployeeNumber
        {
            get
            {
                #region Employee EmployeeNumber getter (Business.Include.cs)
                return Inner.EmployeeNumber;
                #endregion
			}
            set
            {
                if (Inner.EmployeeNumber != value)
                {
                    NotifyPropertyChanging("EmployeeNumber");
                    #region Employee EmployeeNumber setter (Business.Include.cs)
                    Inner.EmployeeNumber = value;
                    #endregion
                    NotifyPropertyChanged("EmployeeNumber");
                }
            }
        }

        /// <summary>
        /// Lifted nullable comparison: null to null is equal and skipped, null to 0 is a change
        /// because a missing value differs from zero, and 8 to 8 is skipped.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual int? DailyTargetUnits
        {
            get
            {
                #region Employee DailyTargetUnits getter (Business.Include.cs)
                return Inner.DailyTargetUnits;
                #endregion
			}
            set
            {
                // When either side is null, != on int? is true unless both are null, which is why
                // clearing a target to null still raises notifications.
                if (Inner.DailyTargetUnits != value)
                {
                    NotifyPropertyChanging("DailyTargetUnits");
                    #region Employee DailyTargetUnits setter (Business.Include.cs)
                    Inner.DailyTargetUnits = value;
                    #endregion
                    NotifyPropertyChanged("DailyTargetUnits");
                }
            }
        }

        /// <summary>
        /// Typed as string, while DailyTargetUnits is int?. This class neither parses nor validates
        /// the text and never derives one field from the other.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string PerDayTargetUnits
        {
            get
            {
                #region Employee PerDayTargetUnits getter (Business.Include.cs)
                return Inner.PerDayTargetUnits;
                #endregion
			}
            set
            {
                if (Inner.PerDayTargetUnits != value)
                {
                    NotifyPropertyChanging("PerDayTargetUnits");
                    #region Employee PerDayTargetUnits setter (Business.Include.cs)
                    Inner.PerDayTargetUnits = value;
                    #endregion
                    NotifyPropertyChanged("PerDayTargetUnits");
                }
            }
        }

        /// <summary>
        /// No link to DailyTargetUnits is computed here; a daily value of 8 does not produce a
        /// weekly 40, and each must be assigned on its own.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual int? WeeklyTargetUnits
        {
            get
            {
                #region Employee WeeklyTargetUnits getter (Business.Include.cs)
                return Inner.WeeklyTargetUnits;
                #endregion
			}
            set
            {
                if (Inner.WeeklyTargetUnits != value)
                {
                    NotifyPropertyChanging("WeeklyTargetUnits");
                    #region Employee WeeklyTargetUnits setter (Business.Include.cs)
                    Inner.WeeklyTargetUnits = value;
                    #endregion
                    NotifyPropertyChanged("WeeklyTargetUnits");
                }
            }
        }

        /// <summary>
        /// Nullable decimal combines both rules above: null versus 0m is a change, while 100.0m
        /// versus 100.00m is equal and skipped.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal? DailyTargetAmount
        {
            get
            {
                #region Employee DailyTargetAmount getter (Business.Include.cs)
                return Inner.DailyTargetAmount;
                #endregion
			}
            set
            {
                // A null stored amount compared with any number enters the block, so setting a
                // first target from null always notifies.
                if (Inner.DailyTargetAmount != value)
                {
                    NotifyPropertyChanging("DailyTargetAmount");
                    #region Employee DailyTargetAmount setter (Business.Include.cs)
                    Inner.DailyTargetAmount = value;
                    #endregion
                    NotifyPropertyChanged("DailyTargetAmount");
                }
            }
        }

        /// <summary>
        /// Text held next to a numeric sibling, as with PerDayTargetUnits. Whitespace counts in the
        /// ordinal comparison, so " 5" replacing "5" raises notifications.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string PerDayTargetAmount
        {
            get
            {
                #region Employee PerDayTargetAmount getter (Business.Include.cs)
                return Inner.PerDayTargetAmount;
                #endregion
			}
            set
            {
                if (Inner.PerDayTargetAmount != value)
                {
                    NotifyPropertyChanging("PerDayTargetAmount");
                    #region Employee PerDayTargetAmount setter (Business.Include.cs)
                    Inner.PerDayTargetAmount = value;
                    #endregion
                    NotifyPropertyChanged("PerDayTargetAmount");
                }
            }
        }

        /// <summary>
        /// Independent of DailyTargetAmount; neither setter reads the other, and no total or ratio
        /// is computed in this class.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal? WeeklyTargetAmount
        {
            get
            {
                #region Employee WeeklyTargetAmount getter (Business.Include.cs)
                return Inner.WeeklyTargetAmount;
                #endregion
			}
            set
            {
                if (Inner.WeeklyTargetAmount != value)
                {
                    NotifyPropertyChanging("WeeklyTargetAmount");
                    #region Employee WeeklyTargetAmount setter (Business.Include.cs)
                    Inner.WeeklyTargetAmount = value;
                    #endregion
                    NotifyPropertyChanged("WeeklyTargetAmount");
                }
            }
        }

        /// <summary>
        /// The non-chargeable group mirrors the chargeable targets above field for field and type
        /// for type. None of its setters reads or writes the chargeable fields.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual int? DailyNonChargeableTargetUnits
        {
            get
            {
                #region Employee DailyNonChargeableTargetUnits getter (Business.Include.cs)
                return Inner.DailyNonChargeableTargetUnits;
                #endregion
			}
            set
            {
                // Same lifted comparison as DailyTargetUnits: null to 0 notifies, 0 to 0 does not.
                if (Inner.DailyNonChargeableTargetUnits != value)
                {
                    NotifyPropertyChanging("DailyNonChargeableTargetUnits");
                    #region Employee DailyNonChargeableTargetUnits setter (Business.Include.cs)
                    Inner.DailyNonChargeableTargetUnits = value;
                    #endregion
                    NotifyPropertyChanged("DailyNonChargeableTargetUnits");
                }
            }
        }

        /// <summary>
        /// String counterpart of DailyNonChargeableTargetUnits, kept unparsed and unsynchronised,
        /// like PerDayTargetUnits.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string PerDayNonChargeableTargetUnits
        {
            get
            {
                #region Employee PerDayNonChargeableTargetUnits getter (Business.Include.cs)
                return Inner.PerDayNonChargeableTargetUnits;
                #endregion
			}
            set
            {
                if (Inner.PerDayNonChargeableTargetUnits != value)
                {
                    NotifyPropertyChanging("PerDayNonChargeableTargetUnits");
                    #region Employee PerDayNonChargeableTargetUnits setter (Business.Include.cs)
                    Inner.PerDayNonChargeableTargetUnits = value;
                    #endregion
                    NotifyPropertyChanged("PerDayNonChargeableTargetUnits");
                }
            }
        }

        /// <summary>
        /// Weekly non-chargeable units are never computed from the daily figure; both are stored
        /// exactly as assigned.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual int? WeeklyNonChargeableTargetUnits
        {
            get
            {
                #region Employee WeeklyNonChargeableTargetUnits getter (Business.Include.cs)
                return Inner.WeeklyNonChargeableTargetUnits;
                #endregion
			}
            set
            {
                if (Inner.WeeklyNonChargeableTargetUnits != value)
                {
                    NotifyPropertyChanging("WeeklyNonChargeableTargetUnits");
                    #region Employee WeeklyNonChargeableTargetUnits setter (Business.Include.cs)
                    Inner.WeeklyNonChargeableTargetUnits = value;
                    #endregion
                    NotifyPropertyChanged("WeeklyNonChargeableTargetUnits");
                }
            }
        }

        /// <summary>
        /// Decimal rules apply here too: 0m and 0.00m are equal, so swapping one for the other is
        /// silently skipped.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal? DailyNonChargeableTargetAmount
        {
            get
            {
                #region Employee DailyNonChargeableTargetAmount getter (Business.Include.cs)
                return Inner.DailyNonChargeableTargetAmount;
                #endregion
			}
            set
            {
                if (Inner.DailyNonChargeableTargetAmount != value)
                {
                    NotifyPropertyChanging("DailyNonChargeableTargetAmount");
                    #region Employee DailyNonChargeableTargetAmount setter (Business.Include.cs)
                    Inner.DailyNonChargeableTargetAmount = value;
                    #endregion
                    NotifyPropertyChanged("DailyNonChargeableTargetAmount");
                }
            }
        }

        /// <summary>
        /// Free text on Inner; no format or numeric content is checked before it is written.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string PerDayNonChargeableTargetAmount
        {
            get
            {
                #region Employee PerDayNonChargeableTargetAmount getter (Business.Include.cs)
                return Inner.PerDayNonChargeableTargetAmount;
                #endregion
			}
            set
            {
                if (Inner.PerDayNonChargeableTargetAmount != value)
                {
                    NotifyPropertyChanging("PerDayNonChargeableTargetAmount");
                    #region Employee PerDayNonChargeableTargetAmount setter (Business.Include.cs)
                    Inner.PerDayNonChargeableTargetAmount = value;
                    #endregion
                    NotifyPropertyChanged("PerDayNonChargeableTargetAmount");
                }
            }
        }

        /// <summary>
        /// Last of the non-chargeable targets. A null to null assignment is skipped, and any other
        /// difference notifies under this property's own name.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal? WeeklyNonChargeableTargetAmount
        {
            get
            {
                #region Employee WeeklyNonChargeableTargetAmount getter (Business.Include.cs)
                return Inner.WeeklyNonChargeableTargetAmount;
                #endregion
			}
            set
            {
                if (Inner.WeeklyNonChargeableTargetAmount != value)
                {
                    NotifyPropertyChanging("WeeklyNonChargeableTargetAmount");
                    #region Employee WeeklyNonChargeableTargetAmount setter (Business.Include.cs)
                    Inner.WeeklyNonChargeableTargetAmount = value;
                    #endregion
                    NotifyPropertyChanged("WeeklyNonChargeableTargetAmount");
                }
            }
        }

        /// <summary>
        /// Plain text with no uniqueness or format rule enforced here; null, empty and whitespace
        /// values are all written through once they differ from the current value.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string ExternalID
        {
            get
            {
                #region Employee ExternalID getter (Business.Include.cs)
                return Inner.ExternalID;
                #endregion
			}
            set
            {
                if (Inner.ExternalID != value)
                {
                    NotifyPropertyChanging("ExternalID");
                    #region Employee ExternalID setter (Business.Include.cs)
                    Inner.ExternalID = value;
                    #endregion
                    NotifyPropertyChanged("ExternalID");
                }
            }
        }

        /// <summary>
        /// Not tied to CostCentre or CostCentreID, so assigning a different cost centre leaves this
        /// name as it was.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string DepartmentName
        {
            get
            {
                #region Employee DepartmentName getter (Business.Include.cs)
                return Inner.DepartmentName;
                #endregion
			}
            set
            {
                if (Inner.DepartmentName != value)
                {
                    NotifyPropertyChanging("DepartmentName");
                    #region Employee DepartmentName setter (Business.Include.cs)
                    Inner.DepartmentName = value;
                    #endregion
                    NotifyPropertyChanged("DepartmentName");
                }
            }
        }

        /// <summary>
        /// Setting this key directly does not replace Inner.CostCentre, whereas the CostCentre
        /// setter further down rewrites this key. Assigning 12 here while the CostCentre object's
        /// key is 9 leaves the two disagreeing until one of them is set again.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long? CostCentreID
        {
            get
            {
                #region Employee CostCentreID getter (Business.Include.cs)
                return Inner.CostCentreID;
                #endregion
			}
            set
            {
                // Nullable comparison as elsewhere: clearing a key of 12 to null notifies, and
                // null to null does nothing.
                if (Inner.CostCentreID != value)
                {
                    NotifyPropertyChanging("CostCentreID");
                    #region Employee CostCentreID setter (Business.Include.cs)
                    Inner.CostCentreID = value;
                    #endregion
                    NotifyPropertyChanged("CostCentreID");
                }
            }
        }

        /// <summary>
        /// Nullable key with no navigation property among these members, so no other setter in this
        /// class writes to it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long? RateSetID
        {
            get
            {
                #region Employee RateSetID getter (Business.Include.cs)
                return Inner.RateSetID;
                #endregion
			}
            set
            {
                if (Inner.RateSetID != value)
                {
                    NotifyPropertyChanging("RateSetID");
                    #region Employee RateSetID setter (Business.Include.cs)
                    Inner.RateSetID = value;
                    #endregion
                    NotifyPropertyChanged("RateSetID");
                }
            }
        }

        /// <summary>
        /// Guid equality compares all of its bytes, so only a different Guid enters the block.
        /// Nothing in this class generates a Guid; the value is whatever Inner holds or a caller
        /// assigns.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual Guid UniqueID
        {
            get
            {
                #region Employee UniqueID getter (Business.Include.cs)
                return Inner.UniqueID;
                #endregion
			}
            set
            {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    #region Employee UniqueID setter (Business.Include.cs)
                    Inner.UniqueID = value;
                    #endregion
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }

        /// <summary>
        /// Text value passed through unchanged, with the usual ordinal, case-sensitive comparison
        /// deciding whether notifications fire.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string StorageID
        {
            get
            {
                #region Employee StorageID getter (Business.Include.cs)
                return Inner.StorageID;
                #endregion
			}
            set
            {
                if (Inner.StorageID != value)
                {
                    NotifyPropertyChanging("StorageID");
                    #region Employee StorageID setter (Business.Include.cs)
                    Inner.StorageID = value;
                    #endregion
                    NotifyPropertyChanged("StorageID");
                }
            }
        }

        /// <summary>
        /// Flag stored independently of the other booleans; flipping it affects nothing else on
        /// Inner.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool CreditController
        {
            get
            {
                #region Employee CreditController getter (Business.Include.cs)
                return Inner.CreditController;
                #endregion
			}
            set
            {
                if (Inner.CreditController != value)
                {
                    NotifyPropertyChanging("CreditController");
                    #region Employee CreditController setter (Business.Include.cs)
                    Inner.CreditController = value;
                    #endregion
                    NotifyPropertyChanged("CreditController");
                }
            }
        }

        /// <summary>
        /// Written through like the other flags. Nothing here acts on the fee collections when it
        /// changes; it only records the value.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool ReallocateFees
        {
            get
            {
                #region Employee ReallocateFees getter (Business.Include.cs)
                return Inner.ReallocateFees;
                #endregion
			}
            set
            {
                if (Inner.ReallocateFees != value)
                {
                    NotifyPropertyChanging("ReallocateFees");
                    #region Employee ReallocateFees setter (Business.Include.cs)
                    Inner.ReallocateFees = value;
                    #endregion
                    NotifyPropertyChanged("ReallocateFees");
                }
            }
        }

        /// <summary>
        /// Kept separate from JobTitle, with no lookup or validation against a list of codes in
        /// this class.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LedesJobTitleCode
        {
            get
            {
                #region Employee LedesJobTitleCode getter (Business.Include.cs)
                return Inner.LedesJobTitleCode;
                #endregion
			}
            set
            {
                if (Inner.LedesJobTitleCode != value)
                {
                    NotifyPropertyChanging("LedesJobTitleCode");
                    #region Employee LedesJobTitleCode setter (Business.Include.cs)
                    Inner.LedesJobTitleCode = value;
                    #endregion
                    NotifyPropertyChanged("LedesJobTitleCode");
                }
            }
        }

        /// <summary>
        /// Collection properties start here. They carry XmlIgnore but no DataMember, so they are
        /// outside both XML and data-contract serialization of this decorator. The setter only
        /// swaps the whole set on Inner, so items added to or removed from a set never pass through
        /// it and raise no notification from the decorator.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.ApprovalJob> ApprovalJobs
        {
            get
            {
                #region Employee ApprovalJobs getter (Collections.cs)
                return Inner.ApprovalJobs;
                #endregion
            }
            set
            {
                if (Inner.ApprovalJobs != value)
                {
                    NotifyPropertyChanging("ApprovalJobs");
                    #region Employee ApprovalJobs setter (Collections.cs)
                    Inner.ApprovalJobs = value;
                    #endregion
                    NotifyPropertyChanged("ApprovalJobs");
                }
            }
        }

        /// <summary>
        /// The getter hands back whatever set Inner exposes, with no wrapping or filtering added
        /// here.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.ApprovalTask> ApprovalTasksApproved
        {
            get
            {
                #region Employee ApprovalTasksApproved getter (Collections.cs)
                return Inner.ApprovalTasksApproved;
                #endregion
            }
            set
            {
                if (Inner.ApprovalTasksApproved != value)
                {
                    NotifyPropertyChanging("ApprovalTasksApproved");
                    #region Employee ApprovalTasksApproved setter (Collections.cs)
                    Inner.ApprovalTasksApproved = value;
                    #endregion
                    NotifyPropertyChanged("ApprovalTasksApproved");
                }
            }
        }

        /// <summary>
        /// One of four ChequeRequisition sets on this class: approved, issued, released and
        /// requested. Each has its own notification name, so replacing one leaves the other three
        /// untouched.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.ChequeRequisition> ApprovedChequeRequisitions
        {
            get
            {
                #region Employee ApprovedChequeRequisitions getter (Collections.cs)
                return Inner.ApprovedChequeRequisitions;
                #endregion
            }
            set
            {
                if (Inner.ApprovedChequeRequisitions != value)
                {
                    NotifyPropertyChanging("ApprovedChequeRequisitions");
                    #region Employee ApprovedChequeRequisitions setter (Collections.cs)
                    Inner.ApprovedChequeRequisitions = value;
                    #endregion
                    NotifyPropertyChanged("ApprovedChequeRequisitions");
                }
            }
        }

        /// <summary>
        /// Two Invoice sets exist, this one and Invoices further down. They are separate
        /// properties, and this class does not keep them in sync or check that an invoice sits in
        /// both.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.Invoice> ApprovedInvoices
        {
            get
            {
                #region Employee ApprovedInvoices getter (Collections.cs)
                return Inner.ApprovedInvoices;
                #endregion
            }
            set
            {
                if (Inner.ApprovedInvoices != value)
                {
                    NotifyPropertyChanging("ApprovedInvoices");
                    #region Employee ApprovedInvoices setter (Collections.cs)
                    Inner.ApprovedInvoices = value;
                    #endregion
                    NotifyPropertyChanged("ApprovedInvoices");
                }
            }
        }

        /// <summary>
        /// Unlike the plain collections, this navigation setter writes two fields on Inner, the
        /// related object and its key.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.CostCentre CostCentre
        {
            get
            {
                #region Employee CostCentre getter (Collections.cs)
                return Inner.CostCentre;
                #endregion
            }
            set
            {
                // The guard looks only at the CostCentre object. Reassigning the object already
                // held skips the block, so a CostCentreID changed separately is not brought back
                // in line by that assignment.
                if (Inner.CostCentre != value)
                {
                    NotifyPropertyChanging("CostCentre");
                    #region Employee CostCentre setter (Collections.cs)
                    Inner.CostCentre = value;
                    // Keeps the key in step with the object: a null cost centre clears
                    // CostCentreID to null, and a cost centre whose CostCenterID is 9 stores 9.
                    // The member read from value is spelled CostCenterID, unlike the CostCentreID
                    // field it fills.
                    Inner.CostCentreID = (value == null ? null : value.CostCenterID);
                    #endregion
                    // Only the name CostCentre is announced, although CostCentreID was also
                    // rewritten above. Listeners bound to CostCentreID therefore learn of this
                    // change only if they also watch CostCentre.
                    NotifyPropertyChanged("CostCentre");
                }
            }
        }

        /// <summary>
        /// Holds PaperDocument items under the name Documents. The notifications carry "Documents",
        /// which matters when handlers match on the property name.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.PaperDocument> Documents
        {
            get
            {
                #region Employee Documents getter (Collections.cs)
                return Inner.Documents;
                #endregion
            }
            set
            {
                if (Inner.Documents != value)
                {
                    NotifyPropertyChanging("Documents");
                    #region Employee Documents setter (Collections.cs)
                    Inner.Documents = value;
                    #endregion
                    NotifyPropertyChanged("Documents");
                }
            }
        }

        /// <summary>
        /// Whole-set replacement only; billing grades are not consulted by DefaultRate or any other
        /// setter in this class.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.EmployeeBillingGrade> EmployeeBillingGrades
        {
            get
            {
                #region Employee EmployeeBillingGrades getter (Collections.cs)
                return Inner.EmployeeBillingGrades;
                #endregion
            }
            set
            {
                if (Inner.EmployeeBillingGrades != value)
                {
                    NotifyPropertyChanging("EmployeeBillingGrades");
                    #region Employee EmployeeBillingGrades setter (Collections.cs)
                    Inner.EmployeeBillingGrades = value;
                    #endregion
                    NotifyPropertyChanged("EmployeeBillingGrades");
                }
            }
        }

        /// <summary>
        /// Independent of the target fields above; replacing this set does not change any daily or
        /// weekly target value.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.EmployeeBudget> EmployeeBudgets
        {
            get
            {
                #region Employee EmployeeBudgets getter (Collections.cs)
                return Inner.EmployeeBudgets;
                #endregion
            }
            set
            {
                if (Inner.EmployeeBudgets != value)
                {
                    NotifyPropertyChanging("EmployeeBudgets");
                    #region Employee EmployeeBudgets setter (Collections.cs)
                    Inner.EmployeeBudgets = value;
                    #endregion
                    NotifyPropertyChanged("EmployeeBudgets");
                }
            }
        }

        /// <summary>
        /// Swapping this set leaves EmployeeMatters and every other collection as they were; no
        /// cross-collection update happens here.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.EmployeeClient> EmployeeClients
        {
            get
            {
                #region Employee EmployeeClients getter (Collections.cs)
                return Inner.EmployeeClients;
                #endregion
            }
            set
            {
                if (Inner.EmployeeClients != value)
                {
                    NotifyPropertyChanging("EmployeeClients");
                    #region Employee EmployeeClients setter (Collections.cs)
                    Inner.EmployeeClients = value;
                    #endregion
                    NotifyPropertyChanged("EmployeeClients");
                }
            }
        }

        /// <summary>
        /// Same whole-set semantics: the old set on Inner is simply replaced by the new reference,
        /// with nothing copied across.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.EmployeeMatter> EmployeeMatters
        {
            get
            {
                #region Employee EmployeeMatters getter (Collections.cs)
                return Inner.EmployeeMatters;
                #endregion
            }
            set
            {
                if (Inner.EmployeeMatters != value)
                {
                    NotifyPropertyChanging("EmployeeMatters");
                    #region Employee EmployeeMatters setter (Collections.cs)
                    Inner.EmployeeMatters = value;
                    #endregion
                    NotifyPropertyChanged("EmployeeMatters");
                }
            }
        }

        /// <summary>
        /// The notification name is "EmployeePropertyValues", matching the property exactly, as
        /// every setter here uses its own name string.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.EmployeePropertyValue> EmployeePropertyValues
        {
            get
            {
                #region Employee EmployeePropertyValues getter (Collections.cs)
                return Inner.EmployeePropertyValues;
                #endregion
            }
            set
            {
                if (Inner.EmployeePropertyValues != value)
                {
                    NotifyPropertyChanging("EmployeePropertyValues");
                    #region Employee EmployeePropertyValues setter (Collections.cs)
                    Inner.EmployeePropertyValues = value;
                    #endregion
                    NotifyPropertyChanged("EmployeePropertyValues");
                }
            }
        }

        /// <summary>
        /// Second navigation property that syncs a key: assigning an entity also stores its
        /// EntityID on Inner.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.Entity Entity
        {
            get
            {
                #region Employee Entity getter (Navigation.Generated.cs)
                return Inner.Entity;
                #endregion
            }
            set
            {
                // Compares the Entity object only, as CostCentre does. Assigning the object
                // already held leaves EntityID as it is, even if that key was changed directly.
                if (Inner.Entity != value)
                {
                    NotifyPropertyChanging("Entity");
                    #region Employee Entity setter (Navigation.Generated.cs)
                    Inner.Entity = value;
                    // EntityID is a non-nullable long, so a null entity is recorded as key 0
                    // rather than null, and an entity whose EntityID is 31 stores 31.
                    Inner.EntityID = (value==null ? 0: value.EntityID );
                    #endregion
                    // As with CostCentre, only "Entity" is announced here, not "EntityID", even
                    // though both fields changed.
                    NotifyPropertyChanged("Entity");
                }
            }
        }

        /// <summary>
        /// Whole-set swap with the usual guard; events already in the old set are not moved into
        /// the new one.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.Event> Events
        {
            get
            {
                #region Employee Events getter (Collections.cs)
                return Inner.Events;
                #endregion
            }
            set
            {
                if (Inner.Events != value)
                {
                    NotifyPropertyChanging("Events");
                    #region Employee Events setter (Collections.cs)
                    Inner.Events = value;
                    #endregion
                    NotifyPropertyChanged("Events");
                }
            }
        }

        /// <summary>
        /// Separate from Invoices and ApprovedInvoices; replacing the items leaves those invoice
        /// sets unchanged.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.InvoiceItem> InvoiceItems
        {
            get
            {
                #region Employee InvoiceItems getter (Collections.cs)
                return Inner.InvoiceItems;
                #endregion
            }
            set
            {
                if (Inner.InvoiceItems != value)
                {
                    NotifyPropertyChanging("InvoiceItems");
                    #region Employee InvoiceItems setter (Collections.cs)
                    Inner.InvoiceItems = value;
                    #endregion
                    NotifyPropertyChanged("InvoiceItems");
                }
            }
        }

        /// <summary>
        /// Second Invoice set, alongside ApprovedInvoices, with its own notification name
        /// "Invoices".
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.Invoice> Invoices
        {
            get
            {
                #region Employee Invoices getter (Collections.cs)
                return Inner.Invoices;
                #endregion
            }
            set
            {
                if (Inner.Invoices != value)
                {
                    NotifyPropertyChanging("Invoices");
                    #region Employee Invoices setter (Collections.cs)
                    Inner.Invoices = value;
                    #endregion
                    NotifyPropertyChanged("Invoices");
                }
            }
        }

        /// <summary>
        /// Second of the four ChequeRequisition sets; replacing it has no effect on the approved,
        /// released or requested sets.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.ChequeRequisition> IssuedChequeRequisitions
        {
            get
            {
                #region Employee IssuedChequeRequisitions getter (Collections.cs)
                return Inner.IssuedChequeRequisitions;
                #endregion
            }
            set
            {
                if (Inner.IssuedChequeRequisitions != value)
                {
                    NotifyPropertyChanging("IssuedChequeRequisitions");
                    #region Employee IssuedChequeRequisitions setter (Collections.cs)
                    Inner.IssuedChequeRequisitions = value;
                    #endregion
                    NotifyPropertyChanged("IssuedChequeRequisitions");
                }
            }
        }

        /// <summary>
        /// Set replacement only; no balance or account data is derived here when it changes.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.JournalAccount> JournalAccounts
        {
            get
            {
                #region Employee JournalAccounts getter (Collections.cs)
                return Inner.JournalAccounts;
                #endregion
            }
            set
            {
                if (Inner.JournalAccounts != value)
                {
                    NotifyPropertyChanging("JournalAccounts");
                    #region Employee JournalAccounts setter (Collections.cs)
                    Inner.JournalAccounts = value;
                    #endregion
                    NotifyPropertyChanged("JournalAccounts");
                }
            }
        }

        /// <summary>
        /// One of three Lodgement sets: lodged, processed and received. Each is replaced and
        /// announced on its own.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.Lodgement> LodgedLodgements
        {
            get
            {
                #region Employee LodgedLodgements getter (Collections.cs)
                return Inner.LodgedLodgements;
                #endregion
            }
            set
            {
                if (Inner.LodgedLodgements != value)
                {
                    NotifyPropertyChanging("LodgedLodgements");
                    #region Employee LodgedLodgements setter (Collections.cs)
                    Inner.LodgedLodgements = value;
                    #endregion
                    NotifyPropertyChanged("LodgedLodgements");
                }
            }
        }

        /// <summary>
        /// Processed counterpart of LodgedLodgements; a lodgement moving from one state to another
        /// must be moved between sets by the caller, not by this class.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.Lodgement> ProcessedLodgements
        {
            get
            {
                #region Employee ProcessedLodgements getter (Collections.cs)
                return Inner.ProcessedLodgements;
                #endregion
            }
            set
            {
                if (Inner.ProcessedLodgements != value)
                {
                    NotifyPropertyChanging("ProcessedLodgements");
                    #region Employee ProcessedLodgements setter (Collections.cs)
                    Inner.ProcessedLodgements = value;
                    #endregion
                    NotifyPropertyChanged("ProcessedLodgements");
                }
            }
        }

        /// <summary>
        /// Not linked to RateSetID or DefaultRate; replacing this set changes neither.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.RateDefinition> RateDefinitions
        {
            get
            {
                #region Employee RateDefinitions getter (Collections.cs)
                return Inner.RateDefinitions;
                #endregion
            }
            set
            {
                if (Inner.RateDefinitions != value)
                {
                    NotifyPropertyChanging("RateDefinitions");
                    #region Employee RateDefinitions setter (Collections.cs)
                    Inner.RateDefinitions = value;
                    #endregion
                    NotifyPropertyChanged("RateDefinitions");
                }
            }
        }

        /// <summary>
        /// Third Lodgement set. Like the other two, it is swapped whole, and edits inside the set
        /// are not announced by this decorator.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.Lodgement> ReceivedLodgements
        {
            get
            {
                #region Employee ReceivedLodgements getter (Collections.cs)
                return Inner.ReceivedLodgements;
                #endregion
            }
            set
            {
                if (Inner.ReceivedLodgements != value)
                {
                    NotifyPropertyChanging("ReceivedLodgements");
                    #region Employee ReceivedLodgements setter (Collections.cs)
                    Inner.ReceivedLodgements = value;
                    #endregion
                    NotifyPropertyChanged("ReceivedLodgements");
                }
            }
        }

        /// <summary>
        /// Third of the four ChequeRequisition sets; its setter touches only this one.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.ChequeRequisition> ReleasedChequeRequisitions
        {
            get
            {
                #region Employee ReleasedChequeRequisitions getter (Collections.cs)
                return Inner.ReleasedChequeRequisitions;
                #endregion
            }
            set
            {
                if (Inner.ReleasedChequeRequisitions != value)
                {
                    NotifyPropertyChanging("ReleasedChequeRequisitions");
                    #region Employee ReleasedChequeRequisitions setter (Collections.cs)
                    Inner.ReleasedChequeRequisitions = value;
                    #endregion
                    NotifyPropertyChanged("ReleasedChequeRequisitions");
                }
            }
        }

        /// <summary>
        /// Last ChequeRequisition set. Replacing it announces "RequestedChequeRequisitions" and
        /// nothing else.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.ChequeRequisition> RequestedChequeRequisitions
        {
            get
            {
                #region Employee RequestedChequeRequisitions getter (Collections.cs)
                return Inner.RequestedChequeRequisitions;
                #endregion
            }
            set
            {
                if (Inner.RequestedChequeRequisitions != value)
                {
                    NotifyPropertyChanging("RequestedChequeRequisitions");
                    #region Employee RequestedChequeRequisitions setter (Collections.cs)
                    Inner.RequestedChequeRequisitions = value;
                    #endregion
                    NotifyPropertyChanged("RequestedChequeRequisitions");
                }
            }
        }

        /// <summary>
        /// Whole-set swap with the same guard and notification order as the other collections.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.SafeCustodyHistory> SafeCustodyHistories
        {
            get
            {
                #region Employee SafeCustodyHistories getter (Collections.cs)
                return Inner.SafeCustodyHistories;
                #endregion
            }
            set
            {
                if (Inner.SafeCustodyHistories != value)
                {
                    NotifyPropertyChanging("SafeCustodyHistories");
                    #region Employee SafeCustodyHistories setter (Collections.cs)
                    Inner.SafeCustodyHistories = value;
                    #endregion
                    NotifyPropertyChanged("SafeCustodyHistories");
                }
            }
        }

        /// <summary>
        /// Tasks and Tasks1 hold the same element type but are separate sets on Inner with separate
        /// notification names. Assigning one never alters the other.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.Task> Tasks
        {
            get
            {
                #region Employee Tasks getter (Collections.cs)
                return Inner.Tasks;
                #endregion
            }
            set
            {
                if (Inner.Tasks != value)
                {
                    NotifyPropertyChanging("Tasks");
                    #region Employee Tasks setter (Collections.cs)
                    Inner.Tasks = value;
                    #endregion
                    NotifyPropertyChanged("Tasks");
                }
            }
        }

        /// <summary>
        /// Uses the name Tasks1 in its notifications; handlers watching "Tasks" do not receive
        /// these.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.Task> Tasks1
        {
            get
            {
                #region Employee Tasks1 getter (Collections.cs)
                return Inner.Tasks1;
                #endregion
            }
            set
            {
                if (Inner.Tasks1 != value)
                {
                    NotifyPropertyChanging("Tasks1");
                    #region Employee Tasks1 setter (Collections.cs)
                    Inner.Tasks1 = value;
                    #endregion
                    NotifyPropertyChanged("Tasks1");
                }
            }
        }

        /// <summary>
        /// Replacing the entries does not touch WorkItemTags, even though both are work-item
        /// collections.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.WorkItemEntry> WorkItemEntries
        {
            get
            {
                #region Employee WorkItemEntries getter (Collections.cs)
                return Inner.WorkItemEntries;
                #endregion
            }
            set
            {
                if (Inner.WorkItemEntries != value)
                {
                    NotifyPropertyChanging("WorkItemEntries");
                    #region Employee WorkItemEntries setter (Collections.cs)
                    Inner.WorkItemEntries = value;
                    #endregion
                    NotifyPropertyChanged("WorkItemEntries");
                }
            }
        }

        /// <summary>
        /// Last collection. Like the rest, the setter skips when the incoming set compares equal to
        /// the current one, and otherwise announces "WorkItemTags" before and after the write.
        /// </summary>
        [XmlIgnore]
        public virtual global::LANBEREX.Infrastructure.Domain.ObservableSet<global::LANBEREX.Infrastructure.Domain.WorkItemTag> WorkItemTags
        {
            get
            {
                #region Employee WorkItemTags getter (Collections.cs)
                return Inner.WorkItemTags;
                #endregion
            }
            set
            {
                if (Inner.WorkItemTags != value)
                {
                    NotifyPropertyChanging("WorkItemTags");
                    #region Employee WorkItemTags setter (Collections.cs)
                    Inner.WorkItemTags = value;
                    #endregion
                    NotifyPropertyChanged("WorkItemTags");
                }
            }
        }
        #endregion
    }
}
