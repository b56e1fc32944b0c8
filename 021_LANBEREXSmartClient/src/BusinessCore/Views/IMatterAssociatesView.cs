/*
 * Committable view that shows matter associates as a tracking list, takes association type
 * lookups, and builds a new associate entry from a given entity.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IMatterAssociatesView : ICommitableView
    {
        void UpdateView(ItemTrackingList<FormattedMatterAssociate> associations);
        void UpdateLookUp(IList<DirectedAssociationType> associationTypes);

        FormattedMatterAssociate CreateAssociation(FormattedEntity entity);
    }
}
