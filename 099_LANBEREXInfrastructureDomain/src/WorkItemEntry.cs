/*
 * Defines the serializable work item entity and a Validate override that runs for added or
 * modified entries before save. Validate reports a missing Total when both Units and Rate are set.
 * It also stamps StatusUpdatedOn and StatusUpdatedBy with the local time and the current thread
 * principal's name. On insert it always stamps them; on update it stamps them only when
 * BillingStatus differs from its original value, and then flags the two properties as modified.
 * The constructor and OnDeserializing both run Initialise, so InvoiceItems is not null after
 * either path.
 */
using LANBEREX.Infrastructure.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Runtime.Serialization;
using System.Threading;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class WorkItemEntry : EntityBase, IFiresValidationEvent
    {
        /// <summary>
        /// Performs entity validation before saving the changeset
        /// </summary>
        public override DbEntityValidationResult Validate( DbEntityEntry entry )
        {
            var errors = new System.Collections.Generic.List<DbValidationError>();

            // Deleted and unchanged entries get no checks and no status stamping.
            if ( entry.State == System.Data.Entity.EntityState.Added
              || entry.State == System.Data.Entity.EntityState.Modified )
            {
                // Only Total's presence is checked, not its value: Units 3 and Rate 100 pass with
                // any non-null Total, even one other than 300.
                if ( this.Units.HasValue && this.Rate.HasValue )
                {
                    if ( !this.Total.HasValue )
                    {
                        // The error is reported against Total with a fixed message instead of an
                        // enum description.
                        errors.Add( new DbValidationError( "Total",
                            "The property Total must be calculated and assigned if Units and Rate are specified." ) );
                    }
                }

                // Stays null when there is no principal or identity, in which case StatusUpdatedBy
                // is stamped as null.
                string userIdentity = null;
                if ( Thread.CurrentPrincipal != null && Thread.CurrentPrincipal.Identity != null )
                {
                    userIdentity = Thread.CurrentPrincipal.Identity.Name;
                }

                // update the StatusUpdatedOn & By if the BillingStatus
                // has been updated
                var billingStatus = entry.Property( "BillingStatus" );
                // An insert writes every column, so assigning the two status fields is enough and
                // no IsModified flag is needed.
                if ( entry.State == System.Data.Entity.EntityState.Added )
                {
                    StatusUpdatedOn = DateTime.Now;
                    StatusUpdatedBy = userIdentity;
                }
                else if ( entry.State == System.Data.Entity.EntityState.Modified )
                {
                    // Both values come back as object; unboxing them to short compares the
                    // numbers, whereas != on the boxed objects would compare references. A change
                    // from 1 to 2 gives true here.
                    var billingStatusModified =
                        (short)billingStatus.OriginalValue != (short)billingStatus.CurrentValue;
                    if ( billingStatusModified )
                    {
                        StatusUpdatedOn = DateTime.Now;
                        StatusUpdatedBy = userIdentity;

                        // Marking the two properties as modified explicitly makes sure the change
                        // tracker includes the new stamp in the update rather than relying on
                        // later change detection.
                        entry.Property( "StatusUpdatedOn" ).IsModified = true;
                        entry.Property( "StatusUpdatedBy" ).IsModified = true;
                    }
                }
            }

            return new DbEntityValidationResult(entry, errors);
        }

        public WorkItemEntry()
        {
            Initialise();
        }

        /// <summary>
        /// Runs before member values are read in, because deserialization does not call the
        /// constructor.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing( StreamingContext sc )
        {
            Initialise();
        }

        private void Initialise()
        {
            this.InvoiceItems = new ObservableSet<InvoiceItem>();
        }

        #region Persistent Properties

        [DataMember]
        public long EntryID { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public short WorkItemTypeID { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime? PostDate { get; set; }

        [DataMember]
        public int? Units { get; set; }

        [DataMember]
        public decimal? Rate { get; set; }

        [DataMember]
        public decimal? Tax { get; set; }

        [DataMember]
        public long? TaxCode { get; set; }

        /// <summary>
        /// Validate compares this property's original and current values to decide whether to stamp
        /// the status fields again.
        /// </summary>
        [DataMember]
        public short BillingStatus { get; set; }

        [DataMember]
        public decimal? Total { get; set; }

        [DataMember]
        public decimal? AdjustedTotal { get; set; }

        [DataMember]
        public long EmployeeID { get; set; }

        [DataMember]
        public string EmployeeDepartment { get; set; }

        [DataMember]
        public long? TaskTypeID { get; set; }

        [DataMember]
        public long? DurationTicks { get; set; }

        [DataMember]
        public short WorkItemStatus { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public Guid AuditID { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public long? AccountID { get; set; }

        /// <summary>
        /// Overwritten by Validate on every insert and on any update that changes BillingStatus.
        /// </summary>
        [DataMember]
        public DateTime? StatusUpdatedOn { get; set; }

        [DataMember]
        public string StatusUpdatedBy { get; set; }

        [DataMember]
        public int? AdjustedUnits { get; set; }

        [DataMember]
        public bool BillAsItemised { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public decimal? AdjustedRate { get; set; }

        [DataMember]
        public long? BillingStageID { get; set; }

        [DataMember]
        public long? BillingTaskID { get; set; }

        #endregion
        #region Foreign Key Navigation Properties

        /// <summary>
        /// Navigation members without DataMember are left out of serialized output; IsReversed and
        /// ReversesID in this region are data members and are serialized.
        /// </summary>
        public virtual Employee Employee { get; set; }

        public virtual ObservableSet<InvoiceItem> InvoiceItems { get; set; }

        public virtual Matter Matter { get; set; }

        public virtual TaskType TaskType { get; set; }

        public virtual MatterBillingStage BillingStage { get; set; }

        public virtual MatterBillingStage BillingTask { get; set; }

        [DataMember]
        public virtual bool IsReversed { get; set; }

        [DataMember]
        public virtual long? ReversesID { get; set; }
        public virtual WorkItemEntry Reverses { get; set; }
        public virtual ObservableSet<WorkItemEntry> ReversedBy { get; set; }

        [DataMember]
        public string UTBMSActivityCode { get; set; }

        [DataMember]
        public long? BillingGradeID { get; set; }

        [DataMember]
        public DateTime? TimerStartTime { get; set; }

        [DataMember]
        public long? WorkItemTagID { get; set; }

        #endregion
    }
}
