/*
 * Logout action payload carrying one FailSilently flag for its receiver to read.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets
{
    public class LogoutTarget
    {
        public bool FailSilently { get; set; }
    }
}
