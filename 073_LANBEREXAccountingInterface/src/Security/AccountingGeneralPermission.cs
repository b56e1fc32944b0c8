/*
 * Carries eight independent accounting rights alongside the base principal permission: viewing
 * financial summaries, viewing office and trust ledgers, managing financial properties, updating
 * matter transactions, and printing three reports. The public setters keep one rule: revoking any
 * right also clears base Unrestricted. IsSubsetOf, Intersect and Union each call the base
 * implementation first and then apply the same per-flag rule to all eight fields. FromXml and
 * ToXml carry every field as a named string attribute, so a permission survives an XML round trip,
 * and ToString lists only the rights that are granted.
 */
using System;
using System.Security;
using System.Security.Permissions;

using LANBEREX.Infrastructure.Security;
using System.Collections.Generic;

namespace LANBEREX.Accounting.Interface.Security
{
	/// <summary>
	/// Permission class for general members of the Accounting Module
	/// </summary>
	public class AccountingGeneralPermission : BDPrincipalPermission
	{
		#region Fields (8)

		/// <summary>
		/// All eight fields start false. Passing true to the constructor does not set any of them;
		/// they change only through the setters, Intersect, Union and FromXml.
		/// </summary>
		private bool _canViewFinancials;
		private bool _canViewOfficeLedger;
		private bool _canViewTrustLedger;
		private bool _canManageFinancialProperties;
		private bool _canPrintPreBillReport;
		private bool _canPrintDetailsReport;
		private bool _canPrintCombinedLedgerReport;
		private bool _canUpdateMatterTransactionProperties;

		#endregion Fields

		#region Constructors (2)

		public AccountingGeneralPermission() : this(false) { }

		public AccountingGeneralPermission(bool unrestricted) : base("P:Accounting.AccountingGeneral", unrestricted, new AccountingPermission()) { }

		#endregion Constructors

		#region Properties (8)

		//constants for serialization / deserialziation
		private const string CanViewFinancialsAttribute = "ViewFinancials";
		/// <summary>
		/// These constants are the XML attribute names. ToXml and FromXml must use the same
		/// constant for each field, and renaming one makes stored XML for that field read back as
		/// false.
		/// </summary>
		private const string CanViewOfficeLedgerAttribute = "ViewOfficeLeger";
		private const string CanViewTrustLedgerAttribute = "ViewTrustLeger";
		private const string CanManageFinancialPropertiesAttribute = "ManageFinancialProperties";
		private const string CanPrintPreBillReportAttribute = "PrintPreBillReport";
		private const string CanPrintDetailsReportAttribute = "PrintDetailsReport";
		private const string CanPrintCombinedLedgerReportAttribute = "PrintCombinedLedgerReport";
		private const string CanUpdateMatterTransactionPropertiesAttribute = "UpdateMatterTransactionProperties";

		/// <summary>
		/// can view financial symmaries for matters
		/// </summary>
		public bool CanViewFinancials
		{
			get
			{
				return _canViewFinancials;
			}
			// Revoking the right also clears base Unrestricted, so the instance stops reporting
			// full access once any right is withdrawn. Granting it never sets Unrestricted back.
			// Every other setter in this class follows the same rule.
			set
			{
				_canViewFinancials = value;

				if (value == false)
				{
					base.Unrestricted = false;
				}
			}
		}

		/// <summary>
		/// See ledgers for matters
		/// </summary>
		public bool CanViewOfficeLedger
		{
			get
			{
				return _canViewOfficeLedger;
			}
			set
			{
				_canViewOfficeLedger = value;

				if (value == false)
				{
					base.Unrestricted = false;
				}
			}
		}

		/// <summary>
		/// can view trust ledgers
		/// </summary>
		public bool CanViewTrustLedger
		{
			get
			{
				return _canViewTrustLedger;
			}
			set
			{
				_canViewTrustLedger = value;

				if (value == false)
				{
					base.Unrestricted = false;
				}
			}
		}

		/// <summary>
		/// can manage financial properties of the matter
		/// </summary>
		public bool CanManageFinancialProperties
		{
			get
			{
				return _canManageFinancialProperties;
			}
			set
			{
				_canManageFinancialProperties = value;

				if (value == false)
				{
					base.Unrestricted = false;
				}
			}
		}

		/// <summary>
		/// Can update properties of matter transactions (office ledger and trust ledger), like
		/// bill date, billed flag, written up or written down amounts, etc.
		/// </summary>
		public bool CanUpdateMatterTransactionProperties
		{
			get
			{
				return _canUpdateMatterTransactionProperties;
			}
			// This flag comes fifth in IsSubsetOf, Intersect and Union but last in FromXml, ToXml
			// and ToString. The order does not change any result, because each attribute is looked
			// up by name.
			set
			{
				_canUpdateMatterTransactionProperties = value;

				if (value == false)
				{
					base.Unrestricted = false;
				}
			}
		}

