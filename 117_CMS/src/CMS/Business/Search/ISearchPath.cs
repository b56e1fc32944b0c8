using System.Collections.Generic;

namespace CMS.Business.Search
{
	/// <summary>
	/// A search path is an extractable reference to a file path or top level folder of an information object.
	/// In addition to this the result contains indication of any subentities that exist and the number of these.
	/// e.g.
	///		Information Object (i.e. a case) - path references where the information obect sits within the module
	///		Subentities (i.e. a collaborator of that case) - path references which else
	/// </summary>
	public interface ISearchPath
	{
		List<ISearchPathPart>	Parts { get; set; }
		/// <summary>
		/// DisplayPath has no setter, while Parts can be set.
		/// </summary>
		string					DisplayPath { get; }
	}
}
