/*
 * One entry of a user list: ID and Order are read-only, and the text fields that describe it can
 * be set.
 */
namespace CMS.Business.Userlist
{
	public interface IUserListEntry
	{
		int ID { get; }
		int Order { get; }
		string Category { get; set; }
		string Name { get; set; }
		string Comment { get; set; }
		string Tag { get; set; }
		string Type { get; set; }
	}
}
