using System.Collections.Generic;
using Lucene.Net.Search;

namespace CMS.Business.Search
{
	public interface ISearchDetails
	{
		/// <summary>
		/// The search takes a list of options, the fields the user defined and the search text.
		/// </summary>
		List<SearchType>		SearchOptions { get; set; }
		List<string>			UserDefinedFields { get; set; }
		string					SearchText { get;set;}
		int						UserId { get; set; }
		/// <summary>
		/// StartPosition, Total and MaxResults set the window of results for paging.
		/// </summary>
		int						StartPosition { get; set; }
		int 					Total { get; set; } 
		int						MaxResults { get; set; }
		SearchAttribute			SortAttribute {get;set;}
		// flag that will indicate what to return to the client. false (default) signifies that the 
		// expected search result item is used and if true that the categorised response will be used
		bool 					CategorisedSearch { get; set; }
	}
}
