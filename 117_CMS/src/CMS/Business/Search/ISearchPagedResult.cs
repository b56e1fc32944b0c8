/*
 * One page of search results, with its id, page number, totals and result list.
 */
using Lucene.Net.Search;
using System;
using System.Collections.Generic;

namespace CMS.Business.Search
{
	public interface ISearchPagedResult
	{
		Guid						Id { get; set; }

		int							TotalResults { get; set; }

		int							Page { get; set; }

		int							TotalPages { get; set; }

		List<ISearchResult>			Results { get; set; }
	}
}
