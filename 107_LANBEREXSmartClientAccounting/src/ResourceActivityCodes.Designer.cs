namespace LANBEREX.SmartClient.Accounting {

    /// <summary>
    /// The UTBMS activity codes a time entry can carry (ResourceActivityCodes.resx), read by the time entry list.
    /// </summary>
    public class ResourceActivityCodes {

        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("LANBEREX.SmartClient.Accounting.ResourceActivityCodes", typeof(ResourceActivityCodes).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>The codes, comma separated, UTF-8.</summary>
        public static byte[] UTBMScodes {
            get {
                return (byte[])ResourceManager.GetObject("UTBMScodes");
            }
        }
    }
}
