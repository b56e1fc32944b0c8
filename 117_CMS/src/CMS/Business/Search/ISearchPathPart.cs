using CMS.Business.DataDriven;

namespace CMS.Business.Search
{
	/// <summary>
	/// Describes part of a search path. This includes a display name and object descriptor. The descriptor
	/// is returned because in many cases the desired action is to retrieve the information object and work with it
	/// </summary>
	public interface ISearchPathPart
	{
		string PartDisplayName
		{
			get;
			set;
		}
		/// <summary>
		/// Oid is the descriptor that lets a caller load the object for this part of the path.
		/// </summary>
		IDDInfoDescriptor Oid
		{
			get;
			set;
		}
	}
}
