/*
 * Disbursement editor contract that creates a disbursement for a matter, or loads one by id with
 * an editable flag. The view receives the formatted disbursement plus lookups of tax codes and
 * categories.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IDisbursementEditView
    {
        void CreateDisbursement(FormattedMatter matter);
        void LoadDisbursement(long disbursementId, bool editable);

        void OnUpdateData(FormattedDisbursement disbursement);

        void OnUpdateLookup(IList<TaxCodeDefinition> taxCodes, IList<FormattedDisbursementCategory> categories);
    }
}
