// The infrastructure library's resources that the modules read: the licence files of the Aspose libraries,
// which were not shipped (empty here; the Aspose stand-ins take any licence).
namespace LANBEREX.Infrastructure.Library.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LANBEREX.Infrastructure.Library.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static byte[] Aspose_Cells {
            get {
                return ((byte[])(ResourceManager.GetObject("Aspose_Cells")));
            }
        }

        public static byte[] Aspose_Pdf {
            get {
                return ((byte[])(ResourceManager.GetObject("Aspose_Pdf")));
            }
        }
    }
}
