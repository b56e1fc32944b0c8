using System;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DomainEntityAssociation = LANBEREX.Infrastructure.Domain.EntityAssociation;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    /// <summary>
    /// Wraps an association so it reads from the point of view of one entity, whichever side of the
    /// stored link that entity is on.
    /// </summary>
    public class FormattedEntityAssociation : EntityAssociationDecorator
    {
        private DirectedAssociationType associationType;
        private long thisEntityId;
        private bool isReverse;
        private FormattedEntity thisEntity;
        private FormattedEntity otherEntity;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormattedEntityAssociation"/> class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        /// <param name="thisEntityId">The this entity id.</param>
        public FormattedEntityAssociation(DomainEntityAssociation inner, long thisEntityId) : base(inner)
        {
            this.thisEntityId = thisEntityId;
            // The stored link is reverse when the viewing entity is not its Entity side; then the
            // roles of Entity and AssociatedWith swap for display.
            isReverse = (thisEntityId != Entity.EntityID);
            // AssociatedWith may be null, so either side wrapper can end up null; Entity is
            // dereferenced unguarded and must be set.
            otherEntity = isReverse ? new FormattedEntity(Entity) :
                AssociatedWith != null ? new FormattedEntity(AssociatedWith) : null;
            thisEntity = isReverse ? (AssociatedWith != null ? new FormattedEntity(AssociatedWith) : null)
                : new FormattedEntity(Entity);
            // Falls back to the type id when the type object is not loaded, keeping the direction
            // flag either way.
            if (inner.AssociationType == null)
            {
                associationType = new DirectedAssociationType(inner.AssociationTypeID, isReverse);
            }
            else
            {
                associationType = new DirectedAssociationType(inner.AssociationType, isReverse);
            }
        }

        /// <summary>
        /// Gets or sets the type of the association.
        /// </summary>
        /// <value>The type of the association.</value>
        public DirectedAssociationType AssociationType
        {
            get { return associationType; }
            set
            {
                if (associationType != value)
                {
                    associationType = value;
                    base.AssociationType = value == null ? null : value.Inner;
                    // When the new type's direction disagrees with which side the viewing entity
                    // now sits on, Entity and AssociatedWith are swapped so the stored link
                    // matches the chosen direction.
                    if (associationType != null && (associationType.IsReverse ^ (thisEntityId != EntityID)))
                    {
                        var temp = Entity;
                        Entity = AssociatedWith;
                        AssociatedWith = temp;
                        isReverse = associationType.IsReverse;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the name of the other full.
        /// </summary>
        /// <value>The name of the other full.</value>
        public virtual string OtherFullName
        {
            get { return otherEntity == null ? null : otherEntity.FullName; }
        }

        /// <summary>
        /// Gets the name of the other short.
        /// </summary>
        /// <value>The name of the other short.</value>
        public virtual string OtherShortName
        {
            get { return otherEntity == null ? null : otherEntity.ShortName; }
        }

        /// <summary>
        /// Gets or sets the this entity.
        /// </summary>
        /// <value>The this entity.</value>
        public virtual FormattedEntity ThisEntity
        {
            get { return thisEntity; }
            set
            {
                if (thisEntity != value)
                {
                    thisEntity = value;

                    // The viewing entity is written to whichever stored side it occupies; value
                    // must not be null here because Inner is read unguarded.
                    if (!isReverse)
                    {
                        Entity = value.Inner;
                    }
                    else
                    {
                        AssociatedWith = value.Inner;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the other entity.
        /// </summary>
        /// <value>The other entity.</value>
        public virtual FormattedEntity OtherEntity
        {
            get { return otherEntity; }
            set
            {
                if (otherEntity != value)
                {
                    otherEntity = value;

                    if (!isReverse)
                    {
                        AssociatedWith = value.Inner;
                        // Keeps EntityID in step with the Entity side after the associate changes.
                        if (Entity != null)
                        {
                            EntityID = Entity.EntityID;
                        }
                    }
                    else
                    {
                        Entity = value.Inner;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var other = (FormattedEntityAssociation)obj;

            // Equality compares both ids and the directed type, while the hash comes from the
            // base; two equal instances can therefore hash differently.
            return EntityID == other.EntityID && AssociateEntityID == other.AssociateEntityID && 
                AssociationType == other.AssociationType;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
