/*
 * Describes an admin management component by its name and whether it is enabled.
 */
namespace CMS.Ui.Forms.AdminManagementForm
{
    public interface IAdminManagementComponent
    {
        string ComponentName { get; }

        bool IsEnabled { get; }
    }
}
