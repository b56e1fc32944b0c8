/*
 * Shows an entity's associations as a tracking list beside the associated entities, takes
 * association type lookups, and exposes a ValidateChildren check.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IEntityAssociatesView
    {
        void UpdateView(FormattedEntity entity, ItemTrackingList<FormattedEntityAssociation> associations, IList<FormattedEntity> associates);
        void UpdateLookUp(IList<DirectedAssociationType> associationTypes);

        bool ValidateChildren();
    }
}
