/*
 * Wraps an existing disbursement set as an allocation target, keeping the wrapped AllocationTarget
 * (Inner) in step with the held set. Assigning DisbursementSet, whether directly, through Target
 * or through the constructor, writes the set's ID, a description and a target type onto Inner and
 * raises change notifications. The read-only Disbursement* getters read straight from the held
 * set.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities 
{
	 
    
	[DataContract]
	public class DisbursementAllocationTarget : FormattedAllocationTarget
    {

		/// <summary>
		/// The field is serialized directly, so deserialization restores it without running the
		/// DisbursementSet setter.
		/// </summary>
		[DataMember]
		private FormattedDisbursementSet disbursementSet;
		
        #region public DisbursementAllocationTarget()
		public DisbursementAllocationTarget()
            : this(null)
		{
		}
        #endregion

        #region public DisbursementAllocationTarget(FormattedDisbursementSet inner)
        /// <summary>
        /// The constructor assigns inner through the DisbursementSet setter, so the inner
        /// target's DisbursementSetID, description and property notifications are updated.
        /// </summary>
        public DisbursementAllocationTarget( FormattedDisbursementSet inner )
			: base( new LANBEREX.Accounting.Interface.DataTypes.AllocationTarget() )
		{
			// Once a non-null inner reaches the setter, Inner.AllocationTargetType is set to
			// DisbursementSet.
			this.AllocationTargetType = LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.ExistingDisbursement;
			
            if( inner != null )
			{

				this.DisbursementSet = inner;
			}
		}
		#endregion

        /// <summary>
        /// Assigning an object that is not a FormattedDisbursementSet throws InvalidCastException.
        /// </summary>
        public override object Target
        {
            get { return this.DisbursementSet; }
            set { this.DisbursementSet = (FormattedDisbursementSet)value; }
        }

        public FormattedDisbursementSet DisbursementSet
        {
            get
            {
                return this.disbursementSet;
            }
            set
            {
                // Reassigning the same set does nothing, so no repeat notifications fire.
                if (this.disbursementSet != value)
                {
                    // Assigning null clears only the held set and base.Target; Inner's IDs,
                    // description and type stay as they were.
                    if (value != null)
                    {
                        // Matter and invoice IDs are cleared so Inner refers to the set alone; a
                        // set with ID 57 gets the description "Disbursement 57".
                        this.Inner.MatterID = null;
                        this.Inner.DisbursementSetID = value.DisbursementSetID;

                        this.Inner.InvoiceID = null;
                        this.Inner.Description = string.Format("Disbursement {0}", value.DisbursementSetID);
                        this.Inner.AllocationTargetType = LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.DisbursementSet;
                    }
                    
                    this.disbursementSet = value;
                    base.Target = value;
                    this.NotifyPropertyChanged("DisbursementSet");
                    this.NotifyPropertyChanged("DisbursementSetDisplayName");
                }
            }
        }

        
       /// <summary>
       /// The value lives on Inner, so the ID is serialized through this property; the private
       /// setter is open to the serializer but not to callers.
       /// </summary>
       [DataMember]
        public long? DisbursementSetID
        {
            get { return this.Inner.DisbursementSetID; }
            private set { this.Inner.DisbursementSetID = value; }
        }
        /// <summary>
        /// This getter and the other Disbursement* getters return null whenever no set is held,
        /// even if Inner still carries a DisbursementSetID.
        /// </summary>
        public string DisbursementDisplayName
        {
            get
            {
                if (this.disbursementSet != null)
                    return this.disbursementSet.DisplayName;
                return null;
            }
        }

        public DateTime? DisbursementDate
        {
            get
            {
                if (this.disbursementSet != null)
                    return disbursementSet.EntryDate;
                return null;
            }
        }

        public string DisbursementSupplierReference
        {
            get
            {
                if (this.disbursementSet != null)
                    return this.disbursementSet.SupplierRef;
                return null;
            }
        }

        public decimal? DisbursementAmount
        {
            get
            {
                if (this.disbursementSet != null)
                    return disbursementSet.TotalAmount;
                return null;
            }
        }

        public decimal? DisbursementTax
        {
            get
            {
                if (this.disbursementSet != null)
                    return disbursementSet.TotalTax;
                return null;
            }
        }

        public decimal? DisbursementBalance
        {
            get
            {
                if (this.disbursementSet != null)
                    return disbursementSet.Balance;
                return null;
            }
        }


        /// <summary>
        /// The set's PaymentStatus is mapped by its underlying number: it is cast to int and then
        /// to PaymentStatusType, so value 2 becomes the PaymentStatusType member whose value is 2.
        /// </summary>
        public LANBEREX.Accounting.Interface.Constants.PaymentStatusType? DisbursementPaymentStatus
        {
            get
            {
                if (disbursementSet != null)
                    return (LANBEREX.Accounting.Interface.Constants.PaymentStatusType?)(int)disbursementSet.PaymentStatus;
                return null;
            }
        }
    }
}
