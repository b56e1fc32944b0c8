/*
 * Committable view that shows a formatted entity alongside a domain User.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IEntitySecurityView : ICommitableView
    {
        void UpdateView(FormattedEntity entity, User user);
    }
}
