namespace LANBEREX.SmartClient.Infrastructure.Library {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class IconResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal IconResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LANBEREX.SmartClient.Infrastructure.Library.IconResources", typeof(IconResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Account_New_32 {
            get {
                object obj = ResourceManager.GetObject("Account_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Accounting_Options_32 {
            get {
                object obj = ResourceManager.GetObject("Accounting_Options_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AnticipatedDisbursement_32 {
            get {
                object obj = ResourceManager.GetObject("AnticipatedDisbursement_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap AnticipatedDisbursement_Edit_32 {
            get {
                object obj = ResourceManager.GetObject("AnticipatedDisbursement_Edit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon ApplicationIcon {
            get {
                object obj = ResourceManager.GetObject("ApplicationIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ApplicationIcon_16 {
            get {
                object obj = ResourceManager.GetObject("ApplicationIcon_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ApplicationIcon_36 {
            get {
                object obj = ResourceManager.GetObject("ApplicationIcon_36", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Archive_32 {
            get {
                object obj = ResourceManager.GetObject("Archive_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Associate_Add_16 {
            get {
                object obj = ResourceManager.GetObject("Associate_Add_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Associate_Add_32 {
            get {
                object obj = ResourceManager.GetObject("Associate_Add_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Associate_Delete_16 {
            get {
                object obj = ResourceManager.GetObject("Associate_Delete_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Associate_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("Associate_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Associates_16 {
            get {
                object obj = ResourceManager.GetObject("Associates_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Associates_32 {
            get {
                object obj = ResourceManager.GetObject("Associates_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BankReconciliation_32 {
            get {
                object obj = ResourceManager.GetObject("BankReconciliation_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BillingTarget_16 {
            get {
                object obj = ResourceManager.GetObject("BillingTarget_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BillingTarget_32 {
            get {
                object obj = ResourceManager.GetObject("BillingTarget_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Calendar_32 {
            get {
                object obj = ResourceManager.GetObject("Calendar_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CancelAnticipatedDisbursement_32 {
            get {
                object obj = ResourceManager.GetObject("CancelAnticipatedDisbursement_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Client_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("Client_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Client_New_16 {
            get {
                object obj = ResourceManager.GetObject("Client_New_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Client_New_32 {
            get {
                object obj = ResourceManager.GetObject("Client_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Client_Open_16 {
            get {
                object obj = ResourceManager.GetObject("Client_Open_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Client_Open_32 {
            get {
                object obj = ResourceManager.GetObject("Client_Open_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Client_Starred_16 {
            get {
                object obj = ResourceManager.GetObject("Client_Starred_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Clients_16 {
            get {
                object obj = ResourceManager.GetObject("Clients_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Clients_32 {
            get {
                object obj = ResourceManager.GetObject("Clients_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Close_32 {
            get {
                object obj = ResourceManager.GetObject("Close_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ControlledMoney_16 {
            get {
                object obj = ResourceManager.GetObject("ControlledMoney_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ControlledMoney_32 {
            get {
                object obj = ResourceManager.GetObject("ControlledMoney_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Disbursement_16 {
            get {
                object obj = ResourceManager.GetObject("Disbursement_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Add_16 {
            get {
                object obj = ResourceManager.GetObject("Document_Add_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Add_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Add_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_CheckIn_16 {
            get {
                object obj = ResourceManager.GetObject("Document_CheckIn_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_CheckOut_16 {
            get {
                object obj = ResourceManager.GetObject("Document_CheckOut_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_CheckOut_32 {
            get {
                object obj = ResourceManager.GetObject("Document_CheckOut_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Commit_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Commit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Delete_16 {
            get {
                object obj = ResourceManager.GetObject("Document_Delete_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Dispatch_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Dispatch_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_History_16 {
            get {
                object obj = ResourceManager.GetObject("Document_History_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Info_16 {
            get {
                object obj = ResourceManager.GetObject("Document_Info_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Info_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Info_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Library_16 {
            get {
                object obj = ResourceManager.GetObject("Document_Library_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Library_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Library_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_New_42 {
            get {
                object obj = ResourceManager.GetObject("Document_New_42", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_NewFile_32 {
            get {
                object obj = ResourceManager.GetObject("Document_NewFile_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_NewFolder_16 {
            get {
                object obj = ResourceManager.GetObject("Document_NewFolder_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Open_16 {
            get {
                object obj = ResourceManager.GetObject("Document_Open_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Open_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Open_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Receive_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Receive_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Rename_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Rename_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_SaveAs_16 {
            get {
                object obj = ResourceManager.GetObject("Document_SaveAs_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Update_16 {
            get {
                object obj = ResourceManager.GetObject("Document_Update_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Document_Update_32 {
            get {
                object obj = ResourceManager.GetObject("Document_Update_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Documents_16 {
            get {
                object obj = ResourceManager.GetObject("Documents_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Documents_32 {
            get {
                object obj = ResourceManager.GetObject("Documents_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Documents_Folder_New_16 {
            get {
                object obj = ResourceManager.GetObject("Documents_Folder_New_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Documents_Folder_New_32 {
            get {
                object obj = ResourceManager.GetObject("Documents_Folder_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Documents_History_32 {
            get {
                object obj = ResourceManager.GetObject("Documents_History_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Documents_New_Multiple_16 {
            get {
                object obj = ResourceManager.GetObject("Documents_New_Multiple_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Documents_New_Multiple_32 {
            get {
                object obj = ResourceManager.GetObject("Documents_New_Multiple_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EditItem_16 {
            get {
                object obj = ResourceManager.GetObject("EditItem_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Employee_48 {
            get {
                object obj = ResourceManager.GetObject("Employee_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Employee_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("Employee_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Employee_New_16 {
            get {
                object obj = ResourceManager.GetObject("Employee_New_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Employee_New_32 {
            get {
                object obj = ResourceManager.GetObject("Employee_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EmployeeEdit_16 {
            get {
                object obj = ResourceManager.GetObject("EmployeeEdit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EmployeeEdit_32 {
            get {
                object obj = ResourceManager.GetObject("EmployeeEdit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Employees_16 {
            get {
                object obj = ResourceManager.GetObject("Employees_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Employees_32 {
            get {
                object obj = ResourceManager.GetObject("Employees_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Entities_32 {
            get {
                object obj = ResourceManager.GetObject("Entities_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Entity_Add_32 {
            get {
                object obj = ResourceManager.GetObject("Entity_Add_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Entity_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("Entity_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Entity_Edit_32 {
            get {
                object obj = ResourceManager.GetObject("Entity_Edit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Entity_New_32 {
            get {
                object obj = ResourceManager.GetObject("Entity_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Entity_Open_16 {
            get {
                object obj = ResourceManager.GetObject("Entity_Open_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Entity_Remove_32 {
            get {
                object obj = ResourceManager.GetObject("Entity_Remove_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EntityAddress_32 {
            get {
                object obj = ResourceManager.GetObject("EntityAddress_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap EntityContact_32 {
            get {
                object obj = ResourceManager.GetObject("EntityContact_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Error_16 {
            get {
                object obj = ResourceManager.GetObject("Error_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Exit_16 {
            get {
                object obj = ResourceManager.GetObject("Exit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Exit_32 {
            get {
                object obj = ResourceManager.GetObject("Exit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FileNotes_16 {
            get {
                object obj = ResourceManager.GetObject("FileNotes_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Find_16 {
            get {
                object obj = ResourceManager.GetObject("Find_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FirmDetails_32 {
            get {
                object obj = ResourceManager.GetObject("FirmDetails_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Folder_History_32 {
            get {
                object obj = ResourceManager.GetObject("Folder_History_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Folder_Up_16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Up_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap History_32 {
            get {
                object obj = ResourceManager.GetObject("History_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Information_16 {
            get {
                object obj = ResourceManager.GetObject("Information_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Information_32 {
            get {
                object obj = ResourceManager.GetObject("Information_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Invoice_16 {
            get {
                object obj = ResourceManager.GetObject("Invoice_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Invoice_32 {
            get {
                object obj = ResourceManager.GetObject("Invoice_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Invoice_Cancel_32 {
            get {
                object obj = ResourceManager.GetObject("Invoice_Cancel_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Invoice_Finalise_32 {
            get {
                object obj = ResourceManager.GetObject("Invoice_Finalise_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Invoice_WriteOff_16 {
            get {
                object obj = ResourceManager.GetObject("Invoice_WriteOff_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Invoice_WriteOff_32 {
            get {
                object obj = ResourceManager.GetObject("Invoice_WriteOff_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap InvoiceItem_Remove_16 {
            get {
                object obj = ResourceManager.GetObject("InvoiceItem_Remove_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap InvoiceItem_Remove_32 {
            get {
                object obj = ResourceManager.GetObject("InvoiceItem_Remove_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Login_48 {
            get {
                object obj = ResourceManager.GetObject("Login_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Matter_Edit_32 {
            get {
                object obj = ResourceManager.GetObject("Matter_Edit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Matter_New_16 {
            get {
                object obj = ResourceManager.GetObject("Matter_New_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Matter_New_32 {
            get {
                object obj = ResourceManager.GetObject("Matter_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Matter_Select_16 {
            get {
                object obj = ResourceManager.GetObject("Matter_Select_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MatterMatterTransfer_32 {
            get {
                object obj = ResourceManager.GetObject("MatterMatterTransfer_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Matters_16 {
            get {
                object obj = ResourceManager.GetObject("Matters_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Matters_32 {
            get {
                object obj = ResourceManager.GetObject("Matters_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Modules_32 {
            get {
                object obj = ResourceManager.GetObject("Modules_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NavigateBack_32 {
            get {
                object obj = ResourceManager.GetObject("NavigateBack_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NavigateForward_32 {
            get {
                object obj = ResourceManager.GetObject("NavigateForward_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Notice_32 {
            get {
                object obj = ResourceManager.GetObject("Notice_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OfficeJournal_16 {
            get {
                object obj = ResourceManager.GetObject("OfficeJournal_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OfficeJournal_32 {
            get {
                object obj = ResourceManager.GetObject("OfficeJournal_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OfficePayment_32 {
            get {
                object obj = ResourceManager.GetObject("OfficePayment_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OfficeReceipt_32 {
            get {
                object obj = ResourceManager.GetObject("OfficeReceipt_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Options_16 {
            get {
                object obj = ResourceManager.GetObject("Options_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Options_32 {
            get {
                object obj = ResourceManager.GetObject("Options_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PayAnticipatedDisbursement_32 {
            get {
                object obj = ResourceManager.GetObject("PayAnticipatedDisbursement_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Preferences_32 {
            get {
                object obj = ResourceManager.GetObject("Preferences_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PrepareDeposit_32 {
            get {
                object obj = ResourceManager.GetObject("PrepareDeposit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Print_16 {
            get {
                object obj = ResourceManager.GetObject("Print_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Print_32 {
            get {
                object obj = ResourceManager.GetObject("Print_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Print_Preview_16 {
            get {
                object obj = ResourceManager.GetObject("Print_Preview_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PrintAll_32 {
            get {
                object obj = ResourceManager.GetObject("PrintAll_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Progress_48 {
            get {
                object obj = ResourceManager.GetObject("Progress_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RecordAnticipatedDisbursement_32 {
            get {
                object obj = ResourceManager.GetObject("RecordAnticipatedDisbursement_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Refresh_16 {
            get {
                object obj = ResourceManager.GetObject("Refresh_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Refresh_32 {
            get {
                object obj = ResourceManager.GetObject("Refresh_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RemoteOpen {
            get {
                object obj = ResourceManager.GetObject("RemoteOpen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RemoteSave {
            get {
                object obj = ResourceManager.GetObject("RemoteSave", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RemoteSaveAs {
            get {
                object obj = ResourceManager.GetObject("RemoteSaveAs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Reports_32 {
            get {
                object obj = ResourceManager.GetObject("Reports_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Reports_Customise_32 {
            get {
                object obj = ResourceManager.GetObject("Reports_Customise_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SafeCustody_16 {
            get {
                object obj = ResourceManager.GetObject("SafeCustody_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SafeCustody_32 {
            get {
                object obj = ResourceManager.GetObject("SafeCustody_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_32 {
            get {
                object obj = ResourceManager.GetObject("Save_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SaveAccept_32 {
            get {
                object obj = ResourceManager.GetObject("SaveAccept_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SaveAll_32 {
            get {
                object obj = ResourceManager.GetObject("SaveAll_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SaveNew_32 {
            get {
                object obj = ResourceManager.GetObject("SaveNew_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SearchResults_16 {
            get {
                object obj = ResourceManager.GetObject("SearchResults_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SearchSelection_16 {
            get {
                object obj = ResourceManager.GetObject("SearchSelection_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Security_16 {
            get {
                object obj = ResourceManager.GetObject("Security_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Security_32 {
            get {
                object obj = ResourceManager.GetObject("Security_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Server_Offline_16 {
            get {
                object obj = ResourceManager.GetObject("Server_Offline_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ServerError_16 {
            get {
                object obj = ResourceManager.GetObject("ServerError_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ServerNormal_16 {
            get {
                object obj = ResourceManager.GetObject("ServerNormal_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Statement_32 {
            get {
                object obj = ResourceManager.GetObject("Statement_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Succeeded_16 {
            get {
                object obj = ResourceManager.GetObject("Succeeded_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Supplier_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("Supplier_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Supplier_New_16 {
            get {
                object obj = ResourceManager.GetObject("Supplier_New_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Supplier_New_32 {
            get {
                object obj = ResourceManager.GetObject("Supplier_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Suppliers_16 {
            get {
                object obj = ResourceManager.GetObject("Suppliers_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Suppliers_32 {
            get {
                object obj = ResourceManager.GetObject("Suppliers_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Task_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("Task_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Task_New_32 {
            get {
                object obj = ResourceManager.GetObject("Task_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tasks_16 {
            get {
                object obj = ResourceManager.GetObject("Tasks_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tasks_32 {
            get {
                object obj = ResourceManager.GetObject("Tasks_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Transaction_New_32 {
            get {
                object obj = ResourceManager.GetObject("Transaction_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Transaction_Reverse_16 {
            get {
                object obj = ResourceManager.GetObject("Transaction_Reverse_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Transaction_Reverse_32 {
            get {
                object obj = ResourceManager.GetObject("Transaction_Reverse_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Transaction_View_16 {
            get {
                object obj = ResourceManager.GetObject("Transaction_View_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Transaction_View_32 {
            get {
                object obj = ResourceManager.GetObject("Transaction_View_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrustJournal_16 {
            get {
                object obj = ResourceManager.GetObject("TrustJournal_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrustJournal_32 {
            get {
                object obj = ResourceManager.GetObject("TrustJournal_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrustOfficeTransfer_32 {
            get {
                object obj = ResourceManager.GetObject("TrustOfficeTransfer_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrustPayment_32 {
            get {
                object obj = ResourceManager.GetObject("TrustPayment_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrustReceipt_32 {
            get {
                object obj = ResourceManager.GetObject("TrustReceipt_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TrustStatDeposit_32 {
            get {
                object obj = ResourceManager.GetObject("TrustStatDeposit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Warning_16 {
            get {
                object obj = ResourceManager.GetObject("Warning_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Workflow_16 {
            get {
                object obj = ResourceManager.GetObject("Workflow_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Workflow_32 {
            get {
                object obj = ResourceManager.GetObject("Workflow_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Workflow_Check_16 {
            get {
                object obj = ResourceManager.GetObject("Workflow_Check_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Workflow_Delete_16 {
            get {
                object obj = ResourceManager.GetObject("Workflow_Delete_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Workflow_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("Workflow_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Workflow_New_16 {
            get {
                object obj = ResourceManager.GetObject("Workflow_New_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Workflow_New_32 {
            get {
                object obj = ResourceManager.GetObject("Workflow_New_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Workflow_View_16 {
            get {
                object obj = ResourceManager.GetObject("Workflow_View_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Workflow_View_32 {
            get {
                object obj = ResourceManager.GetObject("Workflow_View_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Working_16 {
            get {
                object obj = ResourceManager.GetObject("Working_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkItemEntry_32 {
            get {
                object obj = ResourceManager.GetObject("WorkItemEntry_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkItemEntry_Finalise_16 {
            get {
                object obj = ResourceManager.GetObject("WorkItemEntry_Finalise_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkItemEntry_Finalise_32 {
            get {
                object obj = ResourceManager.GetObject("WorkItemEntry_Finalise_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkItemEntry_Itemised_16 {
            get {
                object obj = ResourceManager.GetObject("WorkItemEntry_Itemised_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkItemEntry_Itemised_32 {
            get {
                object obj = ResourceManager.GetObject("WorkItemEntry_Itemised_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkItemEntry_Start_16 {
            get {
                object obj = ResourceManager.GetObject("WorkItemEntry_Start_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkItemEntry_Start_32 {
            get {
                object obj = ResourceManager.GetObject("WorkItemEntry_Start_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkItemEntry_Stop_16 {
            get {
                object obj = ResourceManager.GetObject("WorkItemEntry_Stop_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WorkItemEntry_Stop_32 {
            get {
                object obj = ResourceManager.GetObject("WorkItemEntry_Stop_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WriteDown_32 {
            get {
                object obj = ResourceManager.GetObject("WriteDown_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WriteUp_32 {
            get {
                object obj = ResourceManager.GetObject("WriteUp_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
