/*
 * Splits a flat list of entity ids into fixed-size pages for a query group. Each page is served as
 * a result object carrying its ids, page number, totals and filters. The splitting happens once,
 * in the DataDrivenEntityPaggedResults constructor; afterwards the indexer only returns the stored
 * pages.
 */
using CMS.Business.Exceptions;
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class DataDrivenEntityPaggedResult : IDataDrivenEntityPaggedResult
	{
		/// <summary>
		/// Shared default result: page -1, no results, zero totals and an empty Guid.
		/// </summary>
		[NonSerialized]
		public static readonly IDataDrivenEntityPaggedResult Empty = new DataDrivenEntityPaggedResult();

		public Guid Id {
			get { return id; }
			set { id = value; }
		}

		public int TotalResults {
			get { return totalResults; }
			set { totalResults = value; }
		}

		public int Page {
			get { return page; }
			set { page = value; }
		}

		public int TotalPages {
			get { return totalPages; }
			set { totalPages = value; }
		}

		public List<int> Results {
			get { return results; }
			set { results = value; }
		}

		public List<char> Filters {
			get { return filters; }
			set { filters = value; }
		}

		#region Private Vars
		private Guid id = Guid.Empty;
		private int totalResults = 0;
		private int page = -1;
		private int totalPages = 0;
		private List<int> results = new List<int>();
		private List<char> filters = new List<char>();
		#endregion

		#region Constructors
		public DataDrivenEntityPaggedResult() {}

		public DataDrivenEntityPaggedResult(Guid id, int totalResults, int page, int totalPages, List<int> results, List<char> filters)
		{
			Id = id;
			TotalResults = totalResults;
			Page = page;
			TotalPages = totalPages;
			// Null results become an empty list, but null filters are kept as null.
			Results = results ?? new List<int>();
			Filters = filters;
		}
		#endregion
	}

	public class DataDrivenEntityPaggedResults
    {
        /// <summary>
        /// Example with PageSize 2 and ids 5, 6, 7: pages 0 and 1 hold [5, 6] and [7], and both
        /// report TotalResults 3 and TotalPages 2. With no ids, no page exists.
        /// </summary>
        public DataDrivenEntityPaggedResults(List<int> entityIds, DDQueryGroup queryGroup, List<char> filters)
        {
            this.queryGroup = queryGroup;
            int page = 0;
            foreach (int entityId in entityIds)
            {
                // A page advances only once the current one holds exactly PageSize ids. With a
                // PageSize of zero or below that never happens, so every id lands on page 0.
                if (iterators.ContainsKey(page) && iterators[page].Results.Count == this.queryGroup.PageSize)
                {
                    page++;
                }

                if (!iterators.ContainsKey(page))
                {
                    iterators.Add(page, new DataDrivenEntityPaggedResult());
                    // The id field initialiser has already run, so every page carries this
                    // collection's Guid; all pages also share the same filters list.
                    iterators[page].Id = id;
                    iterators[page].TotalResults = entityIds.Count;
                    iterators[page].Page = page;
                    iterators[page].Filters = filters;
                }

                iterators[page].Results.Add(entityId);
            }

            // TotalPages is only known after all ids are placed, hence this second pass.
            foreach (DataDrivenEntityPaggedResult value in iterators.Values)
            {
                value.TotalPages = iterators.Count;
            }
        }

        #region Properties - Public
        public Guid Id
        {
            get { return id; }
        }

        public DDQueryGroup QueryGroup
        {
            get { return queryGroup; }
        }
        #endregion

        #region Private Vars
        private Guid id = Guid.NewGuid();
        private Dictionary<int, DataDrivenEntityPaggedResult> iterators = new Dictionary<int, DataDrivenEntityPaggedResult>();
        private DDQueryGroup queryGroup = null;
        #endregion

		public IDataDrivenEntityPaggedResult this[int page]
		{
			get
			{
				// Pages are zero-based. Asking for a page that was never filled throws
				// CMSException, and so does asking for any page when the id list was empty.
				if (!iterators.ContainsKey(page)) throw new CMSException(string.Format("The page {0} is not available",page));
				return iterators[page];
			}
		}
	}
}
