/*
 * Presents a DisbursementSet for editing. OnDecorate wraps each inner disbursement as a
 * FormattedDisbursement through a DecoratedItemTrackingList, and wraps the supplier when there is
 * one. The set's tax-inclusive flag and its two tax functions are pushed down to every wrapped
 * disbursement when they change. The inner set recalculates its totals only in EndUpdate, which
 * then raises change notices for the three total properties, so callers that edit disbursements
 * should finish with EndUpdate. Equality and hashing rest on DisbursementSetID alone.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
	[DataContract]
	public class FormattedDisbursementSet : DisbursementSetDecorator
	{
		[DataMember]
		private FormattedSupplier formattedSupplier;

		[DataMember]
		private bool isTaxInclusive;

		[DataMember]
		private ItemTrackingList<FormattedDisbursement> _disbursements;
		/// <summary>
		/// These two functions are not marked DataMember, so data contract serialisation does not
		/// carry them.
		/// </summary>
		private Func<long, decimal, decimal> taxExpr;
		private Func<long, decimal, decimal> taxComponentExpr;

		public FormattedDisbursementSet() : base(new DisbursementSet())
		{
		}

		public FormattedDisbursementSet(DisbursementSet inner) : base(inner)
		{
		}

		protected override void OnDecorate(DisbursementSet inner)
		{
			base.OnDecorate(inner);
			_disbursements = new DecoratedItemTrackingList<Disbursement, FormattedDisbursement>(inner.Disbursements,
				ds => new FormattedDisbursement(ds));
			if (inner.Supplier != null)
			{
				formattedSupplier = new FormattedSupplier(inner.Supplier);
			}
		}

		public virtual void BeginUpdate()
		{
		}

		public virtual void EndUpdate()
		{
			Inner.UpdateTotals();
			NotifyPropertyChanged("TotalAmount");
			NotifyPropertyChanged("TotalAmountExTax");
			NotifyPropertyChanged("TotalTax");
		}

		public ItemTrackingList<FormattedDisbursement> Disbursements
		{
			get { return _disbursements; }
		}

		public FormattedSupplier Supplier
		{
			get { return formattedSupplier; }
			set
			{
				if (formattedSupplier != value)
				{
					NotifyPropertyChanging("SupplierDisplayName");
					formattedSupplier = value;
					// Keeps the inner entity's Supplier and SupplierID in step with the wrapper. A
					// null value clears both.
					base.Supplier = value == null ? null : value.Inner;
					SupplierID = value == null ? null : value.SupplierID;
					NotifyPropertyChanged("SupplierDisplayName");
				}
			}
		}

		public string SupplierDisplayName
		{
			get
			{
				// A stored SupplierName is used first. Otherwise the name is built from the inner
				// Supplier, and the result is null when neither exists.
				if (!string.IsNullOrEmpty(SupplierName))
				{
					return SupplierName;
				}
				else if (Inner.Supplier != null)
				{
					return new FormattedSupplier(Inner.Supplier).ToString();
				}
				else
				{
					return null;
				}
			}
		}
		
		public string DisplayName
		{
			get
			{
				if (!string.IsNullOrEmpty(ReferenceNumber))
				{
					// For example, reference "R-7" with supplier display "Supplier A" gives "R-7
					// (Supplier A)". With no supplier display the result is just "R-7".
					return ReferenceNumber + (string.IsNullOrEmpty(SupplierDisplayName) ? "" : " (" + SupplierDisplayName + ")");
				}
				else
				{
					return "New Disbursement";
				}
			}
		}

		[DataMember]
		public decimal AmountPaid { get; set; }

		[DataMember]
		public decimal Balance { get; set; }

		public decimal TotalAmountExTax
		{
			get { return this.TotalAmount - this.TotalTax; }
		}

		public virtual string PaymentStatusName
		{
			get { return EnumUtils.GetDisplayName((PaymentStatusType) this.PaymentStatus); }
		}

		public virtual bool IsTaxInclusive
		{
			get
			{
				return isTaxInclusive;
			}
			set
			{
				if (isTaxInclusive != value)
				{
					isTaxInclusive = value;
					// Copies the flag to every current disbursement. A null property name is then
					// passed, which by the INotifyPropertyChanged convention means every property
					// may have changed.
					foreach (var d in _disbursements)
					{
						d.IsTaxInclusive = value;
					}
					NotifyPropertyChanged(null);
				}
			}
		}

		public string AggregateStorageID
		{
			get
			{
				// Joins the non-empty StorageIDs of the disbursements with "|" and appends the
				// set's own StorageID last. For example, disbursements "a" and "b" with set "c"
				// give "a|b|c". When nothing is stored, the result is an empty string.
				string result = _disbursements.Any(d => !string.IsNullOrEmpty(d.StorageID)) ? 
					string.Join("|", _disbursements.Where(d => !string.IsNullOrEmpty(d.StorageID)).Select(d=>d.StorageID)) : string.Empty;
					
				if (!string.IsNullOrEmpty(StorageID))
				{
					if (!string.IsNullOrEmpty(result))
						result += "|";
					result += StorageID;
				}
				return result;
			}
		}

		public virtual Func<long, decimal, decimal> TaxExpression
		{
			get
			{
				return taxExpr;
			}
			set
			{
				// The assigned function reaches only the disbursements present now. This setter
				// does not reach disbursements added later.
				if (this.taxExpr != value)
				{
					this.taxExpr = value;
					foreach (var d in _disbursements)
						d.TaxExpression = value;
				}
			}
		}

		public virtual Func<long, decimal, decimal> TaxComponentExpression
		{
			get
			{
				return taxComponentExpr;
			}
			set
			{
				if (this.taxComponentExpr != value)
				{
					this.taxComponentExpr = value;
					foreach (var d in _disbursements)
						d.TaxComponentExpression = value;
				}
			}
		}

		public override bool Equals(object obj)
		{
			// Requires exactly the same runtime type, so a subclass instance never equals a base
			// instance with the same ID.
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}
			var o = (FormattedDisbursementSet) obj;
			return DisbursementSetID == o.DisbursementSetID;
		}

		public override int GetHashCode()
		{
			return DisbursementSetID.GetHashCode();
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
