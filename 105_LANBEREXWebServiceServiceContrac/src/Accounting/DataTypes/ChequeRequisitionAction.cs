/*
 * Lists two cheque requisition actions; an unset value defaults to CreateOrUpdate (0).
 */
namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes {
    public enum ChequeRequisitionAction {
        CreateOrUpdate,
        StatusChange
    }
}
