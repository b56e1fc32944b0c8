/*
 * Wraps a MatterAssociate so that its associated entity and its association type are exposed as
 * formatted wrapper objects. OnDecorate builds those wrappers from the inner associate. The Entity
 * and AssociationType setters keep each wrapper and the matching inner reference in step.
 * FullName, Contacts, Addresses and ToString all read through the entity wrapper, so they yield
 * null when there is no entity.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    public class FormattedMatterAssociate : MatterAssociateDecorator
    {
        #region Object Lifecycle

        // Constructors
        public FormattedMatterAssociate()
            : this(new MatterAssociate())
        {
        }

        public FormattedMatterAssociate( MatterAssociate inner )
            : base(inner)
        {
        }

        /// <summary>
        /// Picks the fullest source available for the association type: the AssociationType object,
        /// else its ID plus AssociationName, else the name alone. formattedAssociationType is
        /// therefore set in every case. formattedEntity stays null when the inner associate has no
        /// Entity.
        /// </summary>
        protected override void OnDecorate( MatterAssociate inner )
        {
            if( inner.Entity != null )
                formattedEntity = new FormattedEntity(inner.Entity);
            if( inner.AssociationType != null )
                formattedAssociationType = new DirectedAssociationType(inner.AssociationType, false);
            else if( inner.AssociationTypeID != null )
                formattedAssociationType = new DirectedAssociationType(inner.AssociationTypeID.Value,
                    inner.AssociationName, false);
            else
                formattedAssociationType = new DirectedAssociationType(inner.AssociationName);
        }

        #endregion

        // Member Variables
        private FormattedEntity formattedEntity;
        DirectedAssociationType formattedAssociationType;
        
        //MISC PROPERTIES
        public FormattedEntity Entity
        {
            get { return formattedEntity; }
            set
            {
                if( formattedEntity != null )
                {
                    // remove association with existing object (do nothing)
                }

                // Only a different instance raises change notifications. Assigning null clears
                // the inner entity as well.
                if( formattedEntity != value )
                {
                    NotifyPropertyChanging("Entity");
                    formattedEntity = value;
                    base.Entity = value == null ? null : value.Inner;
                    NotifyPropertyChanged("Entity");
                }
            }
        }

        /// <summary>
        /// Hides the base AssociationType so that callers get the directed wrapper. The setter
        /// writes the wrapper's inner object to the base and copies its DirectedDisplayName into
        /// AssociationName. Assigning null clears the base value but keeps the previous
        /// AssociationName. No change notifications are raised here.
        /// </summary>
        public new DirectedAssociationType AssociationType
        {
            get { return formattedAssociationType; }
            set
            {
                formattedAssociationType = value;
                base.AssociationType = value == null ? null : value.Inner;
                if( value != null )
                    AssociationName = value.DirectedDisplayName;
            }
        }

        public virtual string FullName { get { return formattedEntity == null ? null : formattedEntity.FullName; } }

        /// <summary>
        /// Builds a fresh BindingList on every read, so repeated reads return different list
        /// objects. Addresses does the same.
        /// </summary>
        public virtual BindingList<Contact> Contacts
        {
            get
            {
                return formattedEntity == null
                    ? null
                    : new BindingList<Contact>(formattedEntity.Contacts);
            }
        }

        public virtual BindingList<Address> Addresses
        {
            get
            {
                return formattedEntity == null
                    ? null
                    : new BindingList<Address>(formattedEntity.Addresses);
            }
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
