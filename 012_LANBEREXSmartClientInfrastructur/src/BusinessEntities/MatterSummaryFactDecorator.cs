/*
 * Wraps a MatterSummaryFact and exposes each of its values as a property that reads from and
 * writes to the wrapped object through Inner, so the decorator keeps no copy of the values. Each
 * setter compares the incoming value with the one Inner holds. Only when they differ does it raise
 * a changing notice, write through, and then raise a changed notice, which lets bound views follow
 * edits one field at a time. Each property carries DataMember and XmlIgnore, so it appears in
 * data-contract serialization and is left out of XmlSerializer output. An instance must be built
 * around the object to wrap.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using LANBEREX.Infrastructure.Domain;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// With DataContract on the class, DataContractSerializer writes only members marked
    /// DataMember. Every property below carries that attribute, so each one is part of the
    /// contract. The member name on the wire defaults to the property name, so renaming a property
    /// changes the serialized form.
    /// </summary>
    [DataContract]
    public class MatterSummaryFactDecorator : Decorator<MatterSummaryFact>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        #region Constructors

        /// <summary>
        /// Hands the entity to the base constructor. Every getter and setter below goes through
        /// Inner rather than through any field declared in this class.
        /// </summary>
        public MatterSummaryFactDecorator(MatterSummaryFact inner)
            : base(inner)
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// XmlIgnore keeps the property out of XmlSerializer output while DataMember keeps it in
        /// data-contract output. The same pair sits on every property in this class, and each
        /// property is virtual so a derived type can override it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long MatterSummaryFactID
        {
            // Reads Inner on every call. A value written straight onto Inner, bypassing this
            // setter, is returned here, but this decorator raises no notice for it.
            get { return Inner.MatterSummaryFactID; }
            set 
            {
                // The guard makes a repeated set a no-op. With 42 stored, setting 42 writes
                // nothing and raises nothing, while setting 43 raises both notices. Without it, a
                // two-way binding that writes a value back on change would raise a fresh pair of
                // notices on every echo.
                if (Inner.MatterSummaryFactID != value)
                {
                    // Raised before the write, so a handler that reads MatterSummaryFactID at this
                    // point still gets the old value.
                    NotifyPropertyChanging("MatterSummaryFactID");
                    Inner.MatterSummaryFactID = value; 
                    // The string must match the property name exactly, because listeners filter on
                    // it. A property renamed without updating this literal silently stops
                    // refreshing its bound controls.
                    NotifyPropertyChanged("MatterSummaryFactID");
                }
            }
        } 

        /// <summary>
        /// A plain long compared by value, so any different number, including zero or a negative
        /// one, passes the guard and is written.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long MatterID
        {
            get { return Inner.MatterID; }
            set 
            {
                if (Inner.MatterID != value)
                {
                    NotifyPropertyChanging("MatterID");
                    Inner.MatterID = value; 
                    NotifyPropertyChanged("MatterID");
                }
            }
        } 

        /// <summary>
        /// The property is a long?, so != is lifted. Null against null counts as equal and raises
        /// nothing. Null against 0 counts as different, so clearing a stored 0 to null, or setting
        /// 0 over null, raises both notices.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long? ResponsiblePersonID
        {
            get { return Inner.ResponsiblePersonID; }
            set 
            {
                // Example: with 7 stored, setting null passes the guard. The changing notice sees
                // 7, the write stores null, and the changed notice then sees null.
                if (Inner.ResponsiblePersonID != value)
                {
                    NotifyPropertyChanging("ResponsiblePersonID");
                    Inner.ResponsiblePersonID = value; 
                    NotifyPropertyChanged("ResponsiblePersonID");
                }
            }
        } 

        /// <summary>
        /// Another long?, with the same lifted comparison. No value is treated as a sentinel here,
        /// so a 0 and a null are kept and reported as distinct states.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long? ActingPersonID
        {
            get { return Inner.ActingPersonID; }
            set 
            {
                if (Inner.ActingPersonID != value)
                {
                    NotifyPropertyChanging("ActingPersonID");
                    Inner.ActingPersonID = value; 
                    NotifyPropertyChanged("ActingPersonID");
                }
            }
        } 

        /// <summary>
        /// The guard skips equal values only. A ClientID that is reassigned to another client
        /// raises notices and overwrites Inner without any check on the new number.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long ClientID
        {
            get { return Inner.ClientID; }
            set 
            {
                if (Inner.ClientID != value)
                {
                    NotifyPropertyChanging("ClientID");
                    Inner.ClientID = value; 
                    NotifyPropertyChanged("ClientID");
                }
            }
        } 

        /// <summary>
        /// The plain long is compared by value, as with the other non-nullable identifiers. There
        /// is no link in this class between DivisionID and ClientID, so changing one raises no
        /// notice for the other.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long DivisionID
        {
            get { return Inner.DivisionID; }
            set 
            {
                if (Inner.DivisionID != value)
                {
                    NotifyPropertyChanging("DivisionID");
                    Inner.DivisionID = value; 
                    NotifyPropertyChanged("DivisionID");
                }
            }
        } 

        /// <summary>
        /// The third long? identifier. Null and a number always differ, so moving between "no
        /// value" and any number, zero included, is reported.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long? IntroducerID
        {
            get { return Inner.IntroducerID; }
            set 
            {
                if (Inner.IntroducerID != value)
                {
                    NotifyPropertyChanging("IntroducerID");
                    Inner.IntroducerID = value; 
                    NotifyPropertyChanged("IntroducerID");
                }
            }
        } 

        /// <summary>
        /// A string compares by content with ordinal, case-sensitive equality. Setting "Abc" over
        /// "abc" raises both notices, while assigning a different string instance with the same
        /// characters is skipped. Null against any text counts as a change.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string MatterCategory
        {
            get { return Inner.MatterCategory; }
            set 
            {
                if (Inner.MatterCategory != value)
                {
                    NotifyPropertyChanging("MatterCategory");
                    Inner.MatterCategory = value; 
                    NotifyPropertyChanged("MatterCategory");
                }
            }
        } 

        /// <summary>
        /// A decimal == ignores trailing zeros. With 10.5m stored, setting 10.50m is judged equal,
        /// so nothing is written, Inner keeps the scale of 10.5m, and nothing formatted from it
        /// changes.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal FeesBilled
        {
            get { return Inner.FeesBilled; }
            set 
            {
                if (Inner.FeesBilled != value)
                {
                    NotifyPropertyChanging("FeesBilled");
                    Inner.FeesBilled = value; 
                    NotifyPropertyChanged("FeesBilled");
                }
            }
        } 

        /// <summary>
        /// No range check is made. A negative amount passes the guard, is written and is reported
        /// like any other value.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal FeesCredited
        {
            get { return Inner.FeesCredited; }
            set 
            {
                if (Inner.FeesCredited != value)
                {
                    NotifyPropertyChanging("FeesCredited");
                    Inner.FeesCredited = value; 
                    NotifyPropertyChanged("FeesCredited");
                }
            }
        } 

        /// <summary>
        /// The tax amount is stored separately from FeesBilled. Setting either one raises a notice
        /// only under its own name, so a view that shows both must listen to each.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal FeesTaxBilled
        {
            get { return Inner.FeesTaxBilled; }
            set 
            {
                if (Inner.FeesTaxBilled != value)
                {
                    NotifyPropertyChanging("FeesTaxBilled");
                    Inner.FeesTaxBilled = value; 
                    NotifyPropertyChanged("FeesTaxBilled");
                }
            }
        } 

        /// <summary>
        /// Uses the same decimal guard. Setting 0m over 0.00m is seen as no change, so switching
        /// between these forms of zero never fires a notice.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal FeesCollected
        {
            get { return Inner.FeesCollected; }
            set 
            {
                if (Inner.FeesCollected != value)
                {
                    NotifyPropertyChanging("FeesCollected");
                    Inner.FeesCollected = value; 
                    NotifyPropertyChanged("FeesCollected");
                }
            }
        } 

        /// <summary>
        /// Each fee property is written on its own. Nothing in this class keeps FeesBilled,
        /// FeesCollected and FeesWrittenOff consistent with one another.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal FeesWrittenOff
        {
            get { return Inner.FeesWrittenOff; }
            set 
            {
                if (Inner.FeesWrittenOff != value)
                {
                    NotifyPropertyChanging("FeesWrittenOff");
                    Inner.FeesWrittenOff = value; 
                    NotifyPropertyChanged("FeesWrittenOff");
                }
            }
        } 

        /// <summary>
        /// A decimal write-through. When a value differs only by trailing zeros, the guard judges
        /// it equal and drops it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DisbursementBilled
        {
            get { return Inner.DisbursementBilled; }
            set 
            {
                if (Inner.DisbursementBilled != value)
                {
                    NotifyPropertyChanging("DisbursementBilled");
                    Inner.DisbursementBilled = value; 
                    NotifyPropertyChanged("DisbursementBilled");
                }
            }
        } 

        /// <summary>
        /// Example: with 200m stored, setting 150m raises the changing notice while the getter
        /// still returns 200m, writes 150m, and then raises the changed notice.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DisbursementCollected
        {
            get { return Inner.DisbursementCollected; }
            set 
            {
                if (Inner.DisbursementCollected != value)
                {
                    NotifyPropertyChanging("DisbursementCollected");
                    Inner.DisbursementCollected = value; 
                    NotifyPropertyChanged("DisbursementCollected");
                }
            }
        } 

        /// <summary>
        /// Independent of DisbursementBilled and DisbursementCollected. This class raises no notice
        /// for any other property when this one changes.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DisbursementWrittenOff
        {
            get { return Inner.DisbursementWrittenOff; }
            set 
            {
                if (Inner.DisbursementWrittenOff != value)
                {
                    NotifyPropertyChanging("DisbursementWrittenOff");
                    Inner.DisbursementWrittenOff = value; 
                    NotifyPropertyChanged("DisbursementWrittenOff");
                }
            }
        } 

        /// <summary>
        /// A decimal compared by value, so any different amount, including a negative one, replaces
        /// the stored figure and raises notices.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal WIPWrittenOff
        {
            get { return Inner.WIPWrittenOff; }
            set 
            {
                if (Inner.WIPWrittenOff != value)
                {
                    NotifyPropertyChanging("WIPWrittenOff");
                    Inner.WIPWrittenOff = value; 
                    NotifyPropertyChanged("WIPWrittenOff");
                }
            }
        } 

        /// <summary>
        /// Hours are held as a decimal, so fractions such as 1.25 are kept exactly. By contrast,
        /// NonChargeableUnits below is a whole-number long.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal NonChargeableHours
        {
            get { return Inner.NonChargeableHours; }
            set 
            {
                if (Inner.NonChargeableHours != value)
                {
                    NotifyPropertyChanging("NonChargeableHours");
                    Inner.NonChargeableHours = value; 
                    NotifyPropertyChanged("NonChargeableHours");
                }
            }
        } 

        /// <summary>
        /// Stored apart from the hours and units. This class derives none of the three from the
        /// others, so each must be set on its own.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal NonChargeableValue
        {
            get { return Inner.NonChargeableValue; }
            set 
            {
                if (Inner.NonChargeableValue != value)
                {
                    NotifyPropertyChanging("NonChargeableValue");
                    Inner.NonChargeableValue = value; 
                    NotifyPropertyChanged("NonChargeableValue");
                }
            }
        } 

        /// <summary>
        /// A long, so only whole units can be held. Any rounding of a fractional amount happens
        /// before this setter is reached.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long NonChargeableUnits
        {
            get { return Inner.NonChargeableUnits; }
            set 
            {
                if (Inner.NonChargeableUnits != value)
                {
                    NotifyPropertyChanging("NonChargeableUnits");
                    Inner.NonChargeableUnits = value; 
                    NotifyPropertyChanged("NonChargeableUnits");
                }
            }
        } 

        /// <summary>
        /// A decimal count of hours, compared with the same scale-insensitive equality as the money
        /// fields: 2.0m and 2m are equal.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal WrittenOffHours
        {
            get { return Inner.WrittenOffHours; }
            set 
            {
                if (Inner.WrittenOffHours != value)
                {
                    NotifyPropertyChanging("WrittenOffHours");
                    Inner.WrittenOffHours = value; 
                    NotifyPropertyChanged("WrittenOffHours");
                }
            }
        } 

        /// <summary>
        /// The whole-number counterpart to WrittenOffHours. The two are set and reported
        /// separately.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual long WrittenOffUnits
        {
            get { return Inner.WrittenOffUnits; }
            set 
            {
                if (Inner.WrittenOffUnits != value)
                {
                    NotifyPropertyChanging("WrittenOffUnits");
                    Inner.WrittenOffUnits = value; 
                    NotifyPropertyChanged("WrittenOffUnits");
                }
            }
        } 

        /// <summary>
        /// A decimal write-through. A change here raises no notice for TotalBilled or for any other
        /// aggregate in this class.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal WIPBilled
        {
            get { return Inner.WIPBilled; }
            set 
            {
                if (Inner.WIPBilled != value)
                {
                    NotifyPropertyChanging("WIPBilled");
                    Inner.WIPBilled = value; 
                    NotifyPropertyChanged("WIPBilled");
                }
            }
        } 

        /// <summary>
        /// Compared by value, so re-sending the stored amount from a form causes no write and no
        /// notice.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal WIPWrittenUp
        {
            get { return Inner.WIPWrittenUp; }
            set 
            {
                if (Inner.WIPWrittenUp != value)
                {
                    NotifyPropertyChanging("WIPWrittenUp");
                    Inner.WIPWrittenUp = value; 
                    NotifyPropertyChanged("WIPWrittenUp");
                }
            }
        } 

        /// <summary>
        /// Held separately from WIPWrittenUp. Both can be nonzero at once, because nothing here
        /// nets one against the other.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal WIPWrittenDown
        {
            get { return Inner.WIPWrittenDown; }
            set 
            {
                if (Inner.WIPWrittenDown != value)
                {
                    NotifyPropertyChanging("WIPWrittenDown");
                    Inner.WIPWrittenDown = value; 
                    NotifyPropertyChanged("WIPWrittenDown");
                }
            }
        } 

        /// <summary>
        /// A byte array compares by reference, not by content. Assigning a new array with identical
        /// bytes passes the guard, is stored and is reported, while reassigning the same array
        /// instance is skipped.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set 
            {
                // Changing bytes inside the array held by Inner never reaches this setter, so no
                // notice is raised for edits made in place.
                if (Inner.Timestamp != value)
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value; 
                    NotifyPropertyChanged("Timestamp");
                }
            }
        } 

        /// <summary>
        /// A DateTime == compares ticks only and ignores Kind. A Utc value with the same ticks as a
        /// stored Local value counts as equal, so the stored Kind is left as it was.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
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

        /// <summary>
        /// An ordinal, case-sensitive string comparison, so a change in letter case alone is
        /// reported as a change.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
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
        /// Same tick-only DateTime comparison as CreatedOn. Setting a value that differs by even
        /// one tick passes the guard and is written.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }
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
        /// This setter stores the given text as is. It does not change LastUpdatedOn or raise any
        /// notice for it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy; }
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
        /// One of several balance figures. Each one is stored and reported separately, with no
        /// arithmetic linking them in this class.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal OfficeBalance
        {
            get { return Inner.OfficeBalance; }
            set 
            {
                if (Inner.OfficeBalance != value)
                {
                    NotifyPropertyChanging("OfficeBalance");
                    Inner.OfficeBalance = value; 
                    NotifyPropertyChanged("OfficeBalance");
                }
            }
        } 

        /// <summary>
        /// A decimal with no sign check, so a debtor figure of either sign is accepted and
        /// reported.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DebtorBalance
        {
            get { return Inner.DebtorBalance; }
            set 
            {
                if (Inner.DebtorBalance != value)
                {
                    NotifyPropertyChanging("DebtorBalance");
                    Inner.DebtorBalance = value; 
                    NotifyPropertyChanged("DebtorBalance");
                }
            }
        } 

        /// <summary>
        /// Compared with decimal equality. Example: 5m stored and 5.000m set means no write and no
        /// notice.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal ClientCredit
        {
            get { return Inner.ClientCredit; }
            set 
            {
                if (Inner.ClientCredit != value)
                {
                    NotifyPropertyChanging("ClientCredit");
                    Inner.ClientCredit = value; 
                    NotifyPropertyChanged("ClientCredit");
                }
            }
        } 

        /// <summary>
        /// Set independently of ClientCredit. Changing one never raises a notice for the other.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal CreditFunds
        {
            get { return Inner.CreditFunds; }
            set 
            {
                if (Inner.CreditFunds != value)
                {
                    NotifyPropertyChanging("CreditFunds");
                    Inner.CreditFunds = value; 
                    NotifyPropertyChanged("CreditFunds");
                }
            }
        } 

        /// <summary>
        /// Held apart from OfficeBalance. Setting OfficeBalance leaves this value and its listeners
        /// untouched.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal ClearedOfficeBalance
        {
            get { return Inner.ClearedOfficeBalance; }
            set 
            {
                if (Inner.ClearedOfficeBalance != value)
                {
                    NotifyPropertyChanging("ClearedOfficeBalance");
                    Inner.ClearedOfficeBalance = value; 
                    NotifyPropertyChanged("ClearedOfficeBalance");
                }
            }
        } 

        /// <summary>
        /// A decimal write-through with the usual guard and notice order: changing, then write,
        /// then changed.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal ClearedOfficeCredit
        {
            get { return Inner.ClearedOfficeCredit; }
            set 
            {
                if (Inner.ClearedOfficeCredit != value)
                {
                    NotifyPropertyChanging("ClearedOfficeCredit");
                    Inner.ClearedOfficeCredit = value; 
                    NotifyPropertyChanged("ClearedOfficeCredit");
                }
            }
        } 

        /// <summary>
        /// Stored with no tie to ClearedTrustBalance or ProtectedTrustAmount. Each has to be
        /// updated by the caller.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal TrustBalance
        {
            get { return Inner.TrustBalance; }
            set 
            {
                if (Inner.TrustBalance != value)
                {
                    NotifyPropertyChanging("TrustBalance");
                    Inner.TrustBalance = value; 
                    NotifyPropertyChanged("TrustBalance");
                }
            }
        } 

        /// <summary>
        /// Decimal equality ignores scale, so 100.00m over 100m is skipped.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal ClearedTrustBalance
        {
            get { return Inner.ClearedTrustBalance; }
            set 
            {
                if (Inner.ClearedTrustBalance != value)
                {
                    NotifyPropertyChanging("ClearedTrustBalance");
                    Inner.ClearedTrustBalance = value; 
                    NotifyPropertyChanged("ClearedTrustBalance");
                }
            }
        } 

        /// <summary>
        /// A plain decimal, compared by value and reported only when the amount actually changes.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal ControlledMoniesBalance
        {
            get { return Inner.ControlledMoniesBalance; }
            set 
            {
                if (Inner.ControlledMoniesBalance != value)
                {
                    NotifyPropertyChanging("ControlledMoniesBalance");
                    Inner.ControlledMoniesBalance = value; 
                    NotifyPropertyChanged("ControlledMoniesBalance");
                }
            }
        } 

        /// <summary>
        /// A DateTime? uses lifted comparison. Null against any date differs, so clearing a date or
        /// setting the first one raises both notices. Two dates compare by ticks alone.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? LastOfficeLedgerActivity
        {
            get { return Inner.LastOfficeLedgerActivity; }
            set 
            {
                if (Inner.LastOfficeLedgerActivity != value)
                {
                    NotifyPropertyChanging("LastOfficeLedgerActivity");
                    Inner.LastOfficeLedgerActivity = value; 
                    NotifyPropertyChanged("LastOfficeLedgerActivity");
                }
            }
        } 

        /// <summary>
        /// The same nullable-date rule as LastOfficeLedgerActivity. Setting null over null does
        /// nothing.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? LastTrustLedgerActivity
        {
            get { return Inner.LastTrustLedgerActivity; }
            set 
            {
                if (Inner.LastTrustLedgerActivity != value)
                {
                    NotifyPropertyChanging("LastTrustLedgerActivity");
                    Inner.LastTrustLedgerActivity = value; 
                    NotifyPropertyChanged("LastTrustLedgerActivity");
                }
            }
        } 

        /// <summary>
        /// Unbilled fees are kept as their own figure. Nothing here moves an amount from this
        /// property into FeesBilled.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal FeesUnbilled
        {
            get { return Inner.FeesUnbilled; }
            set 
            {
                if (Inner.FeesUnbilled != value)
                {
                    NotifyPropertyChanging("FeesUnbilled");
                    Inner.FeesUnbilled = value; 
                    NotifyPropertyChanged("FeesUnbilled");
                }
            }
        } 

        /// <summary>
        /// Separate from FeesUnbilled. Each one raises notices only under its own name.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal FeesTaxUnbilled
        {
            get { return Inner.FeesTaxUnbilled; }
            set 
            {
                if (Inner.FeesTaxUnbilled != value)
                {
                    NotifyPropertyChanging("FeesTaxUnbilled");
                    Inner.FeesTaxUnbilled = value; 
                    NotifyPropertyChanged("FeesTaxUnbilled");
                }
            }
        } 

        /// <summary>
        /// Hours held as a decimal, independent of the unbilled fee amount. No rate is applied in
        /// this class.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal FeesHoursUnbilled
        {
            get { return Inner.FeesHoursUnbilled; }
            set 
            {
                if (Inner.FeesHoursUnbilled != value)
                {
                    NotifyPropertyChanging("FeesHoursUnbilled");
                    Inner.FeesHoursUnbilled = value; 
                    NotifyPropertyChanged("FeesHoursUnbilled");
                }
            }
        } 

        /// <summary>
        /// A decimal write-through with no range check.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal CostRecoveryUnbilled
        {
            get { return Inner.CostRecoveryUnbilled; }
            set 
            {
                if (Inner.CostRecoveryUnbilled != value)
                {
                    NotifyPropertyChanging("CostRecoveryUnbilled");
                    Inner.CostRecoveryUnbilled = value; 
                    NotifyPropertyChanged("CostRecoveryUnbilled");
                }
            }
        } 

        /// <summary>
        /// Stored beside CostRecoveryUnbilled and reported only under its own name.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal CostRecoveryTaxUnbilled
        {
            get { return Inner.CostRecoveryTaxUnbilled; }
            set 
            {
                if (Inner.CostRecoveryTaxUnbilled != value)
                {
                    NotifyPropertyChanging("CostRecoveryTaxUnbilled");
                    Inner.CostRecoveryTaxUnbilled = value; 
                    NotifyPropertyChanged("CostRecoveryTaxUnbilled");
                }
            }
        } 

        /// <summary>
        /// When a value differs from the stored one only by trailing zeros, the guard judges it
        /// equal and drops it without writing.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal CostRecoveryBilled
        {
            get { return Inner.CostRecoveryBilled; }
            set 
            {
                if (Inner.CostRecoveryBilled != value)
                {
                    NotifyPropertyChanging("CostRecoveryBilled");
                    Inner.CostRecoveryBilled = value; 
                    NotifyPropertyChanged("CostRecoveryBilled");
                }
            }
        } 

        /// <summary>
        /// Independent of CostRecoveryBilled. A view showing both has to listen for both names.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal CostRecoveryTaxBilled
        {
            get { return Inner.CostRecoveryTaxBilled; }
            set 
            {
                if (Inner.CostRecoveryTaxBilled != value)
                {
                    NotifyPropertyChanging("CostRecoveryTaxBilled");
                    Inner.CostRecoveryTaxBilled = value; 
                    NotifyPropertyChanged("CostRecoveryTaxBilled");
                }
            }
        } 

        /// <summary>
        /// Compared by value. Re-setting the same discount from a bound control causes no notice.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DiscountsGiven
        {
            get { return Inner.DiscountsGiven; }
            set 
            {
                if (Inner.DiscountsGiven != value)
                {
                    NotifyPropertyChanging("DiscountsGiven");
                    Inner.DiscountsGiven = value; 
                    NotifyPropertyChanged("DiscountsGiven");
                }
            }
        } 

        /// <summary>
        /// The tax part is stored on its own, and changing DiscountsGiven does not update it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DiscountsGivenTax
        {
            get { return Inner.DiscountsGivenTax; }
            set 
            {
                if (Inner.DiscountsGivenTax != value)
                {
                    NotifyPropertyChanging("DiscountsGivenTax");
                    Inner.DiscountsGivenTax = value; 
                    NotifyPropertyChanged("DiscountsGivenTax");
                }
            }
        } 

        /// <summary>
        /// A nullable date, so null and any date differ. Two dates compare by ticks without regard
        /// to Kind.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? LastBilledOn
        {
            get { return Inner.LastBilledOn; }
            set 
            {
                if (Inner.LastBilledOn != value)
                {
                    NotifyPropertyChanging("LastBilledOn");
                    Inner.LastBilledOn = value; 
                    NotifyPropertyChanged("LastBilledOn");
                }
            }
        } 

        /// <summary>
        /// A decimal write-through. Setting it does not change DisbursementUnbilledBalance.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DisbursementUnbilled
        {
            get { return Inner.DisbursementUnbilled; }
            set 
            {
                if (Inner.DisbursementUnbilled != value)
                {
                    NotifyPropertyChanging("DisbursementUnbilled");
                    Inner.DisbursementUnbilled = value; 
                    NotifyPropertyChanged("DisbursementUnbilled");
                }
            }
        } 

        /// <summary>
        /// Held apart from DisbursementUnbilled. The two can differ, because this class sets
        /// neither from the other.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DisbursementUnbilledBalance
        {
            get { return Inner.DisbursementUnbilledBalance; }
            set 
            {
                if (Inner.DisbursementUnbilledBalance != value)
                {
                    NotifyPropertyChanging("DisbursementUnbilledBalance");
                    Inner.DisbursementUnbilledBalance = value; 
                    NotifyPropertyChanged("DisbursementUnbilledBalance");
                }
            }
        } 

        /// <summary>
        /// Stored separately from the untaxed disbursement figures, with the usual guard and paired
        /// notices.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DisbursementTaxUnbilled
        {
            get { return Inner.DisbursementTaxUnbilled; }
            set 
            {
                if (Inner.DisbursementTaxUnbilled != value)
                {
                    NotifyPropertyChanging("DisbursementTaxUnbilled");
                    Inner.DisbursementTaxUnbilled = value; 
                    NotifyPropertyChanged("DisbursementTaxUnbilled");
                }
            }
        } 

        /// <summary>
        /// The billed counterpart to DisbursementTaxUnbilled. Each one is written only through its
        /// own setter.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal DisbursementTaxBilled
        {
            get { return Inner.DisbursementTaxBilled; }
            set 
            {
                if (Inner.DisbursementTaxBilled != value)
                {
                    NotifyPropertyChanging("DisbursementTaxBilled");
                    Inner.DisbursementTaxBilled = value; 
                    NotifyPropertyChanged("DisbursementTaxBilled");
                }
            }
        } 

        /// <summary>
        /// The first of four anticipated-disbursement figures. Each is a standalone decimal, and
        /// none is derived from another here.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal AnticipatedDisbursementUnbilled
        {
            get { return Inner.AnticipatedDisbursementUnbilled; }
            set 
            {
                if (Inner.AnticipatedDisbursementUnbilled != value)
                {
                    NotifyPropertyChanging("AnticipatedDisbursementUnbilled");
                    Inner.AnticipatedDisbursementUnbilled = value; 
                    NotifyPropertyChanged("AnticipatedDisbursementUnbilled");
                }
            }
        } 

        /// <summary>
        /// A decimal with the scale-insensitive guard, so 3.10m over 3.1m is skipped.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal AnticipatedDisbursementTaxUnbilled
        {
            get { return Inner.AnticipatedDisbursementTaxUnbilled; }
            set 
            {
                if (Inner.AnticipatedDisbursementTaxUnbilled != value)
                {
                    NotifyPropertyChanging("AnticipatedDisbursementTaxUnbilled");
                    Inner.AnticipatedDisbursementTaxUnbilled = value; 
                    NotifyPropertyChanged("AnticipatedDisbursementTaxUnbilled");
                }
            }
        } 

        /// <summary>
        /// Changing the billed figure leaves AnticipatedDisbursementUnbilled alone and raises no
        /// notice for it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal AnticipatedDisbursementBilled
        {
            get { return Inner.AnticipatedDisbursementBilled; }
            set 
            {
                if (Inner.AnticipatedDisbursementBilled != value)
                {
                    NotifyPropertyChanging("AnticipatedDisbursementBilled");
                    Inner.AnticipatedDisbursementBilled = value; 
                    NotifyPropertyChanged("AnticipatedDisbursementBilled");
                }
            }
        } 

        /// <summary>
        /// The last anticipated figure. Like the others, it is reported only under its own name.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal AnticipatedDisbursementTaxBilled
        {
            get { return Inner.AnticipatedDisbursementTaxBilled; }
            set 
            {
                if (Inner.AnticipatedDisbursementTaxBilled != value)
                {
                    NotifyPropertyChanging("AnticipatedDisbursementTaxBilled");
                    Inner.AnticipatedDisbursementTaxBilled = value; 
                    NotifyPropertyChanged("AnticipatedDisbursementTaxBilled");
                }
            }
        } 

        /// <summary>
        /// The first of four liable-disbursement figures. They are set independently of the
        /// anticipated and non-liable groups.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal LiableDisbursementUnbilled
        {
            get { return Inner.LiableDisbursementUnbilled; }
            set 
            {
                if (Inner.LiableDisbursementUnbilled != value)
                {
                    NotifyPropertyChanging("LiableDisbursementUnbilled");
                    Inner.LiableDisbursementUnbilled = value; 
                    NotifyPropertyChanged("LiableDisbursementUnbilled");
                }
            }
        } 

        /// <summary>
        /// Compared by value. A different amount of either sign is written and reported.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal LiableDisbursementTaxUnbilled
        {
            get { return Inner.LiableDisbursementTaxUnbilled; }
            set 
            {
                if (Inner.LiableDisbursementTaxUnbilled != value)
                {
                    NotifyPropertyChanging("LiableDisbursementTaxUnbilled");
                    Inner.LiableDisbursementTaxUnbilled = value; 
                    NotifyPropertyChanged("LiableDisbursementTaxUnbilled");
                }
            }
        } 

        /// <summary>
        /// Held apart from LiableDisbursementUnbilled. No amount moves between the two in this
        /// class.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal LiableDisbursementBilled
        {
            get { return Inner.LiableDisbursementBilled; }
            set 
            {
                if (Inner.LiableDisbursementBilled != value)
                {
                    NotifyPropertyChanging("LiableDisbursementBilled");
                    Inner.LiableDisbursementBilled = value; 
                    NotifyPropertyChanged("LiableDisbursementBilled");
                }
            }
        } 

        /// <summary>
        /// A decimal write-through with the changing notice raised before the write and the changed
        /// notice after it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal LiableDisbursementTaxBilled
        {
            get { return Inner.LiableDisbursementTaxBilled; }
            set 
            {
                if (Inner.LiableDisbursementTaxBilled != value)
                {
                    NotifyPropertyChanging("LiableDisbursementTaxBilled");
                    Inner.LiableDisbursementTaxBilled = value; 
                    NotifyPropertyChanged("LiableDisbursementTaxBilled");
                }
            }
        } 

        /// <summary>
        /// The first of four non-liable figures. Nothing here adds them to the liable group to give
        /// a total.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal NonLiableDisbursementUnbilled
        {
            get { return Inner.NonLiableDisbursementUnbilled; }
            set 
            {
                if (Inner.NonLiableDisbursementUnbilled != value)
                {
                    NotifyPropertyChanging("NonLiableDisbursementUnbilled");
                    Inner.NonLiableDisbursementUnbilled = value; 
                    NotifyPropertyChanged("NonLiableDisbursementUnbilled");
                }
            }
        } 

        /// <summary>
        /// Decimal equality applies, so a value differing only by trailing zeros leaves the stored
        /// value and its scale unchanged.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal NonLiableDisbursementTaxUnbilled
        {
            get { return Inner.NonLiableDisbursementTaxUnbilled; }
            set 
            {
                if (Inner.NonLiableDisbursementTaxUnbilled != value)
                {
                    NotifyPropertyChanging("NonLiableDisbursementTaxUnbilled");
                    Inner.NonLiableDisbursementTaxUnbilled = value; 
                    NotifyPropertyChanged("NonLiableDisbursementTaxUnbilled");
                }
            }
        } 

        /// <summary>
        /// Stored separately from NonLiableDisbursementUnbilled and reported only under its own
        /// name.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal NonLiableDisbursementBilled
        {
            get { return Inner.NonLiableDisbursementBilled; }
            set 
            {
                if (Inner.NonLiableDisbursementBilled != value)
                {
                    NotifyPropertyChanging("NonLiableDisbursementBilled");
                    Inner.NonLiableDisbursementBilled = value; 
                    NotifyPropertyChanged("NonLiableDisbursementBilled");
                }
            }
        } 

        /// <summary>
        /// The final non-liable figure, with the same guard and notice order as the rest.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal NonLiableDisbursementTaxBilled
        {
            get { return Inner.NonLiableDisbursementTaxBilled; }
            set 
            {
                if (Inner.NonLiableDisbursementTaxBilled != value)
                {
                    NotifyPropertyChanging("NonLiableDisbursementTaxBilled");
                    Inner.NonLiableDisbursementTaxBilled = value; 
                    NotifyPropertyChanged("NonLiableDisbursementTaxBilled");
                }
            }
        } 

        /// <summary>
        /// A plain decimal, not nullable, so it always holds a number. Setting it does not touch
        /// TrustBalance.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal ProtectedTrustAmount
        {
            get { return Inner.ProtectedTrustAmount; }
            set 
            {
                if (Inner.ProtectedTrustAmount != value)
                {
                    NotifyPropertyChanging("ProtectedTrustAmount");
                    Inner.ProtectedTrustAmount = value; 
                    NotifyPropertyChanged("ProtectedTrustAmount");
                }
            }
        } 

        /// <summary>
        /// A decimal? uses lifted comparison. Null and 0m differ, so switching between "no
        /// estimate" and a zero estimate raises both notices, while 0m over 0.00m does not.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal? EstimatedFee
        {
            get { return Inner.EstimatedFee; }
            set 
            {
                if (Inner.EstimatedFee != value)
                {
                    NotifyPropertyChanging("EstimatedFee");
                    Inner.EstimatedFee = value; 
                    NotifyPropertyChanged("EstimatedFee");
                }
            }
        } 

        /// <summary>
        /// Another nullable amount under the same rule: null over null is skipped, and null against
        /// any number is reported.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal? EstimatedDisbursement
        {
            get { return Inner.EstimatedDisbursement; }
            set 
            {
                if (Inner.EstimatedDisbursement != value)
                {
                    NotifyPropertyChanging("EstimatedDisbursement");
                    Inner.EstimatedDisbursement = value; 
                    NotifyPropertyChanged("EstimatedDisbursement");
                }
            }
        } 

        /// <summary>
        /// A nullable decimal. Example: with null stored, setting 500m raises the changing notice
        /// while the getter still returns null, then writes 500m.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal? TrustDepositRequested
        {
            get { return Inner.TrustDepositRequested; }
            set 
            {
                if (Inner.TrustDepositRequested != value)
                {
                    NotifyPropertyChanging("TrustDepositRequested");
                    Inner.TrustDepositRequested = value; 
                    NotifyPropertyChanged("TrustDepositRequested");
                }
            }
        } 

        /// <summary>
        /// A nullable decimal with no range check, so any amount or null is accepted.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal? RetainedAmount
        {
            get { return Inner.RetainedAmount; }
            set 
            {
                if (Inner.RetainedAmount != value)
                {
                    NotifyPropertyChanging("RetainedAmount");
                    Inner.RetainedAmount = value; 
                    NotifyPropertyChanged("RetainedAmount");
                }
            }
        } 

        /// <summary>
        /// A nullable date. Clearing it to null is reported like any other change.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? LastOfficeStatementSent
        {
            get { return Inner.LastOfficeStatementSent; }
            set 
            {
                if (Inner.LastOfficeStatementSent != value)
                {
                    NotifyPropertyChanging("LastOfficeStatementSent");
                    Inner.LastOfficeStatementSent = value; 
                    NotifyPropertyChanged("LastOfficeStatementSent");
                }
            }
        } 

        /// <summary>
        /// Independent of LastOfficeStatementSent. Each date is set and reported on its own.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? LastTrustStatementSent
        {
            get { return Inner.LastTrustStatementSent; }
            set 
            {
                if (Inner.LastTrustStatementSent != value)
                {
                    NotifyPropertyChanging("LastTrustStatementSent");
                    Inner.LastTrustStatementSent = value; 
                    NotifyPropertyChanged("LastTrustStatementSent");
                }
            }
        } 

        /// <summary>
        /// A DateTime? compared by ticks, so a value one tick later counts as a change.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? LastWorkItemEntryOn
        {
            get { return Inner.LastWorkItemEntryOn; }
            set 
            {
                if (Inner.LastWorkItemEntryOn != value)
                {
                    NotifyPropertyChanging("LastWorkItemEntryOn");
                    Inner.LastWorkItemEntryOn = value; 
                    NotifyPropertyChanged("LastWorkItemEntryOn");
                }
            }
        } 

        /// <summary>
        /// This class does not update LastActivityOn when any other date changes, so it holds only
        /// what is written to it directly.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual DateTime? LastActivityOn
        {
            get { return Inner.LastActivityOn; }
            set 
            {
                if (Inner.LastActivityOn != value)
                {
                    NotifyPropertyChanging("LastActivityOn");
                    Inner.LastActivityOn = value; 
                    NotifyPropertyChanged("LastActivityOn");
                }
            }
        } 

        /// <summary>
        /// A decimal count of hours, separate from WIPBilled and from FeesHoursUnbilled.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal WIPBilledHours
        {
            get { return Inner.WIPBilledHours; }
            set 
            {
                if (Inner.WIPBilledHours != value)
                {
                    NotifyPropertyChanging("WIPBilledHours");
                    Inner.WIPBilledHours = value; 
                    NotifyPropertyChanged("WIPBilledHours");
                }
            }
        } 

        /// <summary>
        /// A stored figure, not a computed one. Raising FeesBilled or DisbursementBilled here
        /// raises no TotalBilled notice, so a total shown in a view changes only when this setter
        /// is called.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal TotalBilled
        {
            get { return Inner.TotalBilled; }
            set 
            {
                if (Inner.TotalBilled != value)
                {
                    NotifyPropertyChanging("TotalBilled");
                    Inner.TotalBilled = value; 
                    NotifyPropertyChanged("TotalBilled");
                }
            }
        } 

        /// <summary>
        /// A decimal write-through, independent of TrustInterestAccrued and TrustInterestPaid.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal TrustInterest
        {
            get { return Inner.TrustInterest; }
            set 
            {
                if (Inner.TrustInterest != value)
                {
                    NotifyPropertyChanging("TrustInterest");
                    Inner.TrustInterest = value; 
                    NotifyPropertyChanged("TrustInterest");
                }
            }
        } 

        /// <summary>
        /// Set on its own. Nothing here subtracts TrustInterestPaid from it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal TrustInterestAccrued
        {
            get { return Inner.TrustInterestAccrued; }
            set 
            {
                if (Inner.TrustInterestAccrued != value)
                {
                    NotifyPropertyChanging("TrustInterestAccrued");
                    Inner.TrustInterestAccrued = value; 
                    NotifyPropertyChanged("TrustInterestAccrued");
                }
            }
        } 

        /// <summary>
        /// Compared with decimal equality. Re-setting the same paid amount raises nothing.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal TrustInterestPaid
        {
            get { return Inner.TrustInterestPaid; }
            set 
            {
                if (Inner.TrustInterestPaid != value)
                {
                    NotifyPropertyChanging("TrustInterestPaid");
                    Inner.TrustInterestPaid = value; 
                    NotifyPropertyChanged("TrustInterestPaid");
                }
            }
        } 

        /// <summary>
        /// A bool? has three states. Moving from null to false or from false to null counts as a
        /// change and raises both notices, while false over false does not.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual bool? Historic
        {
            get { return Inner.Historic; }
            set 
            {
                if (Inner.Historic != value)
                {
                    NotifyPropertyChanging("Historic");
                    Inner.Historic = value; 
                    NotifyPropertyChanged("Historic");
                }
            }
        } 

        /// <summary>
        /// Like TotalBilled, this is a stored value that no other setter here updates or reports,
        /// whatever happens to the separate balance properties.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual decimal CombinedBalance
        {
            get { return Inner.CombinedBalance; }
            set 
            {
                if (Inner.CombinedBalance != value)
                {
                    NotifyPropertyChanging("CombinedBalance");
                    Inner.CombinedBalance = value; 
                    NotifyPropertyChanged("CombinedBalance");
                }
            }
        } 

        /// <summary>
        /// The whole string is compared ordinally. This class does not parse or split it, so any
        /// difference in its text, including order or spacing, counts as a change.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public virtual string MatterLabelIDs
        {
            get { return Inner.MatterLabelIDs; }
            set 
            {
                if (Inner.MatterLabelIDs != value)
                {
                    NotifyPropertyChanging("MatterLabelIDs");
                    Inner.MatterLabelIDs = value; 
                    NotifyPropertyChanged("MatterLabelIDs");
                }
            }
        } 
        
        #endregion
    }
}
