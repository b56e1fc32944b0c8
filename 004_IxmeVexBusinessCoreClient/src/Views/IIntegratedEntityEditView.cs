/*
 * Contract for an entity view that is also an IComponent. It raises events for committed and
 * selected entities, exposes a left-panel toggle, and offers methods to create, load by id or
 * instance, update and commit an entity.
 */
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System;
using System.ComponentModel;

namespace IxmeVex.BusinessCore.Client.Views
{
    public interface IIntegratedEntityEditView : IComponent
    {
        event EventHandler<LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedEntity>> EntityCommitted;
        event EventHandler<LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedEntity>> EntitySelected;
        bool ShowLeftPanel { get; set; }

        void CreateEntity();
        FormattedEntity ForceCreateEntity();
        bool Commit();
        void LoadEntity(int oeEntityId);
        void LoadEntity(FormattedEntity entity);
        void UpdateData(FormattedEntity entity);
    }
}
