// The icons of LANBEREX.SmartClient.Accounting that its views and ribbons show; the images were not shipped, so each
// is the blank placeholder (resources/blank.png).
namespace LANBEREX.SmartClient.Accounting {
    /// <summary>
    /// Strongly typed access to the images in IconResources.resx.
    /// </summary>
    public class IconResources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal IconResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LANBEREX.SmartClient.Accounting.IconResources", typeof(IconResources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Drawing.Bitmap Accounting_Options_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Accounting_Options_32");
            }
        }

        public static global::System.Drawing.Bitmap AnticipatedDisbursement_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AnticipatedDisbursement_32");
            }
        }

        public static global::System.Drawing.Bitmap AnticipatedDisbursement_Edit_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AnticipatedDisbursement_Edit_32");
            }
        }

        public static global::System.Drawing.Bitmap ApplicationIcon_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ApplicationIcon_16");
            }
        }

        public static global::System.Drawing.Bitmap ApplyInterest_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ApplyInterest_32");
            }
        }

        public static global::System.Drawing.Bitmap Approvable_Accept_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Approvable_Accept_16");
            }
        }

        public static global::System.Drawing.Bitmap Approvable_Accept_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Approvable_Accept_32");
            }
        }

        public static global::System.Drawing.Bitmap Approvable_History_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Approvable_History_16");
            }
        }

        public static global::System.Drawing.Bitmap Approvable_History_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Approvable_History_32");
            }
        }

        public static global::System.Drawing.Bitmap Approvable_Open_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Approvable_Open_16");
            }
        }

        public static global::System.Drawing.Bitmap Approvable_Open_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Approvable_Open_32");
            }
        }

        public static global::System.Drawing.Bitmap Approvable_Reject_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Approvable_Reject_16");
            }
        }

        public static global::System.Drawing.Bitmap Approvable_Reject_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Approvable_Reject_32");
            }
        }

        public static global::System.Drawing.Bitmap BankReconciliation_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BankReconciliation_32");
            }
        }

        public static global::System.Drawing.Bitmap BankReconciliation_Draft_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BankReconciliation_Draft_16");
            }
        }

        public static global::System.Drawing.Bitmap BankReconciliation_Draft_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BankReconciliation_Draft_32");
            }
        }

        public static global::System.Drawing.Bitmap branch_add_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("branch_add_16");
            }
        }

        public static global::System.Drawing.Bitmap branch_add_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("branch_add_32");
            }
        }

        public static global::System.Drawing.Bitmap branch_delete_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("branch_delete_16");
            }
        }

        public static global::System.Drawing.Bitmap branch_delete_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("branch_delete_32");
            }
        }

        public static global::System.Drawing.Bitmap CancelAnticipatedDisbursement_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("CancelAnticipatedDisbursement_32");
            }
        }

        public static global::System.Drawing.Bitmap Close_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Close_32");
            }
        }

        public static global::System.Drawing.Bitmap ConsolidateInvoice_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ConsolidateInvoice_16");
            }
        }

        public static global::System.Drawing.Bitmap ConsolidateInvoice_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ConsolidateInvoice_32");
            }
        }

        public static global::System.Drawing.Bitmap ControlledMoney_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ControlledMoney_16");
            }
        }

        public static global::System.Drawing.Bitmap ControlledMoney_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ControlledMoney_32");
            }
        }

        public static global::System.Drawing.Bitmap DebtorPlanConfig_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DebtorPlanConfig_16");
            }
        }

        public static global::System.Drawing.Bitmap DebtorPlanConfig_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DebtorPlanConfig_32");
            }
        }

        public static global::System.Drawing.Bitmap DebtorWorkflow_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DebtorWorkflow_16");
            }
        }

        public static global::System.Drawing.Bitmap Disbursement_WriteOff_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Disbursement_WriteOff_32");
            }
        }

        public static global::System.Drawing.Bitmap Document_Dispatch_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Document_Dispatch_32");
            }
        }

        public static global::System.Drawing.Bitmap Document_Receive_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Document_Receive_32");
            }
        }

        public static global::System.Drawing.Bitmap ExportABA_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ExportABA_16");
            }
        }

        public static global::System.Drawing.Bitmap ExportABA_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ExportABA_32");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_16");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_32");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_Cancel_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_Cancel_16");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_Cancel_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_Cancel_32");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_Edit_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_Edit_16");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_Edit_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_Edit_32");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_Finalise_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_Finalise_16");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_Finalise_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_Finalise_32");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_WriteOff_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_WriteOff_16");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_WriteOff_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_WriteOff_32");
            }
        }

        public static global::System.Drawing.Bitmap Matter_Edit_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matter_Edit_16");
            }
        }

        public static global::System.Drawing.Bitmap Matter_Edit_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matter_Edit_32");
            }
        }

        public static global::System.Drawing.Bitmap Matter_Select_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matter_Select_16");
            }
        }

        public static global::System.Drawing.Bitmap Matters_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matters_32");
            }
        }

        public static global::System.Drawing.Bitmap Note_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Note_16");
            }
        }

        public static global::System.Drawing.Bitmap Note_Apply_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Note_Apply_32");
            }
        }

        public static global::System.Drawing.Bitmap Note_New_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Note_New_16");
            }
        }

        public static global::System.Drawing.Bitmap Note_New_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Note_New_32");
            }
        }

        public static global::System.Drawing.Bitmap NotePinned_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("NotePinned_16");
            }
        }

        public static global::System.Drawing.Bitmap Notice_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Notice_32");
            }
        }

        public static global::System.Drawing.Bitmap OfficePayment_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OfficePayment_32");
            }
        }

        public static global::System.Drawing.Bitmap OfficeReceipt_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OfficeReceipt_16");
            }
        }

        public static global::System.Drawing.Bitmap OfficeReceipt_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OfficeReceipt_32");
            }
        }

        public static global::System.Drawing.Bitmap Print_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Print_16");
            }
        }

        public static global::System.Drawing.Bitmap PrintAll_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PrintAll_32");
            }
        }

        public static global::System.Drawing.Bitmap RecordAnticipatedDisbursement_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RecordAnticipatedDisbursement_32");
            }
        }

        public static global::System.Drawing.Bitmap Refresh_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Refresh_16");
            }
        }

        public static global::System.Drawing.Bitmap Refresh_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Refresh_32");
            }
        }

        public static global::System.Drawing.Bitmap row_add_after_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("row_add_after_16");
            }
        }

        public static global::System.Drawing.Bitmap row_add_after_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("row_add_after_32");
            }
        }

        public static global::System.Drawing.Bitmap row_delete_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("row_delete_16");
            }
        }

        public static global::System.Drawing.Bitmap row_delete_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("row_delete_32");
            }
        }

        public static global::System.Drawing.Bitmap Save_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Save_32");
            }
        }

        public static global::System.Drawing.Bitmap SaveNew_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SaveNew_32");
            }
        }

        public static global::System.Drawing.Bitmap Schedule_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Schedule_16");
            }
        }

        public static global::System.Drawing.Bitmap Schedule_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Schedule_32");
            }
        }

        public static global::System.Drawing.Bitmap SplitInvoice_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SplitInvoice_16");
            }
        }

        public static global::System.Drawing.Bitmap SplitInvoice_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SplitInvoice_32");
            }
        }

        public static global::System.Drawing.Bitmap Supplier_New_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Supplier_New_32");
            }
        }

        public static global::System.Drawing.Bitmap Suppliers_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Suppliers_32");
            }
        }

        public static global::System.Drawing.Bitmap Transaction_New_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Transaction_New_32");
            }
        }

        public static global::System.Drawing.Bitmap TrustJournal_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TrustJournal_32");
            }
        }

        public static global::System.Drawing.Bitmap TrustOfficeTransfer_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TrustOfficeTransfer_16");
            }
        }

        public static global::System.Drawing.Bitmap TrustOfficeTransfer_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TrustOfficeTransfer_32");
            }
        }

        public static global::System.Drawing.Bitmap TrustPayment_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TrustPayment_16");
            }
        }

        public static global::System.Drawing.Bitmap Warning_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Warning_16");
            }
        }
    
        public static global::System.Drawing.Bitmap Statement_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Statement_32");
            }
        }
    

        public static global::System.Drawing.Bitmap Account_New_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Account_New_16");
            }
        }

        public static global::System.Drawing.Bitmap Account_New_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Account_New_32");
            }
        }

        public static global::System.Drawing.Bitmap Account_UseExisting_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Account_UseExisting_16");
            }
        }

        public static global::System.Drawing.Bitmap Account_UseExisting_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Account_UseExisting_32");
            }
        }

        public static global::System.Drawing.Bitmap AccountSummary_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AccountSummary_16");
            }
        }

        public static global::System.Drawing.Bitmap ApplyInterest_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ApplyInterest_16");
            }
        }

        public static global::System.Drawing.Bitmap BillingTarget_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BillingTarget_16");
            }
        }

        public static global::System.Drawing.Bitmap BillingTarget_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BillingTarget_32");
            }
        }

        public static global::System.Drawing.Bitmap Disbursement_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Disbursement_16");
            }
        }

        public static global::System.Drawing.Bitmap Document_Rename_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Document_Rename_32");
            }
        }

        public static global::System.Drawing.Bitmap MatterMatterTransfer_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("MatterMatterTransfer_32");
            }
        }

        public static global::System.Drawing.Bitmap Note_Ok_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Note_Ok_16");
            }
        }

        public static global::System.Drawing.Bitmap Note_Ok_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Note_Ok_32");
            }
        }

        public static global::System.Drawing.Bitmap OfficeJournal_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OfficeJournal_16");
            }
        }

        public static global::System.Drawing.Bitmap OfficeJournal_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OfficeJournal_32");
            }
        }

        public static global::System.Drawing.Bitmap PrepareDeposit_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PrepareDeposit_32");
            }
        }

        public static global::System.Drawing.Bitmap Print_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Print_32");
            }
        }

        public static global::System.Drawing.Bitmap ProtectedTrust_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ProtectedTrust_16");
            }
        }

        public static global::System.Drawing.Bitmap ProtectedTrust_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ProtectedTrust_32");
            }
        }

        public static global::System.Drawing.Bitmap RequestTrustDeposit_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RequestTrustDeposit_16");
            }
        }

        public static global::System.Drawing.Bitmap RequestTrustDeposit_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RequestTrustDeposit_32");
            }
        }

        public static global::System.Drawing.Bitmap SaveAccept_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SaveAccept_32");
            }
        }

        public static global::System.Drawing.Bitmap Supplier_New_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Supplier_New_16");
            }
        }

        public static global::System.Drawing.Bitmap Security_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Security_16");
            }
        }

        public static global::System.Drawing.Bitmap Suppliers_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Suppliers_16");
            }
        }

        public static global::System.Drawing.Bitmap TableAdd_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TableAdd_32");
            }
        }

        public static global::System.Drawing.Bitmap Transaction_Reverse_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Transaction_Reverse_32");
            }
        }

        public static global::System.Drawing.Bitmap TransactionList_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TransactionList_16");
            }
        }

        public static global::System.Drawing.Bitmap TransactionList_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TransactionList_32");
            }
        }

        public static global::System.Drawing.Bitmap TrustJournal_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TrustJournal_16");
            }
        }

        public static global::System.Drawing.Bitmap TrustPayment_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TrustPayment_32");
            }
        }

        public static global::System.Drawing.Bitmap TrustReceipt_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TrustReceipt_32");
            }
        }

        public static global::System.Drawing.Bitmap TrustStatDeposit_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TrustStatDeposit_32");
            }
        }

        public static global::System.Drawing.Bitmap UnlinkInvoice_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("UnlinkInvoice_16");
            }
        }

        public static global::System.Drawing.Bitmap UnlinkInvoice_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("UnlinkInvoice_32");
            }
        }

        public static global::System.Drawing.Bitmap Validate_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Validate_16");
            }
        }

        public static global::System.Drawing.Bitmap Validate_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Validate_32");
            }
        }

        public static global::System.Drawing.Bitmap Workflow_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Workflow_16");
            }
        }

        public static global::System.Drawing.Bitmap Workflow_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Workflow_32");
            }
        }

        public static global::System.Drawing.Bitmap Workflow_Check_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Workflow_Check_16");
            }
        }

        public static global::System.Drawing.Bitmap WorkItemEntry_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WorkItemEntry_32");
            }
        }

        public static global::System.Drawing.Bitmap WorkItemEntry_Finalise_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WorkItemEntry_Finalise_16");
            }
        }

        public static global::System.Drawing.Bitmap WorkItemEntry_Stop_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WorkItemEntry_Stop_32");
            }
        }

        public static global::System.Drawing.Bitmap Employees_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Employees_16");
            }
        }

        public static global::System.Drawing.Bitmap Information_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Information_16");
            }
        }

        public static global::System.Drawing.Bitmap InvoiceItem_Remove_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("InvoiceItem_Remove_16");
            }
        }

        public static global::System.Drawing.Bitmap WorkItemEntry_Itemised_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WorkItemEntry_Itemised_16");
            }
        }

        public static global::System.Drawing.Bitmap WorkItemEntry_Start_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WorkItemEntry_Start_16");
            }
        }

        public static global::System.Drawing.Bitmap WorkItemEntry_Start_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WorkItemEntry_Start_32");
            }
        }

        public static global::System.Drawing.Bitmap WorkItemEntry_Stop_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WorkItemEntry_Stop_16");
            }
        }
    }
}