		/// <summary>
		/// Can Run the Pre Bill Report
		/// </summary>
		public bool CanPrintPreBillReport
		{
			get
			{
				return _canPrintPreBillReport;
			}
			set
			{
				_canPrintPreBillReport = value;

				if (value == false)
				{
					base.Unrestricted = false;
				}
			}
		}

		/// <summary>
		///  Can Run the Details Report
		/// </summary>
		public bool CanPrintDetailsReport
		{
			get
			{
				return _canPrintDetailsReport;
			}
			set
			{
				_canPrintDetailsReport = value;

				if (value == false)
				{
					base.Unrestricted = false;
				}
			}
		}

		/// <summary>
		/// Can Run the Combined Ledger Reports
		/// </summary>
		public bool CanPrintCombinedLedgerReport
		{
			get
			{
				return _canPrintCombinedLedgerReport;
			}
			set
			{
				_canPrintCombinedLedgerReport = value;

				if (value == false)
				{
					base.Unrestricted = false;
				}
			}
		}

		#endregion Properties

		#region Methods (6)

		/// <summary>
		/// The base check can accept the target on its own. If it does not, only another
		/// AccountingGeneralPermission can still qualify.
		/// </summary>
		public override bool IsSubsetOf(IPermission target)
		{
			if (base.IsSubsetOf(target))
				return true;
			if (!(target is AccountingGeneralPermission))
				return false;

			// Each following line ANDs in BooleanCheck.True when the flag is off here or on in the
			// target, and BooleanCheck.False otherwise. A right held here but absent in the target
			// therefore contributes BooleanCheck.False before the final retVal > 0 test.
			int retVal = (int)BooleanCheck.True;

			// Unlike AccountingConfigPermission, Unrestricted is not compared here; only the eight
			// flags are.
			AccountingGeneralPermission otherPermission = (AccountingGeneralPermission)target;
			retVal &= (!_canViewFinancials || otherPermission._canViewFinancials) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
			retVal &= (!_canViewOfficeLedger || otherPermission._canViewOfficeLedger) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
			retVal &= (!_canViewTrustLedger || otherPermission._canViewTrustLedger) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
			retVal &= (!_canManageFinancialProperties || otherPermission._canManageFinancialProperties) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
			retVal &= (!_canUpdateMatterTransactionProperties || otherPermission._canUpdateMatterTransactionProperties) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
			retVal &= (!_canPrintPreBillReport || otherPermission._canPrintPreBillReport) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
			retVal &= (!_canPrintDetailsReport || otherPermission._canPrintDetailsReport) ? (int)BooleanCheck.True : (int)BooleanCheck.False;
			retVal &= (!_canPrintCombinedLedgerReport || otherPermission._canPrintCombinedLedgerReport) ? (int)BooleanCheck.True : (int)BooleanCheck.False;

			return retVal > 0;
		}

		/// <summary>
		/// A null base intersection is passed straight back. Otherwise target is cast to this type,
		/// and each right is kept only when both sides grant it.
		/// </summary>
		public override IPermission Intersect(IPermission target)
		{
			AccountingGeneralPermission retVal = (AccountingGeneralPermission)base.Intersect(target);

			if (retVal == null)
				return null;

			AccountingGeneralPermission otherPermission = (AccountingGeneralPermission)target;

			retVal._canViewFinancials = this._canViewFinancials && otherPermission._canViewFinancials;
			retVal._canViewOfficeLedger = this._canViewOfficeLedger && otherPermission._canViewOfficeLedger;
			retVal._canViewTrustLedger = this._canViewTrustLedger && otherPermission._canViewTrustLedger;
			retVal._canManageFinancialProperties = this._canManageFinancialProperties && otherPermission._canManageFinancialProperties;
			retVal._canUpdateMatterTransactionProperties = this._canUpdateMatterTransactionProperties && otherPermission._canUpdateMatterTransactionProperties;
			retVal._canPrintPreBillReport = this._canPrintPreBillReport && otherPermission._canPrintPreBillReport;
			retVal._canPrintDetailsReport = this._canPrintDetailsReport && otherPermission._canPrintDetailsReport;
			retVal._canPrintCombinedLedgerReport = this._canPrintCombinedLedgerReport && otherPermission._canPrintCombinedLedgerReport;

			return retVal;
		}

