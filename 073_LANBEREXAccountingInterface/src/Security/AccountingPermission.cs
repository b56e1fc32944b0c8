/*
 * Defines the module-wide accounting permission with a fixed name. Most permissions in these files
 * pass a new instance as their third base-constructor argument.
 */
using System;
using System.Security;
using System.Security.Permissions;

using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
	/// <summary>
	/// Permission class for all Accounting Module
	/// </summary>
	[Serializable()]
	public sealed class AccountingPermission : BDPrincipalPermission
	{
		public AccountingPermission() 
			: base("P:Accounting.GeneralAccounting", new BDPrincipalPermission("P:Infrastructure.Security.AllPermission")) {}
	}
}
