/*
 * Pairs an account role with an optional account ID; the constructor leaves AccountID null when no
 * ID is passed.
 */
using System;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	public class AccountTypeMap
	{
		public AccountTypeMap(AccountType role, long? accountId = null)
		{
			Type = role;
			AccountID = accountId;
		}

		public AccountType Type { get; set; }

		public long? AccountID { get; set; }
	}
}
