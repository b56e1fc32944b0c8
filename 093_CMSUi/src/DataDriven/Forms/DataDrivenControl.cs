/*
 * A panel that carries the shared constants and rule engine used by the data-driven forms. It
 * holds comparison-operator keyword names paired with their symbols, the quotation characters to
 * recognise, a client namespace suffix and a merge-models key. The constructor runs the designer
 * partial's InitializeComponent, which fills the panel with a docked bar panel.
 */
using System.Windows.Forms;

using CMS.Business;
using CMS.Ui.Forms;
using CMS.Business.DataDriven;
using CMS.Config;
using CMS.Business.Security;
using CMS.Business.Domain;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using CMS.Ui.Desktop;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraTreeList.Columns;
using CMS.Business.Util;

namespace CMS.Ui.DataDriven.Forms
{
    public partial class DataDrivenControl : CMSPanel
	{
        public const int Timeout = 3000;
        protected const string DEFAULT_ERROR_STRING = "An invalid value for '{0}' has been provided. Please correct this before attempting to continue.";
        protected DataDrivenBarPanel dataDrivenBarPanel;
        protected static readonly string CANCEL_TEXT = "Cancel";
        protected static readonly string CLOSE_TEXT = "Close";
        /// <summary>
        /// Each keyword constant is followed by its symbol twin with a leading underscore, for
        /// example GREATERTHANOREQUALS and _GREATERTHANOREQUALS "&gt;=".
        /// </summary>
        public static readonly string LESSTHAN = "LESSTHAN";
        public static readonly string _LESSTHAN = "<";
        public static readonly string LETTTHANOREQUALS = "LESSTHANOREQUALS";
        public static readonly string _LETTTHANOREQUALS = "<=";
        public static readonly string GREATERTHAN = "GREATERTHAN";
        public static readonly string _GREATERTHAN = ">";
        public static readonly string GREATERTHANOREQUALS = "GREATERTHANOREQUALS";
        public static readonly string _GREATERTHANOREQUALS = ">=";
        public static readonly string NOTEQUALS = "NOTEQUALS";
        public static readonly string _NOTEQUALS = "<>";
        public static readonly string EQUALS = "EQUALS";
        public static readonly string _EQUALS = "=";
        public static readonly string ROLE = "role";
        /// <summary>
        /// Straight, backtick, acute and curly single and double quote marks are all listed, so
        /// typographic quotes count the same as plain ones.
        /// </summary>
        public static readonly char[] QUOTATIONS = { '"', '\'', '`', '´', '‘', '’', '“', '”' };
        public static readonly string CLIENT_NAMESPACE = ".client";
        public static readonly string MERGE_MODELS = "cms.merge.models";

		/// <summary>
		/// Static, so one engine is created with the type and shared by every instance and
		/// subclass.
		/// </summary>
		protected static BasicRuleEngine basicRuleEngine = new BasicRuleEngine();
		
		public DataDrivenControl()
		{
			InitializeComponent();
		}
	}
}
