/*
 * Carries one global search request, made of a target and criteria, to handlers, who fill in the
 * paged results. The target and criteria are fixed at construction, while the results can be
 * replaced.
 */
using System;

using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	public class GlobalSearchEventArgs : EventArgs
	{
		private PagedList<GlobalSearchResult> results;
	
		public GlobalSearchTarget Target
		{
			get;
			private set;
		}
		
		public SearchCriteria Criteria
		{
			get;private set;
		}
		
		public PagedList<GlobalSearchResult> Results
		{
			get{return this.results;}
			set{this.results = value;}
		}
		
		public GlobalSearchEventArgs (GlobalSearchTarget target, SearchCriteria criteria)
		{
			this.Target = target;
			this.Criteria = criteria;
			// Starts with an empty list so handlers can add to it without a null check.
			this.results = new PagedList<GlobalSearchResult>();
		}
	}
}
