/*
 * Contract for a rate definition list that can be scoped to a client, a matter or an employee. It
 * is fed tracked rate definitions with their lookups, and Commit saves them.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IRateDefinitionListView
    {
        void SetContextClient(FormattedClient client);
        void SetContextMatter(FormattedMatter matter);
        void SetContextEmployee(FormattedEmployee employee);

        /// <summary>
        /// Rate definitions come as an item-tracking list. Alongside them come task types, a single
        /// job-title property, matter category names and billing grades.
        /// </summary>
        void OnUpdateData(ItemTrackingList<FormattedRateDefinition> rateDefinitions, IList<FormattedTaskType> taskTypes, UIProperty jobTitle, IList<string> matterCategories, IList<FormattedBillingGrade> billingGrades);
        void Commit();
    }
}
