namespace CMS.DueDiligence.Ui.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, images, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CMS.DueDiligence.Ui.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name, resourceCulture);
        }

        public static global::System.Drawing.Bitmap check2_24x24
        {
            get { return GetBitmap("check2_24x24"); }
        }

        public static global::System.Drawing.Bitmap check2_24x24_old
        {
            get { return GetBitmap("check2_24x24_old"); }
        }

        public static global::System.Drawing.Bitmap client_24x24
        {
            get { return GetBitmap("client_24x24"); }
        }

        public static global::System.Drawing.Bitmap default_24x24
        {
            get { return GetBitmap("default_24x24"); }
        }

        public static global::System.Drawing.Bitmap document_24x24
        {
            get { return GetBitmap("document_24x24"); }
        }

        public static global::System.Drawing.Bitmap document_24x24_old
        {
            get { return GetBitmap("document_24x24_old"); }
        }

        public static global::System.Drawing.Bitmap find_24x24
        {
            get { return GetBitmap("find_24x24"); }
        }

        public static global::System.Drawing.Bitmap forbidden_24x24
        {
            get { return GetBitmap("forbidden_24x24"); }
        }

        public static global::System.Drawing.Bitmap grey_document_24x24
        {
            get { return GetBitmap("grey_document_24x24"); }
        }

        public static global::System.Drawing.Bitmap grey_document_24x24_old
        {
            get { return GetBitmap("grey_document_24x24_old"); }
        }

        public static global::System.Drawing.Bitmap matter_24x24
        {
            get { return GetBitmap("matter_24x24"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_black
        {
            get { return GetBitmap("nav_plain_black"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_black_old
        {
            get { return GetBitmap("nav_plain_black_old"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_blue
        {
            get { return GetBitmap("nav_plain_blue"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_blue_old
        {
            get { return GetBitmap("nav_plain_blue_old"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_green
        {
            get { return GetBitmap("nav_plain_green"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_green_old
        {
            get { return GetBitmap("nav_plain_green_old"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_red
        {
            get { return GetBitmap("nav_plain_red"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_red_old
        {
            get { return GetBitmap("nav_plain_red_old"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_yellow
        {
            get { return GetBitmap("nav_plain_yellow"); }
        }

        public static global::System.Drawing.Bitmap nav_plain_yellow_old
        {
            get { return GetBitmap("nav_plain_yellow_old"); }
        }

        public static global::System.Drawing.Bitmap warning_24x24
        {
            get { return GetBitmap("warning_24x24"); }
        }

        public static global::System.Drawing.Bitmap warning_24x24_old
        {
            get { return GetBitmap("warning_24x24_old"); }
        }
    }
}
