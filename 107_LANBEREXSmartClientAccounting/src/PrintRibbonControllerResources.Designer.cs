// The approvals icons that the accounting ribbon and the approvals list show; the images were not shipped, so each is
// the blank placeholder (resources/blank.png).
namespace LANBEREX.SmartClient.Accounting {
    /// <summary>
    /// Strongly typed access to the images in PrintRibbonControllerResources.resx.
    /// </summary>
    public class PrintRibbonControllerResources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal PrintRibbonControllerResources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LANBEREX.SmartClient.Accounting.PrintRibbonControllerResources", typeof(PrintRibbonControllerResources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Drawing.Bitmap approvals_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("approvals_16");
            }
        }

        public static global::System.Drawing.Bitmap approvals_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("approvals_32");
            }
        }
    }
}
