/*
 * Adds two configuration rights, managing billing rates and managing task types, to the base
 * principal permission, and extends the set operations and the XML round trip to cover them. Each
 * set operation calls the base class first and only then compares or merges the two flags. FromXml
 * reads back the same attribute names that ToXml writes.
 */
using System;
using System.Security;
using System.Security.Permissions;

using LANBEREX.Infrastructure.Security;
using System.Collections.Generic;

namespace LANBEREX.Accounting.Interface.Security
{
	/// <summary>
	/// Permission class for Configurable members for the Accounting Module
	/// </summary>
	public class AccountingConfigPermission : BDPrincipalPermission
	{
		/// <summary>
		/// Both fields start false, so a new instance grants neither right until a setter,
		/// Intersect, Union or FromXml sets it.
		/// </summary>
		private bool _billingRates;
		private bool _taskTypes;

		private const string BillingRatesAttribute = "BillingRates";
		private const string TaskTypesAttribute = "TaskTypes";

		public AccountingConfigPermission() : this(false) { }

		public AccountingConfigPermission(bool unrestricted) : base("P:Accounting.AccountingConfig", unrestricted, new AccountingPermission()) {}

		public bool Unrestricted
		{
			get { return base.Unrestricted; }
			set { base.Unrestricted = value; }
		}

		/// <summary>
		/// Clearing the right also clears Unrestricted, since Unrestricted would otherwise still
		/// report full rights. Setting it true does not make the instance unrestricted.
		/// </summary>
		public bool ManageBillingRates
		{
			get { return _billingRates; }
			set{
				_billingRates = value;
				if (value == false)
				{
					Unrestricted = false;
				}
			}

		}

		public bool ManageTaskTypes
		{
			get { return _taskTypes; }
			set
			{
				_taskTypes = value;
				if (value == false)
				{
					Unrestricted = false;
				}
			}
		}

		/// <summary>
		/// If the base check accepts the target, the result is true. Otherwise the target must be
		/// the same type. An unrestricted instance is a subset only of an unrestricted target.
		/// Otherwise each flag held here must also be held by the target: billing rates true here
		/// and false there gives false.
		/// </summary>
		public override bool IsSubsetOf(System.Security.IPermission target)
		{
			if (base.IsSubsetOf(target))
				return true;
			if (!(target is AccountingConfigPermission))
				return false;

			bool retVal = true;
			AccountingConfigPermission otherPermission = (AccountingConfigPermission)target;
			if (this.Unrestricted)
				return otherPermission.Unrestricted;

			retVal &= !_billingRates || otherPermission._billingRates;
			retVal &= !_taskTypes || otherPermission._taskTypes;

			return retVal;
		}

		/// <summary>
		/// Returns null when the base intersection is null. Otherwise each flag survives only if
		/// both sides hold it.
		/// </summary>
		public override IPermission Intersect(IPermission target)
		{
			AccountingConfigPermission retVal = (AccountingConfigPermission)base.Intersect(target);

			if (retVal == null)
				return null;

			AccountingConfigPermission otherPermission = (AccountingConfigPermission)target;

			retVal._billingRates = _billingRates && otherPermission._billingRates;
			retVal._taskTypes = _taskTypes && otherPermission._taskTypes;

			return retVal;
		}

		public override IPermission Union(IPermission target)
		{
			AccountingConfigPermission retVal = (AccountingConfigPermission)base.Union(target);

			retVal._billingRates = retVal._billingRates || this._billingRates;
			retVal._taskTypes = retVal._taskTypes || this._taskTypes;

			return retVal;
		}


		/// <summary>
		/// Reconstructs a security object with a specified state from an XML encoding.
		/// </summary>
		/// <param name="e">The XML encoding to use to reconstruct the security object.</param>
		public override void FromXml(SecurityElement e)
		{
			base.FromXml(e);

			// A missing or unparsable attribute leaves the flag false, because TryParse sets its
			// out value to false on failure.
			Boolean.TryParse(e.Attribute(BillingRatesAttribute), out _billingRates);
			Boolean.TryParse(e.Attribute(TaskTypesAttribute), out _taskTypes);
		}

		/// <summary>
		/// Creates an XML encoding of the security object and its current state.
		/// </summary>
		public override SecurityElement ToXml()
		{
			SecurityElement retVal = base.ToXml();

			retVal.AddAttribute(BillingRatesAttribute, _billingRates.ToString());
			retVal.AddAttribute(TaskTypesAttribute, _taskTypes.ToString());

			return retVal;
		}

		public override string ToString()
		{
			List<string> permissions = new List<string>();

			if (_billingRates)
			{
				permissions.Add("Manage Billing Rates");
			}

			if (_taskTypes)
			{
				permissions.Add("Manage Task Types");
			}

			return "Accounting Config Permission: " + String.Join("; ", permissions.ToArray());
		}
	}
}
