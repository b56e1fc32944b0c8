/*
 * Index contributer that groups other contributers under one contributer.
 */
using CMS.Business.User;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CMS.Business.Search
{
	public interface IIndexContributerEx : IIndexContributer
	{
		List<IIndexContributer>		Contributers { get; }
	}
	}
