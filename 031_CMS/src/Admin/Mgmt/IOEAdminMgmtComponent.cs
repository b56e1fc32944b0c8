/*
 * Contract for an admin component: a name, usage text, and an Execute that takes string arguments.
 */
namespace CMS.Admin.Mgmt
{
    public interface IOEAdminMgmtComponent
    {
        string Name { get; }
        string Usage { get; }

        void Execute(string[] args);
    }
}
