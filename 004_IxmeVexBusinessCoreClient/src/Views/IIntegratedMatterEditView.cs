/*
 * Contract for a matter view opened to create a matter for an optional client id, or to edit or
 * view one from MatterEditWorkItemArgs. Three OnUpdateData overloads push in the matter, a client
 * summary text, or alerts with a warning.
 */
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.Jalravel.Interface.Services;

namespace IxmeVex.BusinessCore.Client.Views
{
    public interface IIntegratedMatterEditView
    {
        void CreateMatter(long? c1ClientId);
        void EditMatter(MatterEditWorkItemArgs args);
        void ViewMatter(MatterEditWorkItemArgs args);
        void OnUpdateData(FormattedMatter matter);
        void OnUpdateData(string clientSummaryText);
        void OnUpdateData(AlertResult alerts, string warning);
    }
}
