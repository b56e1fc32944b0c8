/*
 * Wraps a Supplier for the user interface. Names, contact details and the description come from a
 * formatted wrapper of the supplier's entity. Property values can be read and written by property
 * ID. Equality uses SupplierID, and ordering uses full name.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
	public class FormattedSupplier : SupplierDecorator, IComparable
	{
		/// <summary>
		/// Built from the inner entity during decoration when one exists. The Entity setter
		/// replaces it together with the inner reference.
		/// </summary>
		private FormattedEntity formattedEntity;
		public FormattedSupplier(Supplier inner) : base(inner)
		{ }

		protected override void OnDecorate(Supplier inner)
		{
			base.OnDecorate(inner);
			if (inner.Entity != null)
				formattedEntity = new FormattedEntity(inner.Entity);
		}

		public FormattedEntity Entity
		{
			get { return formattedEntity; }
			set
			{
				if (formattedEntity != value)
				{
					// Writes the inner entity first, then the wrapper. It then raises a change
					// with a null name, which by the PropertyChanged convention covers every
					// property, since the name and contact properties all derive from the entity.
					base.Entity = value == null ? null : value.Inner;
					formattedEntity = value;
					NotifyPropertyChanged(null);
				}
			}
		}

		public string SortName
		{
			get { return formattedEntity == null? null: formattedEntity.SortName; }
		}

		public string FullName
		{
			get { return formattedEntity == null ? null : formattedEntity.FullName; }
		}

		public string BillingAddress
		{
			get
			{
				return formattedEntity.BillingAddress;
			}
		}

		public string PrimaryAssociateName
		{
			get { return formattedEntity == null ? null : formattedEntity.PrimaryAssociateName; }
		}

		public string PrimaryAssociateContact
		{
			get { return formattedEntity == null ? null : formattedEntity.PrimaryAssociateContact; }
		}

		public virtual string Description
        {
            get
            {
                if (formattedEntity == null) return null;
                // Uses the entity's first address, formatted through FormattedAddress. The result
                // is null when there is no entity or no address.
                var b = (from adr in formattedEntity.Addresses select new FormattedAddress(adr)).
                                        FirstOrDefault();
                return b == null ? null : b.ToString();
            }
        }
		public SupplierPropertyValue GetSupplierProperty(long propertyId)
		{

			// Returns the first value whose PropertyID matches, or null when none does.
			SupplierPropertyValue entityProp = (from mp in SupplierPropertyValues
												where mp.PropertyID == propertyId
												select mp).FirstOrDefault();

			return entityProp;
		}

		public void SetSupplierProperty(long propertyId, object value)
		{
			// An existing value is updated in place. Otherwise one new value is added. If several
			// share the ID, only the first changes. The value is always stored through
			// SqlVariant.Wrap.
			SupplierPropertyValue entityPropertyValue = (from mp in SupplierPropertyValues
													   where mp.PropertyID == propertyId
													   select mp).FirstOrDefault();
			if (entityPropertyValue == null)
			{
				entityPropertyValue = new SupplierPropertyValue { PropertyID = propertyId, PropertyValue = SqlVariant.Wrap(value) };
				SupplierPropertyValues.Add(entityPropertyValue);
			}
			entityPropertyValue.PropertyValue = SqlVariant.Wrap(value);
		}


		public override String ToString()
		{
			return FullName;
		}

		public override bool Equals(object obj)
		{
			// The runtime types must match. An unsaved supplier with ID 0 equals only itself,
			// while saved ones match on SupplierID, so two wrappers of one saved supplier are
			// equal. GetHashCode follows the same split.
			if (obj == null || GetType() != obj.GetType())
				return false;
			if (SupplierID == 0) return ReferenceEquals(this, obj);

			return SupplierID == ((FormattedSupplier) obj).SupplierID;
		}

		public override int GetHashCode()
		{
			if (SupplierID == 0) return base.GetHashCode();
			return SupplierID.GetHashCode();
		}

		public int CompareTo(object obj)
		{
			// Anything that is not a FormattedSupplier compares as equal (0). Otherwise full names
			// are compared with the culture-aware string.Compare, under which null sorts first.
			if (!(obj is FormattedSupplier)) return 0;

			var sup = (FormattedSupplier) obj;
			return string.Compare(FullName, sup.FullName);
		}
	}
}
