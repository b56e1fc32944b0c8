/*
 * Adds two approval rights, setting up approvals and approving every approvable item, to a base
 * principal permission named for the approvals module. Unlike the accounting permissions here, its
 * third base argument is an all-permission principal permission built directly rather than
 * AccountingPermission. Set operations defer to the base first and then combine the two flags
 * field by field, and the XML methods round-trip both flags by attribute name.
 */
using System;
using System.Security;
using System.Security.Permissions;

using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Security
{
	/// <summary>
	/// Permission class for all Approvals Module
	/// </summary>
	[Serializable()]
	public class ApprovalsPermission : BDPrincipalPermission
	{
		/// <summary>
		/// Both fields start false, and the unrestricted constructor argument does not change them.
		/// Only the setters, Intersect, Union and FromXml do.
		/// </summary>
		private bool _canSetupApprovalAttribute;
		private const string CanSetupApprovalAttribute = "CanSetupApproval";
		private bool _canApproveAllApprovablesAttribute;
		private const string CanApproveAllApprovablesAttribute = "CanApproveAllApprovables";

		public ApprovalsPermission(bool unrestricted)
			: base("P:Approvals", unrestricted, new BDPrincipalPermission("P:Infrastructure.Security.AllPermission")) { }
		public ApprovalsPermission() : this(false) { }

		#region Properties
		/// <summary>
		/// These setters only store the value; clearing a right leaves Unrestricted as it was.
		/// </summary>
		public bool CanSetupApproval
		{
			get { return this._canSetupApprovalAttribute ; }
			set { this._canSetupApprovalAttribute = value; }
		}

		public bool CanApproveAllApprovables
		{
			get { return this._canApproveAllApprovablesAttribute; }
			set { this._canApproveAllApprovablesAttribute = value; }
		}
		#endregion
		/// <summary>
		/// Once the base rejects the target, only another ApprovalsPermission can pass. Each right
		/// held here must also be held by the target for both checks to contribute
		/// BooleanCheck.True.
		/// </summary>
		public override bool IsSubsetOf(IPermission target)
		{
			if (base.IsSubsetOf(target))
				return true;
			
			if (!(target is ApprovalsPermission))
				return false;
			
			int retVal = (int)BooleanCheck.True;
			
			ApprovalsPermission otherPermission = (ApprovalsPermission)target;
			retVal &= (!_canSetupApprovalAttribute || otherPermission._canSetupApprovalAttribute) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
			retVal &= (!_canApproveAllApprovablesAttribute || otherPermission._canApproveAllApprovablesAttribute) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
			
			return retVal > 0;
		}
		
		/// <summary>
		/// With a non-null base result, target is treated as an ApprovalsPermission, and each right
		/// survives only if both sides hold it.
		/// </summary>
		public override IPermission Intersect(IPermission target)
		{
			ApprovalsPermission retVal = (ApprovalsPermission)base.Intersect(target);
			
			if(retVal == null)
				return null;
			
			ApprovalsPermission otherPermission = (ApprovalsPermission)target;
			
			retVal._canSetupApprovalAttribute = this._canSetupApprovalAttribute && otherPermission._canSetupApprovalAttribute;
			retVal._canApproveAllApprovablesAttribute = this._canApproveAllApprovablesAttribute && otherPermission._canApproveAllApprovablesAttribute;
			
			return retVal;
		}
		
		public override IPermission Union(IPermission target)
		{
			ApprovalsPermission retVal = (ApprovalsPermission)base.Union(target);
			
			retVal._canSetupApprovalAttribute = retVal._canSetupApprovalAttribute || this._canSetupApprovalAttribute;
			retVal._canApproveAllApprovablesAttribute = retVal._canApproveAllApprovablesAttribute || this._canApproveAllApprovablesAttribute;
			
			return retVal;
		}
		
		/// <summary>
		/// Reconstructs a security object with a specified state from an XML encoding.
		/// </summary>
		/// <param name="e">The XML encoding to use to reconstruct the security object.</param>
		public override void FromXml(SecurityElement e)
		{
			base.FromXml(e);
			
			// A missing or malformed attribute sets the flag to false.
			Boolean.TryParse(e.Attribute(CanSetupApprovalAttribute), out this._canSetupApprovalAttribute);
			Boolean.TryParse(e.Attribute(CanApproveAllApprovablesAttribute), out this._canApproveAllApprovablesAttribute);
		}
		
		/// <summary>
		/// Creates an XML encoding of the security object and its current state.
		/// </summary>
		public override SecurityElement ToXml()
		{
			SecurityElement retVal = base.ToXml();
			
			retVal.AddAttribute(CanSetupApprovalAttribute, this._canSetupApprovalAttribute.ToString());
			retVal.AddAttribute(CanApproveAllApprovablesAttribute, this._canApproveAllApprovablesAttribute.ToString());
			
			return retVal;
		}
	}
}
