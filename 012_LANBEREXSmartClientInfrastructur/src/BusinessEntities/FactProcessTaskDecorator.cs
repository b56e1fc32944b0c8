/*
 * Wraps a FactProcessTask so that every public property reads and writes straight through to the
 * wrapped object and reports each real change. No property stores a value in this class; every
 * value lives in Inner. Each setter compares the current value with the new one and only proceeds
 * when they differ. It then calls NotifyPropertyChanging, writes to Inner, and calls
 * NotifyPropertyChanged, in that order, so a listener reading the property sees the old value at
 * the first call and the new one at the second. DataMember with XmlIgnore keeps every property in
 * data-contract serialization but out of XmlSerializer output.
 */
using System;

using LANBEREX.Infrastructure.Domain;

using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
	/// <summary>
	/// FactProcessTask decorator
    /// </summary>	
	[DataContract]
    public class FactProcessTaskDecorator : Decorator<FactProcessTask>
    {
		#region Constructors 

		/// <summary>
		/// All later reads and writes use the object passed here through the base class's Inner.
		/// Two decorators built over the same task therefore show the same values. For the nullable
		/// ProcessedOn and ExecuteAfter, the lifted != counts null to null as no change and null to
		/// a date as a change: going from null to a date raises both notifications, while assigning
		/// that same date again raises neither. Strings compare by content. Timestamp is a byte
		/// array, so != compares references: a new array with identical bytes still notifies, and
		/// editing the current array in place notifies nothing.
		/// </summary>
		public FactProcessTaskDecorator(FactProcessTask inner) : base(inner)
		{
		}
		#endregion Constructors

        #region Properties
		/// <summary>
		/// Property of type long
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual long FactProcessQueueID { get { return Inner.FactProcessQueueID; } set { if ( Inner.FactProcessQueueID != value ) { NotifyPropertyChanging( "FactProcessQueueID"); Inner.FactProcessQueueID = value; NotifyPropertyChanged( "FactProcessQueueID"); } }}

		/// <summary>
		/// Property of type System.DateTime
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual System.Nullable<DateTime> ProcessedOn { get { return Inner.ProcessedOn; } set { if ( Inner.ProcessedOn != value ) { NotifyPropertyChanging( "ProcessedOn"); Inner.ProcessedOn = value; NotifyPropertyChanged( "ProcessedOn"); } }}

		/// <summary>
		/// Property of type string
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual string DataSetName { get { return Inner.DataSetName; } set { if ( Inner.DataSetName != value ) { NotifyPropertyChanging( "DataSetName"); Inner.DataSetName = value; NotifyPropertyChanged( "DataSetName"); } }}

		/// <summary>
		/// Property of type string
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual string EventName { get { return Inner.EventName; } set { if ( Inner.EventName != value ) { NotifyPropertyChanging( "EventName"); Inner.EventName = value; NotifyPropertyChanged( "EventName"); } }}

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
		/// Property of type string
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual string TaskState { get { return Inner.TaskState; } set { if ( Inner.TaskState != value ) { NotifyPropertyChanging( "TaskState"); Inner.TaskState = value; NotifyPropertyChanged( "TaskState"); } }}

		/// <summary>
		/// Property of type System.DateTime
		/// </summary>
		[DataMember]
		[XmlIgnore]
		public virtual System.Nullable<DateTime> ExecuteAfter { get { return Inner.ExecuteAfter; } set { if ( Inner.ExecuteAfter != value ) { NotifyPropertyChanging( "ExecuteAfter"); Inner.ExecuteAfter = value; NotifyPropertyChanged( "ExecuteAfter"); } }}
		#endregion Properties
    }
}
