/*
 * The full search result set: it holds the query and the details, and keeps its pages in a
 * dictionary keyed by page number.
 */
using System;
using System.Collections.Generic;
using Lucene.Net.Search;

namespace CMS.Business.Search
{
	public interface ISearchPagedResults
	{
		/// <summary>
		/// Indexes by page number and returns one ISearchPagedResult.
		/// </summary>
		ISearchPagedResult			this[int page] { get; }

		Guid						Id { get; }

		Dictionary<int, ISearchPagedResult> Iterators { get; }

		Query						Query { get; }

		ISearchDetails				SearchDetails { get; }

		int							TotalPages { get; }

	}
}
