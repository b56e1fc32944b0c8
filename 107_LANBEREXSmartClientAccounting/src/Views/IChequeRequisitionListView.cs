/*
 * Requisition list contract built on IItemListView. It receives the requisitions to show, and one
 * lookup call brings requisition types, statuses and employees.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Collections.Generic;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IChequeRequisitionListView : IItemListView
    {
        void OnUpdateData(IList<UIChequeRequisition> requisitions);

        void OnUpdateLookUp(IList<ChequeRequisitionTypeInfo> requisitionTypes,
            IList<ChequeRequisitionStatusInfo> requisitionStatuses, IList<FormattedEmployee> employees);
    }
}
