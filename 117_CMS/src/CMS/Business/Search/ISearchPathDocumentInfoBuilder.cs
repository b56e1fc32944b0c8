using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Business.Search
{
	/// <summary>
	/// Builds search path parts for an info object given by an int id.
	/// </summary>
	public interface ISearchPathDocumentInfoBuilder
	{
		List<ISearchPathPart> BuildPart(int infoId);
	}
}
