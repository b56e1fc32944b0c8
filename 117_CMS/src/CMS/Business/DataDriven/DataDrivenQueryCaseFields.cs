using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// The DataDriven Query fields for the Case Business Object.
	/// Note that since the INFO object for case, <c>CaseInfo</c> extends <c>IDataDrivenInfo</c>, all the
	/// attributes on the Info object are available for querying.
	/// </summary>
	public static class DataDrivenQueryCaseFields
	{
		/// <summary>
		/// Used for where clauses when we only wish to return the Id column of the cases
		/// view.
		/// </summary>
		public const string ID = "cases.id";
		/// <summary>
		/// Each constant is "cases." followed by a column name, so it names a column of the cases
		/// view.
		/// </summary>
		public const string CLIENT_ID = "cases.clientid";
		public const string NAME = "cases.name";
		public const string REFERENCE = "cases.reference";
		public const string CATEGORY = "cases.category";
		public const string INSTANCE = "cases.instance";
		public const string CLOSED = "cases.closed";
		public const string CASEDATE = "cases.casedate";
		public const string STORAGE = "cases.storage";
		public const string CREATED = "cases.created";
		public const string MODIFIED = "cases.modified";

		/// <summary>
		/// A new list is built on every read, so callers may change the result without affecting
		/// other callers.
		/// </summary>
		public static List<string> Fields
		{
			get { 
				return new List<string>() {
					ID,
					CLIENT_ID,
					NAME,
					REFERENCE,
					CATEGORY,
					INSTANCE,
					CLOSED,
					CASEDATE,
					STORAGE,
					CREATED,
					MODIFIED
				}; 
			}
		}
	}
}
