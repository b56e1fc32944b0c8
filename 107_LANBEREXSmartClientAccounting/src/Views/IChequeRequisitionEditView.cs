/*
 * Cheque requisition editor contract with three entry modes: create for a matter with an optional
 * type, load by id for editing, or load by id with a target status. The view receives the
 * requisition, status and lookup lists, a journal, and an approver given as a nullable short plus
 * a nullable Guid. Separate members save the updated view and load defaults.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System.Collections.Generic;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IChequeRequisitionEditView
    {
        void CreateNew(FormattedMatter matter, ChequeRequisitionType? type);
        void LoadForEdit(long chequeRequisitionId);
        void LoadForStatusChange(long chequeRequisitionId, ChequeRequisitionStatus targetStatus);
        void OnUpdateData(UIChequeRequisition chequeRequisition);
        void OnUpdateLookUp(IList<ChequeRequisitionStatusInfo> availableStatuses);
        void OnUpdateLookUp(Journal journal);
        void OnUpdateSecurityEntity(short? approver, System.Guid? approverSID);

        void OnUpdateLookUps(IList<Division> divisions, IList<ChequeRequisitionTypeInfo> requisitionTypes,
            IList<TaxCodeDefinition> taxCodeDefinition, IList<FormattedDisbursementCategory> categories);

        void SaveUpdatedRequisitionView();
        void LoadDefaults();
    }
}
