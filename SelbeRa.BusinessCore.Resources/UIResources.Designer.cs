namespace SelbeRa.BusinessCore.Resources {
    /// <summary>
    /// Strongly typed access to the business-core texts in UIResources.resx.
    /// </summary>
    public class UIResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal UIResources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SelbeRa.BusinessCore.Resources.UIResources", typeof(UIResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// An address on several lines: {0} address line, {1} suburb, {2} state, {3} post code, {4} country.
        /// </summary>
        public static string MultilineAddressFormat {
            get {
                return ResourceManager.GetString("MultilineAddressFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// An address on one line, with the same parts as MultilineAddressFormat.
        /// </summary>
        public static string SingleLineAddressFormat {
            get {
                return ResourceManager.GetString("SingleLineAddressFormat", resourceCulture);
            }
        }
    }
}
