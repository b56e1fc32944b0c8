using CMS.Business.Util;

namespace CMS.Business.User
{
    /// <summary>
    /// A user or a user group, as an access list names it by ID and shows it by Name.
    /// </summary>
    public interface ISecurityEntity : IInfo
    {
    }
}
