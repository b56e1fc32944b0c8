/*
 * Main details section of the entity editor that switches between create and edit modes and shows
 * one entity with type and salutation lookups. It raises an event carrying an id when an existing
 * entity is picked, and a plain event when creation is requested.
 */
using System;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IEntityMainDetailsView
    {
        event EventHandler<EventArgs<long>> ExistingEntitySelected;
        event EventHandler CreateEntityRequested;

        void SetCreateMode();
        void SetEditMode();

        void UpdateLookUpData(IList<EntityTypeInfo> entityTypes, IList<string> salutations);
        void UpdateView(FormattedEntity formattedEntity);
    }
}
