/*
 * Wraps a Client for display and editing. It exposes the client's entity, employee links and
 * associates as wrapper objects, and derives names, addresses and billing details from them.
 * OnDecorate builds the wrappers. The Entity and RelationshipManager setters write changes back to
 * the inner client or to the employee list. Billing values prefer the associate returned by
 * GetAssociate(202L) and fall back to the client's own entity. Equality and hashing go by
 * ClientID, sorting goes by SortName, and the XML output is taken from the entity.
 */
namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Xml;
	using System.Xml.Schema;
	using LANBEREX.Infrastructure.Domain;
	using LANBEREX.BusinessCore.Interface.Constants;
	using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
	using LANBEREX.SmartClient.Infrastructure.Interface;
	using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
	
	[DataContract]
	public class FormattedClient : ClientDecorator, IComparable
	{
		[DataMember]
		private FormattedEntity formattedEntity;
		[DataMember]
		private IList<UIEmployeeClient> employeeClients;
		[DataMember]
		private BindingList<FormattedClientAssociate> clientAssociates;

		public FormattedClient() : base(new Client()) { }

		public FormattedClient(Client inner) : base(inner) { }

		protected override void OnDecorate(Client inner)
		{
			base.OnDecorate(inner);

			// The entity wrapper is made only when the inner client has an entity; otherwise
			// formattedEntity keeps whatever it held before, which is null on a new object.
			if (inner.Entity != null)
			{
				formattedEntity = new FormattedEntity(inner.Entity);
			}
			// Both lists are built afresh from the inner client's collections each time OnDecorate
			// runs, with each item wrapped by the given lambda.
			employeeClients = new DecoratedItemTrackingList<EmployeeClient, UIEmployeeClient>(inner.EmployeeClients, em => new UIEmployeeClient(em));
			clientAssociates = new DecoratedItemTrackingList<ClientAssociate, FormattedClientAssociate>(inner.ClientAssociates, ca => new FormattedClientAssociate(ca));
		}

		public FormattedEntity Entity
		{
			get { return formattedEntity; }
			set
			{
				// The inner entity is updated before the cached wrapper. Null is passed because
				// FullName, PreferredName, SortName and the billing values all read from the
				// entity.
				if (formattedEntity != value)
				{
					Inner.Entity = value == null ? null : value.Inner;
					formattedEntity = value;
					NotifyPropertyChanged(null);
				}
			}
		}

		public IList<UIEmployeeClient> EmployeeClients { get { return employeeClients; } }

		public FormattedEmployee RelationshipManager
		{
			get
			{
				// Returns the employee of the first link with association type 200, or null when
				// there is none.
				return employeeClients.Where(em => em.AssociationTypeID == 200).Select<UIEmployeeClient, FormattedEmployee>(em => em.Employee).FirstOrDefault();
			}
			set
			{
				var rmAssociationTypeId = 200L;
				SetClientEmployee(value, rmAssociationTypeId);
			}
		}

		/// <summary>
		/// Worked cases: a null value with no link does nothing; a null value with an existing link
		/// removes it; a value with no link adds a new type-specific link; a value with an existing
		/// link replaces its employee only when the EmployeeID differs.
		/// </summary>
		private void SetClientEmployee(FormattedEmployee value, long associationTypeId)
		{
			var employeeClient = EmployeeClients.FirstOrDefault(em => em.AssociationTypeID == associationTypeId);
			if (value == null && employeeClient == null)
				return;

			if (value == null && employeeClient != null)
			{
				EmployeeClients.Remove(employeeClient);
				return;
			}

			if (employeeClient == null)
			{
				employeeClient = new UIEmployeeClient { Employee = value, AssociationTypeID = associationTypeId };
				EmployeeClients.Add(employeeClient);
			}

			if (employeeClient.EmployeeID != value.EmployeeID)
				employeeClient.Employee = value;
		}

		public BindingList<FormattedClientAssociate> ClientAssociates { get { return clientAssociates; } }

		public string FullName
		{
			get { return formattedEntity == null ? null : formattedEntity.FullName; }
		}

		public string PreferredName
		{
			get { return formattedEntity == null ? null : formattedEntity.PreferredName; }
		}

		public string PrimaryAssociateName
		{
			get
			{
				// Returns an empty string rather than null when there is no primary associate,
				// unlike FullName and PreferredName.
				if (PrimaryAssociate != null) return PrimaryAssociate.FullName;
				return "";
			}
		}

		public string PrimaryAssociateContact
		{
			get { return formattedEntity == null ? null : formattedEntity.PrimaryAssociateContact; }
		}

		public FormattedAddress PrimaryAddress
		{
			get
			{
				// The billing address wins, then postal, then physical, then any address. For
				// example, an entity with only a Physical and a Postal address yields the Postal
				// one. A new FormattedAddress is built on every read.
				var address = Entity.Addresses.Where(addr => addr.AddressType == "Billing").FirstOrDefault() ??
							  Entity.Addresses.Where(addr => addr.AddressType == "Postal").FirstOrDefault() ??
							  Entity.Addresses.Where(addr => addr.AddressType == "Physical").FirstOrDefault() ??
							  Entity.Addresses.FirstOrDefault();

			    return address == null ? null : new FormattedAddress(address);
			}
		}

		public virtual FormattedEntity BillingContact
		{
			get
			{
				var associate = Inner.GetAssociate(202L);
			    // With no associate of type 202, the client's own entity is used as the billing
			    // contact.
			    return associate == null ? Entity : new FormattedEntity(associate);
			}
		}

		public virtual string BillingName
		{
			get
			{
				// Uses the type 202 associate's FullName unless it is blank; otherwise it uses the
				// client's FullName, which is null when there is no entity.
				var billingContact = Inner.GetAssociate(202L);
				if (billingContact != null)
				{
					var associate = new FormattedEntity(billingContact);
					if (!string.IsNullOrWhiteSpace(associate.FullName))
					{
						return associate.FullName;
					}
					else
					{
						return FullName;
					}
				}
				else
				{
					return FullName;
				}
			}
		}

		public virtual string BillingAddress
		{
			get
			{
				// The fallback is the entity's billing address, or an empty string when the client
				// has no entity.
				var address = formattedEntity == null ? "" : formattedEntity.BillingAddress;

				var billingContact = Inner.GetAssociate(202L);
				if (billingContact != null)
				{
					var associate = new FormattedEntity(billingContact);

					if (!string.IsNullOrWhiteSpace(associate.BillingAddress))
					{
						return associate.BillingAddress;
					}
					else
					{
						return address;
					}
				}
				else
				{
					return address;
				}
			}
		}

		public virtual string BillingContactName
		{
			get
			{
				var billingContact = Inner.GetAssociate(202L);
				// The null-coalescing applies only to PreferredName. A non-blank PreferredName is
				// used; otherwise SortName is used. Without an associate the result is an empty
				// string.
				var name = billingContact != null
					? string.IsNullOrWhiteSpace(billingContact.PreferredName) ? billingContact.SortName : billingContact.PreferredName ?? string.Empty
					: string.Empty;

				return name.Trim();
			}
		}

		public virtual FormattedEntity PrimaryAssociate
		{
			// An individual, or an entity with no primary associate, is its own primary associate;
			// otherwise the entity's PrimaryAssociate is returned.
			get { return Entity == null ? null : Entity.PrimaryAssociate == null || Entity.EntityTypeID == (short)EntityType.Individual ? Entity : Entity.PrimaryAssociate; }
		}

		public string SortName
		{
			get { return Entity != null ? Entity.SortName : null; }
		}

		public string ClientLabelNames
		{
			// Label names are joined with ", " as in "A, B"; the result is null when there are no
			// labels.
			get { return ClientLabels != null && ClientLabels.Count > 0 ? string.Join(", ", ClientLabels.Select(cl => cl.Label.Name).ToArray()) : null; }
		}

		#region Client Properties

		public ClientPropertyValue GetClientProperty(long propertyId)
		{
			return ClientPropertyValues.FirstOrDefault(mp => mp.PropertyID == propertyId);
		}

		public void SetClientProperty(long propertyId, object value)
		{
			// Adds an entry when the PropertyID is absent. After that, only the first entry with
			// that ID is updated.
			var prop = ClientPropertyValues.FirstOrDefault(mp => mp.PropertyID == propertyId);
			if (prop == null)
			{
				prop = new ClientPropertyValue { PropertyID = propertyId, PropertyValue = SqlVariant.Wrap(value) };
				ClientPropertyValues.Add(prop);
			}

			prop.PropertyValue = SqlVariant.Wrap(value);
		}

		#endregion Client Properties

		public override bool Equals(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}

			// A ClientID of 0 falls back to base equality. Otherwise two objects of the same
			// runtime type are equal when their ClientIDs match.
			if (ClientID == 0)
			{
				return base.Equals(obj);
			}

			return ((FormattedClient)obj).ClientID == ClientID;
		}

		public override int GetHashCode()
		{
			// Mirrors Equals, so equal clients with a nonzero ClientID hash alike.
			if (ClientID != 0)
			{
				return ClientID.GetHashCode();
			}

			return base.GetHashCode();
		}

		public override string ToString()
		{
			return SortName ?? base.ToString();
		}

		#region IComparable Members

		public int CompareTo(object other)
		{
			// A null argument sorts before this object. Any type other than FormattedClient
			// throws, and clients are ordered by their ToString text, which is SortName when
			// present.
			if (other == null) return 1;
			if (!(other is FormattedClient)) throw new ArgumentException();

			return ToString().CompareTo(other.ToString());
		}

		#endregion

		public void WriteXml(XmlWriter writer)
		{
			// Writes a Client element around the entity's XML; the element is empty when there is
			// no entity.
			writer.WriteStartElement("Client");
			if (Entity != null)
			{
				Entity.WriteXml(writer);
			}
			writer.WriteEndElement();
		}
	}
}
