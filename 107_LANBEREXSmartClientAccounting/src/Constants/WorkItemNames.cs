using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class WorkItemNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.WorkItemNames
    {
        public const string ManageWorkItemEntries = "workitem://Accounting/ManageWorkItemEntries";
        public const string InvoiceWorkItem = "workitem://Accounting/IssueInvoice";

        //suppliers
        public const string OpenSupplier = "workitem://Accounting/OpenSupplier/{0}";
        public const string ManageSuppliers = "workitem://Accounting/ManageSuppliers";
    }
}
