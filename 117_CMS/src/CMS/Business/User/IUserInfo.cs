/*
 * A user: identity, contact details, roles, time zone and security guid, on top of the security
 * entity and info contracts. It can be cloned through ICloneable.
 */
using System;
using System.Collections;
using CMS.Business.Security.Shared;
using CMS.Business.Util;

namespace CMS.Business.User
	{
	public interface IUserInfo : ISecurityEntity, IInfo, ICloneable
		{
		string		Email { get; set; }
		string		FriendlyName { get; set; }
		/// <summary>
		/// Every object already has GetHashCode and ToString, so any class meets these two members
		/// without declaring them.
		/// </summary>
		int			GetHashCode();
		bool		HasRole(string userRole);
		string		Password { get; set; }
		string		ToString();
		ArrayList	UserRoles { get; set; }

		string		Initials { get; set; }
		bool		Active { get; set; }
		string		WorkPhoneNumber { get; set; }
		TimeZoneInfo Timezone { get; set; }
		/// <summary>
		/// Shows whether Password currently holds a hashed value.
		/// </summary>
		bool		PasswordHashed { get; set; }

        Guid        SecurityGuid { get; set; }

        string DepartmentName { get; set; }

        string EmailID { get; set; }
    }
	}
