// The smart-client library's resources (texts, the spelling dictionaries' files, status icons); not shipped,
// written from their callers: the images are the blank placeholder, the dictionaries empty.
namespace LANBEREX.SmartClient.Infrastructure.Library.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LANBEREX.SmartClient.Infrastructure.Library.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The wizard has no page workspace..
        /// </summary>
        internal static string WizardInvalidWizardPageWorkspace {
            get {
                return ResourceManager.GetString("WizardInvalidWizardPageWorkspace", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The wizard has no pages..
        /// </summary>
        internal static string WizardInvalidPageSequence {
            get {
                return ResourceManager.GetString("WizardInvalidPageSequence", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View control property.
        /// </summary>
        internal static string View_Control_Property {
            get {
                return ResourceManager.GetString("View_Control_Property", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 0.
        /// </summary>
        internal static string Dictionary_en_AU {
            get {
                return ResourceManager.GetString("Dictionary_en_AU", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 0.
        /// </summary>
        internal static string Dictionary_en_GB {
            get {
                return ResourceManager.GetString("Dictionary_en_GB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 0.
        /// </summary>
        internal static string Dictionary_en_US {
            get {
                return ResourceManager.GetString("Dictionary_en_US", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SET UTF-8.
        /// </summary>
        internal static string Grammar_en_AU {
            get {
                return ResourceManager.GetString("Grammar_en_AU", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SET UTF-8.
        /// </summary>
        internal static string Grammar_en_GB {
            get {
                return ResourceManager.GetString("Grammar_en_GB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SET UTF-8.
        /// </summary>
        internal static string Grammar_en_US {
            get {
                return ResourceManager.GetString("Grammar_en_US", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ABCDEFGHIJKLMNOPQRSTUVWXYZ.
        /// </summary>
        internal static string EnglishAlphabet {
            get {
                return ResourceManager.GetString("EnglishAlphabet", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Error_16 {
            get {
                object obj = ResourceManager.GetObject("Error_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Information_16 {
            get {
                object obj = ResourceManager.GetObject("Information_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Succeeded_16 {
            get {
                object obj = ResourceManager.GetObject("Succeeded_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Working_16 {
            get {
                object obj = ResourceManager.GetObject("Working_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
