/*
 * Three UpdateData overloads supply the matter with its property values, the associates as a
 * tracking list, and the notifications. The view also takes association type lookups, exposes
 * ValidateChildren, and turns an entity into a new associate entry as IMatterAssociatesView does.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Interface that defines the operations supported by a matter cover view.
    /// </summary>
    public interface IMatterCoverView
    {
        void UpdateData(FormattedMatter matter, IList<FormattedMatterPropertyValue> matterProperties);

        bool ValidateChildren();

        void UpdateLookUp(IList<DirectedAssociationType> associationTypes);
        void UpdateData(ItemTrackingList<FormattedMatterAssociate> associations);
        void UpdateData(IList<FormattedMatterNotification> notifications);
        FormattedMatterAssociate CreateAssociation(FormattedEntity entity);
    }
}
