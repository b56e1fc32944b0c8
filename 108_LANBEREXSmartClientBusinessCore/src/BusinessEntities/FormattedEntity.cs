/*
 * Wraps an Entity, an individual, organisation or joint entity, with display values. These include
 * a preferred name kept in step with the name parts, short and display names, and employer names.
 * Primary contacts and addresses are chosen by type, with fallbacks between the entity and its
 * primary associate. The preferred name is recalculated on each name-part change until it is set
 * explicitly, or until it is found to differ from the calculated name at decoration. Equality,
 * hashing and sorting use EntityID and FullName.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml;

using Microsoft.Practices.CompositeUI;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.BusinessCore.Interface.Constants;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
	[DataContract]
	public class FormattedEntity : EntityDecorator, IComparable

	{
		#region Constructors

		public FormattedEntity() : base(new Entity())
		{
		}

		public FormattedEntity(Entity inner) : base(inner)
		{
		}

		protected override void OnDecorate(Entity inner)
		{
			base.OnDecorate(inner);
			// A stored preferred name that differs from what the name parts give counts as custom.
			// Reading PreferredName here fills an empty stored value with the calculated one, so
			// such entities start non-custom.
			isCustomPreferredNameSet = ((PreferredName ?? "")) != CalculatePreferredName();

			if (inner.PrimaryAssociate != null)
			{
				// Wrapped here so the PrimaryAssociate-based properties can read the associate's
				// formatted values.
				formattedPrimaryAssociate = new FormattedEntity(inner.PrimaryAssociate);
			}
		}

		#endregion

		#region Properties

		[DataMember] private FormattedEntity formattedPrimaryAssociate;

		#region Auto Set Preferred Name Handling

		public override string Salutation
		{
			get { return base.Salutation; }
			set
			{
				if (base.Salutation != value)
				{
					base.Salutation = value;
				}
			}
		}

		#region FirstName

		public override string FirstName
		{
			get { return base.FirstName; }
			set
			{
				if (base.FirstName != value)
				{
					base.FirstName = value;
					// Each name-part setter refreshes the preferred name only when the value
					// really changes and no custom name is set.
					SetPreferredName();
				}
			}
		}

		#endregion
		#region MiddleName

		public override string MiddleName
		{
			get { return base.MiddleName; }
			set
			{
				if (base.MiddleName != value)
				{
					base.MiddleName = value;
					SetPreferredName();
				}
			}
		}
		#endregion
		#region LastName

		public override string LastName
		{
			get { return base.LastName; }
			set
			{
				if (base.LastName != value)
				{
					base.LastName = value;
					SetPreferredName();
				}
			}
		}

		#endregion
		#region OrganisationName

		public override string OrganisationName
		{
			get { return base.OrganisationName; }
			set
			{
				if (base.OrganisationName != value)
				{
					base.OrganisationName = value;
					SetPreferredName();
				}
			}
		}

		#endregion

		private bool isCustomPreferredNameSet = false;

		/// <summary>
		/// Individuals get first and last name joined by a space and others the organisation name,
		/// then trimmed. No first name and last name "Lee" give "Lee" rather than " Lee", and a
		/// missing organisation name gives "".
		/// </summary>
		private string CalculatePreferredName()
		{
			string preferredName;
			if (EntityTypeID == (long)EntityType.Individual)
			{
				preferredName = FirstName + " " + LastName;
			}
			else
			{
				preferredName = OrganisationName;
			}

			return ((preferredName ?? "")).Trim();
		}

		private void SetPreferredName()
		{
			if (!isCustomPreferredNameSet)
			{
				base.PreferredName = CalculatePreferredName();
			}
		}
		#endregion

		public string ShortName
		{
			get
			{
				// For individuals this gives "Last, First", or just the last name when the first
				// is empty; Lee and Ann give "Lee, Ann".
				if (EntityTypeID == (int)EntityType.Individual)
					return string.Format("{0}{1}", LastName, String.IsNullOrEmpty(FirstName) ? "" : ", " + FirstName);

				return OrganisationName;
			}
		}

		/// <summary>
		/// Reading with an empty stored value writes the calculated name back into the inner
		/// entity, so this getter can change base state.
		/// </summary>
		public override string PreferredName
		{
			get
			{
				if (!string.IsNullOrEmpty(base.PreferredName))
				{
					return base.PreferredName;
				}

				base.PreferredName = CalculatePreferredName();
				return base.PreferredName;
			}
			set
			{
				// Null and empty count as equal, so assigning "" over null is ignored. Any real
				// change marks the name custom, even clearing it; the next read then refills it
				// from the current name parts, and later name edits no longer change it.
				if (((base.PreferredName ?? "")) != ((value ?? "")))
				{
					base.PreferredName = (string.IsNullOrEmpty(value) ? null : value);
					isCustomPreferredNameSet = true;
				}
			}
		}

		public virtual string DisplayName
		{
			get
			{
				// With employers the result looks like "Ann Lee (Org A, Org B)".
				if (!string.IsNullOrEmpty(EmployerNames))
				{
					return string.Format("{0} ({1})", PreferredName, EmployerNames);
				}
				return PreferredName;
			}
		}

		public virtual string EmployerNames
		{
			get
			{
				if (EntityTypeID == (int)EntityType.Individual)
				{
					// Only this entity's own associations of type 1, 2 or 3 with a loaded
					// AssociatedWith count; each associate is wrapped so its preferred name is
					// used.
					var employers = EntityAssociations
						.Where(ea => ea.EntityID == EntityID
						             && (ea.AssociationTypeID == 1 || ea.AssociationTypeID == 2 || ea.AssociationTypeID == 3)
						             && ea.AssociatedWith != null)
						.Select(ea => ea.AssociatedWith)
						.ToArray();

					if (employers.Length != 0)
					{
						return string.Join(", ", employers.Select(em => new FormattedEntity(em).PreferredName).ToArray());
					}

                    return null;
				}

				return null;
			}
		}

		public virtual string PrimaryContact
		{
			get
			{
				// OrderByDescending on IsPrimary puts primary contacts first and is stable, so
				// with no primary contact the first one in collection order is used.
				var primary = Contacts.OrderByDescending(ct => ct.IsPrimary).FirstOrDefault();

				if (primary == null)
					return null;

				return new FormattedContact(primary).DisplayName;
			}
		}

		public virtual string PrimaryPhone
		{
			get { return GetPrimaryContact("Work Phone", "Home Phone", "Mobile"); }
		}

		public virtual string PrimaryFax
		{
			get { return GetPrimaryContact("Work Fax", "Home Fax"); }
		}

		public string PrimaryEmail
		{
			get { return GetPrimaryContact("Home Email", "Work Email", "Email"); }
		}

		public string ContactsSummary
		{
			get
			{
				var contacts = Contacts.OrderByDescending(ct => ct.IsPrimary).Select(ct => ct.ContactType + ": " + ct.Value);
				return string.Join(Environment.NewLine, contacts.ToArray());
			}
		}

		public string BillingAddress
		{
			get
			{
				// Preference is Billing, then Postal, then Physical, then any address. With no
				// addresses this returns an empty string, whereas PostalAddress returns null.
				var address = Addresses.Where(addr => addr.AddressType == "Billing").FirstOrDefault()
				              ?? Addresses.Where(addr => addr.AddressType == "Postal").FirstOrDefault()
				              ?? Addresses.Where(addr => addr.AddressType == "Physical").FirstOrDefault()
				              ?? Addresses.FirstOrDefault();
				return address == null ? "" : new FormattedAddress(address).MultiLineAddressDisplay;
			}
		}

		public string PostalAddress
		{
			get
			{
				// Same fallback chain as BillingAddress but with Postal tried first.
				var address = Addresses.Where(addr => addr.AddressType == "Postal").FirstOrDefault()
				              ?? Addresses.Where(addr => addr.AddressType == "Billing").FirstOrDefault()
				              ?? Addresses.Where(addr => addr.AddressType == "Physical").FirstOrDefault()
				              ?? Addresses.FirstOrDefault();
				return address == null ? null : new FormattedAddress(address).MultiLineAddressDisplay;
			}
		}

		public FormattedEntity PrimaryAssociate
		{
			get { return formattedPrimaryAssociate; }
			set
			{
				if (value != formattedPrimaryAssociate)
				{
					formattedPrimaryAssociate = value;
					base.PrimaryAssociate = value == null ? null : value.Inner;
				}
			}
		}

		public string PrimaryAssociateName
		{
			get
			{
				if (PrimaryAssociate != null)
				{
					// Only organisations and joint entities show the associate's name; individuals
					// keep their own DisplayName even when they have an associate.
					if (EntityTypeID == (int) EntityType.Organisation || EntityTypeID == (int) EntityType.JointEntity)
					{
						return PrimaryAssociate.DisplayName;
					}
				}

				return DisplayName;
			}
		}

		public string PrimaryAssociatePhone
		{
			get
			{
				// This and the other associate phone, fax, email and address properties use the
				// associate's value when it is non-empty, whatever the entity type, and the
				// entity's own value otherwise.
				if (PrimaryAssociate == null || string.IsNullOrEmpty(PrimaryAssociate.PrimaryPhone))
				{
					return PrimaryPhone;
				}
				return PrimaryAssociate.PrimaryPhone;
			}
		}

		public string PrimaryAssociateFax
		{
			get
			{
				if (PrimaryAssociate == null || string.IsNullOrEmpty(PrimaryAssociate.PrimaryFax))
				{
					return PrimaryFax;
				}
				return PrimaryAssociate.PrimaryFax;
			}
		}

		public string PrimaryAssociateEmail
		{
			get
			{
				if (PrimaryAssociate == null || string.IsNullOrEmpty(PrimaryAssociate.PrimaryEmail))
				{
					return PrimaryEmail;
				}
				return PrimaryAssociate.PrimaryEmail;
			}
		}

		public string PrimaryAssociateContactsSummary
		{
			get
			{
				if (PrimaryAssociate != null)
				{
					return PrimaryAssociate.ContactsSummary;
				}
				return ContactsSummary;
			}
		}

		public string PrimaryAssociateContact
		{
			get
			{
				if (EntityTypeID == (int)EntityType.JointEntity || EntityTypeID == (int)EntityType.Organisation)
				{
					if (PrimaryAssociate != null)
					{
						return PrimaryAssociate.PrimaryContact;
					}
				}
				return PrimaryContact;
			}
		}

		public string PrimaryAssociateBillingAddress
		{
			get
			{
				if (PrimaryAssociate == null || string.IsNullOrEmpty(PrimaryAssociate.BillingAddress))
				{
					return BillingAddress;
				}
				return PrimaryAssociate.BillingAddress;
			}

		}

		private string GetPrimaryContact(params string[] contactTypes)
		{
			// Filters to the given contact types, or takes all contacts when none are given, then
			// prefers IsPrimary. The order of the type arguments sets no priority, so among
			// non-primary matches the first in collection order wins.
			var contact = Contacts.Where(ct => contactTypes.Length ==0 || contactTypes.Contains(ct.ContactType)).OrderByDescending(ct => ct.IsPrimary).FirstOrDefault();

			if (contact == null)
				return null;

			return contact.Value;
		}


		#endregion

		public override string ToString()
		{
			return FullName;
		}

		/// <summary>
		/// After base validation, clears the fields that belong to the other kind of entity. Each
		/// cleared name part goes through its setter, so a non-custom preferred name is
		/// recalculated along the way.
		/// </summary>
		protected override bool OnValidate()
		{
			var isValid = base.OnValidate();

			if (EntityTypeID == (int) EntityType.Individual)
			{
				OrganisationName = OrganisationNumber = OrganisationType = null;
			}
			else
			{
				FirstName = MiddleName = LastName = null;
			}

			return isValid;
		}

		#region Overrides - Equals & GetHashCode

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;

			// Unsaved entities (ID 0) fall back to base equality; saved ones match on EntityID
			// alone, and GetHashCode follows the same split.
			if (EntityID == 0)
				return base.Equals(obj);

			return EntityID == ((FormattedEntity) obj).EntityID;
		}

		public override int GetHashCode()
		{
			if (EntityID != 0)
				return EntityID.GetHashCode();

			return base.GetHashCode();
		}

		#endregion

		#region IComparable Implementation

		public virtual int CompareTo(object other)
		{
			if (other == null)
				return 1;

			if (!(other is FormattedEntity))
				throw new ArgumentException();

			// Sorts by FullName through ToString. A null argument sorts before this instance, and
			// any object that is not a FormattedEntity throws ArgumentException.
			return this.ToString().CompareTo(other.ToString());
		}

		#endregion

		public void WriteXml(XmlWriter writer)
		{
			// Writes a single Entity element whose attributes come from
			// DocumentXmlUtils.WriteAttributes for this object.
			writer.WriteStartElement("Entity");
			DocumentXmlUtils.WriteAttributes(writer, this);
			writer.WriteEndElement();
		}
	}
}
