// The icons of the infrastructure (LANBEREX.Infrastructure.Resources) that the modules show on
// their ribbons and windows; the images were not shipped, so each is the blank placeholder
// (resources/blank.png).
namespace LANBEREX.Infrastructure.Resources {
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
                    resourceMan = new global::System.Resources.ResourceManager("LANBEREX.Infrastructure.Resources.IconResources", typeof(IconResources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Drawing.Bitmap Accounting_Options_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Accounting_Options_32");
            }
        }

        public static global::System.Drawing.Bitmap AnticipatedDisbursement_Edit_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AnticipatedDisbursement_Edit_32");
            }
        }

        public static global::System.Drawing.Bitmap ApplicationIcon_36 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ApplicationIcon_36");
            }
        }

        public static global::System.Drawing.Bitmap Client_New_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Client_New_16");
            }
        }

        public static global::System.Drawing.Bitmap Client_New_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Client_New_32");
            }
        }

        public static global::System.Drawing.Bitmap Clients_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Clients_16");
            }
        }

        public static global::System.Drawing.Bitmap Clients_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Clients_32");
            }
        }

        public static global::System.Drawing.Bitmap ControlledMoney_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ControlledMoney_16");
            }
        }

        public static global::System.Drawing.Bitmap Disbursement_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Disbursement_16");
            }
        }

        public static global::System.Drawing.Bitmap Document_Info_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Document_Info_32");
            }
        }

        public static global::System.Drawing.Bitmap Documents_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Documents_16");
            }
        }

        public static global::System.Drawing.Bitmap Documents_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Documents_32");
            }
        }

        public static global::System.Drawing.Bitmap Documents_History_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Documents_History_32");
            }
        }

        public static global::System.Drawing.Bitmap Find_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Find_32");
            }
        }

        public static global::System.Drawing.Bitmap Information_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Information_32");
            }
        }

        public static global::System.Drawing.Bitmap Invoice_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice_16");
            }
        }

        public static global::System.Drawing.Bitmap Matters_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matters_16");
            }
        }

        public static global::System.Drawing.Bitmap Matters_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matters_32");
            }
        }

        public static global::System.Drawing.Bitmap OfficeJournal_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OfficeJournal_16");
            }
        }

        public static global::System.Drawing.Bitmap OpenHyperlink_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OpenHyperlink_32");
            }
        }

        public static global::System.Drawing.Bitmap Refresh_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Refresh_16");
            }
        }

        public static global::System.Drawing.Bitmap Reports_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Reports_32");
            }
        }

        public static global::System.Drawing.Bitmap SafeCustody_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SafeCustody_16");
            }
        }

        public static global::System.Drawing.Bitmap Security_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Security_32");
            }
        }

        public static global::System.Drawing.Bitmap Suppliers_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Suppliers_16");
            }
        }

        public static global::System.Drawing.Bitmap TrustJournal_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("TrustJournal_16");
            }
        }

        public static global::System.Drawing.Bitmap WorkItemEntry_Finalise_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WorkItemEntry_Finalise_16");
            }
        }

        public static global::System.Drawing.Bitmap FileNotes_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FileNotes_16");
            }
        }

        public static global::System.Drawing.Bitmap Workflow_Check_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Workflow_Check_16");
            }
        }

        public static global::System.Drawing.Bitmap document_down_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("document_down_16");
            }
        }

        public static global::System.Drawing.Bitmap document_down_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("document_down_32");
            }
        }

        public static global::System.Drawing.Bitmap document_page_delete_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("document_page_delete_16");
            }
        }

        public static global::System.Drawing.Bitmap document_page_delete_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("document_page_delete_32");
            }
        }

        public static global::System.Drawing.Bitmap document_up_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("document_up_16");
            }
        }

        public static global::System.Drawing.Bitmap document_up_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("document_up_32");
            }
        }

        public static global::System.Drawing.Bitmap Employees_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Employees_16");
            }
        }

        public static global::System.Drawing.Bitmap Options_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Options_32");
            }
        }

        public static global::System.Drawing.Bitmap Preferences_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Preferences_32");
            }
        }

        public static global::System.Drawing.Bitmap EditItem_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("EditItem_16");
            }
        }

        public static global::System.Drawing.Icon ApplicationIcon {
            get {
                return (global::System.Drawing.Icon)ResourceManager.GetObject("ApplicationIcon");
            }
        }
    }
}
