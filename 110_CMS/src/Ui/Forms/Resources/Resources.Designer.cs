// The client forms' shared images (CMS.Ui.Forms.Resources) that the tiles, search-term rows and
// renderers show; the images were not shipped, so each is the blank placeholder
// (resources/blank.png).
namespace CMS.Ui.Forms.Resources {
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
                    resourceMan = new global::System.Resources.ResourceManager("CMS.Ui.Forms.Resources.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Drawing.Bitmap add {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("add");
            }
        }

        public static global::System.Drawing.Bitmap audit {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("audit");
            }
        }

        public static global::System.Drawing.Bitmap forbidden {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("forbidden");
            }
        }

        public static global::System.Drawing.Bitmap NavUpDown {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("NavUpDown");
            }
        }
    }
}
