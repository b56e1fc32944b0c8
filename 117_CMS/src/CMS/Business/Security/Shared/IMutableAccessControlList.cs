/*
 * Allows an access control list to be assigned; the property cannot be read.
 */
namespace CMS.Business.Security.Shared
	{
	public interface IMutableAccessControlList
		{
		AccessControlList AccessControlList { set; }
		}
	}
