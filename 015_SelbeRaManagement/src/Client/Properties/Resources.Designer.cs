// The icons of the management module (SelbeRa.Management.Client.Properties) that its ribbon and views show; the images were not shipped, so each
// is the blank placeholder (resources/blank.png).
namespace SelbeRa.Management.Client.Properties {
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SelbeRa.Management.Client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
    

        public static global::System.Drawing.Bitmap OperationsMonitor_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OperationsMonitor_16");
            }
        }

        public static global::System.Drawing.Bitmap OperationsMonitor_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("OperationsMonitor_32");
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
}
}
