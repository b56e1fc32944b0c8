/*
 * Base contract for a committable page of the entity editor that is loaded with a domain Entity.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IEntityEditPageView : ICommitableView
    {
        void LoadEntity(Entity entity);
    }
}
