/*
 * Wraps a ClientAssociate so its entity and association type appear as FormattedEntity and
 * DirectedAssociationType objects. It also exposes the entity's name, contacts and addresses for
 * binding. Setters keep the wrappers and the inner associate in step.
 */
namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
	using System.ComponentModel;
	using LANBEREX.Infrastructure.Domain;
	using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

	public class FormattedClientAssociate : ClientAssociateDecorator
	{
		private FormattedEntity formattedEntity;
		private DirectedAssociationType formattedAssociationType;

		public FormattedClientAssociate()
			: this(new ClientAssociate()) { }

		public FormattedClientAssociate(ClientAssociate inner) : base(inner) { }

		protected override void OnDecorate(ClientAssociate inner)
		{
			if (inner.Entity != null)
			{
				formattedEntity = new FormattedEntity(inner.Entity);
			}
			// The association type is built from the loaded object first, then from the ID, and
			// lastly from the stored AssociationName alone.
			if (inner.AssociationType != null)
			{
				formattedAssociationType = new DirectedAssociationType(inner.AssociationType, false);
			}
			else if (inner.AssociationTypeID != null)
			{
				formattedAssociationType = new DirectedAssociationType(inner.AssociationTypeID.Value, false);
			}
			else
			{
				formattedAssociationType = new DirectedAssociationType(inner.AssociationName);
			}
		}

		public FormattedEntity Entity
		{
			get { return formattedEntity; }
			set
			{
				if (formattedEntity != null)
				{
					var test = formattedEntity.Inner;
				}

				if (formattedEntity != value)
				{
					// The change notice goes out before the wrapper and inner entity are swapped,
					// and the changed notice goes out after, so listeners see the old value and
					// then the new one.
					NotifyPropertyChanging("Entity");
					formattedEntity = value;
					// A null value clears the inner entity as well.
					base.Entity = value == null ? null : value.Inner;
					NotifyPropertyChanged("Entity");
				}
			}
		}
		
		public DirectedAssociationType AssociationType
		{
			get { return formattedAssociationType; }
			set
			{
				// This setter has no equality check. A non-null type also overwrites
				// AssociationName with its directed display name; a null type leaves the name as
				// it was.
				formattedAssociationType = value;
				base.AssociationType = value == null ? null : value.Inner;

				if (value != null) AssociationName = value.DirectedDisplayName;
			}
		}

		public virtual string FullName
		{
			get { return formattedEntity == null ? null : formattedEntity.FullName; }
		}

		public virtual BindingList<Contact> Contacts
		{
			// Each read wraps the entity's list in a new BindingList, so edits reach that list but
			// two reads give distinct BindingList objects.
			get { return formattedEntity == null ? null : new BindingList<Contact>(formattedEntity.Contacts); }
		}

		public virtual BindingList<Address> Addresses
		{
			get { return formattedEntity == null ? null : new BindingList<Address>(formattedEntity.Addresses); }
		}

		public override string ToString()
		{
			// Returns null when there is no entity.
			return FullName;
		}
	}
}
