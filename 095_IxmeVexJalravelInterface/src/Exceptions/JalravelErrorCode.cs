/*
 * Error codes grouped by numeric range: 0 general, 100s service availability, 200s credentials and
 * provisioning, 1000s user creation, and 2000s case definitions. Each EnumInfo carries a short
 * name and a message. Some messages hold {0} or {1} placeholders that need arguments from string
 * formatting, for example the user name for UserNotProvisioned.
 */
using System;

using LANBEREX.Infrastructure.Interface;

namespace IxmeVex.Jalravel.Interface.Exceptions
{
    public enum JalravelErrorCode
    {
        [EnumInfo("GeneralError", "Generic error. See Exception Message for more details.")]
        GeneralError = 0,
        [EnumInfo("ServiceUnavailable", "Jalravel service is unavailable." )]
	    ServiceUnavailable = 100,
        [EnumInfo("SystemCredentialsUnavailable", "Cannot get Jalravel System user credentials.")]
        SystemCredentialsUnavailable = 200,
	    [EnumInfo("UserCredentialsUnavailable", "Cannot get Jalravel user credentials.")]
        UserCredentialsUnavailable = 201,
        [EnumInfo("UserNotProvisioned", "User {0} is not setup in Jalravel")]
        UserNotProvisioned = 202,

        /// <summary>
        /// The EnumInfo short name here is CannotCreateUser, while the member is
        /// FailedToCreateUser.
        /// </summary>
        [EnumInfo("CannotCreateUser", "Failed to create or update user: {0}")]
        FailedToCreateUser = 1000,
        [EnumInfo("CannotCreateUserGroup", "Failed to create user group.")]
        FailedToCreateUserGroup = 1001,

        [EnumInfo("CaseCategoryInstanceNotDefined", "Case instance '{0}' of category '{1}' is not defined.")]
		CaseCategoryInstanceNotDefined = 2000,
    }
}
