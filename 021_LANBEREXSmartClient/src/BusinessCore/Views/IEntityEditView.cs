/*
 * Entity editor contract, also a component, that creates entities, loads them by id or by object,
 * and commits them. It raises events when an entity is committed or selected. ForceCreateEntity
 * returns the created entity, while CreateEntity returns nothing.
 */
using System;
using System.ComponentModel;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IEntityEditView : IComponent
    {
        event EventHandler<EventArgs<FormattedEntity>> EntityCommitted;
        event EventHandler<EventArgs<FormattedEntity>> EntitySelected;

        bool ShowLeftPanel { get; set; }

        void CreateEntity();

        FormattedEntity ForceCreateEntity();

        bool Commit();

        void LoadEntity(long entityId);
        void LoadEntity(FormattedEntity entity);

        void UpdateData(FormattedEntity entity);
    }
}
