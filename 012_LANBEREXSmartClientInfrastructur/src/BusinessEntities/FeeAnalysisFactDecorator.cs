/*
 * Wraps a FeeAnalysisFact and forwards every property to it, so reads and writes all go to the
 * wrapped fact and this class keeps no values of its own. Every setter follows the same rule: it
 * does nothing when the new value equals the current one. Otherwise it calls
 * NotifyPropertyChanging with the property name, stores the value in Inner, and then calls
 * NotifyPropertyChanged. A listener therefore sees the old value at the first call and the new one
 * at the second. Each property carries DataMember and XmlIgnore, so data-contract serialization
 * includes it and XmlSerializer skips it.
 */
using System;

using LANBEREX.Infrastructure.Domain;

using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// FeeAnalysisFact decorator
    /// </summary>	
	[DataContract]
    public class FeeAnalysisFactDecorator : Decorator<FeeAnalysisFact>
    {
		#region Constructors 

		/// <summary>
		/// Inner is the fact passed in here, handed to the base class, and every property below
		/// works on it. Equality decides whether anything is raised. Decimal amounts compare by
		/// value regardless of scale: with ChargeableHours at 7.5, setting 7.50 raises nothing,
		/// while setting 8 raises Changing, stores 8, then raises Changed. For IntroducerID and
		/// Historic, null to null is no change, but null to a value is one. Strings such as
		/// MatterLabelIDs compare by content. Timestamp compares array references, so only
		/// assigning a different array instance notifies.
		/// </summary>
		public FeeAnalysisFactDecorator(FeeAnalysisFact inner) : base(inner)
		{
		}
		#endregion Constructors

        #region Properties
		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long FeeAnalysisFactID { get { return Inner.FeeAnalysisFactID; } set { if ( Inner.FeeAnalysisFactID != value ) { NotifyPropertyChanging( "FeeAnalysisFactID"); Inner.FeeAnalysisFactID = value; NotifyPropertyChanged( "FeeAnalysisFactID"); } }}

		/// <summary>
		/// Property of type System.DateTime
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual DateTime Date { get { return Inner.Date; } set { if ( Inner.Date != value ) { NotifyPropertyChanging( "Date"); Inner.Date = value; NotifyPropertyChanged( "Date"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long MatterID { get { return Inner.MatterID; } set { if ( Inner.MatterID != value ) { NotifyPropertyChanging( "MatterID"); Inner.MatterID = value; NotifyPropertyChanged( "MatterID"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long FeeEarnerID { get { return Inner.FeeEarnerID; } set { if ( Inner.FeeEarnerID != value ) { NotifyPropertyChanging( "FeeEarnerID"); Inner.FeeEarnerID = value; NotifyPropertyChanged( "FeeEarnerID"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long ResponsiblePersonID { get { return Inner.ResponsiblePersonID; } set { if ( Inner.ResponsiblePersonID != value ) { NotifyPropertyChanging( "ResponsiblePersonID"); Inner.ResponsiblePersonID = value; NotifyPropertyChanged( "ResponsiblePersonID"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long ActingPersonID { get { return Inner.ActingPersonID; } set { if ( Inner.ActingPersonID != value ) { NotifyPropertyChanging( "ActingPersonID"); Inner.ActingPersonID = value; NotifyPropertyChanged( "ActingPersonID"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long ClientID { get { return Inner.ClientID; } set { if ( Inner.ClientID != value ) { NotifyPropertyChanging( "ClientID"); Inner.ClientID = value; NotifyPropertyChanged( "ClientID"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long DivisionID { get { return Inner.DivisionID; } set { if ( Inner.DivisionID != value ) { NotifyPropertyChanging( "DivisionID"); Inner.DivisionID = value; NotifyPropertyChanged( "DivisionID"); } }}

		/// <summary>
		/// Property of type System.Nullable<long>
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual System.Nullable<long> IntroducerID { get { return Inner.IntroducerID; } set { if ( Inner.IntroducerID != value ) { NotifyPropertyChanging( "IntroducerID"); Inner.IntroducerID = value; NotifyPropertyChanged( "IntroducerID"); } }}

		/// <summary>
		/// Property of type string
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual string MatterCategory { get { return Inner.MatterCategory; } set { if ( Inner.MatterCategory != value ) { NotifyPropertyChanging( "MatterCategory"); Inner.MatterCategory = value; NotifyPropertyChanged( "MatterCategory"); } }}

		/// <summary>
		/// Property of type string
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual string Department { get { return Inner.Department; } set { if ( Inner.Department != value ) { NotifyPropertyChanging( "Department"); Inner.Department = value; NotifyPropertyChanged( "Department"); } }}

		/// <summary>
		/// Property of type string
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual string JobTitle { get { return Inner.JobTitle; } set { if ( Inner.JobTitle != value ) { NotifyPropertyChanging( "JobTitle"); Inner.JobTitle = value; NotifyPropertyChanged( "JobTitle"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal ChargeableHours { get { return Inner.ChargeableHours; } set { if ( Inner.ChargeableHours != value ) { NotifyPropertyChanging( "ChargeableHours"); Inner.ChargeableHours = value; NotifyPropertyChanged( "ChargeableHours"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal ChargeableValue { get { return Inner.ChargeableValue; } set { if ( Inner.ChargeableValue != value ) { NotifyPropertyChanging( "ChargeableValue"); Inner.ChargeableValue = value; NotifyPropertyChanged( "ChargeableValue"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal ChargeableBillingValue { get { return Inner.ChargeableBillingValue; } set { if ( Inner.ChargeableBillingValue != value ) { NotifyPropertyChanging( "ChargeableBillingValue"); Inner.ChargeableBillingValue = value; NotifyPropertyChanged( "ChargeableBillingValue"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long ChargeableUnits { get { return Inner.ChargeableUnits; } set { if ( Inner.ChargeableUnits != value ) { NotifyPropertyChanging( "ChargeableUnits"); Inner.ChargeableUnits = value; NotifyPropertyChanged( "ChargeableUnits"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal ChargeableBillingUnits { get { return Inner.ChargeableBillingUnits; } set { if ( Inner.ChargeableBillingUnits != value ) { NotifyPropertyChanging( "ChargeableBillingUnits"); Inner.ChargeableBillingUnits = value; NotifyPropertyChanged( "ChargeableBillingUnits"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal FeesBilled { get { return Inner.FeesBilled; } set { if ( Inner.FeesBilled != value ) { NotifyPropertyChanging( "FeesBilled"); Inner.FeesBilled = value; NotifyPropertyChanged( "FeesBilled"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal FeesCredited { get { return Inner.FeesCredited; } set { if ( Inner.FeesCredited != value ) { NotifyPropertyChanging( "FeesCredited"); Inner.FeesCredited = value; NotifyPropertyChanged( "FeesCredited"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal FeesCollected { get { return Inner.FeesCollected; } set { if ( Inner.FeesCollected != value ) { NotifyPropertyChanging( "FeesCollected"); Inner.FeesCollected = value; NotifyPropertyChanged( "FeesCollected"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal FeesWrittenOff { get { return Inner.FeesWrittenOff; } set { if ( Inner.FeesWrittenOff != value ) { NotifyPropertyChanging( "FeesWrittenOff"); Inner.FeesWrittenOff = value; NotifyPropertyChanged( "FeesWrittenOff"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal DiscountGiven { get { return Inner.DiscountGiven; } set { if ( Inner.DiscountGiven != value ) { NotifyPropertyChanging( "DiscountGiven"); Inner.DiscountGiven = value; NotifyPropertyChanged( "DiscountGiven"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal DisbursementBilled { get { return Inner.DisbursementBilled; } set { if ( Inner.DisbursementBilled != value ) { NotifyPropertyChanging( "DisbursementBilled"); Inner.DisbursementBilled = value; NotifyPropertyChanged( "DisbursementBilled"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal DisbursementCollected { get { return Inner.DisbursementCollected; } set { if ( Inner.DisbursementCollected != value ) { NotifyPropertyChanging( "DisbursementCollected"); Inner.DisbursementCollected = value; NotifyPropertyChanged( "DisbursementCollected"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal DisbursementWrittenOff { get { return Inner.DisbursementWrittenOff; } set { if ( Inner.DisbursementWrittenOff != value ) { NotifyPropertyChanging( "DisbursementWrittenOff"); Inner.DisbursementWrittenOff = value; NotifyPropertyChanged( "DisbursementWrittenOff"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal WIPWrittenOff { get { return Inner.WIPWrittenOff; } set { if ( Inner.WIPWrittenOff != value ) { NotifyPropertyChanging( "WIPWrittenOff"); Inner.WIPWrittenOff = value; NotifyPropertyChanged( "WIPWrittenOff"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal BillableValue { get { return Inner.BillableValue; } set { if ( Inner.BillableValue != value ) { NotifyPropertyChanging( "BillableValue"); Inner.BillableValue = value; NotifyPropertyChanged( "BillableValue"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal BillableBillingValue { get { return Inner.BillableBillingValue; } set { if ( Inner.BillableBillingValue != value ) { NotifyPropertyChanging( "BillableBillingValue"); Inner.BillableBillingValue = value; NotifyPropertyChanged( "BillableBillingValue"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal NonChargeableHours { get { return Inner.NonChargeableHours; } set { if ( Inner.NonChargeableHours != value ) { NotifyPropertyChanging( "NonChargeableHours"); Inner.NonChargeableHours = value; NotifyPropertyChanged( "NonChargeableHours"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal NonChargeableValue { get { return Inner.NonChargeableValue; } set { if ( Inner.NonChargeableValue != value ) { NotifyPropertyChanging( "NonChargeableValue"); Inner.NonChargeableValue = value; NotifyPropertyChanged( "NonChargeableValue"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long NonChargeableUnits { get { return Inner.NonChargeableUnits; } set { if ( Inner.NonChargeableUnits != value ) { NotifyPropertyChanging( "NonChargeableUnits"); Inner.NonChargeableUnits = value; NotifyPropertyChanged( "NonChargeableUnits"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long BillableUnits { get { return Inner.BillableUnits; } set { if ( Inner.BillableUnits != value ) { NotifyPropertyChanging( "BillableUnits"); Inner.BillableUnits = value; NotifyPropertyChanged( "BillableUnits"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long BillableBillingUnits { get { return Inner.BillableBillingUnits; } set { if ( Inner.BillableBillingUnits != value ) { NotifyPropertyChanging( "BillableBillingUnits"); Inner.BillableBillingUnits = value; NotifyPropertyChanged( "BillableBillingUnits"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal WrittenOffHours { get { return Inner.WrittenOffHours; } set { if ( Inner.WrittenOffHours != value ) { NotifyPropertyChanging( "WrittenOffHours"); Inner.WrittenOffHours = value; NotifyPropertyChanged( "WrittenOffHours"); } }}

		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long WrittenOffUnits { get { return Inner.WrittenOffUnits; } set { if ( Inner.WrittenOffUnits != value ) { NotifyPropertyChanging( "WrittenOffUnits"); Inner.WrittenOffUnits = value; NotifyPropertyChanged( "WrittenOffUnits"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal WIPBilled { get { return Inner.WIPBilled; } set { if ( Inner.WIPBilled != value ) { NotifyPropertyChanging( "WIPBilled"); Inner.WIPBilled = value; NotifyPropertyChanged( "WIPBilled"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal WIPWrittenUp { get { return Inner.WIPWrittenUp; } set { if ( Inner.WIPWrittenUp != value ) { NotifyPropertyChanging( "WIPWrittenUp"); Inner.WIPWrittenUp = value; NotifyPropertyChanged( "WIPWrittenUp"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal WIPWrittenDown { get { return Inner.WIPWrittenDown; } set { if ( Inner.WIPWrittenDown != value ) { NotifyPropertyChanging( "WIPWrittenDown"); Inner.WIPWrittenDown = value; NotifyPropertyChanged( "WIPWrittenDown"); } }}

		/// <summary>
		/// Property of type decimal
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual decimal WIPBilledHours { get { return Inner.WIPBilledHours; } set { if ( Inner.WIPBilledHours != value ) { NotifyPropertyChanging( "WIPBilledHours"); Inner.WIPBilledHours = value; NotifyPropertyChanged( "WIPBilledHours"); } }}

		/// <summary>
		/// Property of type int
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual int MattersActingOpened { get { return Inner.MattersActingOpened; } set { if ( Inner.MattersActingOpened != value ) { NotifyPropertyChanging( "MattersActingOpened"); Inner.MattersActingOpened = value; NotifyPropertyChanged( "MattersActingOpened"); } }}

		/// <summary>
		/// Property of type int
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual int MattersActingClosed { get { return Inner.MattersActingClosed; } set { if ( Inner.MattersActingClosed != value ) { NotifyPropertyChanging( "MattersActingClosed"); Inner.MattersActingClosed = value; NotifyPropertyChanged( "MattersActingClosed"); } }}

		/// <summary>
		/// Property of type int
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual int MattersResponsibleOpened { get { return Inner.MattersResponsibleOpened; } set { if ( Inner.MattersResponsibleOpened != value ) { NotifyPropertyChanging( "MattersResponsibleOpened"); Inner.MattersResponsibleOpened = value; NotifyPropertyChanged( "MattersResponsibleOpened"); } }}

		/// <summary>
		/// Property of type int
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual int MattersResponsibleClosed { get { return Inner.MattersResponsibleClosed; } set { if ( Inner.MattersResponsibleClosed != value ) { NotifyPropertyChanging( "MattersResponsibleClosed"); Inner.MattersResponsibleClosed = value; NotifyPropertyChanged( "MattersResponsibleClosed"); } }}

		/// <summary>
		/// Property of type System.Byte[]
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual byte[] Timestamp { get { return Inner.Timestamp; } set { if ( Inner.Timestamp != value ) { NotifyPropertyChanging( "Timestamp"); Inner.Timestamp = value; NotifyPropertyChanged( "Timestamp"); } }}

		/// <summary>
		/// Property of type System.DateTime
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual DateTime CreatedOn { get { return Inner.CreatedOn; } set { if ( Inner.CreatedOn != value ) { NotifyPropertyChanging( "CreatedOn"); Inner.CreatedOn = value; NotifyPropertyChanged( "CreatedOn"); } }}

		/// <summary>
		/// Property of type string
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual string CreatedBy { get { return Inner.CreatedBy; } set { if ( Inner.CreatedBy != value ) { NotifyPropertyChanging( "CreatedBy"); Inner.CreatedBy = value; NotifyPropertyChanged( "CreatedBy"); } }}

		/// <summary>
		/// Property of type System.DateTime
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual DateTime LastUpdatedOn { get { return Inner.LastUpdatedOn; } set { if ( Inner.LastUpdatedOn != value ) { NotifyPropertyChanging( "LastUpdatedOn"); Inner.LastUpdatedOn = value; NotifyPropertyChanged( "LastUpdatedOn"); } }}

		/// <summary>
		/// Property of type string
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual string LastUpdatedBy { get { return Inner.LastUpdatedBy; } set { if ( Inner.LastUpdatedBy != value ) { NotifyPropertyChanging( "LastUpdatedBy"); Inner.LastUpdatedBy = value; NotifyPropertyChanged( "LastUpdatedBy"); } }}

		/// <summary>
		/// Property of type System.Nullable<bool>
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual System.Nullable<bool> Historic { get { return Inner.Historic; } set { if ( Inner.Historic != value ) { NotifyPropertyChanging( "Historic"); Inner.Historic = value; NotifyPropertyChanged( "Historic"); } }}

		/// <summary>
		/// Property of type string
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual string MatterLabelIDs { get { return Inner.MatterLabelIDs; } set { if ( Inner.MatterLabelIDs != value ) { NotifyPropertyChanging( "MatterLabelIDs"); Inner.MatterLabelIDs = value; NotifyPropertyChanged( "MatterLabelIDs"); } }}
		#endregion Properties
    }
}
