/*
 * String keys naming the kinds of data-driven entity, such as contacts, users, cases, documents
 * and firms.
 */
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
	public class KnownDataDrivenEntities
	{
		public KnownDataDrivenEntities(){ }

		/// <summary>
		/// Some keys carry an oe. prefix and some do not; the prefix is part of each value, so FIRM
		/// ("oe.firm") and FIRM_IE ("firm") are two different keys.
		/// </summary>
		public static readonly string CONTACT = "oe.contact";
		public static readonly string CONTACT_CONTEXT = "contactcontext";

		public static readonly string USER = "oe.user";

		public static readonly string ENTITY = "entity";
		public static readonly string ENTITY_CONTEXT = "entitycontext";
		public static readonly string PARTY = "party";
		public static readonly string CLIENT = "client";
		public static readonly string PROSPECT = "prospect";

		public static readonly string CASE = "oe.case";

		public static readonly string DOCUMENT = "oe.doc";
        public static readonly string DOCUMENT_SHORTCUT = "oe.docshortcut";
        public static readonly string FOLDER = "oe.doc.folder";

		public static readonly string BASE = "base";
		public static readonly string FIRM = "oe.firm";
		public static readonly string FIRM_IE = "firm";
		public static readonly string DIVISION = "division";
		public static readonly string LIBRARY = "documentlibrary";
		/// <summary>
		/// Unlike most keys here, this value is capitalised, and it matches the default booklet
		/// title in CaseProfileHelper.
		/// </summary>
		public static readonly string BOOKLET = "Booklet";
		public static readonly string MONITORED_DOCUMENT = "Monitored Document";
		public static readonly string TIMESHEET = "timesheet";
		public static readonly string ATTRIBUTE_MONITOR = "attributemonitor";
		public static readonly string CONFLICTCHECK = "ConflictCheck";
        public static readonly string _BLANK = "_blank";

        /// <summary>
        /// Starts empty; nothing in this class adds to it.
        /// </summary>
        public static List<string> ALL = new List<string>();
	}
}
