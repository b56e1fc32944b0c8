// The icons of LANBEREX.SmartClient.BusinessCore that its views and ribbons show; the images were not shipped, so each
// is the blank placeholder (resources/blank.png).
namespace LANBEREX.SmartClient.BusinessCore {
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
                    resourceMan = new global::System.Resources.ResourceManager("LANBEREX.SmartClient.BusinessCore.IconResources", typeof(IconResources).Assembly);
                }
                return resourceMan;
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

        public static global::System.Drawing.Bitmap Associates_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Associates_16");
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

        public static global::System.Drawing.Bitmap Client_Open_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Client_Open_16");
            }
        }

        public static global::System.Drawing.Bitmap Client_Open_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Client_Open_32");
            }
        }

        public static global::System.Drawing.Bitmap Client_Starred_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Client_Starred_16");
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

        public static global::System.Drawing.Bitmap Close_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Close_32");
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

        public static global::System.Drawing.Bitmap EmployeeEdit_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("EmployeeEdit_16");
            }
        }

        public static global::System.Drawing.Bitmap EmployeeEdit_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("EmployeeEdit_32");
            }
        }

        public static global::System.Drawing.Bitmap Employee_New_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Employee_New_32");
            }
        }

        public static global::System.Drawing.Bitmap Entity_Add_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Entity_Add_32");
            }
        }

        public static global::System.Drawing.Bitmap Entity_Edit_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Entity_Edit_32");
            }
        }

        public static global::System.Drawing.Bitmap Entity_New_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Entity_New_32");
            }
        }

        public static global::System.Drawing.Bitmap Entity_Open_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Entity_Open_16");
            }
        }

        public static global::System.Drawing.Bitmap Entity_Remove_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Entity_Remove_32");
            }
        }

        public static global::System.Drawing.Bitmap Find_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Find_16");
            }
        }

        public static global::System.Drawing.Bitmap FirmDetails_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FirmDetails_32");
            }
        }

        public static global::System.Drawing.Bitmap Information_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Information_16");
            }
        }

        public static global::System.Drawing.Bitmap Matter_Delete_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matter_Delete_16");
            }
        }

        public static global::System.Drawing.Bitmap Matter_Delete_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matter_Delete_32");
            }
        }

        public static global::System.Drawing.Bitmap Matter_New_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matter_New_16");
            }
        }

        public static global::System.Drawing.Bitmap Matter_Select_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matter_Select_16");
            }
        }

        public static global::System.Drawing.Bitmap Matters_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Matters_16");
            }
        }

        public static global::System.Drawing.Bitmap Print_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Print_16");
            }
        }

        public static global::System.Drawing.Bitmap Print_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Print_32");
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

        public static global::System.Drawing.Bitmap Reports_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Reports_16");
            }
        }

        public static global::System.Drawing.Bitmap Reports_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Reports_32");
            }
        }

        public static global::System.Drawing.Bitmap Reports_Customise_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Reports_Customise_32");
            }
        }

        public static global::System.Drawing.Bitmap SafeCustody_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SafeCustody_16");
            }
        }

        public static global::System.Drawing.Bitmap SafeCustody_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SafeCustody_32");
            }
        }

        public static global::System.Drawing.Bitmap Security_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Security_16");
            }
        }

        public static global::System.Drawing.Bitmap SecurityTemplates_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SecurityTemplates_16");
            }
        }

        public static global::System.Drawing.Bitmap Start_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Start_16");
            }
        }

        public static global::System.Drawing.Bitmap Tasks_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Tasks_32");
            }
        }

        public static global::System.Drawing.Bitmap UserActivate_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("UserActivate_16");
            }
        }

        public static global::System.Drawing.Bitmap UserActivate_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("UserActivate_32");
            }
        }

        public static global::System.Drawing.Bitmap UserDeactivate_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("UserDeactivate_16");
            }
        }

        public static global::System.Drawing.Bitmap UserDeactivate_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("UserDeactivate_32");
            }
        }

        public static global::System.Drawing.Bitmap WorkItemEntry_Itemised_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("WorkItemEntry_Itemised_16");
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
}
}
