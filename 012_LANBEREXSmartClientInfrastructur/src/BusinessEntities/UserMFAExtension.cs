using LANBEREX.Infrastructure.Domain;
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// These two helpers are exact complements: for any user, exactly one of them returns true.
    /// </summary>
    public static class UserMFAExtension
    {
        /// <summary>
        /// Checks if the user has MFAStatus as Inactive, or is a system user
        /// </summary>
        /// <param name="user">The user to check</param>
        /// <returns>bool</returns>
        public static bool IsMFAInactive(this User user)
        {
            // MFAStatus -1 marks MFA as inactive. A system user counts as inactive whatever its
            // status is.
            return user.MFAStatus == (int)TMFAStatus.Inactive || user.IsSystem;
        }

        /// <summary>
        /// Checks if the user has MFAStatus as Active, and is not a system user
        /// </summary>
        /// <param name="user">The user to check</param>
        /// <returns>bool</returns>
        public static bool IsMFAActive(this User user)
        {
            // Any MFAStatus other than -1 counts as active, including 0 and any undefined values.
            return user.MFAStatus != (int)TMFAStatus.Inactive && !user.IsSystem;
        }
    }
}
