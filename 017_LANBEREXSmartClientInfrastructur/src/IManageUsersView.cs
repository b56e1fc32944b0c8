namespace LANBEREX.SmartClient.Infrastructure.Module
{
    /// <summary>The users manager's view.</summary>
    public interface IManageUsersView
    {
    }
}
