using System;
using System.Collections.Generic;
using CMS.Business.Security.Shared;
using CMS.Business.Util;

namespace CMS.Business.User
	{
	/// <summary>
	/// User group as a security entity holding a list of member user ids, and it is cloneable.
	/// </summary>
	public interface IUserGroupInfo : ISecurityEntity, IInfo, ICloneable
		{
		List<int> UserIds { get; set; }
		}
	}
