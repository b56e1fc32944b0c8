// The icons of the Perfect Portal module (IxmeVex.PerfectPortal.Jalravel.Client.Properties) that its ribbon shows; the images were not shipped, so each
// is the blank placeholder (resources/blank.png).
namespace IxmeVex.PerfectPortal.Jalravel.Client.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("IxmeVex.PerfectPortal.Jalravel.Client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
    

        public static global::System.Drawing.Bitmap perfectportal_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("perfectportal_16");
            }
        }

        public static global::System.Drawing.Bitmap perfectportal_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("perfectportal_32");
            }
        }
}
}
