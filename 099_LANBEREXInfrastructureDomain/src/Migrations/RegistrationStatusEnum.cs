/*
 * Registration status values with LocalDescription display keys, running from Off at -1 through
 * RoleModified at 15.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum RegistrationStatusEnum : int
    {
        /// <summary>
        /// Off is -1, so the enum's default value, zero, is Null rather than Off.
        /// </summary>
        [LocalDescription("Off")]
        Off = -1,

        [LocalDescription("Null")]
        Null = 0,

        [LocalDescription("Submitting")]
        Submitting = 1,

        [LocalDescription("Submitted")]
        Submitted = 2,

        [LocalDescription("Approved")]
        Approved = 3,

        [LocalDescription("Approval Pending")]
        ApprovalPending = 4,

        [LocalDescription("Assigned")]
        Assigned = 5,

        [LocalDescription("Overridden")]
        Overridden = 6,

        [LocalDescription("Approval Error")]
        ApprovalError = 7,

        /// <summary>
        /// Registering through RegistrationResubmitted take the numbers 8 to 13, and they follow on
        /// from the submission and approval values 1 to 7.
        /// </summary>
        [LocalDescription("Registering")]
        Registering = 8,

        [LocalDescription("Registered")]
        Registered = 9,

        [LocalDescription("Registration Pending")]
        RegistrationPending = 10,

        [LocalDescription("Registration Error")]
        RegistrationError = 11,

        [LocalDescription("Registration Resubmitting")]
        RegistrationResubmitting = 12,

        [LocalDescription("Registration Resubmitted")]
        RegistrationResubmitted = 13,

        /// <summary>
        /// Changing any number here would change what integers already held elsewhere as this enum
        /// mean. New values go after RoleModified.
        /// </summary>
        [LocalDescription("Postponed")]
        Postponed = 14,

        [LocalDescription("Role Modified")]
        RoleModified = 15
	}
}