		/// <summary>
		/// Starts from the base union and ORs in this instance's rights, so a right granted here is
		/// always present in the result. Flags already set on the base result are kept.
		/// </summary>
		public override IPermission Union(IPermission target)
		{
			AccountingGeneralPermission retVal = (AccountingGeneralPermission)base.Union(target);

			retVal._canViewFinancials = retVal._canViewFinancials || this._canViewFinancials;
			retVal._canViewOfficeLedger = retVal._canViewOfficeLedger || this._canViewOfficeLedger;
			retVal._canViewTrustLedger = retVal._canViewTrustLedger || this._canViewTrustLedger;
			retVal._canManageFinancialProperties = retVal._canManageFinancialProperties || this._canManageFinancialProperties;
			retVal._canUpdateMatterTransactionProperties = retVal._canUpdateMatterTransactionProperties || this._canUpdateMatterTransactionProperties;
			retVal._canPrintPreBillReport = retVal._canPrintPreBillReport || this._canPrintPreBillReport;
			retVal._canPrintDetailsReport = retVal._canPrintDetailsReport || this._canPrintDetailsReport;
			retVal._canPrintCombinedLedgerReport = retVal._canPrintCombinedLedgerReport || this._canPrintCombinedLedgerReport;

			return retVal;
		}

		/// <summary>
		/// Reconstructs a security object with a specified state from an XML encoding.
		/// </summary>
		/// <param name="e">The XML encoding to use to reconstruct the security object.</param>
		public override void FromXml(SecurityElement e)
		{
			// The base state is restored first, then each flag is read by its attribute name.
			base.FromXml(e);

			// Boolean.TryParse accepts the True/False text that ToXml writes, ignoring case. A
			// missing or malformed attribute sets the flag to false rather than throwing.
			Boolean.TryParse(e.Attribute(CanViewFinancialsAttribute), out _canViewFinancials);
			Boolean.TryParse(e.Attribute(CanViewOfficeLedgerAttribute), out _canViewOfficeLedger);
			Boolean.TryParse(e.Attribute(CanViewTrustLedgerAttribute), out _canViewTrustLedger);
			Boolean.TryParse(e.Attribute(CanManageFinancialPropertiesAttribute), out _canManageFinancialProperties);
			Boolean.TryParse(e.Attribute(CanPrintPreBillReportAttribute), out _canPrintPreBillReport);
			Boolean.TryParse(e.Attribute(CanPrintDetailsReportAttribute), out _canPrintDetailsReport);
			Boolean.TryParse(e.Attribute(CanPrintCombinedLedgerReportAttribute), out _canPrintCombinedLedgerReport);
			Boolean.TryParse(e.Attribute(CanUpdateMatterTransactionPropertiesAttribute), out _canUpdateMatterTransactionProperties);
		}

		/// <summary>
		/// Creates an XML encoding of the security object and its current state.
		/// </summary>
		public override SecurityElement ToXml()
		{
			// Adds all eight flags as attributes on the element the base class produced, using
			// bool.ToString, so FromXml on the result restores the same values.
			SecurityElement retVal = base.ToXml();

			retVal.AddAttribute(CanViewFinancialsAttribute, _canViewFinancials.ToString());
			retVal.AddAttribute(CanViewOfficeLedgerAttribute, _canViewOfficeLedger.ToString());
			retVal.AddAttribute(CanViewTrustLedgerAttribute, _canViewTrustLedger.ToString());
			retVal.AddAttribute(CanManageFinancialPropertiesAttribute, _canManageFinancialProperties.ToString());
			retVal.AddAttribute(CanPrintPreBillReportAttribute, _canPrintPreBillReport.ToString());
			retVal.AddAttribute(CanPrintDetailsReportAttribute, _canPrintDetailsReport.ToString());
			retVal.AddAttribute(CanPrintCombinedLedgerReportAttribute, _canPrintCombinedLedgerReport.ToString());
			retVal.AddAttribute(CanUpdateMatterTransactionPropertiesAttribute, _canUpdateMatterTransactionProperties.ToString());

			return retVal;
		}

		/// <summary>
		/// Lists only the granted rights, joined with "; ". With no rights set, the result is the
		/// prefix followed by nothing. With only the two ledger flags set, it is the prefix
		/// followed by "Can View Office Matter Ledger; Can View Trust Matter Ledger".
		/// </summary>
		public override string ToString()
		{
			List<string> permissions = new List<string>();
			if (_canViewFinancials)
			{
				permissions.Add("Can View Financial Summaries");
			}

			if (_canViewOfficeLedger)
			{
				permissions.Add("Can View Office Matter Ledger");
			}

			if (_canViewTrustLedger)
			{
				permissions.Add("Can View Trust Matter Ledger");
			}

			if (_canManageFinancialProperties)
			{
				permissions.Add("Manage Matter Financial Properties");
			}

			if (_canPrintPreBillReport)
			{
				permissions.Add("Can Print the Matter Pre-Bill Report");
			}

			if (_canPrintDetailsReport)
			{
				permissions.Add("Can Print the Matter Details Report");
			}

			if (_canPrintCombinedLedgerReport)
			{
				permissions.Add("Can Print the Matter Combined Ledger Report");
			}

			if (_canUpdateMatterTransactionProperties)
			{
				permissions.Add("Can Update Matter Transaction Properties");
			}


			return "Accounting Config Permission: " + String.Join("; ", permissions.ToArray());
		}

		#endregion Methods
	}
}
