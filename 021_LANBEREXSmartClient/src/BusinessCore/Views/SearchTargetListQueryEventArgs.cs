/*
 * Gathers search targets from event handlers, which add to the exposed list. The list itself
 * cannot be replaced.
 */
using System;
using System.Collections.Generic;

using LANBEREX.SmartClient.BusinessCore;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	public class SearchTargetListQueryEventArgs : EventArgs
	{
		public IList<GlobalSearchTarget> SearchTargets
		{
			get{ return this.searchTargets;}
		}
		
		private List<GlobalSearchTarget> searchTargets = new List<GlobalSearchTarget>();
	}
}
