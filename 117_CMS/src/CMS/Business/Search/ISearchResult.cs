using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Business.Search
{
	public interface ISearchResult
	{
		string					Abstract { get; set; }
		ISearchPath				Path { get; set; }
		string					Description { get; set; }
		/// <summary>
		/// Total is held on each result as well as on the paged result.
		/// </summary>
		int						Total { get; set; }

		IDDInfoDescriptor		InfoDes { get; set; }

		Dictionary<string, string> IndexedFields { get; set; }

		/// <summary>
		/// The relevance of this search result to the query that was made. Higher is better.
		/// </summary>
		float Rank { get; set; }

		/// <summary>
		/// Did the executing user have permission to actually see the full details of what has been
		/// found. This will be <c>false</c> in such cases as a deleted document having a search result
		/// </summary>
		bool AllowedAccess { get; set; }
	}
}
